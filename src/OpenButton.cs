/*
 * Forwards a click on this collider to the lock's OpenPress check.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class OpenButton : MonoBehaviour
{
    [SerializeField]
    private Lock371 lock371;

    private void OnMouseDown()
    {
        lock371.OpenPress();
    }
}
