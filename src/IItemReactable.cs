public interface IItemReactable
{
    void ReactWithItem(string key);
}
