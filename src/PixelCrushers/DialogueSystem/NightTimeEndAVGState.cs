    /// <summary>
    /// 晚上行動結束 AVG
    /// </summary>
    public class NightTimeEndAVGState : TimeStateParent, ITimeState
    {

        private StateController this_controller; // Reference to the StateController instance

        public string stateName { get { return "ActionTimeEndAVGState_Night"; } }

        public NightTimeEndAVGState(StateController controller)
        {
            this_controller = controller;   // Pass the StateController instance to the class
        }

        /// <summary>
        /// Runs the story that follows the night action.
        /// </summary>
        public void HandleEvent()
        {
            // All end-of-action states share this handler; the current state tells it which slot
            // ended.
            handle.ActionTimeEndAVGHandle(this_controller);
        }
    }
