/*
 * Night action-time state: requires action slot 4 and time of day 6, logs an error for each wrong
 * value but does not stop. It then delegates to the shared action-time handler with its
 * controller.
 */
using UnityEngine;

    /// <summary>
    /// 晚上
    /// </summary>
    public class NightTimeState : TimeStateParent, ITimeState
    {

        private StateController this_controller; // Reference to the StateController instance

        public string stateName { get { return "TimeState_Night"; } }

        /// <summary>
        /// StateController creates this class by reflection with one StateController argument, so
        /// this signature has to match that call.
        /// </summary>
        public NightTimeState(StateController controller)
        {
            this_controller = controller;   // Pass the StateController instance to the class
        }

        public void HandleEvent()
        {
            if (GlobalValues.GameValues.PlayerData.ActionTimeNow != 4)
            {
                Debug.LogError("ActionTimeNow:" + GlobalValues.GameValues.PlayerData.ActionTimeNow + "(一定要是4)");
            }
            if (GlobalValues.GameValues.PlayerData.TimeNow != 6)
            {
                Debug.LogError("TimeNow:" + GlobalValues.GameValues.PlayerData.TimeNow + "(一定要是6)");
            }
            handle.ActionTimeHandle(this_controller);
        }
    }
