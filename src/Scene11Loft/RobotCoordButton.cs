/*
 * Acts as a key that lights up while pressed: its sprite is hidden on Start and shown only while
 * the mouse is held on it, together with a press sound. A wrong key asks the parent
 * RobotGameStateController to run RandomRotation. Its collider follows the RobotButtonsActive
 * PlayerPrefs value every frame.
 */
using UnityEngine;

namespace Scene11Loft
{
    public class RobotCoordButton : MonoBehaviour
    {
        private Sprite startSprite;

        public AudioClip onPressSound;

        public bool correctButton;

        private RobotGameStateController robotController;

        /// <summary>
        /// Используется как окно(спрайт окна включается при нажатии)
        /// </summary>
        private void Start()
        {
            startSprite = GetComponent<SpriteRenderer>().sprite;
            GetComponent<SpriteRenderer>().sprite = null;
            robotController = transform.parent.GetComponent<RobotGameStateController>();
        }

        /// <summary>
        /// Отключает клавиши, если они не активированы
        /// </summary>
        private void Update()
        {
            // A missing key reads as 0, so the keys stay disabled until RobotButtonsActive is set
            // to a nonzero value.
            if (PlayerPrefs.GetInt("RobotButtonsActive") == 0)
            {
                GetComponent<BoxCollider2D>().enabled = false;
            }
            else
            {
                GetComponent<BoxCollider2D>().enabled = true;
            }
        }

        private void OnMouseDown()
        {
            GetComponent<SpriteRenderer>().sprite = startSprite;
            GetComponent<AudioSource>().clip = onPressSound;
            GetComponent<AudioSource>().Play();
            if (!correctButton)
            {
                // RandomRotation is a delegate field on the controller; invoking it with no
                // handler attached throws.
                robotController.RandomRotation();
            }
        }

        private void OnMouseUp()
        {
            GetComponent<SpriteRenderer>().sprite = null;
        }
    }
}
