namespace JavaToCSharpLogic;

internal static class BracketUtil
{
}
