namespace JavaToCSharpLogic;

internal static class DeclarationParser
{
}
