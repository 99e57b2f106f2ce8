/*
 * Holds every time-of-day state object and the one that is currently active. The constructor
 * builds five groups of states by reflection from the class-name arrays in
 * GlobalValues.TimeStateValues and hands itself to each one, which keeps that reference. It then
 * starts on the first flow state. Callers choose a state through TimeStateNow and then call
 * HandleTimeEvent, which locks right-click and the settings toggle before running the active
 * state's handler.
 */
using System;

    /// <summary>
    /// State Controller
    /// </summary>
    public class StateController
    {

        /// <summary>
        /// Currently Active State
        /// </summary>
        private ITimeState _timeState;
        /// <summary>
        /// Each array takes its size from its own class-name array, so an index here matches the
        /// position of the name in GlobalValues.TimeStateValues.
        /// </summary>
        public ITimeState[] flowTimeStateArr = new ITimeState[GlobalValues.TimeStateValues.TIME_STATE_CLASS_NAME_ARR.Length];
        public ITimeState[] AVGTimeStateArr = new ITimeState[GlobalValues.TimeStateValues.TIME_STATE_AVG_CLASS_NAME_ARR.Length];
        public ITimeState[] animeTimeStateArr = new ITimeState[GlobalValues.TimeStateValues.TIME_STATE_ANIME_CLASS_NAME_ARR.Length];
        public ITimeState[] animeResultTimeStateArr = new ITimeState[GlobalValues.TimeStateValues.TIME_STATE_ANIME_RESULT_CLASS_NAME_ARR.Length];
        public ITimeState[] ActionTimeEndAVGStateArr = new ITimeState[GlobalValues.TimeStateValues.TIME_STATE_END_AVG_CLASS_NAME_ARR.Length];

        /// <summary>
        /// 初始化
        /// </summary>
        public StateController()
        {
            for (int i = 0; i < GlobalValues.TimeStateValues.TIME_STATE_CLASS_NAME_ARR.Length; ++i)
            {
                // Passing true makes GetType throw when a name does not resolve, so a misspelled
                // or wrongly qualified name fails here instead of leaving a null slot.
                Type classType = Type.GetType(GlobalValues.TimeStateValues.TIME_STATE_CLASS_NAME_ARR[i], true);
                // CreateInstance needs a public constructor that takes one StateController, and
                // the cast throws if the created class does not implement ITimeState.
                flowTimeStateArr[i] = (ITimeState)Activator.CreateInstance(classType, new object[] { this });
            }
            for (int i = 0; i < GlobalValues.TimeStateValues.TIME_STATE_AVG_CLASS_NAME_ARR.Length; ++i)
            {
                Type classType = Type.GetType(GlobalValues.TimeStateValues.TIME_STATE_AVG_CLASS_NAME_ARR[i], true);
                AVGTimeStateArr[i] = (ITimeState)Activator.CreateInstance(classType, new object[] { this });
            }
            for (int i = 0; i < GlobalValues.TimeStateValues.TIME_STATE_ANIME_CLASS_NAME_ARR.Length; ++i)
            {
                Type classType = Type.GetType(GlobalValues.TimeStateValues.TIME_STATE_ANIME_CLASS_NAME_ARR[i], true);
                animeTimeStateArr[i] = (ITimeState)Activator.CreateInstance(classType, new object[] { this });
            }
            for (int i = 0; i < GlobalValues.TimeStateValues.TIME_STATE_ANIME_RESULT_CLASS_NAME_ARR.Length; ++i)
            {
                Type classType = Type.GetType(GlobalValues.TimeStateValues.TIME_STATE_ANIME_RESULT_CLASS_NAME_ARR[i], true);
                animeResultTimeStateArr[i] = (ITimeState)Activator.CreateInstance(classType, new object[] { this });
            }
            for (int i = 0; i < GlobalValues.TimeStateValues.TIME_STATE_END_AVG_CLASS_NAME_ARR.Length; ++i)
            {
                Type classType = Type.GetType(GlobalValues.TimeStateValues.TIME_STATE_END_AVG_CLASS_NAME_ARR[i], true);
                ActionTimeEndAVGStateArr[i] = (ITimeState)Activator.CreateInstance(classType, new object[] { this });
            }
            // The first flow entry is the initial state, so an empty flow name array would make
            // this line throw IndexOutOfRangeException.
            _timeState = flowTimeStateArr[0];
        }

        /// <summary>
        /// Sets the current State object.
        /// </summary>
        public ITimeState TimeStateNow
        {
            get
            {
                return _timeState;
            }

            set
            {
                _timeState = value;
            }
        }
        /// <summary>
        /// Handles the event.
        /// </summary>
        public void HandleTimeEvent()
        {
            // Right-click and the settings toggle are disabled before the state runs, and this
            // method does not turn them back on.
            GlobalValues.GameValues.isCouldRightClick = false;
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<UnityEngine.UI.Toggle>().interactable = false;
            _timeState.HandleEvent();
        }
    }
