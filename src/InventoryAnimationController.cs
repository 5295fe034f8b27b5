/*
 * Plays the open or close clip on the inventory object's Animation and swaps which of two fields
 * is active. invOpened records the current state for other scripts, which reach it through the
 * static Instance. Start must run before either method, because anim is fetched there.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryAnimationController : MonoBehaviour
{
    public static InventoryAnimationController Instance;

    public GameObject inventoryObject;

    public GameObject openInvField;

    public GameObject closeInvField;

    private Animation anim;

    public bool invOpened;

    private void Awake()
    {
        // The first instance claims Instance; later ones leave it unchanged but are not destroyed.
        if (Instance == null) Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        anim = inventoryObject.GetComponent<Animation>();
    }

    public void OpenInventory()
    {
        anim.clip = anim.GetClip("InventoryOpen");
        anim.Play();
        openInvField.SetActive(false);
        closeInvField.SetActive(true);
        invOpened = true;
    }

    public void CloseInventory()
    {
        anim.clip = anim.GetClip("InventoryClose");
        anim.Play();
        openInvField.SetActive(true);
        closeInvField.SetActive(false);
        invOpened = false;
    }

    
}
