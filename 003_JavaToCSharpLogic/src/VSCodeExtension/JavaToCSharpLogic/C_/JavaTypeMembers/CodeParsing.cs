namespace JavaToCSharpLogic;

internal static class CodeParsing
{
}
