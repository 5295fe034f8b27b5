/*
 * Runs the potion-mixing puzzle. On enable it empties every ChemicalSlot, hides the ScorpionSlot,
 * and shows the scorpion only if the inventory holds the scorpion item. React tallies the filled
 * slots, clears them and tests the mix. A correct mix plays the success clip and green smoke, then
 * calls Win. Win sets the win flag, stores the poison flag, fires OnSuccess, and two seconds later
 * swaps the scorpion item for the poison item, sets the completion checkpoint and grows the poison
 * button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class ChemicalMachine : MonoBehaviour
{
    private List<ChemicalSlot> slots;
    private ScorpionSlot scorpionSlot;
    private ScorpionDragController scorpion;

    [SerializeField]
    private ParticleSystem whiteSmoke;
    [SerializeField]
    private ParticleSystem greenSmoke;
    [SerializeField]
    private Button poisonButton;
    [SerializeField]
    private GameObject winPanel;

    private bool win;

    [SerializeField]
    private string ScorpionItemKey;
    [SerializeField]
    private string PoisonItemKey;

    [SerializeField]
    private AudioClip successSound;
    [SerializeField]
    private AudioClip unsuccessSound;

    public EmptyDelegate OnSuccess;
    [SerializeField]
    private string gameCompletedKey = "LaboratoryGameCompleted";
    private void OnEnable()
    {
        winPanel.SetActive(false);
        // Inactive children are included, so slots on disabled objects are still counted and
        // cleared.
        slots = GetComponentsInChildren<ChemicalSlot>(true).ToList();
        foreach (var item in slots)
        {
            item.Hide();
        }
        scorpionSlot = GetComponentInChildren<ScorpionSlot>(true);
        scorpionSlot.Hide();
        scorpion = GetComponentInChildren<ScorpionDragController>(true);
        if (SimpleQuest.Instance.Inventory.PlayerHasItem(ScorpionItemKey))
        {
            scorpion.gameObject.SetActive(true);
        }
        else
        {
            scorpion.gameObject.SetActive(false);
        }
    }
    public void React()
    {
        // After a win, further lever pulls do nothing, so the reward coroutine cannot start a
        // second time.
        if (win) return;

        var greenCount = 0;
        var orangeCount = 0;
        var brownCount = 0;

        foreach (var item in slots)
        {
            if (item.IsSlotActive)
            {
                switch (item.potion)
                {
                    case ChemicalPotions.GREEN:
                        greenCount++;
                        break;
                    case ChemicalPotions.BROWN:
                        brownCount++;
                        break;
                    case ChemicalPotions.ORANGE:
                        orangeCount++;
                        break;
                    default:
                        break;
                }
            }
        }
        // Slots are emptied whether or not the mix was right, so a failed attempt needs a full
        // refill; the scorpion slot is not reset here.
        foreach (var item in slots)
        {
            item.Hide();
        }
        // Counts must match exactly: 4 green, 3 orange and 1 brown plus the scorpion; for example
        // 5 green, 3 orange and 0 brown fails.
        if (greenCount == 4 && orangeCount == 3 && brownCount == 1 && scorpionSlot.IsScorpionInSlot)
        {
            GetComponent<AudioSource>().clip = successSound;
            greenSmoke.Play();
            Win();
        }
        else
        {
            GetComponent<AudioSource>().clip = unsuccessSound;
            whiteSmoke.Play();
        }
        // Plays whichever clip was chosen above, through the AudioSource on this object.
        GetComponent<AudioSource>().Play();
    }
    public void Close()
    {
        gameObject.SetActive(false);
    }

    private void Win()
    {
        win = true;
        PlayerPrefs.SetInt("PoisonPickedUp", 1);

        if (OnSuccess != null)
        {
            OnSuccess.Invoke();
        }
        StartCoroutine(WinAnimationCoroutine());
    }

    private IEnumerator WinAnimationCoroutine()
    {
        yield return new WaitForSeconds(2);
        SimpleQuest.Instance.Inventory.RemoveItemFromPlayerInventory(ScorpionItemKey);
        SimpleQuest.Instance.Inventory.AddItemToPlayerInventory(PoisonItemKey);
        SimpleQuest.Instance.Checkpoints.SetLocalSceneCheckpoint(gameCompletedKey, true);
        winPanel.SetActive(true);
        float timer = 0;
        // Scale grows linearly from 0.2 to 5 over half a second; at timer 0.25 the factor is 0.5,
        // giving 2.6, and Lerp clamps the last overshooting frame to 5.
        poisonButton.transform.localScale = Vector3.one / 5;
        while (timer < 0.5)
        {
            yield return null;
            timer += Time.deltaTime;
            poisonButton.transform.localScale = Vector3.Lerp(Vector3.one / 5, Vector3.one * 5, timer / 0.5f);
        }
    }

    public delegate void EmptyDelegate();
}
