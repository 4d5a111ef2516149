using UnityEngine;

/// <summary>
/// Plain data for one pet. pos is the shelf slot it occupies.
/// </summary>
public class CatObj : MonoBehaviour
{
    public string Name;//宠物名字
    public int grade;//宠物类型（普通宠物或珍稀宠物）
    public int cfgid;//id
    public float earnings;//收益
    public double price;//购买价格
    public string type;//宠物种类（猫或狗）
    public int pos;//宠物所在货架
    //该宠物有无配件
    public bool accessories1;
    public bool accessories2;
    public bool accessories3;

}
