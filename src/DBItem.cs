/// <summary>
/// One item of the Item table: box, dog, noble dog, accessory, toy, care item, building or market tier.
/// Price is the gold price, the fragments needed to unlock, or the market price multiplier, by type.
/// </summary>
public class DBItem
{
    public int CfgId;
    public string ItemName;
    public string Type;
    public int Grade;
    public int Pos;
    public float Price;
    public float Earnings;
    public int Charmvalue;
    public int Sketch1;
    public int Sketch2;
    public int Sketch3;
    public string Sound;
    public float Zoom;
}
