/*
 * Loads scenes in single mode, either synchronously after a delay or asynchronously with
 * activation held back until a minimum time has passed. It can remember the last requested scene
 * name in PlayerPrefs so it can be resumed later. isLoading blocks overlapping requests from the
 * start of a coroutine until Unity's sceneLoaded callback clears it. Init subscribes that
 * callback, so Init must be called before any load. Three events mark the stages:
 * OnSceneStartLoading when loading begins, OnSceneIsLoadAndPreparedToSwitch just before the
 * switch, and OnSceneWasLoaded after a single-mode load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System;

public class SceneLoader : MonoBehaviour
{
    private const string LAST_SCENE_PREF_KEY = "LAST_SCENE_PREF_KEY";

    private bool isLoading = false;

    public event Action OnSceneStartLoading = () => { };

    public event Action OnSceneIsLoadAndPreparedToSwitch = () => { };

    public event Action OnSceneWasLoaded = () => { };
    
    public void Init()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        isLoading = false;

        // Additive loads clear isLoading but do not raise OnSceneWasLoaded.
        if (mode == LoadSceneMode.Single)
            OnSceneWasLoaded();
    }

    public void LoadLastOrDefaultScene(string defaultSceneName, float minimalDelay = 0f)
    {
        if (PlayerPrefs.HasKey(LAST_SCENE_PREF_KEY))
        {
            // The stored scene is loaded with saveAsLast false, so the saved key stays unchanged.
            LoadSceneAsync(PlayerPrefs.GetString(LAST_SCENE_PREF_KEY), false, minimalDelay);
        }
        else
        {
            LoadSceneAsync(defaultSceneName, false, minimalDelay);
        }
    }

    public void LoadScene(string sceneName, bool saveAsLast)
    {
        // A request made while another load is in flight is dropped, including its saveAsLast
        // write.
        if (isLoading)
        {
            Debug.Log("Already loading...");
            return;
        }

        if (saveAsLast)
            PlayerPrefs.SetString(LAST_SCENE_PREF_KEY, sceneName);

        StartCoroutine(LoadSceneWithMinimalDelayCoroutine(sceneName, 0f));
    }

    public void LoadScene(string sceneName, bool saveAsLast, float minimalDelay)
    {
        if (isLoading)
        {
            Debug.Log("Already loading...");
            return;
        }
        
        if (saveAsLast)
            PlayerPrefs.SetString(LAST_SCENE_PREF_KEY, sceneName);

        StartCoroutine(LoadSceneWithMinimalDelayCoroutine(sceneName, minimalDelay));
    }

    public void LoadSceneAsync(string sceneName, bool saveAsLast)
    {
        if (isLoading)
        {
            Debug.Log("Already loading...");
            return;
        }

        if (saveAsLast)
            PlayerPrefs.SetString(LAST_SCENE_PREF_KEY, sceneName);

        StartCoroutine(LoadSceneAsyncWithMinimalDelayCoroutine(sceneName, 0f));
    }

    public void LoadSceneAsync(string sceneName, bool saveAsLast, float minimalDelay)
    {
        if (isLoading)
        {
            Debug.Log("Already loading...");
            return;
        }

        if (saveAsLast)
            PlayerPrefs.SetString(LAST_SCENE_PREF_KEY, sceneName);

        StartCoroutine(LoadSceneAsyncWithMinimalDelayCoroutine(sceneName, minimalDelay));
    }

    IEnumerator LoadSceneWithMinimalDelayCoroutine(string sceneName, float minimalDelay)
    {
        isLoading = true;
        OnSceneStartLoading();

        yield return new WaitForSeconds(minimalDelay);

        OnSceneIsLoadAndPreparedToSwitch();
        SceneManager.LoadScene(sceneName, LoadSceneMode.Single);
    }

    IEnumerator LoadSceneAsyncWithMinimalDelayCoroutine(string sceneName, float minimalDelay)
    {
        isLoading = true;
        OnSceneStartLoading();

        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Single);
        // While activation is held back, Unity stops reported progress at 0.9, so the loop below
        // waits for that value rather than 1.
        async.allowSceneActivation = false;

        float timer = 0;
        while (async.progress < 0.9f)
        {
            yield return null;
            // Measures the time spent loading so it can be subtracted from the minimum delay.
            timer += Time.deltaTime;
        }

        // Example: with minimalDelay 0.5 and 0.2 s of loading, 0.3 s more is waited. After 0.7 s
        // of loading the result is negative and there is no extra wait.
        timer = minimalDelay - timer;
        if (timer > 0)
        {
            yield return new WaitForSeconds(timer);
        }
        
        OnSceneIsLoadAndPreparedToSwitch();
        // Releasing activation lets the load finish; sceneLoaded then fires and clears isLoading.
        async.allowSceneActivation = true;
    }
}
