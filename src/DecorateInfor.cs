/*
 * Shows one decoration entry for a config id: it loads the item record and its atlas sprite,
 * resets and fills three child icon slots, and makes the main icon clickable only if the id is a
 * key in DataManager's DicProItems. When it is, the button opens the item view with the record;
 * otherwise the button's listeners are cleared and a material from Resources is applied. Refresh
 * re-runs Init with the stored id, so Init has to be called before it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DecorateInfor : MonoBehaviour
{
    /// <summary>
    /// Each panel owns its own atlas loader, which LoadSprite uses for the main icon.
    /// </summary>
    private MyAtlasManager sprite=new MyAtlasManager();
    private Image DogIcon;
    private Image icon_shipin1;
    private Image icon_shipin2;
    private Image icon_shipin3;
    private DBItem _dBItem;
    private Transform Icon1;
    private Transform Icon2;
    private Transform Icon3;
    private int _cfgid;

    private int cfgid1;
    private int cfgid2;
    private int cfgid3;
    public void Init(int cfgid)
    {
        _cfgid = cfgid;
        _dBItem = PureSingleton<ZTConfig>.instance.GetDBItem(cfgid);
        DogIcon = transform.Find("DogIcon").GetComponent<Image>();
        Icon1 = transform.Find("Icon1");
        Icon2 = transform.Find("Icon2");
        Icon3 = transform.Find("Icon3");
        // ResetStete reads the children of Icon1..Icon3, so it can only run after they are found
        // here, and it runs before each ShiPinItem.Init so every slot starts from the same
        // visibility.
        ResetStete();
        icon_shipin1 = transform.Find("Icon1/icon_shipin").GetComponent<Image>();
        icon_shipin2 = transform.Find("Icon2/icon_shipin").GetComponent<Image>();
        icon_shipin3 = transform.Find("Icon3/icon_shipin").GetComponent<Image>();
        // The sprite is looked up by the record's CfgId turned into a string, e.g. 1203 becomes
        // "1203".
        DogIcon.sprite = LoadSprite("DogSpriteAtlas", _dBItem.CfgId);
        if (PureSingleton<DataManager>.instance.DicProItems.ContainsKey(cfgid))
        {
           
            // Listeners are removed before ShowItem is added, so repeated Init calls through
            // Refresh leave only one click handler.
            DogIcon.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
            DogIcon.gameObject.GetComponent<Button>().onClick.AddListener(ShowItem);
            // Clearing the material puts the Image back on its default UI material, undoing the
            // one set in the other branch.
            DogIcon.material = null;
        }
        else
        {
            // No listener is added in this branch, so clicking the icon does nothing.
            DogIcon.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
            DogIcon.material= Resources.Load<Material>("Materials/ColorSprites");
        }
        Icon1.GetComponent<ShiPinItem>().Init(_dBItem.Sketch1,Icon1, "0.5%", true,1);
        Icon2.GetComponent<ShiPinItem>().Init(_dBItem.Sketch2, Icon2, "1%", true, 1);
        Icon3.GetComponent<ShiPinItem>().Init(_dBItem.Sketch3, Icon3, "1.5%", true, 1);
    }
    public void Refresh()
    {
        // Reuses the id from the last Init; if Init never ran, _cfgid is still 0.
        Init(_cfgid);
    }
    /// <summary>
    /// 将所有界面  怀想 回归本质，为当前拼排服务
    /// </summary>
    private void ResetStete()
    {
        // For each slot, child 1 is shown and both children of child 2 are hidden, so every slot
        // needs at least three children and child 2 needs at least two.
        Icon1.GetChild(1).gameObject.SetActive(true);
        Icon1.GetChild(2).GetChild(0).gameObject.SetActive(false);
        Icon1.GetChild(2).GetChild(1).gameObject.SetActive(false);

        Icon2.GetChild(1).gameObject.SetActive(true);
        Icon2.GetChild(2).GetChild(0).gameObject.SetActive(false);
        Icon2.GetChild(2).GetChild(1).gameObject.SetActive(false);

        Icon3.GetChild(1).gameObject.SetActive(true);
        Icon3.GetChild(2).GetChild(0).gameObject.SetActive(false);
        Icon3.GetChild(2).GetChild(1).gameObject.SetActive(false);
    }
    /// <summary>
    /// 判断当前配方是否有，存在碎片达到一张武力卡的条件，然后是否有当前卡牌，且存在碎片，如果存在碎片则将碎片显示出来
    /// </summary>
    private int IsUse(int cfgid)
    {
        // Returns 1 when the debris entry exists with num 1 and 2 when it exists with num 0; a
        // missing entry or any other count, e.g. num 4, gives 3.
        if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(cfgid)&&PureSingleton<DataManager>.instance.DicDebris[cfgid].num == 1)
        {
            return 1;
        }
        else if(PureSingleton<DataManager>.instance.DicDebris.ContainsKey(cfgid) && PureSingleton<DataManager>.instance.DicDebris[cfgid].num == 0)
        {
            return 2;
        }
        else
        {
            return 3;
        }
    }
    private Sprite LoadSprite(string AtlasName, int cfgid)
    { 
        return sprite.LoadSprite(AtlasName,cfgid.ToString());
    }
    private void ShowItem()
    {
        // Passes the record loaded by the most recent Init.
        MonoSingletion<UIButten>.Instance.OpenUIShowDog(_dBItem);
    }

}
