/*
 * On a pointer press over the collider, plays a pickup sound if the object has none and spawns the
 * inventory's item pick effect. It then applies every InventoryChangeObject on the object, plus an
 * optional checkpoint change. Without ignoreItemPickAnimation, those changes wait until a
 * coroutine has moved the object close to a fixed point below the origin. onPickAnimationStart and
 * onPickAnimationFinish are called around that movement. Start finds the inventory GameObject by
 * its "Inventory" tag.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Collider2D))]
[RequireComponent(typeof(InventoryChangeObject))]
public class OnColliderClickInventoryChange : MonoBehaviour, IPointerDownHandler
{
    private GameObject inventory;

    public bool ignoreItemPickAnimation;

    public System.Action onPickAnimationStart, onPickAnimationFinish;
    
    void Start()
    {                     
        inventory = GameObject.FindGameObjectWithTag("Inventory").gameObject;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        PlayDefaultSoundIfNeeded();

        // The tagged inventory object needs a UIInventory component with itemPickEffect assigned.
        GameObject effect = Instantiate(inventory.GetComponent<UIInventory>().itemPickEffect, transform.position, Quaternion.identity);
        effect.AddComponent<DestroyAfterTime>();
        effect.GetComponent<DestroyAfterTime>().Init(1);
        
        if (!ignoreItemPickAnimation) StartCoroutine(AnimationProcess());
        else
        {
            foreach (var item in GetComponents<InventoryChangeObject>())
            {
                item.ChangeInventory();
            }
            if (GetComponent<OnColliderClickCheckpointChange>() != null)
                GetComponent<OnColliderClickCheckpointChange>().ChangeCheckpoint();
        }
    }

    private void PlayDefaultSoundIfNeeded()
    {
        // OnClickSoundPlay is added only when absent, so this path plays the default pickup sound
        // only on the first press. An object that already has its own OnClickSoundPlay gets no
        // sound from here.
        if (gameObject.GetComponent<OnClickSoundPlay>() == null)
        { 
            gameObject.AddComponent<OnClickSoundPlay>();
            gameObject.GetComponent<OnClickSoundPlay>().sound = SimpleQuest.Instance.Inventory.defaultPickupSound;
            gameObject.GetComponent<OnClickSoundPlay>().PlaySound();
        }
    }

    IEnumerator AnimationProcess()
    {
        // The target is (0, -6, 0) in world space, not relative to the object.
        Vector3 targetPos = -6 * Vector3.up;

        if (onPickAnimationStart != null)
            onPickAnimationStart();

        // Stops once within 1 unit, so the object ends up to 1 unit short of the target. Example:
        // starting 16 units away at 30 units per second, it covers 15 units in about 0.5 s.
        while (Vector3.Distance(transform.position, targetPos) >= 1f)
        {
            float step = Time.deltaTime * 30f;
            transform.position = Vector3.MoveTowards(transform.position, targetPos, step);

            yield return null;
        }

        foreach (var item in GetComponents<InventoryChangeObject>())
        {
                item.ChangeInventory();
        }

        if (GetComponent<OnColliderClickCheckpointChange>() != null)
        {
            GetComponent<OnColliderClickCheckpointChange>().ChangeCheckpoint();
        }

        if (onPickAnimationFinish != null)
            onPickAnimationFinish();
    }
    
}
