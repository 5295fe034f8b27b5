/*
 * After loadMenuTime seconds in total, clears all saved PlayerPrefs except the first-launch and
 * rate flags, then loads the main menu one second after the wipe.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ComicsSceneController : MonoBehaviour 
{
    [SerializeField]
    private float loadMenuTime;

    private void Start()
    { 
        StartCoroutine(LoadMenu());
    }

    private IEnumerator LoadMenu()
    {
        yield return new WaitForSeconds(loadMenuTime - 1f);

        // These two values are read before DeleteAll and written back after it, so they survive
        // the reset.
        int firstGameStarted = PlayerPrefs.GetInt("FirstLaunch");
        int ratePressed = PlayerPrefs.GetInt("RatePressed");
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("FirstLaunch", firstGameStarted);
        PlayerPrefs.SetInt("RatePressed", ratePressed);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("MainMenu");
    }
}
