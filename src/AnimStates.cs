/// <summary>
/// Animation states; the members take the values zero through four in declaration order.
/// </summary>
public enum AnimStates
{
    JieFeiPan,
    Move,
    Idle,
    Fangengtou,
    Diaogutou,
}
