    /// <summary>
    /// 傍晚行動結束 AVG
    /// </summary>
    public class DuskTimeEndAVGState : TimeStateParent, ITimeState
    {

        private StateController this_controller; // Reference to the StateController instance

        public string stateName { get { return "ActionTimeEndAVGState_Dusk"; } }

        public DuskTimeEndAVGState(StateController controller)
        {
            this_controller = controller;   // Pass the StateController instance to the class
        }

        /// <summary>
        /// Runs the story that follows the dusk action.
        /// </summary>
        public void HandleEvent()
        {
            // All end-of-action states share this handler; the current state tells it which slot
            // ended.
            handle.ActionTimeEndAVGHandle(this_controller);
        }
    }
