/*
 * Collects digits until there are as many as in code, then compares. A match flashes green, sets
 * the opened flag and, after the one-second flash, reveals the secret box and sets its checkpoint.
 * A mismatch flashes red, and the input is cleared after every check.
 */
using System.Collections;
using UnityEngine;

public class RedboxManager : MonoBehaviour
{
    public string code;
    public GameObject secretBox;
    private string enteredNumbers = string.Empty;

    public SpriteRenderer lightSprite;
    public Sprite greyLed;
    public Sprite greenLed;
    public Sprite redLed;
    public void EnterNumber(int number)
    {
        enteredNumbers += number.ToString();
        // Using >= also starts the check when a multi-digit button number pushes the entry past
        // the code length; with code "123", presses 1, 2, 4 give "124", which fails and clears.
        if (enteredNumbers.Length >= code.Length)
        {
            CheckCode();
        }
    }
    private void CheckCode()
    {
        if (code == enteredNumbers)
        {
            StartCoroutine(TurnOnLed(1f, greenLed));
            PlayerPrefs.SetInt("Scene4BoxOpened", 1);
        }
        else
        {
            StartCoroutine(TurnOnLed(1f, redLed));
        }
        enteredNumbers = string.Empty;
    }
    IEnumerator TurnOnLed(float time, Sprite led)
    {
        lightSprite.sprite = led;
        yield return new WaitForSeconds(time);
        lightSprite.sprite = greyLed;
        if (PlayerPrefs.GetInt("Scene4BoxOpened") == 1)
        {
            secretBox.SetActive(true);
            secretBox.GetComponent<LocalSceneCheckpointChangeObject>().value = true;
            secretBox.GetComponent<LocalSceneCheckpointChangeObject>().ChangeChekpoint();
        }
    }
}
