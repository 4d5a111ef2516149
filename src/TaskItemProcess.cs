/*
 * Inspector-set task id with text fields for current and target progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskItemProcess : MonoBehaviour {
    public int taskID;
    public Text now;
    public Text target;

}
