/*
 * Keeps the closet's two doors from taking clicks while an item is being picked. When either
 * item's pick animation starts, both doors' BoxCollider2D components are turned off, and when it
 * finishes they are turned back on.
 */
using UnityEngine;

public class ClosetPickController : MonoBehaviour
{
    [SerializeField]
    GameObject leftDoor;

    [SerializeField]
    GameObject rightDoor;

    [SerializeField]
    GameObject item1;

    [SerializeField]
    GameObject item2;

    // Use this for initialization
    void Start()
    {
        // Both items feed the same pair of handlers, so a pick on either item behaves the same
        // way. Each item must carry an OnColliderClickInventoryChange.
        item1.GetComponent<OnColliderClickInventoryChange>().onPickAnimationStart += BlockDoors;
        item2.GetComponent<OnColliderClickInventoryChange>().onPickAnimationStart += BlockDoors;
        item1.GetComponent<OnColliderClickInventoryChange>().onPickAnimationFinish += UnblockDoors;
        item2.GetComponent<OnColliderClickInventoryChange>().onPickAnimationFinish += UnblockDoors;
    }

    public void BlockDoors()
    {
        leftDoor.GetComponent<BoxCollider2D>().enabled = false;
        rightDoor.GetComponent<BoxCollider2D>().enabled = false;
    }

    public void UnblockDoors()
    {
        leftDoor.GetComponent<BoxCollider2D>().enabled = true;
        rightDoor.GetComponent<BoxCollider2D>().enabled = true;
    }
}
