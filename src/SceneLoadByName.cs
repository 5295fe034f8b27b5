/*
 * Holds a scene name. Load invokes OnSceneLoad, then passes the name to SimpleQuest's scene loader
 * with saveAsLastLoading and minimalDelay. minimalDelay is the wait that gives transition
 * animations such as FadeScreen time to run.
 */
using UnityEngine;

public class SceneLoadByName : MonoBehaviour {
    [SerializeField]
    private string sceneName;

    public delegate void EmptyDelegate();

    public EmptyDelegate OnSceneLoad;

    [SerializeField]
    [Tooltip("Оставляем минимальное время перед сменой сцен для анимаций перехода (fade screen)")]
    private float minimalDelay = 0.5f;

    [SerializeField]
    private bool saveAsLastLoading = true;

    public void Load ()
    {
        if (OnSceneLoad != null)
        { 
            OnSceneLoad();
        }

        // If the loader is already busy it ignores this request, but OnSceneLoad has already
        // fired.
        SimpleQuest.Instance.Scenes.LoadScene(sceneName, saveAsLastLoading, minimalDelay);
	}
}
