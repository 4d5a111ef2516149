/*
 * Creates and tracks effect objects loaded from Resources under SpecialEffects. CreatEffect makes
 * a new copy, parents and resets it, names it after the resource, and records it in efffectsList.
 * DestroyEffect can later find the first live one with that name and destroy it. CreatEffectOnce
 * does the same, but the copy is not tracked and Unity destroys it after a set time. The Init
 * methods instead build one inactive shared instance per effect for a given scene kind, which
 * ShowEffect and ShowPlayDogEffect switch on or off by name.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectAction : PureSingleton<EffectAction>
{
    /// <summary>
    /// Set by GameObject.Find in InitEffect and InitRaceDog; Find returns null when no active
    /// object has that name, and reading .transform then throws.
    /// </summary>
    public Transform effectNote;                //特效父物体

    /// <summary>
    /// These fields hold the shared instances that ShowEffect toggles; each Init method assigns
    /// only some of them and overwrites the references with fresh copies on every call.
    /// </summary>
    public GameObject Effect_YinDaoDianJi;      //点击特效
    public GameObject Effect_jinbiyidong;       //金币移动
    public GameObject Effect_zhuanpan;          //转盘
    public GameObject Effect_baoxiangdakai;     //宝箱打开
    public GameObject Effect_wupinhuode;        //物品获得
    public GameObject Effect_aixinyidong;       //爱心移动
    public GameObject Effect_zuanshiyidong;       //钻石移动
    public GameObject Effect_hecheng;       //合成特效

    public GameObject Effect_jinbibaofa;       //金币爆发
    public GameObject Effect_zhiliao;       //治疗

    public GameObject Effect_bisaishengli;      //比赛胜利
    public GameObject Effect_bisaishibai;       //比赛失败
    public GameObject Effect_zhuanchangyanwu;   //转场烟雾
    public GameObject Effect_xuanzhongxiaoguo;   //选中效果
    public GameObject Effect_bingdong;      //冰冻
    public GameObject Effect_xunyun;   //晕眩
    public GameObject Effect_zhadan;   //爆炸
    public GameObject Effect_xuanyun;   //旋晕
    public GameObject Effect_goujiafazhen;   //狗甲法阵
    public GameObject Effect_jianzhuwuyanwu;   //建筑物烟雾
    public GameObject Effect_muyuxizao;   //沐浴洗澡特效

    /// <summary>
    /// Set by Initialize. Until then UI-parented creation calls SetParent(null), which leaves the
    /// effect at the scene root.
    /// </summary>
    private Transform _uicanvas;

    /// <summary>
    /// Holds only what CreatEffect makes. Entries destroyed by other means compare equal to null
    /// under Unity's overloaded ==, and DestroyEffect skips them.
    /// </summary>
    private List<GameObject> efffectsList = new List<GameObject>();

    /// <summary>
    /// 获取ui根节点
    /// </summary>
    /// <param name="uicanvas"></param>
    public void Initialize(Transform uicanvas)
    {
        _uicanvas = uicanvas;
    }

    /// <summary>
    /// (ui) 创建特效
    /// </summary>
    /// <param name="effecetName">名称</param>
    /// <returns></returns>
    public GameObject CreatEffect(string effecetName, bool isUIEffect = true, float size = 1.0f)
    {
        // Resources.Load returns null if no prefab exists at that path, and Instantiate then
        // throws.
        GameObject effect = GameObject.Instantiate(Resources.Load<GameObject>("SpecialEffects/" + effecetName));

        // With false the effect stays at the scene root, and its local values below are world
        // values.
        if (isUIEffect)
        {
            effect.transform.SetParent(_uicanvas);
        }
        // Set after parenting, so scale and position are relative to the parent, e.g. size 2 gives
        // scale (2,2,2) at the parent's origin.
        effect.transform.localScale = Vector3.one * size;
        effect.transform.localPosition = Vector3.zero;
        // Replaces the "(Clone)" suffix Instantiate adds, so DestroyEffect can match on the bare
        // resource name.
        effect.name = effecetName;
        efffectsList.Add(effect);
        return effect;
    }

    /// <summary>
    /// 放入特定的ui  创建特效
    /// </summary>
    /// <param name="effecetName">名称</param>
    /// <returns></returns>
    public GameObject CreatEffect(string effecetName, Transform ui, float size = 1.0f)
    {
        GameObject effect = GameObject.Instantiate(Resources.Load<GameObject>("SpecialEffects/" + effecetName));
        // Parents under the given transform rather than the stored canvas.
        effect.transform.SetParent(ui);
        effect.transform.localScale = Vector3.one * size;
        effect.transform.localPosition = Vector3.zero;
        effect.name = effecetName;
        efffectsList.Add(effect);
        return effect;
    }

    /// <summary>
    /// （ui）创建特效一次
    /// </summary>
    /// <param name="effecetName">名称</param>
    /// <returns></returns>
    public GameObject CreatEffectOnce(string effecetName, float time, bool isUIEffect = true, float size = 1.0f)
    {
        // This copy is never added to efffectsList, so DestroyEffect cannot find it.
        GameObject effect = GameObject.Instantiate(Resources.Load<GameObject>("SpecialEffects/" + effecetName));

        if (isUIEffect)
        {
            effect.transform.SetParent(_uicanvas);
        }
        effect.transform.localScale = Vector3.one * size;
        effect.transform.localPosition = Vector3.zero;
        effect.name = effecetName;
        // time is in seconds, e.g. 0.5 destroys the effect half a second after creation.
        GameObject.Destroy(effect, time);
        return effect;
    }
    /// <summary>
    /// 销毁特效
    /// </summary>
    /// <param name="effecetNmae"></param>
    public void DestroyEffect(string effecetNmae)
    {
        GameObject effectgameobj = null;
        // Takes the first match only, so with several copies of one name each call destroys the
        // oldest one still in the list.
        foreach (var item in efffectsList)
        {
            if (item != null && item.name == effecetNmae)
            {
                effectgameobj = item;
                break;
            }
        }
        if (effectgameobj != null)
        {
            // Removed first, so later lookups cannot match this object again.
            efffectsList.Remove(effectgameobj);
            GameObject.Destroy(effectgameobj);
        }
    }

    #region 查了
    public void InitEffect(Transform uicanvas)
    {
        // Must find an object named effectNote, or this line throws.
        effectNote = GameObject.Find("effectNote").transform;
        Effect_YinDaoDianJi = GameObject.Instantiate(Resources.Load<GameObject>("SpecialEffects/yindaodianji"));
        Effect_YinDaoDianJi.name = "yindaodianji";
        Effect_YinDaoDianJi.SetActive(false);
        Effect_zhuanpan = GameObject.Instantiate(Resources.Load<GameObject>("SpecialEffects/zhuanpan"));
        Effect_zhuanpan.name = "zhuanpan";
        // Only zhuanpan is parented, to the passed uicanvas at double scale; the rest stay at the
        // scene root.
        Effect_zhuanpan.transform.SetParent(uicanvas); Effect_zhuanpan.transform.localScale = Vector3.one * 2.0f;
        Effect_zhuanpan.SetActive(false);
        Effect_baoxiangdakai = GameObject.Instantiate(Resources.Load<GameObject>("SpecialEffects/baoxiangdakai"));
        Effect_baoxiangdakai.name = "baoxiangdakai";
        Effect_baoxiangdakai.SetActive(false);
        Effect_wupinhuode = GameObject.Instantiate(Resources.Load<GameObject>("SpecialEffects/wupinhuode"));
        Effect_wupinhuode.name = "wupinhuode";
        Effect_wupinhuode.SetActive(false);
        Effect_hecheng = GameObject.Instantiate(Resources.Load<GameObject>("SpecialEffects/hecheng"));
        Effect_hecheng.name = "hecheng";
        Effect_hecheng.SetActive(false);
        Effect_goujiafazhen = GameObject.Instantiate(Resources.Load<GameObject>("SpecialEffects/goujiafazhen"));
        Effect_goujiafazhen.name = "goujiafazhen";
        Effect_goujiafazhen.SetActive(false);
    }
    #region  遛狗系统
    public void InitPlayDog()
    {
        // Builds a different set for the dog-walking scene; zhuanpan is not parented here, and
        // effectNote is not looked up.
        Effect_YinDaoDianJi = GameObject.Instantiate(Resources.Load<GameObject>("SpecialEffects/yindaodianji"));
        Effect_YinDaoDianJi.name = "yindaodianji";
        Effect_YinDaoDianJi.SetActive(false);
        Effect_aixinyidong = GameObject.Instantiate(Resources.Load<GameObject>("SpecialEffects/aixinyidong"));
        Effect_aixinyidong.name = "aixinyidong";
        Effect_aixinyidong.SetActive(false);
        Effect_muyuxizao = GameObject.Instantiate(Resources.Load<GameObject>("SpecialEffects/muyuxizao"));
        Effect_muyuxizao.name = "muyuxizao";
        Effect_muyuxizao.SetActive(false);
        Effect_jinbiyidong = GameObject.Instantiate(Resources.Load<GameObject>("SpecialEffects/jinbiyidong"));
        Effect_jinbiyidong.name = "jinbiyidong";
        Effect_jinbiyidong.SetActive(false);
        Effect_zhuanpan = GameObject.Instantiate(Resources.Load<GameObject>("SpecialEffects/zhuanpan"));
        Effect_zhuanpan.name = "zhuanpan";
        Effect_zhuanpan.SetActive(false);
        Effect_baoxiangdakai = GameObject.Instantiate(Resources.Load<GameObject>("SpecialEffects/baoxiangdakai"));
        Effect_baoxiangdakai.name = "baoxiangdakai";
        Effect_baoxiangdakai.SetActive(false);
        Effect_wupinhuode = GameObject.Instantiate(Resources.Load<GameObject>("SpecialEffects/wupinhuode"));
        Effect_wupinhuode.name = "wupinhuode";
        Effect_wupinhuode.SetActive(false);
        Effect_zuanshiyidong = GameObject.Instantiate(Resources.Load<GameObject>("SpecialEffects/zuanshiyidong"));
        Effect_zuanshiyidong.name = "zuanshiyidong";
        Effect_zuanshiyidong.SetActive(false); 
        Effect_jinbibaofa = GameObject.Instantiate(Resources.Load<GameObject>("SpecialEffects/jinbibaofa"));
        Effect_jinbibaofa.name = "jinbibaofa";
        Effect_jinbibaofa.SetActive(false);
        Effect_zhiliao = GameObject.Instantiate(Resources.Load<GameObject>("SpecialEffects/zhiliao"));
        Effect_zhiliao.name = "zhiliao";
        Effect_zhiliao.SetActive(false);
    }

    public GameObject ShowPlayDogEffect(string effectName, bool isShow)
    {
        // Compares against the instance's own name, so Effect_aixinyidong must already be
        // assigned; any other name returns null without a change.
        if (Effect_aixinyidong.name == effectName)
        {
            Effect_aixinyidong.SetActive(isShow);
            return Effect_aixinyidong;
        }
        return null;
    }
    #endregion

    #region 竞技狗
    public void InitRaceDog()
    {
        // Sets bisaishibai before the Find call, so it exists even if that Find throws.
        Effect_bisaishibai = GameObject.Instantiate(Resources.Load<GameObject>("SpecialEffects/bisaishibai"));
        Effect_bisaishibai.name = "bisaishibai";
        Effect_bisaishibai.SetActive(false);
        effectNote = GameObject.Find("effectNote").transform;
        Effect_YinDaoDianJi = GameObject.Instantiate(Resources.Load<GameObject>("SpecialEffects/yindaodianji"));
        Effect_YinDaoDianJi.name = "yindaodianji";
        Effect_YinDaoDianJi.SetActive(false);
        Effect_baoxiangdakai = GameObject.Instantiate(Resources.Load<GameObject>("SpecialEffects/baoxiangdakai"));
        Effect_baoxiangdakai.name = "baoxiangdakai";
        Effect_baoxiangdakai.SetActive(false);
        Effect_wupinhuode = GameObject.Instantiate(Resources.Load<GameObject>("SpecialEffects/wupinhuode"));
        Effect_wupinhuode.name = "wupinhuode";
        Effect_wupinhuode.SetActive(false);
        Effect_xuanzhongxiaoguo = GameObject.Instantiate(Resources.Load<GameObject>("SpecialEffects/xuanzhongxiaoguo"));
        Effect_xuanzhongxiaoguo.name = "xuanzhongxiaoguo";
        Effect_xuanzhongxiaoguo.SetActive(false);
    }
    #endregion

    /// <summary>
    /// 展示还是隐藏特效
    /// </summary>
    /// <param name="effectName"></param>
    /// <param name="isShow"></param>
    /// <returns></returns>
    public GameObject ShowEffect(string effectName, bool isShow)
    {
        // A chain of name tests, each toggling one shared instance and returning it.
        // ShowEffect("hecheng", true) activates the copy InitEffect made. The matching field must
        // be assigned, or SetActive throws.
        if (effectName == "yindaodianji")
        {
            Effect_YinDaoDianJi.SetActive(isShow);
            return Effect_YinDaoDianJi;
        }
        else if (effectName == "jinbiyidong")
        {
            Effect_jinbiyidong.SetActive(isShow);
            return Effect_jinbiyidong;
        }
        else if (effectName == "zhuanpan")
        {
            Effect_zhuanpan.SetActive(isShow);
            return Effect_zhuanpan;
        }
        else if (effectName == "baoxiangdakai")
        {
            Effect_baoxiangdakai.SetActive(isShow);
            return Effect_baoxiangdakai;
        }
        else if (effectName == "wupinhuode")
        {
            Effect_wupinhuode.SetActive(isShow);
            return Effect_wupinhuode;
        }
        else if (effectName == "aixinyidong")
        {
            Effect_aixinyidong.SetActive(isShow);
            return Effect_aixinyidong;
        }
        else if (effectName == "zuanshiyidong")
        {
            Effect_zuanshiyidong.SetActive(isShow);
            return Effect_zuanshiyidong;
        }
        else if (effectName == "hecheng")
        {
            Effect_hecheng.SetActive(isShow);
            return Effect_hecheng;
        }
        else if (effectName == "jinbibaofa")
        {
            Effect_jinbibaofa.SetActive(isShow);
            return Effect_jinbibaofa;
        }
        else if (effectName == "bisaishengli")
        {
            Effect_bisaishengli.SetActive(isShow);
            return Effect_bisaishengli;
        }
        else if (effectName == "bisaishibai")
        {
            Effect_bisaishibai.SetActive(isShow);
            return Effect_bisaishibai;
        }
        else if (effectName == "zhuanchangyanwu")
        {
            Effect_zhuanchangyanwu.SetActive(isShow);
            return Effect_zhuanchangyanwu;
        }
        else if (effectName == "xuanzhongxiaoguo")
        {
            Effect_xuanzhongxiaoguo.SetActive(isShow);
            return Effect_xuanzhongxiaoguo;
        }
        else if (effectName == "bingdong")
        {
            Effect_bingdong.SetActive(isShow);
            return Effect_bingdong;
        }
        else if (effectName == "goujiafazhen")
        {
            Effect_goujiafazhen.SetActive(isShow);
            return Effect_goujiafazhen;
        }
        else if (effectName == "jianzhuwuyanwu")
        {
            Effect_jianzhuwuyanwu.SetActive(isShow);
            return Effect_jianzhuwuyanwu;
        }
        else if (effectName == "xuanyun")
        {
            Effect_xuanyun.SetActive(isShow);
            return Effect_xuanyun;
        }
        else if (effectName == "zhadan")
        {
            Effect_zhadan.SetActive(isShow);
            return Effect_zhadan;
        }
        else if (effectName == "muyuxizao")
        {
            Effect_muyuxizao.SetActive(isShow);
            return Effect_muyuxizao;
        }
        else if (effectName == "zhiliao")
        {
            Effect_zhiliao.SetActive(isShow);
            return Effect_zhiliao;
        }
        // An unknown name changes nothing and returns null.
        return null;
    }
    #endregion
}
