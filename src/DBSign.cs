/// <summary>
/// One day of the sign-in streak; only the key is used.
/// </summary>
public class DBSign
{
    public int CfgId;
}
