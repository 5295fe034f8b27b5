/*
 * Sets the global PlayerPrefs flag RobotButtonsActive to 1 each time this component starts; Update
 * does nothing.
 */
using UnityEngine;

namespace Scene11Loft
{
    public class RobotUnblocker : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
            PlayerPrefs.SetInt("RobotButtonsActive", 1);
        }

        // Update is called once per frame
        void Update()
        {
            
        }
    }
}
