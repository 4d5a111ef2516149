/// <summary>
/// Singleton type that declares no members of its own.
/// </summary>
public class NewPlayer : PureSingleton<NewPlayer>
{
}
