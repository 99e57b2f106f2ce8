/*
 * Dusk action-time state: checks for action slot 3 and time of day 5, logs each mismatch as an
 * error and carries on. It then calls the shared action-time handler with its controller.
 */
using UnityEngine;

    /// <summary>
    /// 傍晚
    /// </summary>
    public class DuskTimeState : TimeStateParent, ITimeState
    {

        private StateController this_controller; // Reference to the StateController instance

        public string stateName { get { return "TimeState_Dusk"; } }

        /// <summary>
        /// StateController instantiates states through Activator, passing one StateController, so
        /// this constructor's parameter list has to match.
        /// </summary>
        public DuskTimeState(StateController controller)
        {
            this_controller = controller;   // Pass the StateController instance to the class
        }

        public void HandleEvent()
        {
            if (GlobalValues.GameValues.PlayerData.ActionTimeNow != 3)
            {
                Debug.LogError("ActionTimeNow:" + GlobalValues.GameValues.PlayerData.ActionTimeNow + "(一定要是3)");
            }
            if (GlobalValues.GameValues.PlayerData.TimeNow != 5)
            {
                Debug.LogError("TimeNow:" + GlobalValues.GameValues.PlayerData.TimeNow + "(一定要是5)");
            }
            handle.ActionTimeHandle(this_controller);
        }
    }
