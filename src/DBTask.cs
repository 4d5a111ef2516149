/// <summary>
/// One task of the Task table. Award1ID/AwardID2/AwardID3 are "gold", "diamond" or an icon; null hides the slot.
/// </summary>
public class DBTask
{
    public int TaskID;
    public string ItemName;
    public string Type;
    public int Amount;
    public string AwardTypeID;
    public int Award;
    public string Describe;
    public string Icon;
    public string Award1ID;
    public int Award1Num;
    public string AwardID2;
    public int Award2Num;
    public string AwardID3;
    public int Award3Num;
}
