/*
 * Builds the played sequence note by note and fires the win callback, then the win process, when
 * it equals the target sequence.
 */
using System;
using UnityEngine;

namespace Scene9Bedroom
{
    public class PianoController : MonoBehaviour 
    {
        [SerializeField]
        private string currentString;
    
        private string targetString = "badfc";
    
        public GameObject pianoWinController;
    
        public GameObject exitObject;
    
        public Action onWin;
    
        public void CheckState(char noteLetter)
        {
            currentString += noteLetter;
    
            // Any substring of the target is kept, not only a prefix. For example, "bad" followed
            // by "b" gives "badb", which fails and restarts at "b" because b also begins the
            // target. A failing note other than b clears the sequence.
            if (!targetString.Contains(currentString))
            {
                if (noteLetter.ToString() == "b")
                {
                    currentString = "b";
                }
                else
                {
                    currentString = string.Empty;
                }
            }
    
            // currentString is not cleared on a win, so an extra note leaves a non-matching string
            // that is then reset.
            if (targetString == currentString)
            {
                if (onWin != null)
                {
                    onWin();
                }
    
                pianoWinController.GetComponent<PianoGameWinProcessController>().StartWinProcess();
            }
        }
    }
}
