/*
 * Drives one dog in two modes. At home, InitMove starts a repeating timer that sets ismove, and
 * while DataManager.intCanves is 2 Update walks the dog toward moveNote's child pos, stops within
 * 0.05 on x, turns to a fixed facing and advances pos through 0, 1 and 2. In a race, Init enables
 * AIPath and PosDog steers it around the three RaceTarget children. Meanwhile OnTriggerEnter
 * counts laps at Cube_destination, pays the player's dog and ends this dog's run on lap 5.
 * UIRace's Newquanshu, shared by all dogs, holds the highest lap any dog has reached.
 */
using Pathfinding; 
using UnityEngine;

public class RaceGameAIDog : MonoBehaviour
{

    private Seeker seeker;


    public  Path path;
    private Transform RaceTarget;

    Quaternion Rotate1 = new Quaternion(0,-80, 0, 20);
    Quaternion Rotate2 = new Quaternion(0, -80, 0, -20); 


    private Transform moveNote;
    private Animator animator;
    AIPath AIPath;

    /// <summary>
    /// 配置ID
    /// </summary>
    int _cfgid;
    /// <summary>
    /// 总跑位置
    /// </summary>
    int index;
    /// <summary>
    /// 是否开始
    /// </summary>
    bool begin;
    /// <summary>
    /// 圈数
    /// </summary>
    int quanshu;
    public void Start()
    {
        // Init reads the AIPath fetched here.
        AIPath = GetComponent<AIPath>();
        animator = GetComponent<Animator>();
        seeker = GetComponent<Seeker>();

    }
    public void InitMove(int cfgid)
    {

        _cfgid = cfgid;
        moveNote = MonoSingletion<HomeManger>.Instance.moveNote;
        // MoveBegan only sets ismove, so each pulse lets the dog walk one leg to its next
        // waypoint.
        PureSingleton<TimerManager>.instance.doLoop(20000, MoveBegan);



    }
    // The walk loop ends with its dog, so a dog swapped out at home leaves no loop behind.
    void OnDestroy()
    {
        PureSingleton<TimerManager>.instance.clearTimer(MoveBegan);
    }
    /// <summary>
    /// 初始化AI
    /// </summary>
    /// <param name="speed">速度</param>
    public void Init(float speed)
    {
        AIPath.canMove = true;
        RaceTarget = MonoSingletion<RaceGame.UIRace>.GetInstance().raceScene.transform.Find("RaceTarget");
        AIPath.speed = speed;
        index = 0;
        begin = true;
        // quanshu starts at -1, so the first pass through Cube_destination counts as lap 0 and
        // pays nothing.
        quanshu = -1;
        MonoSingletion<RaceGame.UIRace>.Instance.Newquanshu = -1;
    }





    bool ismove;
    int pos;
    void Update()
    {
        // Home walking runs whenever intCanves is 2, independent of begin; race steering waits for
        // Init.
        if (PureSingleton<DataManager>.instance.intCanves == 2)
        {
            DogMove();
        }
        if (begin == false) return;
        PosDog();

    }

    /// <summary>
    /// 赛狗移动
    /// </summary>
    void PosDog()
    {
        // Cycles AIPath.target through RaceTarget children 2, 0, 1 and back to 2. It switches once
        // the dog is within 2 of the waypoint being approached on both x and z; y is ignored, and
        // index holds which child that is.
        if (index == 0 && System.Math.Abs(this.transform.position.z - RaceTarget.GetChild(2).position.z) <= 2
                && System.Math.Abs(this.transform.position.x - RaceTarget.GetChild(2).position.x) <= 2)
        {
            index = 1;
            AIPath.target = RaceTarget.GetChild(0);
        }

        else if (index == 1 && System.Math.Abs(this.transform.position.z - RaceTarget.GetChild(0).position.z) <= 2
        && System.Math.Abs(this.transform.position.x - RaceTarget.GetChild(0).position.x) <= 2)
        {
            index = 2;
            AIPath.target = RaceTarget.GetChild(1);
        }
        else if (index == 2 && System.Math.Abs(this.transform.position.z - RaceTarget.GetChild(1).position.z) <= 2
                && System.Math.Abs(this.transform.position.x - RaceTarget.GetChild(1).position.x) <= 2)
        {
            index = 0;
            AIPath.target = RaceTarget.GetChild(2);

        }


    }

    private void OnTriggerEnter(Collider other)
    {
        // Only colliders named Cube_destination count.
        if (other.gameObject.name == "Cube_destination")
        {
            quanshu++;
            // Laps 1 to 5 each pay MyDog earnings × 20 × GoldCoefficient. With earnings 3 that is 60 per
            // lap and 300 for the race, twice that with the gold x2 skill. Other dogs earn nothing.
            if (quanshu >= 1)
            {

                if (this.gameObject.name == "MyDog")
                {
                    double lapGold = PureSingleton<DataManager>.instance.CurRole.earnings * 20 * MonoSingletion<RaceGame.UIRace>.Instance.GoldCoefficient;
                    PureSingleton<DataManager>.instance.CurRole.goldnum+= lapGold;
                    MonoSingletion<RaceGame.UIRace>.Instance.awakeNum += lapGold;
                    if (quanshu >= 1)
                    {

                        //跑圈获取金币
                        AudioController.Instance.SoundPlay("paoquanGold");

                    }
                    // Lap 5 shows no pop-up effect; it ends the race below instead.
                    if (quanshu >= 1 && quanshu <= 4)
                    {
                        MonoSingletion<RaceGame.UIRace>.Instance.ShowEffect(true,lapGold);

                    }

                    }



            }
            // On lap 5 this dog stops pathing and idles, and UIRace is told through RaceShengLi.
            if (quanshu == 5)
            {
                AIPath.target = null;
                AIPath.canMove = false;
                animator.SetBool("ismove", false);
                MonoSingletion<RaceGame.UIRace>.Instance.RaceShengLi(this.gameObject);
            }
            // Newquanshu is shared by all dogs, so the lap counter updates only when this dog is
            // first to reach a lap: if it already reads 3, a second dog reaching 3 changes
            // nothing.
            if (quanshu > MonoSingletion<RaceGame.UIRace>.Instance.Newquanshu)
            {
                MonoSingletion<RaceGame.UIRace>.Instance.ShowQuanShu(quanshu);
                MonoSingletion<RaceGame.UIRace>.Instance.Newquanshu = quanshu;
            }
        }
    }

    void MoveBegan()
    {
        ismove = true;
    }
    /// <summary>
    /// 狗的移动
    /// </summary>
    void DogMove()
    {       
        // Moves 0.02 per frame straight at the waypoint, and arrival is judged on x alone within
        // 0.05. Even cfgid values also clear the isidle2 idle; odd ones only set ismove.
        if (ismove)
        {
            if (_cfgid % 2 == 0)
            {
                animator.SetBool("isidle2", false);
                animator.SetBool("ismove", true);
            }
            else
            {
                animator.SetBool("ismove", true);
            }
            this.gameObject.transform.LookAt(moveNote.GetChild(pos).transform.position);
            this.gameObject.transform.Translate(Vector3.forward * 0.02f);
            //模型移动范围
            if (System.Math.Abs(this.transform.position.x - moveNote.GetChild(pos).position.x) <= 0.05f)
            {
                OnPathComplete();
            }
        }
    }

    void OnPathComplete()
    {
        ismove = false;
        if (_cfgid % 2 == 0)
        {
            animator.SetBool("ismove", false);
            animator.SetBool("isidle2", true);
        }
        else
        {
            animator.SetBool("ismove", false);
        }
        // Facing after stopping: Rotate1 at waypoint 0, Rotate2 at 1 and 2.
        if (pos == 0)
        {
            this.transform.rotation = Rotate1;
        }
        else
        {
            this.transform.rotation = Rotate2;
        }
        // pos wraps 0, 1, 2, 0.
        pos++;
        if (pos == 3)
        {
            pos = 0;
        }

    }

     
}
