using UnityEngine;
using UnityEngine.SceneManagement;
using GlobalScripts;

namespace Scene9Bedroom
{
    /// <summary>
    /// Hint button for this scene that shows a stage-specific hint: arrow animations at stages 0
    /// and 2, spoken hints at 1 and 3, and the match hint at 4. The stage is kept in PlayerPrefs
    /// under scene name plus "Hint", and the hint change controller advances it. Arrow hints hide
    /// themselves after three seconds through Update, or earlier through HideArrow.
    /// </summary>
    public class Scene9Hint : HintButton 
    {
        public GameObject arrowsParent;
        public GameObject matchHintObject;
        public GameObject correctMatch;
    
        /// <summary>
        /// Cached stage that ShowHint reads. It is loaded in Start and updated by the setter.
        /// </summary>
        private int hintSubnumber;
    
        /// <summary>
        /// The getter always reads PlayerPrefs and the setter writes both PlayerPrefs and the
        /// cache, so the stage survives reloads.
        /// </summary>
        public int HintSubnumber
        {
            get
            {
                return PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Hint");
            }
        
            set
            {
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Hint", value);
                hintSubnumber = value;
            }
        }
    
        private float timer;
    
        private bool timerActive;
    
        protected override void Start()
        {
            base.Start();
            hintSubnumber = PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Hint");
        }
    
        void Update()
        {
            if (timerActive)
            {
                timer += Time.deltaTime;
    
                // The first frame past three seconds hides the arrows and stops the timer.
                if (timer > 3f)
                {
                    timer = 0;
                    arrowsParent.SetActive(false);
                    timerActive = false;
                }
            }
        }
    
        /// <summary>
        /// Stage 5, set once the matches puzzle is won, has no case, so a hint request then does
        /// nothing.
        /// </summary>
        protected override void ShowHint()
        {
            switch(hintSubnumber)
            {
                case 0:
                ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene9Hint1"));
                break;
    
                case 1:
                GlobalSayPhrase.Instance.SayPhrase("Scene9Hint1");
                break;
    
                case 2:
                ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene9Hint2"));
                break;
    
                case 3:
                GlobalSayPhrase.Instance.SayPhrase("Scene9Hint2");
                break;
    
                case 4:
                // Stage 4 first records the correct match's current position as its start
                // position, then plays the hint animation.
                correctMatch.GetComponent<MatchesDragController>().startPos = correctMatch.transform.position;
                matchHintObject.GetComponent<Animation>().Play();
                break;
            }
        }
    
        /// <summary>
        /// Restarts the three-second timer on every call, so a new arrow hint gets its full display
        /// time.
        /// </summary>
        void ShowArrowAnim(AnimationClip clip)
        {
            timer = 0;
            timerActive = true;
            arrowsParent.SetActive(true);
            arrowsParent.GetComponent<Animation>().clip = clip;
            arrowsParent.GetComponent<Animation>().Play();
        }
    
        public void HideArrow()
        {
            timer = 0;
            arrowsParent.SetActive(false);
            timerActive = false;
        }
    }
}
