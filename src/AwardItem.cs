/// <summary>
/// One line of a reward window: item id and amount; isSuiPian marks fragments, isjiqi that the item is now complete.
/// </summary>
public class AwardItem
{
    public int CfgId;
    public int num;
    public int pos;
    public bool isSuiPian;
    public bool isjiqi;

    public AwardItem(int cfgid, int num, int pos = 0, bool isSuiPian = false)
    {
        CfgId = cfgid;
        this.num = num;
        this.pos = pos;
        this.isSuiPian = isSuiPian;
    }
}
