/*
 * Darkens the attached Image when SimpleQuest's scene loader starts loading, and clears it once
 * the new scene has loaded. Start subscribes FadeIn and FadeOut to those two loader events. Both
 * fades run through one coroutine that changes only the alpha over fadeTime. currentCoroutine
 * holds the running fade, so each new fade stops the previous one first. gameobjectActive follows
 * OnEnable/OnDisable, and the fade-out is started only while the object is active.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[RequireComponent(typeof(Image))]
public class FadeScreen : MonoBehaviour
{
    [SerializeField]
    private float fadeTime = 0.5f;

    private Image img;

    public Coroutine currentCoroutine;

    private bool gameobjectActive = false;

    // Use this for initialization
    void Start()
    {
        SimpleQuest.Instance.Scenes.OnSceneStartLoading += FadeIn;
        SimpleQuest.Instance.Scenes.OnSceneWasLoaded += FadeOut;

        img = GetComponent<Image>();
    }

    void OnDestroy()
    {
        if (SimpleQuest.Instance != null)
        {
            SimpleQuest.Instance.Scenes.OnSceneStartLoading -= FadeIn;
            SimpleQuest.Instance.Scenes.OnSceneWasLoaded -= FadeOut;
        }
    }

    private void FadeIn()
    {
        if (currentCoroutine != null)
            StopCoroutine(currentCoroutine);
        currentCoroutine = StartCoroutine(FadeCoroutine(0, 1f, false));
    }

    private void FadeOut()
    {
        if (currentCoroutine != null)
            StopCoroutine(currentCoroutine);
        if (gameobjectActive)
            currentCoroutine = StartCoroutine(FadeCoroutine(1, 0, true));
    }

    IEnumerator FadeCoroutine(float alphaStart, float alphaEnd, bool disableInEnd)
    {
        img.enabled = true;

        float timer = 0;
        // Keeps the image's current RGB but sets alpha to alphaStart, so the fade begins from the
        // start alpha wherever a stopped fade left it.
        Color startColor = new Color(img.color.r, img.color.g, img.color.b, alphaStart);

        while (timer < fadeTime)
        {
            img.color = startColor;
            yield return null;

            timer += Time.deltaTime;
            // Example: with fadeTime 0.5 and a fade from 0 to 1, alpha is 0.5 after 0.25 s. Lerp
            // clamps t, so a timer that overshoots still gives alphaEnd.
            startColor.a = Mathf.Lerp(alphaStart, alphaEnd, timer / fadeTime);
        }

        // The exact end alpha is set after the loop. With a fadeTime of 0 or less the loop never
        // runs and the image snaps straight to alphaEnd.
        startColor.a = alphaEnd;
        img.color = startColor;

        if (disableInEnd)
            img.enabled = false;
    }

    private void OnEnable()
    {
        gameobjectActive = true;
    }

    private void OnDisable()
    {
        gameobjectActive = false;
    }
}
