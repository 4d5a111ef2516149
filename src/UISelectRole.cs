/*
 * Character creation window. Init sets the role's step to 1, creates man and woman preview models
 * under "di" with only the man shown, wires the buttons and starts the "bg" track. The arrow
 * buttons toggle gender, and the name button fills the input with four random characters. Affirm
 * checks the name. If it passes, it stores nickname and rolemodel on the current role, destroys
 * the previews, closes the window, opens the front guide and builds the chosen model.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISelectRole : BaseWnd
{
    //性别选择
    private Text txt_name;
    private Text txt_explain;
    private Button Btn_right;
    private Button Btn_left;
    private Button Btn_affirm;
    private GameObject man;
    private GameObject woman;
    /// <summary>
    /// 1 means man and 2 means woman. It starts at 1 to match Init hiding the woman model.
    /// </summary>
    private int index = 1;
    private Transform ModelNote;
    private Transform note;
    private InputField InputName;
    public void Init()
    {
		PureSingleton<DataManager>.instance.CurRole.step = 1;
        ModelNote = GameObject.Find("ModelNote").transform;
        note = transform.Find("note").transform;
        txt_name = transform.Find("txt_name").GetComponent<Text>();
        txt_explain = transform.Find("txt_explain").GetComponent<Text>();
        InputName = transform.Find("InputField").GetComponent<InputField>();
        man = Object.Instantiate(Resources.Load<GameObject>("Model/ManIdleBig"));
        woman = Object.Instantiate(Resources.Load<GameObject>("Model/WomanIdleBig"));
        man.transform.position = note.position;
        woman.transform.position = note.position;
        Transform tran = transform.Find("di");
        // SetParent keeps the world position, so the models stay at note's position after
        // reparenting.
        man.transform.SetParent(tran);
        woman.transform.SetParent(tran);
        man.transform.localScale = Vector3.one * 100;
        woman.transform.localScale = Vector3.one * 100;
        woman.SetActive(false);
        transform.Find("Btn_affirm").GetComponent<Button>().onClick.AddListener(Affirm);
        // Both arrows call the same toggle, because there are only two choices.
        transform.Find("Btn_left").GetComponent<Button>().onClick.AddListener(SelectRole);
        transform.Find("Btn_right").GetComponent<Button>().onClick.AddListener(SelectRole);
        transform.Find("Btn_GetChinessName").GetComponent<Button>().onClick.AddListener(BtnGetChinessName);
        AudioController.Instance.BGMPlay("bg", 1);
    }
    /// <summary>
    /// Each call flips between the two states, showing one model and setting the label to match.
    /// </summary>
    private void SelectRole() 
    {
        if (index == 1)
        {
            index = 2;
            man.gameObject.SetActive(false);
            woman.gameObject.SetActive(true);
            txt_name.text ="女";
        }
        else
        {
            index = 1;
            man.gameObject.SetActive(true);
            woman.gameObject.SetActive(false);
            txt_name.text ="男";
        }
	}
    private void BtnGetChinessName() 
    {
        InputName.text = GetChinessName();
    }
    private void Affirm()
    {
        // On a rejected name only the message changes, and the window stays open.
        if (!Sensitivity())
        {
            txt_explain.text = "请输入6字符以内的合规昵称！";
        }
        else
        {
            txt_explain.text = "注册成功！";
            // The name is stored as typed, with no trimming.
            PureSingleton<DataManager>.instance.CurRole.nickname = InputName.text;
            if (index == 1)
            {
                PureSingleton<DataManager>.instance.CurRole.rolemodel = "man";
            }
            else
            {
                PureSingleton<DataManager>.instance.CurRole.rolemodel = "woman";
            }
            // The preview models are destroyed explicitly before the window closes.
            Object.Destroy(man);
            Object.Destroy(woman);
            WindowManager.GetInstance().Close<UISelectRole>();
            MonoSingletion<GameControl>.Instance.Shownickname();
            WindowManager.GetInstance().Open<UIFrontGuide>(null).Init(1);
            // Builds the in-game model from the rolemodel just stored, "man" or "woman".
            PureSingleton<DisposeAction>.instance.CreareModel(PureSingleton<DataManager>.instance.CurRole.rolemodel, null);
        }
    }
    /// <summary>
    /// Returns true only for names of 1 to 6 characters that contain no space and none of the
    /// listed characters. For example, "" and any 7-character name return false.
    /// </summary>
    private bool Sensitivity()
    {
        string name = InputName.text;
        if (name.Contains("妈") || name.Contains("马") || name.Contains("死") || name.Contains("逼") || name.Contains("草") || name.Contains("操") || name.Contains("艹") || name.Contains("靠") || name.Contains("日") || name.Contains("奸") || name.Contains("爸") || name.Contains("比") || name.Contains(" ") || name.Length > 6 || name.Length <= 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// Makes four independent picks, so a character can repeat. The result is always four
    /// characters, which fits Sensitivity's 6-character limit.
    /// </summary>
    public string GetChinessName()
    {
        string source = "震南洛栩嘉光琛潇闻鹏宇斌威汉火科技梦琪忆柳之召腾飞慕青问兰尔岚元香初夏沛菡傲珊曼文乐菱痴珊恨玉惜香寒新柔语蓉海安夜蓉涵柏水桃醉蓝春语琴从彤傲晴语菱碧彤元霜怜梦紫寒妙彤曼易南莲紫翠雨寒易烟如萱若南寻真晓亦向珊慕灵以蕊寻雁映易雪柳孤岚笑霜海云凝天沛珊寒云冰旋宛儿绿真盼晓霜碧凡夏菡曼香若烟半梦雅绿冰蓝灵槐平安书翠翠风香巧代云梦曼幼翠友巧听寒梦柏醉易访旋亦玉凌萱访卉怀亦笑蓝春翠靖柏夜蕾冰夏梦松书雪乐枫念薇靖雁寻春恨山从寒忆香觅波静曼凡旋以亦念露芷蕾千帅新波代真新蕾雁玉冷卉紫千琴恨天傲芙盼山怀蝶冰山柏翠萱恨松问旋南白易问筠如霜半芹丹珍冰彤亦寒寒雁怜云寻文乐丹翠柔谷山之瑶冰露尔珍谷雪乐萱涵菡海莲傲蕾青槐洛冬易梦惜雪宛海之柔夏青妙菡春竹痴梦紫蓝晓巧幻柏元风冰枫访蕊南春芷蕊凡蕾凡柔安蕾天荷含玉书雅琴书瑶春雁从安夏槐念芹怀萍代曼幻珊谷丝秋翠白晴海露代荷含玉书蕾听访琴灵雁秋春雪青乐瑶含烟涵双平蝶雅蕊傲之灵薇绿春含蕾梦蓉初丹听听蓉语芙夏彤凌瑶忆翠幻灵怜菡紫南依珊妙竹访烟怜蕾映寒友绿冰萍惜霜凌香芷蕾雁卉迎梦元柏代萱紫真千青凌寒紫安寒安怀蕊秋荷涵雁以山凡梅盼曼翠彤谷新巧冷安千萍冰烟雅友绿南松诗云飞风寄灵书芹幼蓉以蓝笑寒忆寒秋烟芷巧水香映之醉波幻莲夜山芷卉向彤小玉幼";
        string FirstName, SecondName, ThirdName, FourthName;
        // The int Random.Range excludes its upper bound, so source.Length lets every character of
        // source be picked.
        FirstName = source[Random.Range(0, source.Length)] + "";
        SecondName = source[Random.Range(0, source.Length)] + "";
        ThirdName = source[Random.Range(0, source.Length)] + "";
        FourthName = source[Random.Range(0, source.Length)] + "";
        return string.Format("{0}{1}{2}{3}", FirstName, SecondName, ThirdName, FourthName);
    }
}
