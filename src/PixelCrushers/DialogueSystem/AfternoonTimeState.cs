/*
 * Afternoon action-time state: checks that the action slot is 2 and the time of day is 3, and logs
 * an error for each mismatch without stopping. It then passes its controller to the shared
 * action-time handler.
 */
using UnityEngine;

    /// <summary>
    /// 下午
    /// </summary>
    public class AfternoonTimeState : TimeStateParent, ITimeState
    {

        private StateController this_controller; // Reference to the StateController instance

        public string stateName { get { return "TimeState_Afternoon"; } }

        /// <summary>
        /// StateController builds its states by name through Activator with one StateController
        /// argument, so this constructor's signature has to match that call.
        /// </summary>
        public AfternoonTimeState(StateController controller)
        {
            this_controller = controller;   // Pass the StateController instance to the class
        }

        public void HandleEvent()
        {
            if (GlobalValues.GameValues.PlayerData.ActionTimeNow != 2)
            {
                Debug.LogError("ActionTimeNow:" + GlobalValues.GameValues.PlayerData.ActionTimeNow + "(一定要是2)");
            }
            if (GlobalValues.GameValues.PlayerData.TimeNow != 3)
            {
                Debug.LogError("TimeNow:" + GlobalValues.GameValues.PlayerData.TimeNow + "(一定要是3)");
            }
            handle.ActionTimeHandle(this_controller);
        }
    }
