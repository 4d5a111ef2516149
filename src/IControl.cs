/// <summary>
/// Contract pairing a Spawn call with a matching UnSpawn call, neither taking arguments.
/// </summary>
public interface IControl
{
    void Spawn();
    void UnSpawn();
}
