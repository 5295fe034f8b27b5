/*
 * Flickers an electric arc by swapping its SpriteRenderer sprite every 0.1 seconds of accumulated
 * time.
 */
using UnityEngine;

namespace Scene11Loft
{
    public class ElectricAnimation : MonoBehaviour
    {
        /// <summary>
        /// Спрайты электрической дуги
        /// </summary>
        [SerializeField]
        private Sprite[] sprites;

        private int counter;

        private float timer;

        /// <summary>
        /// Создает электрическую дугу, чередуя спрайты
        /// </summary>
        private void FixedUpdate()
        {
            timer += Time.deltaTime;
            if (timer >= 0.1f)
            {
                GetComponent<SpriteRenderer>().sprite = sprites[counter];
                counter++;
                // Wraps at 2, so only the first two sprites are shown, in the order 0, 1, 0, 1.
                if (counter >= 2)
                {
                    counter = 0;
                }
                timer = 0;
            }
        }
    }
}
