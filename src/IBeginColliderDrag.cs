public interface IBeginColliderDrag
{
    void OnBeginColliderDrag();
}
