/*
 * Turns Java wrapper names, their java.lang forms and .NET type names into C# keywords through one
 * case-sensitive dictionary lookup. Any name not listed, including keywords such as "int", passes
 * through unchanged.
 */
using System.Collections.Generic;

/// <summary>Java wrapper and .NET type names to the C# keyword for the type.</summary>
internal static class CSharpKeywordTypeMapping
{
    /// <summary>
    /// Java's Byte maps to sbyte because Java bytes are signed. The initializer throws on a
    /// duplicate key when the class is first used, so each name may appear only once.
    /// </summary>
    private static readonly Dictionary<string, string> keywords = new Dictionary<string, string>
    {
        { "Boolean", "bool" }, { "java.lang.Boolean", "bool" }, { "System.Boolean", "bool" },
        { "Byte", "sbyte" }, { "java.lang.Byte", "sbyte" }, { "System.SByte", "sbyte" }, { "SByte", "sbyte" },
        { "Character", "char" }, { "java.lang.Character", "char" }, { "System.Char", "char" }, { "Char", "char" },
        { "Short", "short" }, { "java.lang.Short", "short" }, { "System.Int16", "short" }, { "Int16", "short" },
        { "Integer", "int" }, { "java.lang.Integer", "int" }, { "System.Int32", "int" }, { "Int32", "int" },
        { "Long", "long" }, { "java.lang.Long", "long" }, { "System.Int64", "long" }, { "Int64", "long" },
        { "Float", "float" }, { "java.lang.Float", "float" }, { "System.Single", "float" }, { "Single", "float" },
        { "Double", "double" }, { "java.lang.Double", "double" }, { "System.Double", "double" },
        { "String", "string" }, { "java.lang.String", "string" }, { "System.String", "string" },
        { "Object", "object" }, { "java.lang.Object", "object" }, { "System.Object", "object" }
    };

    // "Integer" -> "int"; other names are returned unchanged
    public static string ToKeyword(string typeName) => keywords.TryGetValue(typeName, out string keyword) ? keyword : typeName;
}
