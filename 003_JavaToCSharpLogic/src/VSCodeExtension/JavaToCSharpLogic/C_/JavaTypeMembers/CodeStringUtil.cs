namespace JavaToCSharpLogic;

internal static class CodeStringUtil
{
}
