/*
 * Watches the attached Animator until the state named in Init is almost done, then changes its
 * parameters. Init arms the check and each Update while armed reads layer 0. When the state passes
 * 95 percent, it either clears the matching "is" bool or, in race mode, clears isshuaidao, sets
 * ismove, lets AIPath move again and calls the race scene's ShowOpponentYanWu(true). The check
 * then disarms, so each Init gives one trigger.
 */
using UnityEngine;

public class DogContorller : MonoSingletion<DogContorller>
{
    private bool isBegin;
    private Animator _animator;
    private string _aniName;
    private bool _bisai;
    private bool _isAiXin;
    private AnimatorStateInfo animatorInfo;
    public void Start()
    {
        _animator = this.gameObject.GetComponent<Animator>();
        // This snapshot is taken once at Start; Update reads fresh state info every frame instead.
        animatorInfo = _animator.GetCurrentAnimatorStateInfo(0);
    }

    public void Init(string aniName,bool isBiSai=false,bool isAiXin = false)
    {
        _bisai = false;
        _bisai = isBiSai;
        _isAiXin = isAiXin;
        _aniName = aniName;
        isBegin = true;
    }
    private void Update()
    {
        if (isBegin)
        {
            AnimatorStateInfo info = _animator.GetCurrentAnimatorStateInfo(0);
           
            // Both conditions are needed: normalizedTime alone would also fire on whatever state
            // was playing before the named one began.
            if (info.normalizedTime >= 0.95 && info.IsName(_aniName))
            {
                if(!_bisai)
                _animator.SetBool(StringAni(_aniName), false);
                else
                {
                    _animator.SetBool("isshuaidao", false);
                    _animator.SetBool("ismove",true);
                    GetComponent<AIPath>().canMove = true;
                    PureSingleton<RaceGame.InitScene>.instance.ShowOpponentYanWu(true);
                }
                // Disarming here stops the bools from being reset again on later frames.
                isBegin = false;
            }
           
        }
    }


    /// <summary>
    /// Maps seven known state names to their bool parameters by adding "is", e.g. "dagun" gives
    /// "isdagun"; any other name gives null.
    /// </summary>
    string StringAni(string _aniName)
    {
        if (_aniName == "jiefeipan")
        {
            return "isjiefeipan";
        }
        else if (_aniName == "fangentou")
        {
            return "isfangentou";
        }
        else if (_aniName == "dagun")
        {
            return "isdagun";
        }
        else if (_aniName == "kengutou")
        {
            return "iskengutou";
        }
        else if (_aniName == "kaixin")
        {
            return "iskaixin";
        }
        else if (_aniName == "chifan")
        {
            return "ischifan";
        }
        else if (_aniName == "shuaidao")
        {
            return "isshuaidao";
        }
        return null;
    }
}
