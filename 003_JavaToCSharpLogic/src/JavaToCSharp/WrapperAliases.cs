using System.Collections.Generic;

namespace JavaToCSharp
{
    /// <summary>The C# keyword alias of a Java primitive wrapper type.</summary>
    internal static class WrapperAliases
    {
        /// <summary>
        /// e.g. "Byte" maps to "sbyte", since Java's byte is signed
        /// </summary>
        private static readonly Dictionary<string, string> aliases = new Dictionary<string, string>
        {
            { "Character", "char" },
            { "Float", "float" },
            { "Boolean", "bool" },
            { "Double", "double" },
            { "Integer", "int" },
            { "Long", "long" },
            { "Short", "short" },
            { "Byte", "sbyte" }
        };

        /// <summary>
        /// a name not in the table, an alias included, comes back unchanged
        /// </summary>
        public static string GetAlias(string wrapperType) => aliases.TryGetValue(wrapperType, out string alias) ? alias : wrapperType;

        // a type argument takes the plain alias, without a nullable marker
        public static string ToGenericForm(string alias) => alias.TrimEnd('?');
    }
}
