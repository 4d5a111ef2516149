/*
 * Plain data component holding an item name and three bonus texts.
 */
using UnityEngine;

public class OrnamentItem : MonoBehaviour
{
    public string itemName;     //物品名字
    public string decorte1;     //第一个加成信息
    public string decorte2;     //第二个加成信息
    public string decorte3;     //第三个加成信息

}
