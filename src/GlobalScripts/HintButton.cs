/*
 * Hint button placed near the top-right of the camera view, 5 units away; a click makes its
 * ShowHint the dialog's reward callback and opens AdsDialogWindow with its number and free flag.
 * Subclasses override ShowHint.
 */
using UnityEngine;

namespace GlobalScripts
{
    public class HintButton : MonoBehaviour
    {

        [SerializeField]
        int hintGlobalNumber;
        [SerializeField]
        bool freeHint;

        protected virtual void Start()
        {
            
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.93f, 0.89f, 5));
            
            transform.localScale= new Vector3(0.8f, 0.8f, 0.8f);
        }

        
        protected void OnMouseDown()
        {
            AdsDialogWindow.Instance.showRewardDelegate = ShowHint;
            AdsDialogWindow.Instance.OpenDialogWindow(hintGlobalNumber, freeHint);
        }

        protected virtual void ShowHint()
        {
            
        }
    }
}
