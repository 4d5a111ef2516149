/*
 * Shows a preview window for one dog item: it spawns the dog's model at the window's note anchor,
 * fills in the item name, the player's charm and three accessory icons, and closes from its close
 * button. The model is created hidden and only switched on by CreatDOG after a one-shot timer,
 * which CloseWin clears before destroying the model. ShowShiPin sets each accessory child on or
 * off from DicDebris, and ShowDress reapplies it to the same model.
 */
using LitJson;
using UnityEngine.UI;
using UnityEngine;


public class UIShowDog : BaseWnd
{
    Transform icon_catIcon,txt_name,txt_meilizhi;
    Transform Icon1;
    Transform Icon2;
    Transform Icon3;
    GameObject dogModel;
    DBItem _dBItem;


    Vector3 modelAngles=new Vector3(7, -155f, 0);
    Vector3 offect = new Vector3(0f, 0f, -1f);
    MyAtlasManager sprite = new MyAtlasManager();

    public UIShowDog Init(DBItem dBItem)
    {
        AudioController.Instance.SoundPlay("OpenWin", 1);
        _dBItem = dBItem;
        GameObject dog = Resources.Load<GameObject>("DogModel/"+ _dBItem.CfgId);
        // The scale is set on the loaded prefab before Instantiate, so the clone is 15 times unit
        // size whatever the item's Pos.
        dog.transform.localScale= Vector3.one*15;
        dogModel = GameObject.Instantiate(dog);
        // Placed at the note anchor moved by offect, then rotated by modelAngles.
        dogModel.transform.position = transform.Find("note").transform.position + offect;
        dogModel.transform.Rotate(modelAngles);
        dogModel.SetActive(false);
        ShowShiPin(_dBItem.CfgId, dogModel);

        // The model stays hidden until this timer calls CreatDOG.
        PureSingleton<TimerManager>.instance.doOnce(500, CreatDOG);

        transform.Find("txt_name").GetComponent<Text>().text = dBItem.ItemName;
        Icon1 = transform.Find("shipin/Icon1");
        Icon2 = transform.Find("shipin/Icon2");
        Icon3 = transform.Find("shipin/Icon3");

        // Each icon is bound to one of the item's three sketches, with its label text passed as
        // given.
        Icon1.GetComponent<ShiPinItem>().Init(dBItem.Sketch1,Icon1,"0.5%",false,2);
        Icon2.GetComponent<ShiPinItem>().Init(dBItem.Sketch2, Icon2, "1%", false, 2);
        Icon3.GetComponent<ShiPinItem>().Init(dBItem.Sketch3, Icon3, "1.5%", false, 2);
        transform.Find("Btn_close").GetComponent<Button>().onClick.AddListener(CloseWin);

        transform.Find("txt_meilizhi").GetComponent<Text>().text = PureSingleton<DataManager>.instance.CurRole.charmvalue.ToString();


        return this;
    }
    void CreatDOG()
    {
        dogModel.SetActive(true);
    }

   
        /// <summary>
        /// Reapplies accessories for the stored item's CfgId; when intCanves is 1 the DecoratePhoto
        /// view is reset as well.
        /// </summary>
        public void ShowDress(int cfgid,bool isDress)
    {
        ShowShiPin(_dBItem.CfgId, dogModel);
        if (PureSingleton<DataManager>.instance.intCanves == 1)
        {
            MonoSingletion<DecoratePhoto>.GetInstance().ResetInfor();
        }

    }

    public void ShowShiPin(int cfgid, GameObject dog)
    {
        // Items above 1100 get no accessory changes, so the model keeps its prefab state.
        if (cfgid > 1100)
        {
            return;
        }

        DBItem dBItem =  PureSingleton<ZTConfig>.instance.GetDBItem(cfgid);
        // Unlike InitScene.InitDog, each accessory is also switched off when not worn, so repeated
        // calls follow the current DicDebris state.
        if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(dBItem.Sketch1) && PureSingleton<DataManager>.instance.DicDebris[dBItem.Sketch1].ischuandai)
        {
            dog.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            dog.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        }
        if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(dBItem.Sketch2) && PureSingleton<DataManager>.instance.DicDebris[dBItem.Sketch2].ischuandai)
        {
            dog.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            dog.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
        }
        if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(dBItem.Sketch3) && PureSingleton<DataManager>.instance.DicDebris[dBItem.Sketch3].ischuandai)
        {
            dog.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
        }
        else
        {
            dog.transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
        }
    }

    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("CloseWin", 1);
        // Clearing the timer first keeps CreatDOG from running on the model destroyed next; the
        // black background window is closed together with this one.
        PureSingleton<TimerManager>.instance.clearTimer(CreatDOG);
        GameObject.Destroy(dogModel);
        WindowManager.GetInstance().Close<UIFewBlackBG>();
        WindowManager.GetInstance().Close<UIShowDog>();
    }
    
    /// <summary>
    /// 加载图片
    /// </summary>
    private Sprite LoadSprite(string AtlasName, int cfgid)
    {
        // Looks the sprite up by atlas name and the cfgid as text.
        return sprite.LoadSprite(AtlasName, cfgid.ToString());
    }



}
