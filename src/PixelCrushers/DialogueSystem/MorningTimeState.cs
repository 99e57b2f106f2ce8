using UnityEngine;

    /// <summary>
    /// 早上
    /// </summary>
    public class MorningTimeState : TimeStateParent, ITimeState
    {

        private StateController this_controller; // Reference to the StateController instance

        public string stateName { get { return "TimeState_Morning"; } }

        public MorningTimeState(StateController controller)
        {
            this_controller = controller;   // Pass the StateController instance to the class
        }

        /// <summary>
        /// Unlike the other flow states this one checks no counter before handing off.
        /// </summary>
        public void HandleEvent()
        {
            // Control passes to the story check for this time slot.
            handle.CheckAVGTimeHandle(this_controller);
        }
    }
