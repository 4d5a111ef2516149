/// <summary>
/// The reward shown for one stage of a tiered task (28, 29).
/// </summary>
public class DBTaskAward
{
    public int TaskID;
    public int Stage;
    public string Award1ID;
    public int Award1Num;
    public string AwardID2;
    public int Award2Num;
    public string AwardID3;
    public int Award3Num;
}
