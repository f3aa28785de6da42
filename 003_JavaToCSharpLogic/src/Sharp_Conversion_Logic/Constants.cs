/*
 * Holds the text that starts a full-line comment: two slashes.
 */
namespace Sharp_Conversion_Logic;

internal static class Constants
{
    internal const string FullCommentStart = "//";
}
