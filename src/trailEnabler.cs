/*
 * An animator state behaviour that sends an EnableTrail action when its state is entered and
 * DisableTrail when it is left, through the shared event.
 */
using UnityEngine;

public class trailEnabler : StateMachineBehaviour 
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        AceEvents.AceActionCall.Invoke("EnableTrail", null);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        AceEvents.AceActionCall.Invoke("DisableTrail", null);
    }
}
