/*
 * Single-use race skill button. Init shows the skill icon from the atlas and binds the click to
 * ReleaseSkill. ReleaseSkill refuses, with an error hint, during the countdown or while a skill is
 * active. Otherwise it plays the "paishou" action, dispatches on the skill CfgId and destroys its
 * own object, so each button fires only once.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillItem : MonoBehaviour
{
    DBSkill _dBSkill;
    public void Init(DBSkill dBSkill)
    {
        _dBSkill = dBSkill;

        // The atlas sprite is the skill Icon name with "_1" appended.
        string icon = dBSkill.Icon + "_1";
        transform.Find("icon_item").GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", icon);

        GetComponent<Button>().onClick.AddListener(delegate { ReleaseSkill(); }); //放出技能
    }
    /// <summary>
    /// 放出技能
    /// </summary>
    void ReleaseSkill()
    {
        if(MonoSingletion<RaceGame.UIRace>.GetInstance().isdaojishi)
        {
            MonoSingletion<GlobalManager>.GetInstance().ErrorHint("比赛未开始...");
            return;
        }
        if(PureSingleton<RaceGame.Skill>.instance.isSkill)
        {
            MonoSingletion<GlobalManager>.GetInstance().ErrorHint("技能使用中...");
            return;
        }
        PureSingleton<DisposeAction>.instance.PlayAction("paishou");
        // Ids 1 to 3 are one speed skill with values 0.2, 0.4 and 0.6. Ids 5 and 6 go through
        // UIRace with this button's position. Ids 7 to 9 call their own Skill methods. Any other
        // id, such as 4, casts nothing, yet the action still plays and the button is destroyed.
        if (_dBSkill.CfgId == 1)  //加速
        {
            PureSingleton<RaceGame.Skill>.instance.Skill_JiaSu(0.2f);
        }
        else if (_dBSkill.CfgId == 2)
        {
            PureSingleton<RaceGame.Skill>.instance.Skill_JiaSu(0.4f);
        }
        else if (_dBSkill.CfgId == 3)
        {
            PureSingleton<RaceGame.Skill>.instance.Skill_JiaSu(0.6f);
        }
        else if (_dBSkill.CfgId == 5) //冰晶
        {
            MonoSingletion<RaceGame.UIRace>.Instance.ReleaseSkill(5, transform.position);
        }
        else if (_dBSkill.CfgId == 6)
        {
            MonoSingletion<RaceGame.UIRace>.Instance.ReleaseSkill(6, transform.position);
        }
        else if (_dBSkill.CfgId == 7)  //地刺
        {
            PureSingleton<RaceGame.Skill>.instance.Skill_dici();

        }
        else if (_dBSkill.CfgId == 8)
        {
            PureSingleton<RaceGame.Skill>.instance.Skill_xuanyun();
        }
        else if (_dBSkill.CfgId == 9) //冰冻
        {
            PureSingleton<RaceGame.Skill>.instance.Skill_bingdong();
        }
        Destroy(this.gameObject);
    }
}
