/// <summary>
/// The experience needed to leave player level CfgId.
/// </summary>
public class DBExp
{
    public int CfgId;
    public int Exp;
}
