namespace BPM.Resources
{
    /// <summary>
    /// 界面字符串, read from the same resource file as BPMStrings.
    /// </summary>
    public class UIStrings : BPMStrings
    {
    }

    /// <summary>
    /// Fixed texts used when the resource file cannot give a message.
    /// </summary>
    public class SystemStrings
    {
        /// <summary>{0} the exception type's name, {1} its hexadecimal value.</summary>
        public const string MissBPMResource = "No message is defined for exception type {0} (0x{1}).";
        /// <summary>{0} the exception type's name, {1} its hexadecimal value, {2} the message text.</summary>
        public const string ErrorBPMResourceIncorrectParamCount = "The message of exception type {0} (0x{1}) needs more parameters than were given: {2}";
        public const string MissUIResource = "(The string resources could not be read.)";
    }
}
