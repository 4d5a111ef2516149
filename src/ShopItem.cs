/*
 * Plain data component holding one shop entry's id, name, grade, price and type.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour
{
    public int cfgid;
    public string itemName;
    public int sketch;
    public double price;
    public int grade;
    public float gold;
    public string type; //道具种类(猫、装饰品,)
}
