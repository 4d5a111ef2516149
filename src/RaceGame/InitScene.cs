/*
 * Spawns the player's and the opponent's dogs for a race, works out each dog's speed from the two
 * charm values, and starts them running with a smoke effect attached. OpponentDog must run before
 * OpponentSpeed, which reads the opponent object, animator, speed and XRace it stores, and
 * ShowOpponentYanWu needs both the player's dog and the opponent smoke from OpponentSpeed. The two
 * speed rules mirror each other: the dog with less charm is slowed by a stepped percentage of the
 * gap, and a dog ahead by more than 605 gets a 1.038 factor.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace RaceGame
{
    /// <summary>
    /// 初始化场景-出生狗
    /// </summary>
    public class InitScene : PureSingleton<InitScene>
    {
        /// <summary>
        /// Player dog speed set by MyDogSpeed; ShowOpponentYanWu writes it back into the dog's
        /// AIPath.
        /// </summary>
        private float mySpeed;
        private GameObject mySaipaoyanwu;
        /// <summary>
        /// 出生狗
        /// </summary>
        private GameObject myDog;
        /// <summary>
        /// Last non-zero config id given to InitDog; it selects both the DBItem and the DogModel
        /// prefab, and is kept so that InitDog() without an argument rebuilds the same dog.
        /// </summary>
        int _Mycfgid;

        /// <summary>
        /// AI狗
        /// </summary>
        private GameObject opponent;
        private Animator _opponentAnimator;
        private Animator _animator;
        private float opponentSpeed;
        /// <summary>
        /// Smoke effect created under the opponent in OpponentSpeed; Skill.Init reads it from this
        /// field.
        /// </summary>
        public GameObject opponentSaipaoyanwu;
        private XRace opponentxRace;
        /// <summary>
        /// 初始化出生狗
        /// </summary>
        public GameObject InitDog(int Mycfgid=0)
        {
            // A zero argument keeps the stored id, so InitDog() re-spawns the last chosen dog.
            if (Mycfgid != 0)
            {
                _Mycfgid = Mycfgid;
            }
            DBItem dBItem = PureSingleton<ZTConfig>.instance.GetDBItem(_Mycfgid);
            Transform _myBirth = MonoSingletion<UIRace>.Instance.birth1;
            //动物
            GameObject dog = Resources.Load<GameObject>("DogModel/" + _Mycfgid);
            // The scale is set on the loaded prefab before Instantiate, so the clone starts with
            // it; the factor comes from the item's Pos through Size.
            dog.transform.localScale = Vector3.one*Size(dBItem.Pos);
            myDog = GameObject.Instantiate(dog);
            myDog.transform.position = _myBirth.position;
            myDog.transform.name = "MyDog";
            CatObj catObj = myDog.GetComponent<CatObj>();
            // Under child 0, children 0, 1 and 2 match Sketch1, Sketch2 and Sketch3; each is
            // switched on only when DicDebris has that sketch and its ischuandai flag is set, and
            // otherwise is left as the prefab has it.
            if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(dBItem.Sketch1) && PureSingleton<DataManager>.instance.DicDebris[dBItem.Sketch1].ischuandai)
            {
                myDog.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            }
            if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(dBItem.Sketch2) && PureSingleton<DataManager>.instance.DicDebris[dBItem.Sketch2].ischuandai)
            {
                myDog.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
            }
            if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(dBItem.Sketch3) && PureSingleton<DataManager>.instance.DicDebris[dBItem.Sketch3].ischuandai)
            {
                myDog.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
            }

            _animator = myDog.GetComponent<Animator>();

         
            // An opponent left from an earlier race is removed so that only the one created next
            // by OpponentDog exists; Unity's object test also treats an already destroyed object
            // as absent.
            if (opponent)
            {
                GameObject.Destroy(opponent);
            }
            return myDog;
        }

        /// <summary>
        /// Maps Pos to a uniform scale: 1 gives 10, 2 gives 9, 3 gives 7, 4 gives 11, and any other
        /// value gives 0.7.
        /// </summary>
        private float Size(int pos)//玩家大小图片0
        {
            if (pos == 1)
            {
                return 10f;
            }
            else if (pos == 2)
            {
                return 9f;
            }
            else if (pos == 3)
            {
                return 7f;
            }
            else if (pos == 4)
            {
                return 11f;
            }
            else
            {
                return 0.7f;
            }
        }

        /// <summary>
        /// 我的狗狗的速度  由魅力值获得
        /// </summary>
        /// <returns></returns>
        public GameObject MyDogSpeed(XRace _opponentxRace)
        {
            // Charm divided by 20000 and rounded to five decimals through decimal; for example
            // charm 3000 gives 0.15, so the base speed is 2.0 + 0.15 = 2.15.
            float magicspeed = (float)(decimal.Round(Convert.ToDecimal(PureSingleton<DataManager>.instance.CurRole.charmvalue) / Convert.ToDecimal(20000), 5));
            Transform _myBirth = MonoSingletion<UIRace>.Instance.birth1;
            myDog.transform.position = _myBirth.position;
            // A tie counts as the player being ahead, so the player is not slowed while
            // OpponentDog slows the opponent by 0.05; a lead above 605 gives 2.15 × 1.038 ≈ 2.2317
            // in the example above.
            if (PureSingleton<DataManager>.instance.CurRole.charmvalue >= _opponentxRace.charmvalue)
            {
                if (PureSingleton<DataManager>.instance.CurRole.charmvalue - _opponentxRace.charmvalue > 605)
                {
                    mySpeed = (2.0f+ magicspeed) * 1.038f;
                }
                else
                {
                    mySpeed = 2.0f + magicspeed;
                }
                
            }
            else
            {
                float percent = 0;
                int mlzlower = _opponentxRace.charmvalue- PureSingleton<DataManager>.instance.CurRole.charmvalue;
                if (mlzlower <= 150)
                {
                    percent = 0.05f;
                }
                else if (mlzlower <= 605)
                {
                    percent = 0.1f;
                }
                else if (mlzlower <= 1610)
                {
                    // (mlzlower - 605) / 67 is integer division, so the percent rises by 0.01 only
                    // per full 67 points: a gap of 800 gives 195 / 67 = 2 and percent 0.17, and a
                    // gap of 1610 gives 15 and 0.30, meeting the last branch.
                    percent = 0.15f + (mlzlower - 605) / 67 * 0.01f;
                }
                else
                {
                    percent = 0.3f;
                }
                
                // Same as base × (1 − percent); with base 2.15 and percent 0.17 the speed is about
                // 1.78.
                mySpeed = 2.0f + magicspeed - (2.0f + magicspeed)*percent;
            }
            
            MonoSingletion<UIRace>.Instance.MySpeed = mySpeed;
            // MyDogSpeed needs InitDog to have run first, because myDog and _animator come from
            // there.
            _animator.SetBool("ismove", true);
            myDog.GetComponent<RaceGameAIDog>().Init(mySpeed);

            // A new smoke effect is created on every call and placed at the dog's origin; the
            // returned object is this effect, not the dog.
            mySaipaoyanwu = GameObject.Instantiate(Resources.Load<GameObject>("SpecialEffects/saipaoyanwu"));
            mySaipaoyanwu.transform.SetParent(myDog.transform);
            mySaipaoyanwu.transform.localPosition = Vector3.zero;

            return mySaipaoyanwu;
        }

        /// <summary>
        /// 对手的狗狗的速度
        /// </summary>
        /// <returns></returns>
        public void OpponentDog(XRace _opponentxRace)
        {
            // Kept for OpponentSpeed, which reads its cfgid to scale the boost effect.
            opponentxRace = _opponentxRace;
            DBItem dBItem = PureSingleton<ZTConfig>.instance.GetDBItem(_opponentxRace.cfgid);
            Transform _OpponentBirth = MonoSingletion<UIRace>.Instance.birth2;
            //动物
            opponent = GameObject.Instantiate(Resources.Load<GameObject>("DogModel/" + _opponentxRace.cfgid));
            opponent.transform.localScale = Vector3.one * Size(dBItem.Pos);
            opponent.transform.position = _OpponentBirth.position;
            // An opponent with xingxiang 1 and cfgid below 1100 shows all three accessories,
            // without the DicDebris check used for the player's dog.
            if(_opponentxRace.xingxiang == 1 && _opponentxRace.cfgid < 1100)
            {
                for(int i = 0; i < 3; i++)
                {
                    opponent.transform.GetChild(0).GetChild(i).gameObject.SetActive(true);
                }
            }
            _opponentAnimator = opponent.GetComponent<Animator>();
            float magicspeed = (float)(decimal.Round(Convert.ToDecimal(_opponentxRace.charmvalue) / Convert.ToDecimal(20000), 5));
            // Mirror of MyDogSpeed with the roles swapped, using the opponent's own charm for
            // magicspeed.
            if (PureSingleton<DataManager>.instance.CurRole.charmvalue >= _opponentxRace.charmvalue)
            {

                float percent = 0f;
                int mlzlower = PureSingleton<DataManager>.instance.CurRole.charmvalue - _opponentxRace.charmvalue;
                if (mlzlower <= 150)
                {
                    percent = 0.05f;
                }
                else if (mlzlower <= 605)
                {
                    percent = 0.1f;
                }
                else if (mlzlower <= 1610)
                {
                    percent = 0.15f + (mlzlower - 605) / 67 * 0.01f;
                }
                else
                {
                    percent = 0.3f;
                }

                opponentSpeed = 2.0f + magicspeed - (2.0f + magicspeed) * percent;
            }
            else
            {
                if (_opponentxRace.charmvalue - PureSingleton<DataManager>.instance.CurRole.charmvalue > 605)
                {
                    opponentSpeed = (2.0f + magicspeed) * 1.038f;
                }
                else
                {
                    opponentSpeed = 2.0f + magicspeed;
                }
            }
        }
        /// <summary>
        /// 对手的狗狗的速度
        /// </summary>
        /// <returns></returns>
        public GameObject OpponentSpeed()
        {
            _opponentAnimator.SetBool("ismove", true);
            MonoSingletion<UIRace>.Instance.opponentSpeed = opponentSpeed;
            // Init receives 1.5 × opponentSpeed as a start boost; when the one-shot timer fires,
            // OpponentJIasu puts the plain opponentSpeed into AIPath.
            opponent.GetComponent<RaceGameAIDog>().Init(opponentSpeed * 1.5f);
            PureSingleton<TimerManager>.instance.doOnce(1000, OpponentJIasu);
            opponentSaipaoyanwu = GameObject.Instantiate(Resources.Load<GameObject>("SpecialEffects/saipaoyanwu"));
            opponentSaipaoyanwu.transform.SetParent(opponent.transform);
            opponentSaipaoyanwu.transform.localPosition = Vector3.zero;

            var tempEffect = PureSingleton<EffectAction>.instance.CreatEffectOnce("goujiasu", 1f,false,0.1f);
            tempEffect.transform.SetParent(opponent.transform);
            tempEffect.transform.localPosition = Vector3.zero;
            // Boost effect scale follows the opponent's cfgid: above 1100 uses 0.4, 1100 and below
            // uses 0.04; the world rotation is then reset to identity.
            if (opponentxRace.cfgid > 1100)
            {
                tempEffect.transform.localScale = Vector3.one * 0.4f;
            }
            else
            {
                tempEffect.transform.localScale = Vector3.one * 0.04f;
            }
            tempEffect.transform.rotation = Quaternion.identity;

            return opponent;
        }
        void OpponentJIasu()
        {
            opponent.GetComponent<AIPath>().speed = opponentSpeed;
        }
        
        /// <summary>
        /// Restores the player's AIPath speed to mySpeed and shows or hides the opponent's smoke.
        /// </summary>
        public void ShowOpponentYanWu(bool isShow,string effectSkill = null)
        {
            myDog.GetComponent<AIPath>().speed = mySpeed;
            opponentSaipaoyanwu.SetActive(isShow);
        }
    }
}
