using System.Collections.Generic;

/// <summary>Line normalisation before type conversion.</summary>
internal static class TextNormalizer
{
    // runs of spaces outside string literals become one space
    public static void Normalize(ref string line) => StringHelper.CollapseSpaces(ref line);
}

/// <summary>Modifiers and imports of converted statements.</summary>
internal static class StatementParser
{
    // the line already carries an access modifier (none is Java's package access)
    public static bool HasModifier(string line) =>
        CodeStringUtils.IndexOfWord(line, Keywords.AddedModifier, 0, true) > -1
        || CodeStringUtils.IndexOfWord(line, CSharpConstants.PUBLIC, 0, true) > -1
        || CodeStringUtils.IndexOfWord(line, CSharpConstants.PRIVATE, 0, true) > -1
        || CodeStringUtils.IndexOfWord(line, Keywords.AnchorModifier, 0, true) > -1;

    // "import pkg.Outer.Inner;" of a nested type declared in the converted code: C# cannot import it, so its uses
    // are replaced by the qualified name (the replacement is recorded, the import line is dropped)
    public static void TryConvertKnownImport(string line, Dictionary<string, string> importReplacements, Dictionary<string, string> importAliases, out bool handled)
    {
        handled = false;
        // The qualified name is read from the end of the line after the trailing ';' and spaces
        // are removed.
        string qualifiedName = WordProcessing.QualifiedNameBefore(line.TrimEnd(';', ' '), -1);
        int lastDot = qualifiedName.LastIndexOf('.');
        // With no dot, or a dot only at index 0, there is no owner and handled stays false.
        if (lastDot < 1)
            return;
        string typeName = qualifiedName.Substring(lastDot + 1);
        string ownerName = qualifiedName.Substring(0, lastDot);
        // Only the owner's last segment is looked up, e.g. "pkg.Outer" gives "Outer".
        string ownerSimpleName = ownerName.Substring(ownerName.LastIndexOf('.') + 1);
        if (Source.Convert.DeclarationRegistry._g2332._g1615(ownerSimpleName, out EnumTypeInfo owner) && owner._g1460(typeName))
        {
            // For "import pkg.Outer.Inner;", Inner maps to the owner's _g1459 name followed by
            // ".Inner".
            importReplacements[typeName] = owner._g1459 + "." + typeName;
            handled = true;
        }
    }
}

/// <summary>Type replacements of the arguments of converted Java method calls.</summary>
internal static class JavaConverter
{
    // a parameter type the options replace by another type
    public static bool TryReplaceType(string methodName, string parameterName, string ownerType, ref string javaType, ref string csharpType, ref string suffix, bool isVarArgs)
    {
        string replacement = TypeReplacement.CleanType(javaType);
        // An unchanged type means there is no replacement, and every ref argument keeps its value.
        if (replacement == javaType)
            return false;
        // Only csharpType changes; javaType and suffix keep the caller's values.
        csharpType = replacement;
        return true;
    }

    // "<int>" of System.Nullable<int> -> "int": the type of a pattern variable (C# allows no nullable type in a pattern)
    public static string ConvertGenericArgument(string genericArguments) => GenericArguments.InnerType(genericArguments).Trim();
}
