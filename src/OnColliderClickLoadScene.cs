/*
 * On a pointer press over the collider, invokes OnReact if set, then asks the SceneLoadByName on
 * the same object to load its scene. Listeners therefore run before the load request.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Collider2D))]
[RequireComponent(typeof(SceneLoadByName))]
public class OnColliderClickLoadScene : MonoBehaviour, IPointerDownHandler
{
    public delegate void VoidDelegate();

    public VoidDelegate OnReact;

    private void ClickPress()
    {
        GetComponent<SceneLoadByName>().Load();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (OnReact != null)
        {
            OnReact();
        }

        ClickPress();
    }
}
