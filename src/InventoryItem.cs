/*
 * Serialized data for one item: its key, its icon and, when canCombine is set, the key of the item
 * it combines with and the key of the resulting item. Each field is exposed through a read-only
 * property.
 */
using UnityEngine;

public class InventoryItem : MonoBehaviour
{
    [SerializeField]
    private string key;

    [SerializeField]
    private Sprite icon;

    [SerializeField]
    private bool canCombine;

    [SerializeField]
    private string combineItemKey;

    [SerializeField]
    private string resultItemKey;

    public string Key => key;

    public Sprite Icon => icon;

    public bool CanCombine => canCombine;

    public string CombineItemKey => combineItemKey;

    public string ResultItemKey => resultItemKey;
}
