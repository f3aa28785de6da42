namespace JavaToCSharpLogic;

internal static class JavaKeyword
{
}
