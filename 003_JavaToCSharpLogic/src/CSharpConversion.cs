/*
 * Maps built-in type names to C# spellings and answers questions about Java code during
 * conversion. It tells whether an expression is a string, whether a simple name stands for an
 * imported library type, and how a declaration splits into name, element type and array levels.
 * The import check reads the shared ConversionState.Current, so it depends on that state having
 * been filled for the file being converted.
 */
using System;
using JavaToCSharpLogic;

internal enum BuiltInTypeName
{
    Object
}

// C# names used in converted code.
internal static class CSharpNamesHelper
{
    public const string DateTimeClass = "DateTime";
    public const string NullReference = "null";
}

// Questions about Java code asked while it is converted to C#.
internal static class CSharpConversion
{
    /// <summary>
    /// Object becomes the keyword "object"; any other member falls back to its enum name as
    /// written.
    /// </summary>
    public static string GetCSharpTypeName(BuiltInTypeName typeName) => typeName switch
    {
        BuiltInTypeName.Object => "object",
        _ => typeName.ToString()
    };

    public static bool RefersToStringType(string expression) => DataTypeHelperClass.GetExpressionUnderlyingType(expression) == UnderlyingType.String;

    // the simple name in the file means the Java library type: it is imported (by name or package) and not declared in the file
    public static bool RefersToExternallyMappedType(string simpleName, string fullName)
    {
        ConversionState state = ConversionState.Current;
        // A type declared in the file hides an import of the same simple name, so the check stops
        // here.
        if (state.DeclaredNames.Contains(simpleName))
            return false;
        // The package is the text before the last dot: "java.util.List" gives "java.util", and a
        // name with no dot gives an empty package.
        string package = fullName.Substring(0, Math.Max(0, fullName.LastIndexOf('.')));
        return state.Imports.Contains(fullName) || state.Imports.Contains(package + ".*") || state.ImportedPackage == package;
    }

    // "int[][] name" or "int name[][]" -> name, type "int", levels "[][]"
    public static bool TryGetArrayNameAndLevelsFromFullDeclaration(string declaration, out string name, out string typeName, out string arrayLevels, bool allowVarArgs, bool allowInitializer)
    {
        name = "";
        typeName = "";
        arrayLevels = "";
        string text = declaration.Trim();
        int equalsIndex = text.IndexOf('=');
        if (equalsIndex > -1)
        {
            if (!allowInitializer)
                return false;
            text = text.Substring(0, equalsIndex).TrimEnd();
        }
        // "String... args" becomes "String[]  args", so varargs count as one array level.
        if (allowVarArgs && text.Contains("..."))
            text = text.Replace("...", "[] ");
        int nameStart = text.Length;
        // Walks back over letters, digits, underscores and brackets: in "int name[][]" the name
        // part is "name[][]" and the type part is "int".
        while (nameStart > 0 && (char.IsLetterOrDigit(text[nameStart - 1]) || text[nameStart - 1] == '_' || text[nameStart - 1] == '[' || text[nameStart - 1] == ']'))
            nameStart--;
        string namePart = text.Substring(nameStart);
        string typePart = text.Substring(0, nameStart).Trim();
        if (typePart.Length == 0)
            return false;
        int nameBracket = namePart.IndexOf('[');
        if (nameBracket > -1)
        {
            arrayLevels = namePart.Substring(nameBracket);
            namePart = namePart.Substring(0, nameBracket);
        }
        int typeBracket = typePart.IndexOf('[');
        if (typeBracket > -1)
        {
            // Levels written after the type come first, so "int[] x[]" gives "[][]"; spaces are
            // dropped, so "int [] []" also gives "[][]".
            arrayLevels = typePart.Substring(typeBracket).Replace(" ", "") + arrayLevels;
            typePart = typePart.Substring(0, typeBracket).TrimEnd();
        }
        name = namePart;
        typeName = typePart;
        return name.Length > 0;
    }
}
