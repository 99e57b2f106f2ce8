using UnityEngine;

    /// <summary>
    /// 晚上→切到白天 结果
    /// </summary>
    public class MidnightTimeState : TimeStateParent, ITimeState
    {

        private StateController this_controller; // Reference to the StateController instance

        public string stateName { get { return "TimeState_Midnight"; } }

        public MidnightTimeState(StateController controller)
        {
            this_controller = controller;   // Pass the StateController instance to the class
        }

        /// <summary>
        /// A wrong TimeNow is only logged; the handler still runs.
        /// </summary>
        public void HandleEvent()
        {
            // This phase expects TimeNow 7.
            if (GlobalValues.GameValues.PlayerData.TimeNow != 7)
            {
                Debug.LogError("TimeNow:" + GlobalValues.GameValues.PlayerData.TimeNow + "(一定要是7)");
            }
            // Control passes to the story check for this time slot.
            handle.CheckAVGTimeHandle(this_controller);
        }
    }
