/*
 * On start, calls ActivateButtons with Hints.CarPuzzle unless the PlayerPrefs key HintButton2
 * already holds 1.
 */
using UnityEngine;
using GlobalScripts;

namespace Scene13Cell
{
    public class GetCarPuzzle : MonoBehaviour
    {
        void Start()
        {
            // An unset key reads as 0, so a new save always activates the buttons.
            if(PlayerPrefs.GetInt("HintButton" + 2) != 1)
            {
                AdditionalUIItemsController.Instance.ActivateButtons(Hints.CarPuzzle);
            }
        }
    }
}
