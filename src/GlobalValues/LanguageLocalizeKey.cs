namespace GlobalValues
{
    /// <summary>
    /// Field names in the "UIText" text table for texts built in code.
    /// </summary>
    public static class LanguageLocalizeKey
    {
        /// <summary>
        /// Confirm text before loading a slot; a format with the slot index as {0}.
        /// </summary>
        public const string LoadConfirm = "LoadConfirm";

        /// <summary>
        /// Confirm text before saving to a slot; a format with the slot index as {0}.
        /// </summary>
        public const string SaveConfirm = "SaveConfirm";
    }
}
