/*
 * Nickname editing window opened from UIPlayerInfor. Init wires the close and confirm buttons.
 * Affirm runs Sensitivity on the typed name. A rejected name only updates the explanation text. An
 * accepted name is written to the player panel and the current role, then both this window and its
 * UIFewBlackBG backdrop close.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAmendNickName : BaseWnd
{
    InputField InputName;

    UIPlayerInfor playerInfor;

    public Text txt_explain;

    /// <summary>
    /// Must be called before use; it stores the player panel that Affirm writes the new nickname
    /// into.
    /// </summary>
    public UIAmendNickName Init(UIPlayerInfor playerInfor)
    {
        this.playerInfor = playerInfor;
        InputName = transform.Find("NickName").GetComponent<InputField>();
        txt_explain = transform.Find("txt_explain").GetComponent<Text>();
        transform.Find("Btn_Close").GetComponent<Button>().onClick.AddListener(CloseWin);
        transform.Find("Btn_Affirm").GetComponent<Button>().onClick.AddListener(Affirm);
        return this;
    }

    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("CloseWin", 1f);
        WindowManager.GetInstance().Close<UIFewBlackBG>();
        WindowManager.GetInstance().Close<UIAmendNickName>();
    }
    void Affirm()
    {
        // On a failed check the window stays open for another try.
        if (!Sensitivity())
        {
            txt_explain.text = "请输入6字符以内的合规昵称！";
            return;
        }
        txt_explain.text = "恭喜修改昵称成功！";
        // The name goes into three places in order: the info panel label, CurRole.nickname, then
        // GameControl's own nickname display.
        playerInfor.txt_NickName.text = InputName.text;
        PureSingleton<DataManager>.instance.CurRole.nickname = InputName.text;
        MonoSingletion<GameControl>.Instance.Shownickname();
        WindowManager.GetInstance().Close<UIFewBlackBG>();
        WindowManager.GetInstance().Close<UIAmendNickName>();
    }

    /// <summary>
    /// 敏感字符检测
    /// </summary>
    bool Sensitivity()
    {
        string inputName = InputName.text;
        // Rejects names containing any character from a fixed list or a space, and names that are
        // empty or longer than six UTF-16 characters. For example "小狗狗" has length 3 and passes;
        // seven characters fail.
        if (inputName.Contains("妈") || inputName.Contains("马") || inputName.Contains("死") || inputName.Contains("逼") || inputName.Contains("草") || inputName.Contains("操") || inputName.Contains("艹") ||
            inputName.Contains("靠") || inputName.Contains("日") || inputName.Contains("奸") || inputName.Contains("爸") || inputName.Contains("比") || inputName.Contains(" ") || inputName.Length > 6 || inputName.Length <= 0)
        {
            return false;
        }
        return true;
    }
}
