/*
 * Singleton dialog that puts hints behind a rewarded step. A hint button sets showRewardDelegate
 * and calls OpenDialogWindow with its number. Unlocked or free hints run the delegate at once;
 * otherwise the Yes/No question animates in. Yes runs the reward and unlocks that hint for the
 * session, while No and OK close the dialog. The ads click counter stays blocked while the dialog
 * is in use, and the button methods forward to public delegate fields, so other code can add
 * handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SmartLocalization;

namespace GlobalScripts
{
    public class AdsDialogWindow : MonoBehaviour
    {

        public static AdsDialogWindow Instance;

        // Called when reward player
        public VoidDelegate showRewardDelegate;

        // Called when dialog shown
        public VoidDelegate onDialogOpen;

        // Called when dialog closed
        public VoidDelegate onDialogClose;

        // Called when player press YES
        public VoidDelegate yesButtonPressed;

        // Called when player press NO
        public VoidDelegate noButtonPressed;

        public VoidDelegate okButtonPressed;

        public delegate void VoidDelegate();

        /// <summary>
        /// Sized to the number of scenes in the build and indexed by hint number, so a hint number
        /// at or past that count throws.
        /// </summary>
        bool[] allowedHints;

        /// <summary>
        /// The hint the open dialog belongs to; ShowHint and ShowAds unlock this index.
        /// </summary>
        int activeHintNumber;

        [SerializeField]
        private GameObject dialogContainer;

        [SerializeField]
        private GameObject dialogYesButton;

        [SerializeField]
        private GameObject dialogNoButton;

        [SerializeField]
        private GameObject dialogOKButton;

        [SerializeField]
        private Text dialogText;

        #region animations
        private Animation anim;
        #endregion

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                Destroy(gameObject);
            }
        }

        private void Start()
        {

            allowedHints = new bool[SceneManager.sceneCountInBuildSettings];

            anim = GetComponent<Animation>();

            // Yes goes to ShowAds, which runs the reward delegate and unlocks the hint; No and OK
            // both close the dialog.
            yesButtonPressed += ShowAds;
            noButtonPressed += CloseDialogWindow;
            okButtonPressed += CloseDialogWindow;
            
        }


        public void ShowHint()
        {
            // With no reward delegate set, the hint is neither shown nor unlocked.
            if (showRewardDelegate != null)
            {
                showRewardDelegate();
                allowedHints[activeHintNumber] = true;
            }

        }

        public void OpenDialogWindow(int hintNumber, bool freeHint)
        {
            activeHintNumber = hintNumber;
            // Stops interstitial click counting while the dialog is in use; CloseDialogWindow
            // lifts it.
            AdsController.Instance.blockCounter = true;
            // A free hint is unlocked before the check below, so it skips the question and runs
            // the reward at once.
            if (freeHint)
            {
                allowedHints[hintNumber] = true;
            }

            if (!allowedHints[hintNumber])
            {
                ShowQuestionForm();
                anim.clip = anim.GetClip("DialogAppear");
                anim.Play();
            }
            else
            {
                // Unlocked hints skip the question and its animation, but onDialogOpen still fires
                // below.
                showRewardDelegate();
            }

            if (onDialogOpen != null)
            {
                onDialogOpen();
            }

        }

        public void CloseDialogWindow()
        {
            if (onDialogClose != null)
            {
                onDialogClose();
            }
            AdsController.Instance.blockCounter = false;
            // Closing plays the DialogDisappear clip, the counterpart of DialogAppear on open.
            anim.clip = anim.GetClip("DialogDisappear");
            anim.Play();
        }

        public void YesButton()
        {
            if (yesButtonPressed != null)
            {
                yesButtonPressed();
            }
        }

        public void NoButton()
        {
            if (noButtonPressed != null)
            {
                noButtonPressed();
            }
        }

        public void OKButton()
        {
            if (okButtonPressed != null)
            {
                okButtonPressed();
            }
        }

        public void ShowAds()
        {
            showRewardDelegate();
            allowedHints[activeHintNumber] = true;
        }

        void ShowQuestionForm()
        {
            // Question form: Yes and No shown, OK hidden, text from the localization key HintText.
            dialogYesButton.SetActive(true);
            dialogNoButton.SetActive(true);
            dialogOKButton.SetActive(false);
            dialogText.text = LanguageManager.Instance.GetTextValue("HintText");
        }

        void ShowAdsLoadingForm()
        {
            // Notice form with only OK, text from the localization key Videoisnotloaded.
            dialogYesButton.SetActive(false);
            dialogNoButton.SetActive(false);
            dialogOKButton.SetActive(true);
            dialogText.text = LanguageManager.Instance.GetTextValue("Videoisnotloaded");

         
        }
    }
}
