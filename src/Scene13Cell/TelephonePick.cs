/*
 * Records the number of the first "NumberCircle" trigger the dial meets while returning, because
 * pickedNumber is only written while it is -1.
 */
using UnityEngine;

namespace Scene13Cell
{
    public class TelephonePick : MonoBehaviour
    {
        public TelephoneCircleMover circleController;

        void OnTriggerEnter2D(Collider2D other)
        {
            if (circleController.numberEntered && circleController.pickedNumber == -1
                && other.tag == "NumberCircle")
            {
                circleController.pickedNumber = other.GetComponent<NumberCilrcle>().number;
            }
        }
    }
}
