/// <summary>
/// The upgrade to box level CfgId: its gold price and the dog grade it needs.
/// </summary>
public class DBUpgrade
{
    public int CfgId;
    public int Price;
    public int GradeBox;
}
