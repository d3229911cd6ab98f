using UnityEngine;

public class SetWalk : StateMachineBehaviour {
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // The walk flag follows the walk animation state, so it is true only while that state
        // runs.
        animator.GetComponent<Enemy>().walk = true;
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // Leaving the state clears walk, which also lets SpecialMove fire only once per walk.
        animator.GetComponent<Enemy>().walk = false;
    }
}
