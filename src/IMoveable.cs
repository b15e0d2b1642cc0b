/// <summary>
/// Something that moves by itself each frame at MoveSpeed.
/// </summary>
public interface IMoveable
{
    float MoveSpeed { get; set; }
    void Move();
}
