/*
 * Acts as one keypad key for the red box. While the opened flag in PlayerPrefs is still 0, a press
 * shows the active sprite and sends buttonNumber to the RedboxManager on the grandparent.
 * Releasing the key restores the idle sprite in every case.
 */
using UnityEngine;

public class RedboxButton : MonoBehaviour
{
    public Sprite inactiveState;
    public Sprite activeState;
    public int buttonNumber;
    private RedboxManager manager;

    private void Awake()
    {
        manager = transform.parent.parent.GetComponent<RedboxManager>();
    }
    private void OnMouseDown()
    {
        if (PlayerPrefs.GetInt("Scene4BoxOpened") == 0)
        {
            GetComponent<SpriteRenderer>().sprite = activeState;
            manager.EnterNumber(buttonNumber);
        }
    }
    private void OnMouseUp()
    {
        GetComponent<SpriteRenderer>().sprite = inactiveState;
    }
}
