/*
 * Holds one entry's debris record, item record and position.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeItemInfor : MonoBehaviour
{
    public XDebris xDebris;
    public DBItem dBItem;
    public int pos;
}
