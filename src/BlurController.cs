/*
 * Switches a fixed list of sprite objects between a blur material and a default material each time
 * BlurControll is called, keeping the current state in a flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BlurController : MonoBehaviour
{
    [SerializeField]
    private Material blurMaterial;

    [SerializeField]
    private Material defaultMaterial;

    [SerializeField]
    private List<GameObject> bluredItems;

    private bool blurActive;

    public void BlurControll()
    {
        if (!blurActive)
        {
            BlurElements();
        }
        else
        {
            UnblurElements();
        }
        // The flag starts false, so the first call blurs and the next one restores the default
        // material.
        blurActive = !blurActive;
    }

    private void BlurElements()
    {
        foreach (var item in bluredItems)
        {
            item.GetComponent<SpriteRenderer>().material = blurMaterial;
        }
    }

    private void UnblurElements()
    {
        foreach (var item in bluredItems)
        {
            item.GetComponent<SpriteRenderer>().material = defaultMaterial;
        }
    }
}
