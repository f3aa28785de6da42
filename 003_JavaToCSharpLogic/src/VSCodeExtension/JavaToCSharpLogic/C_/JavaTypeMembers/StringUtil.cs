namespace JavaToCSharpLogic;

internal static class StringUtil
{
}
