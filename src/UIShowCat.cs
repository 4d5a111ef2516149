/*
 * Popup that shows one sprite with a caption: either the item name from ZTConfig (Init) or a fixed
 * prefix plus the describe text (InitShowOrnament). Both return the window for chaining and send
 * both buttons to CloseWin, which also closes the UIFewBlackBG window.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShowCat : BaseWnd
{
    private MyAtlasManager sprites = MyAtlasManager.Instance();
    public UIShowCat Init(string SpriteAtlas, int cfgid)
    {
        // The sprite name is the cfgid as text, looked up in whichever atlas the caller names.
        transform.Find("catIcon").GetComponent<Image>().sprite = GetSprite(SpriteAtlas, cfgid.ToString());
        transform.Find("txt_name").GetComponent<Text>().text = PureSingleton<ZTConfig>.instance.GetDBItem(cfgid).ItemName;
        transform.Find("Btn_show").GetComponent<Button>().onClick.AddListener(CloseWin);
        transform.Find("Btn_close").GetComponent<Button>().onClick.AddListener(CloseWin);
        return this;
    }

    public UIShowCat InitShowOrnament(string SpriteAtlas, int cfgid,string describe)
    {
        transform.Find("catIcon").GetComponent<Image>().sprite = GetSprite(SpriteAtlas, cfgid.ToString());
        transform.Find("txt_name").GetComponent<Text>().text = "收益加成+ "+ describe;
        transform.Find("Btn_show").GetComponent<Button>().onClick.AddListener(CloseWin);
        transform.Find("Btn_close").GetComponent<Button>().onClick.AddListener(CloseWin);
        return this;
    }

    Sprite GetSprite(string SpriteAtlas, string spriteName)
    {
        return sprites.LoadSprite(SpriteAtlas, spriteName);
    }
    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("CloseWin");
        WindowManager.GetInstance().Close<UIFewBlackBG>();
        WindowManager.GetInstance().Close<UIShowCat>();
    }
}
