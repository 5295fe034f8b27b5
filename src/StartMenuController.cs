/*
 * On Start hides the main UI canvas and shows the menu canvas.
 */
using UnityEngine;

public class StartMenuController : MonoBehaviour
{
    public GameObject[] itemSlots;

    private void Start()
    {
        UIInterfaceController.Instance.HideMainCanvas();
        UIInterfaceController.Instance.ShowMenuCanvas();
    }
}
