/*
 * Destroys its own GameObject after a delay started by Init: 3 seconds by default, or the given
 * time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Навешивается на префаб и врерменной затычкой уничтожается
/// </summary>
public class DestroyAfterTime : MonoBehaviour
{
    public void Init()
    {
        StartCoroutine(DestroyObject(3.0f));
    }
    public void Init(float destroyTime)
    {
        StartCoroutine(DestroyObject(destroyTime));
    }

    IEnumerator DestroyObject(float destroyTime)
    {
        yield return new WaitForSeconds(destroyTime);
        // Removes the whole GameObject, not only this component.
        Destroy(gameObject);
    }
}
