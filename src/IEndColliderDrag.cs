public interface IEndColliderDrag
{
    void OnEndColliderDrag();
}
