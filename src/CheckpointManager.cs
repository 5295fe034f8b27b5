/*
 * Stores boolean progress flags through Utils under two namespaces, one per active scene and one
 * global, and raises the matching event after each write so react objects can update. Init hooks
 * scene loading, so that each newly loaded scene's react objects get initialized, and scene
 * unloading, so that local listeners of the old scene are dropped. Global listeners are not reset
 * here; they unsubscribe themselves on Release or destruction.
 */
using System;
using Custom;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckpointManager : MonoBehaviour
{
    public event Action<string, bool> OnLocalSceneCheckpointChanged = delegate { };
    public event Action<string, bool> OnGlobalCheckpointChanged = delegate { };

    private const string PREFIX_FOR_SERIALIZATION = "CHECKPOINT_";

    /// <summary>
    /// Unhooks the scene callbacks so that a destroyed manager is not called on later loads.
    /// </summary>
    void OnDestroy()
    {
        SceneManager.sceneLoaded -= InitializeCheckpoints;
        SceneManager.sceneUnloaded -= ClearCheckpointsCallbacks;
    }

    void InitializeCheckpoints(Scene scene, LoadSceneMode mode)
    {      
        var checkpointReactible = Utils.GetAllObjectsInScene<AbstractCheckpointReactObject>();
        foreach(var item in checkpointReactible)
        {
            item.Init();
        }
    }

    /// <summary>
    /// Replacing the event with an empty delegate drops every local-scene subscriber at once, and
    /// it keeps the invocation from needing a null check.
    /// </summary>
    void ClearCheckpointsCallbacks(Scene scene)
    {
        OnLocalSceneCheckpointChanged = delegate { };
    }

    /// <summary>
    /// Initializes the react objects already in the current scene directly, because the sceneLoaded
    /// hook added here only fires for scenes loaded afterwards.
    /// </summary>
    public void Init()
    {
        SceneManager.sceneUnloaded += ClearCheckpointsCallbacks;
        SceneManager.sceneLoaded += InitializeCheckpoints;

        var checkpointReactible = Utils.GetAllObjectsInScene<AbstractCheckpointReactObject>();
        foreach(var item in checkpointReactible)
        {
            item.Init();
        }
    }

    /// <summary>
    /// Sets the local scene checkpoint.
    /// </summary>
    /// <param name="key">Checkpoint key.</param>
    /// <param name="val">Checkpoint value.</param>
    public void SetLocalSceneCheckpoint(string key, bool val)
    {
        // The namespace is the prefix plus the scene name, for example
        // "CHECKPOINT_Scene1HouseEntrance", so the same key in two scenes stays separate.
        Utils.SetProgressFlag(key, PREFIX_FOR_SERIALIZATION + SceneManager.GetActiveScene().name, val);

        OnLocalSceneCheckpointChanged(key, val);
    }

    /// <summary>
    /// Sets the global checkpoint.
    /// </summary>
    /// <param name="key">Checkpoint key.</param>
    /// <param name="val">Checkpoint value.</param>
    public void SetGlobalCheckpoint(string key, bool val)
    {
        Utils.SetProgressFlag(key, PREFIX_FOR_SERIALIZATION, val);

        OnGlobalCheckpointChanged(key, val);
    }

    /// <summary>
    /// Gets the local scene checkpoint.
    /// </summary>
    /// <returns>The local scene checkpoint.</returns>
    public bool GetLocalSceneCheckPoint(string key)
    {
        // Looks up under whichever scene is active at call time, so it only sees flags written
        // while that same scene was active.
        return Utils.GetProgressFlag(key, PREFIX_FOR_SERIALIZATION + SceneManager.GetActiveScene().name);
    }

        /// <summary>
        /// Gets the global checkpoint.
        /// </summary>
        /// <returns>The global checkpoint.</returns>
        /// <param name="key">Checkpoint key.</param>
        public bool GetGlobalCheckPoint(string key)
        {
            return Utils.GetProgressFlag(key, PREFIX_FOR_SERIALIZATION);
        }
}
