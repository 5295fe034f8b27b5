using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the intro comic frame by frame. Start hides every frame and fades in the first one. A
/// click while no fade is running fades out the current frame, then fades in the next, or after the
/// last frame shows the main canvas and loads the first game scene.
/// </summary>
public class StartSceneComics : MonoBehaviour 
{
    [SerializeField]
    private GameObject[] comicsFrames;

    [SerializeField]
    private float animationSpeed = 1f;

    private int frameIterator;
    
    private bool blockFrameChange;

    void Start()
    {
        foreach(GameObject item in comicsFrames)
        {
            item.GetComponent<CanvasGroup>().alpha = 0;
            item.SetActive(false);
        }

        // Clicks are blocked until the first fade-in ends, so no fade-out can overlap it.
        blockFrameChange = true;
        StartCoroutine(ShowFrameProcess());
    }

    public void OnMouseDown()
    {
        if (!blockFrameChange)
        {
            StartCoroutine(HideFrameProcess());
        }
    }

    private IEnumerator ShowFrameProcess()
    {
        CanvasGroup cg = comicsFrames[frameIterator].GetComponent<CanvasGroup>();
        comicsFrames[frameIterator].SetActive(true);

        // Alpha rises by 0.01 times animationSpeed each frame, about 100 frames at speed 1.
        // animationSpeed must be positive, or the fade never finishes and clicks stay blocked.
        while(cg.alpha < 1)
        {
            cg.alpha += 0.01f * animationSpeed;
            yield return null;
        }

        blockFrameChange = false;
    }

    private IEnumerator HideFrameProcess()
    {
        // Blocking again before the fade starts ignores further clicks until the next frame has
        // fully appeared.
        blockFrameChange = true;
        CanvasGroup cg = comicsFrames[frameIterator].GetComponent<CanvasGroup>();

        while(cg.alpha > 0)
        {
            cg.alpha -= 0.01f * animationSpeed;
            yield return null;
        }

        comicsFrames[frameIterator].SetActive(false);

        // For example, with three frames, the click on index 2 loads the scene instead of
        // advancing.
        if(frameIterator + 1 == comicsFrames.Length)
        {
            UIInterfaceController.Instance.ShowMainCanvas();
            SceneManager.LoadScene("Scene1HouseEntrance");
        }
        else
        {
            frameIterator++;
            StartCoroutine(ShowFrameProcess());
        }
    }
}
