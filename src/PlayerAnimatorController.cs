/*
 * Tracks which of five animator states a character is in and sets their bool parameters. Awake
 * gives every AnimatorStateMachine behaviour on the animator this component's enter and exit
 * handlers. Those handlers compare the hash they receive with the hashes held by
 * PlayerAnimatorHash on the same object and store the match in CurrentAnimState. The public
 * methods only set one bool true by hash; nothing here sets any bool back to false.
 */
using UnityEngine;

public class PlayerAnimatorController : MonoBehaviour
{

    public AnimStates CurrentAnimState { get; private set; }
    private Animator anim;
    private PlayerAnimatorHash animHash;
    private int enterHash;

    private void Awake()
    {
        anim = GetComponent<Animator>();
        animHash = GetComponent<PlayerAnimatorHash>();

        AnimatorStateMachine[] abs = anim.GetBehaviours<AnimatorStateMachine>();

        for (int i = 0; i < abs.Length; i++)
        {
            // All behaviours share the same handler pair, so whichever state reports last decides
            // CurrentAnimState.
            abs[i].EnterStateCallBack = SetCurrentAnimatorState;
            abs[i].ExitStateCallBack = SetCurrentAnimtorExit;
        }
    }

    void SetCurrentAnimatorState(int hashName)
    {
        Debug.Log("CurrentJieFeiPanState         " + hashName);
        // enterHash is stored even when the hash matches none of the five. An unknown hash leaves
        // CurrentAnimState as it was, and a later exit for any other hash is ignored.
        enterHash = hashName;

        if (hashName == animHash.JieFeiPanState)
        {
            Debug.Log("CurrentJieFeiPanState" + hashName);
            CurrentAnimState = AnimStates.JieFeiPan;
        }
        else if (hashName == animHash.MoveState)
        {
            Debug.Log("CurrentJieFeiPanState" + hashName);
            CurrentAnimState = AnimStates.Move;
        }
        else if (hashName == animHash.IdleState)
        {
            Debug.Log("CurrentJieFeiPanState" + hashName);
            CurrentAnimState = AnimStates.Idle;
        }
        else if (hashName == animHash.FangentouState)
        {
            Debug.Log("CurrentJieFeiPanState" + hashName);
            CurrentAnimState = AnimStates.Fangengtou;
        }
        else if (hashName == animHash.DiaogutouState)
        {
            Debug.Log("CurrentJieFeiPanState" + hashName);
            CurrentAnimState = AnimStates.Diaogutou;
        }

    }

    /// <summary>
    /// Exit also records the state being left, so CurrentAnimState can still name that state after
    /// it ends. In a transition the next state's enter comes first; its exit then leaves
    /// CurrentAnimState to the state entered.
    /// </summary>
    void SetCurrentAnimtorExit(int hashName)
    {
        Debug.Log("Exit          " + hashName);
        // Only the exit of the most recently entered state is acted on.
        if (hashName != enterHash) return;

        if (hashName == animHash.JieFeiPanState)
        {
            Debug.Log("JieFeiPanState");
            CurrentAnimState = AnimStates.JieFeiPan;
        }
        else if (hashName == animHash.MoveState)
        {
            Debug.Log("MoveState");
            CurrentAnimState = AnimStates.Move;
        }
        else if (hashName == animHash.IdleState)
        {
            Debug.Log("IdleState");
            CurrentAnimState = AnimStates.Idle;
        }
        else if (hashName == animHash.FangentouState)
        {
            Debug.Log("FangentouState");
            CurrentAnimState = AnimStates.Fangengtou;
        }
        else if (hashName == animHash.DiaogutouState)
        {
            Debug.Log("DiaogutouState");
            CurrentAnimState = AnimStates.Diaogutou;
        }

    }

    public void Jiefeipan()
    {
        // The state hash doubles as the bool parameter id, since both come from
        // Animator.StringToHash of the same name.
        anim.SetBool(animHash.JieFeiPanState, true);
    }

    public void Move()
    {
        anim.SetBool(animHash.MoveState, true);
    }


    public void Idle()
    {
        anim.SetBool(animHash.IdleState, true);
    }

    public void Fangentou()
    {
        anim.SetBool(animHash.FangentouState, true);
    }

    public void Diaogutou()
    {
        anim.SetBool(animHash.DiaogutouState, true);
    }
}
