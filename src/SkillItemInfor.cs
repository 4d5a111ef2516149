/*
 * Shows one skill's name, icon, bonus and description, and marks it with child 0 when isTuiJian is
 * true. A click passes the skill, wrapped in a one-item list, together with this transform to
 * UIChallenge.Begin.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillItemInfor : MonoBehaviour
{
    Text txt_name;
    Image icon_item;
    Text txt_jiacheng;
    Text txt_miaosu;

    private int _cfgidSkill; //技能表id
    /// <summary>
    /// The same List instance is passed to Begin on every click.
    /// </summary>
    List<DBSkill> skill = new List<DBSkill>();
    public void Init(DBSkill dBSkill, bool isTuiJian = false)
    {
        // The list is cleared and refilled, so it holds only the latest skill even when Init runs
        // again.
        skill.Clear();
        skill.Add(dBSkill);
        transform.Find("txt_name").GetComponent<Text>().text = dBSkill.ItemName;
        transform.Find("icon_item").GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", dBSkill.Icon);
        transform.Find("txt_jiacheng").GetComponent<Text>().text = dBSkill.Buffer;
        transform.Find("txt_miaosu").GetComponent<Text>().text = dBSkill.Describe;

        GetComponent<Button>().onClick.RemoveAllListeners();
        GetComponent<Button>().onClick.AddListener(delegate { Rance(); });
        if (isTuiJian)
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 上阵技能
    /// </summary>
    void Rance()
    {
        WindowManager.GetInstance().Get<UIChallenge>().Begin(skill,transform);
    }
}
