/*
 * Holds an item's name, count and config id as public fields.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PropItem : MonoBehaviour
{
    public string itemName;
    public int num;
    public int cfgid;
}
