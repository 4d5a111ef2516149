/*
 * Sets the isidle bool whenever its state is exited.
 */
using UnityEngine;

public class JudgeAni :StateMachineBehaviour {

    public override void OnStateExit(Animator animator,AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("isidle", true);
    }
}
