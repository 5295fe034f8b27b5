/*
 * Hides the main UI canvas when its scene starts.
 */
using UnityEngine;

public class HideUICanvasOnStart : MonoBehaviour
{
    private void Start()
    {
        UIInterfaceController.Instance.HideMainCanvas();
    }
}
