using System.Collections.Generic;

// Generic type argument helpers under the names the files use (GenericsHelper, GenericArgumentRoutines, LibraryMappings,
// GenericTypeText, GenericTools, GenericTypeParser, FullGenericParsingState, TypeSyntax).
internal static partial class GenericTypeHelper
{
    public static string GetArgument(string typeArguments, int index) => GetTypeArgument(typeArguments, index);
    public static string GetTypeArgument(string typeArguments) => GetTypeArgument(typeArguments, 0);
    /// <summary>
    /// This returns "" unless there is exactly one argument; "&lt;A, B&gt;" gives "".
    /// </summary>
    public static string GetSingleTypeArgument(string typeArguments) => CountTypeArguments(typeArguments) == 1 ? GetTypeArgument(typeArguments, 0) : "";
    public static int CountArguments(string typeArguments) => CountTypeArguments(typeArguments);
    public static int CountTypeParameters(string typeArguments) => CountTypeArguments(typeArguments);
    public static string GetInnerText(string typeArguments) => GetTypeArgumentsContent(typeArguments);

    /// <summary>
    /// "&lt;T&gt;" -> "T"; text without enclosing angle brackets is returned trimmed.
    /// </summary>
    public static string StripAngleBrackets(string typeArguments)
    {
        string trimmed = typeArguments.Trim();
        return trimmed.StartsWith('<') ? GetTypeArgumentsContent(trimmed).Trim() : trimmed;
    }

    public static string RemoveTypeArguments(string typeName)
    {
        RemoveTypeArguments(ref typeName);
        return typeName;
    }

    /// <summary>
    /// "java.util.Map" -> "Map"
    /// </summary>
    public static string GetUnqualifiedName(string typeName)
    {
        string baseName = RemoveTypeArguments(typeName);
        // Type arguments are removed first, so dots inside them are ignored:
        // "java.util.Map<java.lang.String, X>" -> "Map". An unqualified name is returned whole.
        return baseName.Substring(baseName.LastIndexOf('.') + 1);
    }

    /// <summary>
    /// "&lt;A, B&gt;" -> [A, B]; null when there are no type arguments.
    /// </summary>
    public static List<string> SplitTypeArguments(string typeArguments)
    {
        // This returns null, not an empty list, when there are no arguments, so callers can tell
        // the two cases apart.
        if (typeArguments == null || !typeArguments.TrimStart().StartsWith('<'))
            return null;
        return new List<string>(GetTypeArguments(typeArguments.Trim()));
    }

    /// <summary>
    /// "a.b.Map&lt;K, V&gt;[]" -> name "a.b.Map", type arguments "&lt;K, V&gt;", array suffix "[]".
    /// </summary>
    public static void SplitTypeName(string typeName, out string name, out string typeArguments, out string arraySuffix)
    {
        Parse(typeName, out name, out typeArguments, out arraySuffix, out _);
    }

    public static void RemoveAnyGenericParameters(string typeName, out string name, out string typeArguments, out string arraySuffix) =>
        SplitTypeName(typeName, out name, out typeArguments, out arraySuffix);

    public static void SeparateGenericParameters(string typeName, out string name, out string typeArguments)
    {
        SplitTypeName(typeName, out name, out typeArguments, out string arraySuffix);
        // The array suffix is put back on the name: "Map<K, V>[]" -> "Map[]", "<K, V>".
        name += arraySuffix;
    }

    /// <summary>
    /// Splits "Name&lt;A, B&gt;rest" into the name, the text after the type arguments and the type arguments (null if none).
    /// </summary>
    public static void Parse(string typeName, out string name, out string suffix, out List<string> typeArguments) =>
        Parse(typeName, out name, out _, out suffix, out typeArguments);

    private static void Parse(string typeName, out string name, out string typeArgumentsText, out string suffix, out List<string> typeArguments)
    {
        string text = typeName.Trim();
        int open = text.IndexOf('<');
        int close = open > -1 ? PatternMatchingHelperMethods.FindClosingBracket(text, open) : -1;
        // With no '<' or an unmatched one, everything before '[' is the name, so "List<String"
        // stays whole with no arguments.
        if (close == -1)
        {
            int arrayIndex = text.IndexOf('[');
            name = arrayIndex > -1 ? text.Substring(0, arrayIndex).TrimEnd() : text;
            suffix = arrayIndex > -1 ? text.Substring(arrayIndex) : "";
            typeArgumentsText = "";
            typeArguments = null;
            return;
        }
        name = text.Substring(0, open).TrimEnd();
        typeArgumentsText = text.Substring(open, 1 + close - open);
        // Everything after '>' is the suffix, whether "[]" or ".Entry".
        suffix = text.Substring(close + 1).Trim();
        // typeArgumentsText always starts with '<', so this never gets null for lack of one.
        typeArguments = SplitTypeArguments(typeArgumentsText);
    }
}
