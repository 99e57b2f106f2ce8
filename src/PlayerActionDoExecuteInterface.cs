/*
 * One-method contract for actions run against a given StateController.
 */
using UnityEngine;

public interface PlayerActionDoExecuteInterface
{
    void DoExecute(StateController stateController);
}
