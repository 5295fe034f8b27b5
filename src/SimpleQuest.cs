using UnityEngine;

/// <summary>
/// Main class for controlling all sub-managers
/// </summary>
public class SimpleQuest : MonoBehaviour
{
    // here saving a link to this singleton
    private static SimpleQuest instance = null;
    private static bool applicationIsQuitting = false;
    // path to inventory manager prefab for loading from resources
    [SerializeField]
    private string inventoryConfigPrefabPath = "Prefabs/InventoryManager";

    public static SimpleQuest Instance
    {
        get
        {
            if (instance == null && !applicationIsQuitting)
            {
                instance = FindObjectOfType<SimpleQuest>();
                if (instance == null)
                {
                    GameObject singletonObject = new GameObject("SimpleQuest");
                    instance = singletonObject.AddComponent<SimpleQuest>();
                }
                return instance;
            }
            return instance;
        }
    }
    // trying to destroy object after quitting
    public void OnDestroy()
    {
        applicationIsQuitting = true;
    }

    /// <summary>
    /// instance control
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            // only one instance of main object
            instance = this;
            Init();
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            // destroing excess
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }

        gameObject.tag = "ObjToDestroy";
    }

    /// <summary>
    /// Manager for controlling checkpoints (saving and loading of checkpont)
    /// </summary>
    public CheckpointManager Checkpoints { get; private set; }

    /// <summary>
    /// Manager for controlling iventory of player (saving and loading of iventory state)
    /// </summary>
    public InventoryManager Inventory { get; private set; }

    /// <summary>
    /// Manager for controlling scene transitions
    /// </summary>
    public SceneLoader Scenes { get; private set; }

    public DialogManager Dialogs { get; private set; }

    /// <summary>
    /// Initialization of all sub-managers
    /// </summary>
    private void Init()
    {
        Checkpoints = GetComponentInChildren<CheckpointManager>();
        if (Checkpoints == null)
        {
            Checkpoints = new GameObject("Checkpoints").AddComponent<CheckpointManager>();
            Checkpoints.transform.parent = transform;
        }

        Inventory = GetComponentInChildren<InventoryManager>();
        if (Inventory == null)
        {
            Inventory = Instantiate(Resources.Load(inventoryConfigPrefabPath, typeof(InventoryManager)), transform) as InventoryManager;
            if (Inventory == null)
            {
                Debug.LogWarning("InventoryManager was not preconfigure");
                Inventory = new GameObject("Inventory").AddComponent<InventoryManager>();
                Inventory.transform.parent = transform;
            }
        }

        Scenes = GetComponentInChildren<SceneLoader>();
        if (Scenes == null)
        {
            Scenes = new GameObject("Scenes").AddComponent<SceneLoader>();
            Scenes.transform.parent = transform;
        }

        Dialogs = GetComponentInChildren<DialogManager>();
        if (Dialogs == null)
        {
            Dialogs = new GameObject("Dialogs").AddComponent<DialogManager>();
            Dialogs.transform.parent = transform;
        }

        // initialization
        if (Checkpoints != null)
        {
            Checkpoints.Init();
        }
        if (Inventory != null)
        {
            Inventory.Init();
        }
        if (Scenes != null)
        {
            Scenes.Init();
        }
        if (Dialogs != null)
        {
            Dialogs.Init();
        }
    }
}
