/*
 * Models a sink knob that turns while held and turns back when released. It reports a finished
 * turn in SinkController.Instance.turnedKnobFinished at the index given by knobSide.
 */
using UnityEngine;

namespace Scene13Cell
{
    public class Knob : MonoBehaviour
    {
        private bool knobIsRotating;
        private float accumulatedAngle;

        public Touch currentTouch;
        public Knobs knobSide;

        private void Update()
        {
            if (knobIsRotating)
            {
                // At 4 degrees per frame, 180 degrees takes 45 frames. After that, the flag is set
                // on every frame the knob stays held.
                if (accumulatedAngle < 180)
                {
                    transform.Rotate(new Vector3(0, 0, 4));
                    accumulatedAngle += 4;
                }
                else
                    SinkController.Instance.turnedKnobFinished[(int)knobSide] = true;
            }
            else if(accumulatedAngle > 0)
            {
                transform.Rotate(new Vector3(0, 0, -4));
                accumulatedAngle -= 4;
                // The flag is cleared as soon as the knob starts turning back, so it is true only
                // while the knob is held at the full 180 degrees.
                SinkController.Instance.turnedKnobFinished[(int)knobSide] = false;
            }
        }

        public void KnobPressed()
        {
            knobIsRotating = true;
        }

        public void KnobUnpressed()
        {
            knobIsRotating = false;    
        }
    }
}
