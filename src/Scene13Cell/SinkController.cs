/*
 * Turns touches into knob presses and releases, and fires onWin once both knobs report finished.
 * Each frame it raycasts every touch against touchInputMask. It calls KnobPressed on a new touch
 * and KnobUnpressed on an ended or cancelled one, then checks the two turnedKnobFinished flags.
 */
using UnityEngine;

namespace Scene13Cell
{
    public class SinkController : MonoBehaviour
    {
        public bool[] turnedKnobFinished;

        bool keyAvailable;

        public static SinkController Instance;

        public LayerMask touchInputMask;

        public System.Action onWin;

        // Use this for initialization
        void Awake()
        {
            // The first instance to wake becomes Instance; later instances leave it unchanged.
            if (Instance == null)
            {
                Instance = this;
            }
        }

        void Start()
        {
            // Allocating the array here replaces any inspector values, so both flags start false.
            turnedKnobFinished = new bool[2];
        }

        // Update is called once per frame
        void Update()
        {
                foreach (Touch touch in Input.touches)
                {

                    Vector2 fingerPos = (Vector2)Camera.main.ScreenToWorldPoint(touch.position);

                    RaycastHit2D hit = Physics2D.Raycast(fingerPos, fingerPos, 1.0f, touchInputMask);

                    // Every object the ray hits on touchInputMask must carry a Knob.
                    if (hit.transform != null)
                    {
                        GameObject recipient = hit.transform.gameObject;

                        if (touch.phase == TouchPhase.Began)
                        {
                            recipient.GetComponent<Knob>().KnobPressed();
                        }
                        if (touch.phase == TouchPhase.Ended)
                        {
                            recipient.GetComponent<Knob>().KnobUnpressed();
                        }
                        if (touch.phase == TouchPhase.Canceled)
                        {
                            recipient.GetComponent<Knob>().KnobUnpressed();
                        }
                    }
                }

            // keyAvailable makes the win run only once: it calls onWin, then changes the scene
            // checkpoint through LocalSceneCheckpointChangeObject.
            if (turnedKnobFinished[0] && turnedKnobFinished[1] && !keyAvailable)
            {
                onWin();
                keyAvailable = true;
                GetComponent<LocalSceneCheckpointChangeObject>().ChangeChekpoint();
            }
        }
    }
}
