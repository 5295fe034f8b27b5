using UnityEngine;


/// <summary>
/// UI interface for controlling user interface
/// </summary>
public class UIInterfaceController : MonoBehaviour
{

    public static UIInterfaceController Instance;

    [SerializeField]
    private GameObject startMenuCanvas;
    [SerializeField]
    private GameObject mainCanvas;

    [SerializeField]
    private GameObject pauseMenuBack;

    [SerializeField]
    private GameObject fadeScreen;


    [SerializeField]
    private GameObject inventory;



    private Vector3 inventoryStartPos;

    [SerializeField]
    private Vector3 inventoryHidePos;
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            
        }
        inventoryStartPos = inventory.transform.position;
    }


    /// <summary>
    /// Hide the start menu canvas
    /// </summary>
    public void HideMenuCanvas()
    {
        startMenuCanvas.SetActive(false);
    }
    /// <summary>
    /// Open the start menu canvas
    /// </summary>
    public void ShowMenuCanvas()
    {
        startMenuCanvas.SetActive(true);
        pauseMenuBack.SetActive(false);
    }

    /// <summary>
    /// Open the main UI canvas
    /// </summary>
    public void ShowMainCanvas()
    {
        mainCanvas.SetActive(true);
    }

    /// <summary>
    /// Hide the main UI canvas
    /// </summary>
    public void HideMainCanvas()
    {
        mainCanvas.SetActive(false);
        fadeScreen.GetComponent<FadeScreen>().currentCoroutine = null;
    }

    /// <summary>
    /// Move player inventory up
    /// </summary>
    public void MoveInventoryUp()
    {
        inventory.transform.position = inventoryHidePos;
    }
    /// <summary>
    /// Return inventory on start position
    /// </summary>
    public void MoveInventoryDefault()
    {
        inventory.transform.position = inventoryStartPos;
    }
}
