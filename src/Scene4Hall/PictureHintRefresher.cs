/*
 * When the watched object's press event fires, sets this sprite's alpha to zero, which hides it
 * while its renderer stays enabled.
 */
using UnityEngine;

namespace Scene4Hall
{
    public class PictureHintRefresher : MonoBehaviour
    {
        [SerializeField]
        private GameObject moveFromPictObject;
        void Start()
        {
            moveFromPictObject.GetComponent<OnClickSetActiveObjects>().OnPress += RefreshHintAnimation;
        }

        public void RefreshHintAnimation()
        {
            GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        }
    }
}
