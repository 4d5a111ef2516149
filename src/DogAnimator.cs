/*
 * Moves a home-scene dog model between its birth spot and the object "HomeScene/target" by
 * switching Animator bools. GoTarget stores the model and its Animator, so it must run before
 * OnReached or ReturnBrith. Both GoTarget and ReturnBrith flip isBengen, so the flag alternates
 * between the outward and the return trip. PlayAction keeps one parameter true at a time.
 */
using UnityEngine;

public class DogAnimator : MonoSingletion<DogAnimator>
{
    private Animator animator;
    private Transform target;
    private Transform follow;
    private GameObject model;
    private Transform birth;
    private bool isBengen;
    private Camera camera;
    private Transform followTarget;
    void Start()
    {

        // The home camera is cached here and read only by ScreenY.
        camera = MonoSingletion<HomeManger>.Instance.HomeCamera;
    }
    public void GoTarget(GameObject _model, Transform _birth)
    {
       
        MonoSingletion<HomeManger>.Instance.model = _model;
        model = _model;
        birth = _birth;
        target = GameObject.Find("HomeScene/target").transform;
        animator = model.GetComponent<Animator>();
        if (_birth.name == "birthSpot1")
        {
            // Only the spot named birthSpot1 gets a fixed starting rotation; other spots keep
            // whatever rotation the model already has.
            model.transform.rotation = Quaternion.Euler(0, -205,5);
        }
        isBengen = !isBengen;
        PlayAction("ismove");
    }

    void Update()
    {
    }

    /// <summary>
    /// 到达目标点
    /// </summary>
    void OnReached()
    {
        // Both trips play the same action on arrival; the return trip also turns the model to a
        // fixed angle.
        if (isBengen)
        {
            PlayAction("isdougutou");
        }
        else
        {
            PlayAction("isdougutou");
            model.transform.rotation = Quaternion.Euler(7, -155, 0);
        }
    }
    private float ScreenY(Transform pos)
    {
        return camera.WorldToScreenPoint(pos.position).y;
    }
    private void PlayAction(string name)
    {
        // All six bools are cleared before the chosen one is set, so two actions are never
        // requested together.
        animator.SetBool("istuozhuai",false);
        animator.SetBool("ismove", false);
        animator.SetBool("isfangentou", false);
        animator.SetBool("isjiefeipan", false);
        animator.SetBool("isdougutou", false);
        animator.SetBool("isdiaogutou", false);
        animator.SetBool(name, true);
    }
    public void ReturnBrith()
    {
        isBengen = !isBengen;
        // The model is turned to a fixed heading before it starts moving back.
        model.transform.rotation = Quaternion.Euler(7, 11, 0);
        PlayAction("ismove");
    }
}
