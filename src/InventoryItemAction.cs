public enum InventoryItemAction
{
    ADD,
    REMOVE
}
