using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 猫咪UI中的宠物道具信息展示
/// </summary>
public class ShowNobilityCatInfor : MonoBehaviour
{
    /// <summary>
    /// Start needs a scene object named UICanvas and a child Btn_Icon with a Button.
    /// </summary>
    Button Btn_ShowCatInfor;
    Transform UICanvas;
    // Start is called before the first frame update
    void Start()
    {
        UICanvas = GameObject.Find("UICanvas").transform;
        transform.Find("Btn_Icon").GetComponent<Button>().onClick.AddListener(delegate { ShowCat(); });
    }
    private void ShowCat()
    {
       
    }
}
