// Identifier/word helpers under the names the files use (Words, WordProcessing, JClassInterfaceEnumHelper, IdentifierScanner).
public static partial class IdentifierHelper
{
    /// <summary>
    /// These five aliases all read forward through GetIdentifierAt, so changing that method changes
    /// every one of them.
    /// </summary>
    public static string GetFirstWord(string text, int position) => GetIdentifierAt(text, position);
    public static string GetWordAt(string text, int position) => GetIdentifierAt(text, position);
    public static string NextIdentifier(string text, int position) => GetIdentifierAt(text, position);
    public static string ReadIdentifier(string text, int position) => GetIdentifierAt(text, position);
    public static string GetTextNameWithType(string text, int position) => GetIdentifierAt(text, position);

    /// <summary>
    /// These three aliases read the simple identifier backward from position. QualifiedNameBefore
    /// also takes the dotted chain.
    /// </summary>
    public static string GetWordBefore(string text, int position) => GetIdentifierBefore(text, position);
    public static string IdentifierBefore(string text, int position) => GetIdentifierBefore(text, position);
    public static string GetLastWord(string text, int position) => GetIdentifierBefore(text, position);
    public static string QualifiedNameBefore(string text, int position) => GetQualifiedIdentifierBefore(text, position);

    /// <summary>
    /// IsQualified uses the two-argument IsPrecededByPeriod overload and reports only whether a '.'
    /// comes before position. The other two aliases check whole names and single characters.
    /// </summary>
    public static bool IsIdentifier(string text) => IsValidIdentifier(text);
    public static bool IsQualified(string text, int position) => IsPrecededByPeriod(text, position);
    public static bool IsLetterUnderscoreDigit(char character) => IsIdentifierChar(character);
}
