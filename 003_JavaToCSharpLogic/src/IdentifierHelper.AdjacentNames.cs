// Members used under the names EnumConversionHelper and AliasTools.
public static partial class IdentifierHelper
{
    // "Color.values()" read back from the last character of "Color" -> "Color"
    public static string ReadIdentifierBackwards(string text, int position) => GetIdentifierBefore(text, position);

    // the name that follows the position: "@@interface Marker {" after "@@interface" -> "Marker"
    public static string GetNextName(string text, int position) => GetIdentifierAt(text, position);

    // the qualified name that ends at the position (-1: at the end): "import a.b" -> "a.b"
    public static string GetPreviousName(string text, int position) => GetQualifiedIdentifierBefore(text, position);
}
