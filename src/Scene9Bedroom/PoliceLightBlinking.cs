using System.Collections.Generic;
using UnityEngine;

namespace Scene9Bedroom
{
    /// <summary>
    /// Swaps the sprite about once per second between indices 1 and 0, starting with index 1, so
    /// the list needs at least two sprites.
    /// </summary>
    public class PoliceLightBlinking : MonoBehaviour 
    {
        [SerializeField]
        private List<Sprite> sprites;
    
        private float timer;
    
        private int spriteCounter = 0;
    
        void Update()
        {
            timer += Time.deltaTime;
    
            if (timer >= 1)
            {
                spriteCounter++;
    
                if (spriteCounter >= 2)
                {
                    spriteCounter = 0;
                }
    
                GetComponent<SpriteRenderer>().sprite = sprites[spriteCounter];
                // The timer resets to zero rather than subtracting one second, so any overshoot
                // past the second is dropped.
                timer = 0;
            }
        }
    }
}
