using UnityEngine;

    /// <summary>
    /// 夜晚
    /// </summary>
    public class LinnerTimeState : TimeStateParent, ITimeState
    {

        private StateController this_controller; // Reference to the StateController instance

        public string stateName { get { return "TimeState_Linner"; } }

        public LinnerTimeState(StateController controller)
        {
            this_controller = controller;   // Pass the StateController instance to the class
        }

        /// <summary>
        /// A wrong TimeNow is only logged; the handler still runs.
        /// </summary>
        public void HandleEvent()
        {
            // This phase expects TimeNow 4.
            if (GlobalValues.GameValues.PlayerData.TimeNow != 4)
            {
                Debug.LogError("TimeNow:" + GlobalValues.GameValues.PlayerData.TimeNow + "(一定要是4)");
            }
            // Control passes to the story check for this time slot.
            handle.CheckAVGTimeHandle(this_controller);
        }
    }
