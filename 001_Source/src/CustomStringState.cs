using System.Collections.Generic;

// The custom string replacements of the options, as the custom string replacements dialog reads and saves them.
internal static class CustomStringState
{
    /// <summary>
    /// This reads the options' list on each access; nothing is cached here.
    /// </summary>
    public static IReadOnlyList<StringReplacement> s_customConversionStrings => DorbevoOptions.StringReplacements;

    public static void SetCustomStringReplacements(List<StringReplacement> replacements) => DorbevoOptions.SetStringReplacements(replacements);
}
