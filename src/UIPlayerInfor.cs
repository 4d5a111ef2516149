/*
 * Shows the current player's profile: Init looks up its child widgets by name, wires the close and
 * nickname buttons, writes mood and charm once, then calls Show. Show fills nickname, grade,
 * diamonds, gold and ranking from the current role and ranking data in DataManager. For ranks 1 to
 * 3 it shows a medal sprite; any other rank hides the icon and prints the rank as text.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class UIPlayerInfor : BaseWnd
{
    private Image rankingIcon;
    public Text txt_NickName;
    private Text txt_Grade;
    private Text txt_diamondNum;
    private Text txt_Rabking;
    private Text txt_GoldNum;
    private Button Btn_close;
    private Button Btn_NickName;
    /// <summary>
    /// Must run before Show, because Show reads the fields assigned here; returns this so the
    /// opener can chain the call.
    /// </summary>
    public UIPlayerInfor Init()
    {
        rankingIcon = transform.Find("rankingIcon").GetComponent<Image>();
        txt_NickName = transform.Find("txt_NickName").GetComponent<Text>();
        txt_Grade = transform.Find("txt_Grade").GetComponent<Text>();
        txt_diamondNum = transform.Find("txt_diamondNum").GetComponent<Text>();
        txt_Rabking = transform.Find("txt_Rabking").GetComponent<Text>();
        txt_GoldNum = transform.Find("txt_GoldNum").GetComponent<Text>();
        Btn_close = transform.Find("Btn_close").GetComponent<Button>();
        Btn_NickName = transform.Find("Btn_NickName").GetComponent<Button>();
        Btn_close.onClick.AddListener(CloseWin);
        Btn_NickName.onClick.AddListener(OpwnAmendNickName);
        // Mood and charm are written only here, so Show does not refresh them.
        transform.Find("txt_xinqing").GetComponent<Text>().text = PureSingleton<DataManager>.instance.CurRole.moodvalue.ToString();
        transform.Find("txt_meili").GetComponent<Text>().text = PureSingleton<DataManager>.instance.CurRole.charmvalue.ToString();
        Show();
        return this;
    }
	private void Show()
	{
		txt_NickName.text = PureSingleton<DataManager>.instance.CurRole.nickname;
		// The grade is prefixed with "L", so grade 5 reads "L5".
		txt_Grade.text = "L" + PureSingleton<DataManager>.instance.CurRole.grade;
		txt_diamondNum.text = PureSingleton<Transition>.instance.ChangeChinese(PureSingleton<DataManager>.instance.CurRole.diamondnum);
		txt_GoldNum.text = PureSingleton<Transition>.instance.ChangeChinese(PureSingleton<DataManager>.instance.CurRole.goldnum);
		// Only selfRanking[0] is read here. Ranks 1, 2 and 3 pick sprites dia1, dia2 and dia3 and
		// return early, so txt_Rabking keeps its prefab text in those cases.
		if (PureSingleton<DataManager>.instance.selfRanking[0] == 1)
		{
			rankingIcon.sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", "dia1");
			return;
		}
		if (PureSingleton<DataManager>.instance.selfRanking[0] == 2)
		{
			rankingIcon.sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", "dia2");
			return;
		}
		if (PureSingleton<DataManager>.instance.selfRanking[0] == 3)
		{
			rankingIcon.sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", "dia3");
			return;
		}
		// Any other value, such as 4, hides the medal and prints "第4名".
		rankingIcon.gameObject.SetActive(false);
		txt_Rabking.text = string.Format("第{0}名", PureSingleton<DataManager>.instance.selfRanking[0]);
	}
	private void OpwnAmendNickName()
    {
        AudioController.Instance.SoundPlay("OpenWin");
        // Passes this window itself to OpenGaiNickName.
        MonoSingletion<UIButten>.Instance.OpenGaiNickName(this);
    }
    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("CloseWin");
        // Closes the Black window before this one.
        WindowManager.GetInstance().Close<Black>();
        WindowManager.GetInstance().Close<UIPlayerInfor>();
    }
}
