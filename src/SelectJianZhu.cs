/*
 * Builds one selectable building card from an XDebris and its DBItem, in one of two layouts, and
 * reports clicks to UIShowJianZhu. Init fills the card and returns it for chaining. ShowDot
 * toggles the dot marker, and a click also calls the new-player guide at step 12 or 22.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SelectJianZhu : MonoBehaviour
{
    public int _pos;
    public int cfgid;
    public XDebris _xDebris;
    public DBItem _dBItem;
    public bool _isShow=false;

    public SelectJianZhu Init(XDebris xDebris,int pos,bool isshow)
    {
        // _pos comes from xDebris.pos; the pos argument only chooses the layout below.
        _pos = xDebris.pos;
        cfgid = xDebris.cfgid;
        _xDebris = xDebris;
        _dBItem = PureSingleton<ZTConfig>.instance.GetDBItem(xDebris.cfgid);
        transform.Find("txt_itemname").GetComponent<Text>().text = _dBItem.ItemName;
        // In the pos 8 layout, num 1 shows the plain icon and hides the price; any other num greys
        // the icon and shows the price through ChangeChinese.
        if (pos == 8)
        {
            if (xDebris.num == 1)
            {
                transform.Find("Btn_item").GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", xDebris.cfgid.ToString());
                transform.Find("price").gameObject.SetActive(false);
            }
            else
            {
                transform.Find("Btn_item").GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", xDebris.cfgid.ToString());
                Material material = Resources.Load<Material>("Materials/ImageGreyShader");
                transform.Find("Btn_item").GetComponent<Image>().material = material;
                transform.Find("price/txt_price").GetComponent<Text>().text= PureSingleton<Transition>.instance.ChangeChinese(_dBItem.Price);
            }
        }
        else
        {
            // The other layout shows charm and a progress pair. num 1 shows Price over Price, for
            // example 500/500; otherwise it shows debrisnum over Price, for example 120/500, with
            // a grey icon.
            transform.Find("txt_meili").GetComponent<Text>().text = _dBItem.Charmvalue.ToString();
            if (xDebris.num == 1)
            {
                transform.Find("Btn_item").GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", xDebris.cfgid.ToString());
                transform.Find("txt_num").GetComponent<Text>().text = _dBItem.Price.ToString();
                transform.Find("sum").GetComponent<Text>().text = $"/{_dBItem.Price}";
            }
            else
            {
                transform.Find("Btn_item").GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", xDebris.cfgid.ToString());
                Material material = Resources.Load<Material>("Materials/ImageGreyShader");
                transform.Find("Btn_item").GetComponent<Image>().material = material;
                transform.Find("txt_num").GetComponent<Text>().text = xDebris.debrisnum.ToString();
                transform.Find("sum").GetComponent<Text>().text = $"/{_dBItem.Price}";
            }
        }
        // Adds a ButtenScale component each time Init runs, then hooks the click on the button.
        transform.Find("Btn_item").gameObject.AddComponent<ButtenScale>().GetComponent<Button>().onClick.AddListener(Onclick);
        ShowDot(isshow);
        return this;
    }

    public void ShowDot(bool isShow)
    {
        _isShow = isShow;
        transform.Find("dot").gameObject.SetActive(isShow);
    }

    void Onclick()
    {
        AudioController.Instance.SoundPlay("xuanzejianzhu",1.0f);
        // Tells UIShowJianZhu which card was picked. Guide steps 12 and 22 call different confirm
        // methods; other steps do nothing more.
        WindowManager.GetInstance().Get<UIShowJianZhu>().ShoeDot(this);
        if (PureSingleton<DataManager>.instance.CurRole.step == 12)
        {
            WindowManager.GetInstance().Get<UINewPlayerMask>().JianZhuconfirm();
        }
        else if(PureSingleton<DataManager>.instance.CurRole.step == 22)
        {
            WindowManager.GetInstance().Get<UINewPlayerMask>().LuDengQueRen();
        }
    }
}
