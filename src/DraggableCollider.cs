/*
 * Lets an object with a 2D collider be dragged with the mouse, draws its sprite on top while held,
 * then snaps it back to where it began and notifies IBeginColliderDrag and IEndColliderDrag
 * components on the same object.
 */
using UnityEngine.EventSystems;
using UnityEngine;
[RequireComponent(typeof(Collider2D))]
public class DraggableCollider : MonoBehaviour
{
    private Vector3 offset;
    public Vector3 startPosition;

    private SpriteRenderer sr;

    private int sortingOrder;

    private bool startPosDetermined = false;

    // Use this for initialization

    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
    }
    void Start()
    {
        startPosition = gameObject.transform.position;
        startPosDetermined = true;
    }

    void OnMouseDown()
    {
        if (sr != null)
        {
            sortingOrder = sr.sortingOrder;
            // 32767 is the highest sortingOrder value, so the sprite draws above others in its
            // layer; the old order is put back on mouse up.
            sr.sortingOrder = 32767;
        }

        // Keeping the grab offset stops the object from jumping its pivot under the cursor; z 10
        // is the depth at which the screen point is mapped into the world.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10)); // distance from the camera
        foreach (IBeginColliderDrag drag in GetComponents<IBeginColliderDrag>())
        {
            drag.OnBeginColliderDrag();
        }
    }

    void OnDisable()
    {
        // Resets only after Start has stored a position, so a disable before Start does not move
        // the object to the zero default.
        if (startPosDetermined)
        {
            gameObject.transform.position = startPosition;
        }
    }

    void OnMouseDrag()
    {
        Vector3 mouseScreenPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10); // distance from the camera
        Vector3 pos = Camera.main.ScreenToWorldPoint(mouseScreenPos) + offset;
        transform.position = pos;
    }
    void OnMouseUp()
    {
        if (sr != null)
        {
            sr.sortingOrder = sortingOrder;
        }

        gameObject.transform.position = startPosition;
        foreach (IEndColliderDrag drag in GetComponents<IEndColliderDrag>())
        {
            drag.OnEndColliderDrag();
        }
    }

}
