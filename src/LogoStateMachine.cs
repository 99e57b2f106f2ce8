/*
 * An Animator state behaviour whose state-entry callback does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoStateMachine :  StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
