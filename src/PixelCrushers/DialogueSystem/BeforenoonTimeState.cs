/*
 * Morning action-time state: expects action slot 1 and time of day 2, and only logs an error when
 * either value differs. It then hands its controller to the shared action-time handler, just as
 * the other action-time states do.
 */
using UnityEngine;

    /// <summary>
    /// 上午
    /// </summary>
    public class BeforenoonTimeState : TimeStateParent, ITimeState
    {

        private StateController this_controller; // Reference to the StateController instance

        public string stateName { get { return "TimeState_Beforenoon"; } }

        /// <summary>
        /// StateController creates states by reflection with a single StateController argument, so
        /// this constructor's signature has to stay compatible.
        /// </summary>
        public BeforenoonTimeState(StateController controller)
        {
            this_controller = controller;   // Pass the StateController instance to the class
        }

        public void HandleEvent()
        {
            if (GlobalValues.GameValues.PlayerData.ActionTimeNow != 1)
            {
                Debug.LogError("ActionTimeNow:" + GlobalValues.GameValues.PlayerData.ActionTimeNow + "(一定要是1)");
            }
            if (GlobalValues.GameValues.PlayerData.TimeNow != 2)
            {
                Debug.LogError("TimeNow:" + GlobalValues.GameValues.PlayerData.TimeNow + "(一定要是2)");
            }
            handle.ActionTimeHandle(this_controller);
        }
    }
