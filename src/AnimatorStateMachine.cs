using System;
using UnityEngine;

/// <summary>
/// Reports entering and leaving its state, with the state's short name hash, to whoever set the
/// callbacks (PlayerAnimatorController).
/// </summary>
public class AnimatorStateMachine : StateMachineBehaviour
{
    public Action<int> EnterStateCallBack;
    public Action<int> ExitStateCallBack;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        EnterStateCallBack(stateInfo.shortNameHash);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ExitStateCallBack(stateInfo.shortNameHash);
    }
}
