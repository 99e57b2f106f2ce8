    /// <summary>
    /// 早上 AVG
    /// </summary>
    public class MorningAVGState : TimeStateParent, ITimeState
    {

        private StateController this_controller; // Reference to the StateController instance

        public string stateName { get { return "AVGState_Morning"; } }

        public MorningAVGState(StateController controller)
        {
            this_controller = controller;   // Pass the StateController instance to the class
        }

        /// <summary>
        /// Shared handler plays the story for this time slot.
        /// </summary>
        public void HandleEvent()
        {
            // Passes the controller so the handler can set the next state.
            handle.TimeAVGHandle(this_controller);
        }
    }
