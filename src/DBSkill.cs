/// <summary>
/// A race skill. Grade is how strongly it is recommended.
/// </summary>
public class DBSkill
{
    public int CfgId;
    public string ItemName;
    public int Grade;
    public string Icon;
    public string Buffer;
    public string Describe;
}
