/*
 * Fills one item cell with icon, name and count; on click it asks UICatHome to show a description
 * beside the cell.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ProItem : MonoBehaviour
{
    MyAtlasManager sprites = MyAtlasManager.Instance();
    private DBItem _dBItem;
    private int _xuhao;
    GameObject huode;
    Sprite sprite;
    public void Init(DBItem dBItem, int num, int xuhao)
    {
        _xuhao = xuhao;
        _dBItem = dBItem;
        transform.Find("icon_item").GetComponent<Image>().sprite = LoadSprite(dBItem.CfgId);
        transform.Find("txt_name").GetComponent<Text>().text = dBItem.ItemName;
        huode = transform.Find("huode").gameObject;
        // The count text is set only when num is positive; otherwise it keeps the prefab's text
        // and the huode object is hidden.
        if (num > 0)
        {
            transform.Find("txt_num").GetComponent<Text>().text = $"x{num}";
        }
        else
        {
            huode.SetActive(false);
        }
        GetComponent<Button>().onClick.AddListener(CreateDes);
    }
    Sprite LoadSprite(int assetName)
    {
        sprite = sprites.LoadSprite("TuBiaoSpriteAtlas", assetName.ToString());
        return sprite;
    }
    public void CreateDes()
    {
        bool IsRight = false;
        // True for xuhao divisible by 3, such as 0, 3 and 6; 1, 2 and 4 give false. The flag goes
        // to UICatHome.CreateDes with the item's Sound and this transform.
        if (_xuhao == 0 || _xuhao % 3 == 0)
        {
            IsRight = true;
        }
        WindowManager.GetInstance().Get<UICatHome>().CreateDes(_dBItem.Sound, transform, IsRight);
    }
}
