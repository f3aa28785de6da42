// IdentifierHelper's members under the names the AliasTools and EnumConversionHelper callers use (h10).
public static partial class IdentifierHelper
{
    public static string GetNextName(string text, int position) => GetIdentifierAt(text, position);
    public static string GetPreviousName(string text, int position) => GetQualifiedIdentifierBefore(text, position);
    public static string ReadIdentifierBackwards(string text, int position) => GetIdentifierBefore(text, position);
}
