/*
 * Applies race skills to the two dogs by changing their AIPath speed and canMove, the opponent's
 * animator and the smoke and skill effects, then undoes each effect from a one-shot timer. Init
 * must run before any skill, and after InitScene.OpponentSpeed, since it copies the opponent smoke
 * object created there. Knock-down skills stop the opponent and play a fall animation until
 * DongZuoSkill; stun skills disable the opponent's Animator until SkillDelay. Each knock-down also
 * raises the player's stored speed by 5% for the rest of the race.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RaceGame
{
    public class Skill : PureSingleton<Skill>
    {
        /// <summary>
        /// Player base speed; each knock-down skill multiplies it by 1.05, so two uses give 1.1025
        /// times the start value, and MyJIasu and ShowOpponentYanWu restore the dog to it.
        /// </summary>
        private float _mySpeed;
        /// <summary>
        /// Opponent speed that ReduceSpeed puts back after a slow-down.
        /// </summary>
        private float _opponentSpeed;
        public GameObject _MyObj;
        private GameObject opponent;
        private Animator _opponentAnimator;
        private float opponentSpeed;
        private GameObject _opponentSaipaoyanwu;
        public int _Mycfgid;
        public XRace _opponentxRace;
        /// <summary>
        /// True while the opponent is held by a skill; both restore callbacks set it back to false.
        /// </summary>
        public bool isSkill = false;
        public GameObject chongci;
        public GameObject qitaSkill;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init(GameObject MyObj, GameObject _opponent, int Mycfgid, float mySpeed, float opponentSpeed)
        {
            isSkill = false;
            _MyObj = MyObj;
            opponent = _opponent;
            _Mycfgid = Mycfgid;
            _opponentAnimator = _opponent.GetComponent<Animator>();
            // Read from InitScene at this moment, so InitScene.OpponentSpeed must already have
            // created it.
            _opponentSaipaoyanwu = PureSingleton<InitScene>.instance.opponentSaipaoyanwu;
            _mySpeed = mySpeed;
            _opponentSpeed = opponentSpeed;
        }
        /// <summary>
        /// 技能 加速
        /// </summary>
        /// <param name="speed"></param>
        public void Skill_JiaSu(float speed)
        {
            // speed is a fraction added on top: with _mySpeed 2.0 and speed 0.25 the dog runs at
            // 2.5; _mySpeed itself is unchanged, so MyJIasu puts the base value back when the
            // timer fires.
            float jiasu = _mySpeed + _mySpeed * speed;
            _MyObj.GetComponent<AIPath>().speed = jiasu;
            PureSingleton<TimerManager>.instance.doOnce(8000, MyJIasu);

            chongci = PureSingleton<EffectAction>.instance.CreatEffectOnce("chongci", 8f,true,1.4f);

            var tempEffect = PureSingleton<EffectAction>.instance.CreatEffectOnce("goujiasu", 8f, false, 0.1f);
            tempEffect.transform.SetParent(_MyObj.transform);
            tempEffect.transform.localPosition = Vector3.zero;
            // Effect scale follows the player's rzcfgid: above 1100 gets 0.4, otherwise 0.04, the
            // same rule InitScene uses for the opponent.
            if (PureSingleton<DataManager>.instance.CurRole.rzcfgid > 1100)
            {
                tempEffect.transform.localScale = Vector3.one * 0.4f;
            }
            else
            {
                tempEffect.transform.localScale = Vector3.one * 0.04f;
            }
            tempEffect.transform.rotation = Quaternion.identity;
        }

        void MyJIasu()
        {
            _MyObj.GetComponent<AIPath>().speed = _mySpeed;
        }

        void ReduceSpeed()
        {
            // Unity's object test makes a timer that fires after the opponent was destroyed do
            // nothing.
            if (opponent)
            {
                opponent.GetComponent<AIPath>().speed = _opponentSpeed;
            }
        }

        public void Skill_xiangjiaopi()
        {
            AudioController.Instance.SoundPlay("xiangjiaopi", 1);
            isSkill = true;
            opponent.GetComponent<AIPath>().canMove = false;
            _opponentAnimator.SetBool("ismove", false);
            _opponentAnimator.SetBool("isshuaidao", true);
            // ShowOpponentYanWu also writes _mySpeed into the player's AIPath, here still the old
            // value; the lines below then store and apply the 5% increase.
            ShowOpponentYanWu(false);

            PureSingleton<TimerManager>.instance.doOnce(1200, DongZuoSkill);
            _mySpeed *= 1.05f;
            _MyObj.GetComponent<AIPath>().speed = _mySpeed;
            
            qitaSkill = PureSingleton<EffectAction>.instance.CreatEffect("xiangjiaopi");
            qitaSkill.transform.position = opponent.transform.position;
        }
        public void Skill_zhadan()
        {
            AudioController.Instance.SoundPlay("zhadan", 1);
            isSkill = true;
            opponent.GetComponent<AIPath>().canMove = false;
            _opponentAnimator.SetBool("ismove", false);
            _opponentAnimator.SetBool("isshuaidao", true);
            ShowOpponentYanWu(false);

            PureSingleton<TimerManager>.instance.doOnce(1200, DongZuoSkill);
            // The slow-down outlasts the 1200 stop, so after getting up the opponent runs at 0.8 ×
            // _opponentSpeed until ReduceSpeed fires at 3000.
            PureSingleton<TimerManager>.instance.doOnce(3000, ReduceSpeed);
            opponent.GetComponent<AIPath>().speed = _opponentSpeed * 0.8f;
            _mySpeed *= 1.05f;
            _MyObj.GetComponent<AIPath>().speed = _mySpeed;
            
            qitaSkill = PureSingleton<EffectAction>.instance.CreatEffect("zhadan");
            qitaSkill.transform.position = opponent.transform.position;
        }
        public void Skill_dici()
        {
            AudioController.Instance.SoundPlay("dici", 1);
            isSkill = true;
            opponent.GetComponent<AIPath>().canMove = false;
            _opponentAnimator.SetBool("ismove", false);
            _opponentAnimator.SetBool("isshuaidao", true);
            ShowOpponentYanWu(false);
            
            PureSingleton<TimerManager>.instance.doOnce(1200, DongZuoSkill);
            // Same as zhadan, but the slow-down lasts until the 5000 timer.
            PureSingleton<TimerManager>.instance.doOnce(5000, ReduceSpeed);
            opponent.GetComponent<AIPath>().speed = _opponentSpeed * 0.8f;
            _mySpeed *= 1.05f;
            _MyObj.GetComponent<AIPath>().speed = _mySpeed;
            
            qitaSkill = PureSingleton<EffectAction>.instance.CreatEffect("dici");
            qitaSkill.transform.position = opponent.transform.position;
        }

        public void Skill_xuanyun()
        {
            AudioController.Instance.SoundPlay("xuanyun", 1);
            isSkill = true;
            opponent.GetComponent<AIPath>().canMove = false;
            // Disabling the Animator freezes the pose instead of switching to the fall animation;
            // SkillDelay turns it back on.
            opponent.GetComponent<Animator>().enabled = false;
            ShowOpponentYanWu(false);

            // xuanyun is undone by SkillDelay after 3000 and bingdong after 4000; neither changes
            // either dog's speed.
            PureSingleton<TimerManager>.instance.doOnce(3000, SkillDelay);

            qitaSkill = PureSingleton<EffectAction>.instance.CreatEffect("xuanyun");
            qitaSkill.transform.position = opponent.transform.position;
        }

        public void Skill_bingdong()
        {
            isSkill = true;
            opponent.GetComponent<AIPath>().canMove = false;
            opponent.GetComponent<Animator>().enabled = false;
            ShowOpponentYanWu(false);

            PureSingleton<TimerManager>.instance.doOnce(4000, SkillDelay);

            qitaSkill = PureSingleton<EffectAction>.instance.CreatEffect("bingdong");
            qitaSkill.transform.position = opponent.transform.position;
        }

        /// <summary>
        /// Sets the opponent back to running and moving; it destroys only the bingdong and xuanyun
        /// effects, while DongZuoSkill destroys the knock-down effects and xuanyun.
        /// </summary>
        void SkillDelay()
        {
            if (opponent)
            {
                isSkill = false;
                opponent.GetComponent<Animator>().enabled = true;
                ShowOpponentYanWu(true);
                _opponentAnimator.SetBool("isshuaidao", false);
                _opponentAnimator.SetBool("ismove", true);
                opponent.GetComponent<AIPath>().canMove = true;
                PureSingleton<EffectAction>.instance.DestroyEffect("bingdong");
                PureSingleton<EffectAction>.instance.DestroyEffect("xuanyun");
            }
        }

        void DongZuoSkill()
        {
            if (opponent)
            {
                isSkill = false;
                opponent.GetComponent<Animator>().enabled = true;
                ShowOpponentYanWu(true);
                _opponentAnimator.SetBool("isshuaidao", false);
                _opponentAnimator.SetBool("ismove", true);
                opponent.GetComponent<AIPath>().canMove = true;
                PureSingleton<EffectAction>.instance.DestroyEffect("xuanyun");
                PureSingleton<EffectAction>.instance.DestroyEffect("zhadan");
                PureSingleton<EffectAction>.instance.DestroyEffect("xiangjiaopi");
                PureSingleton<EffectAction>.instance.DestroyEffect("dici");
            }
        }

        public void ShowOpponentYanWu(bool isShow, string effectSkill = null)
        {
            // Also cancels any boost from Skill_JiaSu still running, since the player's speed is
            // set back to _mySpeed.
            _MyObj.GetComponent<AIPath>().speed = _mySpeed;
            _opponentSaipaoyanwu.SetActive(isShow);
        }
    }
}
