/*
 * Fades its Image from transparent to opaque over fadeTime, then shows the dead text and connects
 * the restart button to reload through SimpleQuest's scene loader, with "Scene6Basement" as the
 * given name. FadeIn removes existing listeners first, so the button does nothing during the fade
 * and repeated calls do not stack reload handlers. Start turns the image off until a fade begins.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Scene6Basement
{
    public class UIDeadScreen : MonoBehaviour
    {
        private Image img;
        [SerializeField] private Button restartButton;
        [SerializeField] private GameObject deadText;
        [SerializeField] private float fadeTime = 1f;
 
        private Coroutine currentCoroutine;
        
        private void Start()
        {
            img = GetComponent<Image>();
            img.enabled = false;
        }

        public void FadeIn()
        {
            // Clearing listeners before the fade means a press during the fade does nothing, and
            // it keeps a single reload handler after repeat calls.
            restartButton.onClick.RemoveAllListeners();
            
            gameObject.SetActive(true);
            deadText.SetActive(false);
            StartCoroutine(FadeCoroutine(0f, 1f, false));
        }
        
        private IEnumerator FadeCoroutine(float alphaStart, float alphaEnd, bool disableInEnd)
        {
            img.enabled = true;
            float timer = 0;
            // Keeps the image's own colour and only replaces alpha with the start value.
            Color startColor = new Color(img.color.r, img.color.g, img.color.b, alphaStart);
            
            // Alpha follows elapsed time over fadeTime. With fadeTime 1 and 0.25-second frames,
            // the applied alpha goes 0, 0.25, 0.5, 0.75.
            while (timer < fadeTime)
            {
                img.color = startColor;
                yield return null;
                timer += Time.deltaTime;
                startColor.a = Mathf.Lerp(alphaStart, alphaEnd, timer / fadeTime);
            }

            // FadeIn passes false, so the image stays on and covers the scene after the fade.
            if (disableInEnd)
            {
                img.enabled = false;
            }

            deadText.SetActive(true);
            restartButton.onClick.AddListener(()=>
            {
                SimpleQuest.Instance.Scenes.LoadLastOrDefaultScene("Scene6Basement");
            });
        }
    }
}
