/// <summary>
/// One line of the home task banner; rows are tried in CfgId order. TargetNext is the stage the row stands for.
/// </summary>
public class DBTaskSort
{
    public int CfgId;
    public int TaskID;
    public string Type;
    public int TargetNext;
    public string Describe;
}
