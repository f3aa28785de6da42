using System.Collections.Generic;
using System.Linq;

// The conversion messages as the conversion message options show and switch them (a switch is kept in the options under
// the message's parameter name, where the conversion reads it), and the file a folder conversion is on.
internal static class ConversionState
{
    public static string CurrentFile { get; set; }

    /// <summary>
    /// A new dictionary is built on every read. ToDictionary throws if the library yields one
    /// message twice.
    /// </summary>
    public static IReadOnlyDictionary<Messages, string> s_conversionMessages => Sharp_Conversion_Logic.Messages.AllMessages.ToDictionary(message => message.Key, message => message.Value.msg);

    public static bool IsMessageSelected(Messages message) => Sharp_Conversion_Logic.Messages.Contains(message);

    public static void EnableMessage(string messageName) => SetMessageEnabledState(messageName, true);

    /// <summary>
    /// The switch is stored under the message's parameter name, as the conversion reads it, not
    /// under the enum name.
    /// </summary>
    public static void SetMessageEnabledState(string messageName, bool enabled) => AppCore.OptionsSettings.WriteValue(messageName, enabled);
}

internal static class MessageNames
{
    extension(Messages)
    {
        public static string MessageEnumToMessageName(Messages message) => Sharp_Conversion_Logic.Messages.Get_message_parameter_name(message);
    }
}
