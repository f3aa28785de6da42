public static partial class StringHelper
{
    /// <summary>
    /// Forwards to IsInString with the same text and index.
    /// </summary>
    public static bool IsIndexInsideStringLiteral(string text, int index) => IsInString(text, index);
}
