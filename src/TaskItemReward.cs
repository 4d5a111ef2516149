/*
 * Inspector-set text fields showing one reward's id and amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskItemReward : MonoBehaviour {
    public Text id;
    public Text amount;
}
