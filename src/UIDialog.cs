/*
 * Shows messages from SimpleQuest's dialog OnSpeech event in a text field. The dialog hides after
 * showTime seconds, or when the hide button is pressed if allowCloseByClick is set. showCoroutine
 * is set when a message is shown and cleared by Hide. When allowReplaceNewestMessage is off, that
 * lets new messages be dropped while one is still on screen. Hide deactivates the whole
 * GameObject.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIDialog : MonoBehaviour
{
    [SerializeField]
    private Text message;

    [SerializeField]
    private Button hideButton;

    private Coroutine showCoroutine;

    [SerializeField]
    private float showTime = 3;

    [SerializeField]
    private bool allowReplaceNewestMessage = true;

    [SerializeField]
    private bool allowCloseByClick = true;
    
    // Use this for initialization
    void Start ()
    {
        SimpleQuest.Instance.Dialogs.OnSpeech += ShowMessage;

        // Clearing existing listeners first leaves exactly one OnCLoseButton listener on the
        // button.
        hideButton.onClick.RemoveAllListeners();
        hideButton.onClick.AddListener(OnCLoseButton);

        // The dialog starts hidden but stays subscribed, and OnSpeech reactivates it.
        Hide();
	}

    void OnDestroy()
    {
        if (SimpleQuest.Instance != null)
        {
            SimpleQuest.Instance.Dialogs.OnSpeech -= ShowMessage;
        }
    }

    void ShowMessage(string msg)
    {
        if (!allowReplaceNewestMessage && showCoroutine != null)
        {
            return;
        }

        message.text = msg;
        // Activated before StartCoroutine, because a coroutine cannot start on an inactive
        // GameObject.
        gameObject.SetActive(true);

        if (showCoroutine != null)
        {
            // Restarting the timer gives a replacing message the full showTime.
            StopCoroutine(showCoroutine);
        }
            
        showCoroutine = StartCoroutine(ShowCoroutine());
    }

    private void Hide()
    {
        gameObject.SetActive(false);
        showCoroutine = null;
    }

    private void OnCLoseButton()
    {
        if (allowCloseByClick)
        {
            Hide();
        }
    }

    IEnumerator ShowCoroutine()
    {
        yield return new WaitForSeconds(showTime);
        Hide();
    }
}
