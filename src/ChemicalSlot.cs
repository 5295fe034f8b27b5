/*
 * Shows one potion sprite in a drop slot and records which potion it holds and whether it is
 * filled. ChemicalMachine.React reads this state and resets it through Hide.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
[RequireComponent(typeof(SpriteRenderer))]
public class ChemicalSlot : MonoBehaviour
{
    [SerializeField]
    private Sprite GreenPotion;
    [SerializeField]
    private Sprite OrangePotion;
    [SerializeField]
    private Sprite BrownPotion;

    public ChemicalPotions potion { get; private set; }
    public bool IsSlotActive { get; private set; }

    SpriteRenderer sr;
    public void Show(ChemicalPotions potion)
    {
        this.potion = potion;
        // The renderer is fetched on first use because the class has no Awake, and Show and Hide
        // may be called in either order.
        if (sr == null)
        {
            sr = GetComponent<SpriteRenderer>();
        }
        switch (potion)
        {
            case ChemicalPotions.GREEN:
                sr.sprite = GreenPotion;
                break;
            case ChemicalPotions.ORANGE:
                sr.sprite = OrangePotion;
                break;
            case ChemicalPotions.BROWN:
                sr.sprite = BrownPotion;
                break;
        }
        sr.enabled = true;
        IsSlotActive = true;
        // Plays the parent's AudioSource, so a slot must sit under an object that has one.
        transform.parent.GetComponent<AudioSource>().Play();
    }
    public void Hide()
    {
        if (sr == null)
        {
            sr = GetComponent<SpriteRenderer>();
        }
        sr.enabled = false;
        IsSlotActive = false;
    }
}
