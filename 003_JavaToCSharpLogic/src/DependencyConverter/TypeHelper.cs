/*
 * Answers the type questions asked when parameter types are compared, by forwarding primitive-kind
 * checks to DataTypeHelperClass and by parsing written type names into name, qualifier and array
 * suffix.
 */
using JavaToCSharpLogic;

namespace DependencyConverter
{
    // Type name and primitive type questions asked when parameter types are compared.
    internal static class TypeHelper
    {
        public static bool IsIntegralType(CorrespondenceSearch.MetadataType kind) => DataTypeHelperClass.IsIntegralDataType(kind);

        public static bool IsBuiltInValueType(CorrespondenceSearch.MetadataType kind) => DataTypeHelperClass.IsValueDataType(kind);

        public static bool CanWidenImplicitly(CorrespondenceSearch.MetadataType fromKind, CorrespondenceSearch.MetadataType toKind) =>
            fromKind == toKind || (DataTypeHelperClass.IsAssignable(fromKind, toKind) && DataTypeHelperClass.GetWiderIntegralType(fromKind, toKind) == toKind);

        public static CorrespondenceSearch.MetadataType GetWiderType(CorrespondenceSearch.MetadataType left, CorrespondenceSearch.MetadataType right) => DataTypeHelperClass.GetWiderIntegralType(left, right);

        public static CorrespondenceSearch.MetadataType GetMetadataType(string typeName) => DataTypeHelperClass.GetUnderlyingType(typeName);

        /// <summary>
        /// True for a name without any dot.
        /// </summary>
        public static bool IsUnqualifiedName(string name) => name.IndexOf('.') == -1;

        // "a.b.C" ends with the name "C" or "b.C"
        public static bool IsNameSuffix(string name, string suffix) => name == suffix || name.EndsWith("." + suffix, System.StringComparison.Ordinal);

        // "java.util.List<T>[]" -> name "List", qualifier "java.util", array suffix "[]"
        public static void ParseTypeName(string typeName, out string name, out string qualifier, out string arraySuffix, bool keepTypeArguments, bool varArgsAsArray)
        {
            typeName = typeName.Trim();
            arraySuffix = "";
            // Varargs "..." counts as one extra array dimension and is removed before any written
            // rank is looked for.
            if (varArgsAsArray && typeName.EndsWith("...", System.StringComparison.Ordinal))
            {
                typeName = typeName.Substring(0, typeName.Length - "...".Length).TrimEnd();
                arraySuffix = "[]";
            }
            // Looks for '[' only after the last '>' so that brackets inside type arguments are not
            // read as the rank.
            int arrayStart = typeName.IndexOf('[', typeName.LastIndexOf('>') + 1);
            if (arrayStart > -1)
            {
                // The written rank comes before the varargs one: "String[] ..." gives "[][]".
                // Spaces are removed, so "[ ]" becomes "[]".
                arraySuffix = typeName.Substring(arrayStart).Replace(" ", "") + arraySuffix;
                typeName = typeName.Substring(0, arrayStart).TrimEnd();
            }
            int typeArgumentsStart = typeName.IndexOf('<');
            string typeArguments = typeArgumentsStart > -1 ? typeName.Substring(typeArgumentsStart) : "";
            if (typeArgumentsStart > -1)
                typeName = typeName.Substring(0, typeArgumentsStart).TrimEnd();
            // The last dot is found after the type arguments are cut off, so dots inside
            // "<java.lang.String>" do not affect the qualifier.
            int lastDot = typeName.LastIndexOf('.');
            qualifier = lastDot > -1 ? typeName.Substring(0, lastDot) : "";
            // Type arguments are dropped from the name unless keepTypeArguments asks for
            // "List<T>".
            name = typeName.Substring(lastDot + 1) + (keepTypeArguments ? typeArguments : "");
        }
    }
}
