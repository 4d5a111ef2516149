/*
 * On Awake, computes the Animator.StringToHash ids of five bool parameter names, exposes them
 * read-only and logs all five once.
 */
using UnityEngine;

public class PlayerAnimatorHash : MonoBehaviour {

    public int JieFeiPanState { get; private set; }
    public int MoveState { get; private set; }
    public int IdleState { get; private set; }
    public int FangentouState { get; private set; }
    public int DiaogutouState { get; private set; }
    private void Awake()
    {
        // PlayerAnimatorController reads these only when its callbacks fire or its methods run,
        // not in its own Awake.
        JieFeiPanState = Animator.StringToHash("isjiefeipan");
        MoveState = Animator.StringToHash("ismove");
        IdleState = Animator.StringToHash("isidle");
        FangentouState = Animator.StringToHash("isfangentou");
        DiaogutouState = Animator.StringToHash("isdiaogutou");

        Debug.Log(string.Format("{0}    {1}      {2}      {3}     {4}",
            JieFeiPanState,
            MoveState,
            IdleState,
            FangentouState,
            DiaogutouState));
    }
}
