/*
 * Shows one challengeable dog as a button. Init spawns the dog model at the child named note,
 * writes its charm value and wires up Click, which moves a shared selection effect onto this item
 * and hands its XRace to UIChallenge.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 实例化对象上的脚本
/// </summary>
public class RaceItem : MonoBehaviour
{ 
    private Vector3 offect = new Vector3(0, 0, 5);

    /// <summary>
    /// 配置ID
    /// </summary>
    public int _cfgid;
    /// <summary>
    /// 魅力值
    /// </summary>
    public int _charmValue;
    /// <summary>
    /// 服务器存储的赛狗数据
    /// </summary>
    public XRace _xRace;
    void Start()
    {
        
    }

    public GameObject Init(XRace xRace,Transform note)
    { 
        _xRace = xRace;
        GameObject prefab = Resources.Load<GameObject>("DogModel/" + xRace.cfgid);
        // Scale is set on the loaded prefab before Instantiate: ids above 1100 get 0.7 and others
        // 10, so id 1100 itself gets 10.
        if (xRace.cfgid>1100)
        {            
            prefab.transform.localScale = Vector3.one * 0.7f;
        }
        else
        {
            prefab.transform.localScale = Vector3.one * 10;
        }
        GameObject dog = Instantiate(prefab);
        dog.transform.rotation = this.transform.Find("note").rotation;
        dog.transform.position = this.transform.Find("note").position;
        this.transform.Find("txt_value").GetComponent<Text>().text = xRace.charmvalue.ToString();
        // Only ids below 1100 with xingxiang 1 turn on the first three children under child 0; id
        // 1100 does neither.
        if (xRace.cfgid<1100)
        {
            if(xRace.xingxiang==1)
            {
                for (int i = 0; i < 3; i++)
                {
                    dog.transform.GetChild(0).GetChild(i).gameObject.SetActive(true);
                }
            }
        }

        // Removing before adding keeps repeated Init calls from stacking Click.
        GetComponent<Button>().onClick.RemoveListener(Click);
        GetComponent<Button>().onClick.AddListener(Click);

        // The caller gets the spawned dog back and keeps it.
        return dog;
    }


    public void Click()
    {

        // One selection effect is shared through UIChallenge.xuanzhongxiaoguo: it is created on
        // the first click and only moved afterwards, offset 5 on z from this item.
        GameObject go = WindowManager.GetInstance().Get<UIChallenge>().xuanzhongxiaoguo;
        if (go == null)
        {
            go = PureSingleton<EffectAction>.instance.CreatEffect("xuanzhongxiaoguo", true, 2f);
            WindowManager.GetInstance().Get<UIChallenge>().xuanzhongxiaoguo = go;

            go.transform.position = this.transform.position + offect;
        }

        else
        {
            go.transform.position = this.transform.position + offect;
        }
        // SkillMove runs after xRace is set, so it sees this item's dog.
        WindowManager.GetInstance().Get<UIChallenge>().xRace = _xRace;
        WindowManager.GetInstance().Get<UIChallenge>().SkillMove();
    }
}
