public interface IBeforeEndDrag
{
    void BeforeEndDrag();
}
