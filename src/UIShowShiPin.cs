/*
 * Popup for one item drawn from ShiPinSpriteAtlas: Init fills the icon, name, Charmvalue and the
 * caller's jiacheng text, prefixing both numbers with "+", wires the close button and returns the
 * window. CloseWin also closes UIFewBlackBG.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIShowShiPin : BaseWnd
{
	private Transform icon_item;
	private Transform txt_name;
	private Transform txt_meilizhi;
	private Transform txt_jiacheng;
	private Transform Btn_close;
	/// <summary>
	/// Created with new rather than through MyAtlasManager.Instance() as in the other windows.
	/// </summary>
	MyAtlasManager sprite = new MyAtlasManager();
	public UIShowShiPin Init(DBItem dBItem,string jiacheng)
	{
		transform.Find("icon_item").GetComponent<Image>().sprite = LoadSprite("ShiPinSpriteAtlas", dBItem.CfgId);
		transform.Find("txt_name").GetComponent<Text>().text = dBItem.ItemName;
		transform.Find("txt_meilizhi").GetComponent<Text>().text = string.Format("+{0}", dBItem.Charmvalue);
		transform.Find("txt_jiacheng").GetComponent<Text>().text = string.Format("+{0}", jiacheng);
		transform.Find("Btn_close").GetComponent<Button>().onClick.AddListener(CloseWin);
		return this;
	}
	public override void CloseWin()
	{
		WindowManager.GetInstance().Close<UIFewBlackBG>();
		WindowManager.GetInstance().Close<UIShowShiPin>();
	}

	//精灵赋值
	private Sprite LoadSprite(string AtlasName,int cfgid)
    {
		return sprite.LoadSprite(AtlasName,cfgid.ToString());
    }
}
