/*
 * On the first run only, while WrenchUsed is unset or 0, simulates a click on the start toggle and
 * then stores WrenchUsed as 1.
 */
using UnityEngine;

namespace Scene11Loft
{
    public class ToogleSystemActivate : MonoBehaviour
    {
        public GameObject startToogleGO;

        private void Start()
        {
            if(PlayerPrefs.GetInt("WrenchUsed") == 0)
            {
                startToogleGO.GetComponent<ToggleButton>().OnMouseDown();
                PlayerPrefs.SetInt("WrenchUsed", 1);
            }
        }
    }
}
