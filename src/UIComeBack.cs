/*
 * Shows an amount, and on close adds it to the role's goldnum, doubled while the Btn_Guanggao
 * toggle is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIComeBack : BaseWnd
{
    private Text txt_num;
    private double num;

    public UIComeBack Init(double _num)
    {
        num = _num;
        transform.Find("txt_awake").GetComponent<Text>().text = Transition.instance.ChangeChinese(num);
        // Both Btn_Affirm and Btn_close lead to CloseWin, so either one pays out.
        transform.Find("Btn_Affirm").GetComponent<Button>().onClick.AddListener(CloseWin);
        transform.Find("Btn_close").GetComponent<Button>().onClick.AddListener(CloseWin);
        transform.Find("Btn_Guanggao").GetComponent<Button>().onClick.AddListener(BtnGuanggao);
        duihao = transform.Find("Btn_Guanggao").GetChild(0);
        return this;
    }
    /// <summary>
    /// Starts true, so closing without touching the toggle pays double. For example, a num of 500
    /// adds 1000.
    /// </summary>
    bool isGuanggao = true;
    private Transform duihao;
    public override void CloseWin()
    {
        if (isGuanggao)
        {
            DataManager.instance.CurRole.goldnum += 2 * num;
            WindowManager.GetInstance().Close<UIComeBack>();
        }
        else
        {
            DataManager.instance.CurRole.goldnum += num;
            WindowManager.GetInstance().Close<UIComeBack>();
        }
    }
    void BtnGuanggao()
    {
        // Each press flips the flag, and the duihao child's visibility follows it.
        isGuanggao = !isGuanggao;
        if (isGuanggao)
        {
            duihao.gameObject.SetActive(true);
        }
        else
        {
            duihao.gameObject.SetActive(false);
        }
    }
}
