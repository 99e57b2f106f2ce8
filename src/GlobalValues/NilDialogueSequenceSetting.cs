/*
 * Holds the default mode names for showing, hiding and looping dialogue sequences, as mutable
 * static strings.
 */
using UnityEngine;

namespace GlobalValues
{
    #region DialogueSequenceSetting

    public static class NilDialogueSequenceSetting
    {
        public static string DoozySequenceShowModeDefault = "fade";
        public static string DoozySequenceHideModeDefault = "fade";
        public static string DoozySequenceLoopModeDefault = "move";
    }
    
    #endregion
}
