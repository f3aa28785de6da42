/*
 * Keeps a catalog of known types and the string helpers used to look names up in it.
 * TypeNameParser.Split breaks a written type such as "a.b.Name[]" into its name, qualifier and
 * array rank. TypeCatalog.FindType tries the name as a full name first, then as the dotted tail of
 * a registered full name. NamingHelper.ChangeNameCase then copies the letter case of a found name
 * onto a name or qualifier that differs only in case. All lookups through TypeCatalog.Instance
 * share one dictionary keyed by full name.
 */
using System;
using System.Collections.Generic;

namespace CorrespondenceSearch
{
    internal enum MetadataType
    {
        None,
        Byte,
        SByte,
        Short,
        UnsignedShort,
        Int,
        UnsignedInt,
        Long,
        UnsignedLong,
        Float,
        Double,
        Decimal,
        Boolean,
        Char,
        String,
        Object,
        Date,
        IntPtr,
        UIntPtr,
        Other
    }

    internal sealed class NameCase
    {
        public bool AppliesToName { get; init; }
        public bool AppliesToQualifier { get; init; }
    }

    internal sealed class TypeEntry
    {
        public string FullName { get; init; } = "";
        public MetadataType Kind { get; init; }
        public TypeReference BaseType { get; init; }
        public List<TypeReference> Interfaces { get; } = new List<TypeReference>();
    }

    internal sealed class TypeCatalog
    {
        /// <summary>
        /// The single shared catalog, so every Register call is seen by every later FindType call
        /// made through Instance.
        /// </summary>
        public static TypeCatalog Instance { get; } = new TypeCatalog();

        private readonly Dictionary<string, TypeEntry> _types = new Dictionary<string, TypeEntry>();

        /// <summary>
        /// Registering a second entry with the same FullName replaces the first rather than
        /// failing.
        /// </summary>
        public void Register(TypeEntry entry) => _types[entry.FullName] = entry;

        // name is matched on its last part count 'qualifierDepth' parts deep (0 = unqualified name)
        public TypeEntry FindType(string name, int qualifierDepth)
        {
            // An exact full-name match wins before any suffix scan, so "java.util.List" resolves
            // directly.
            if (_types.TryGetValue(name, out TypeEntry entry))
                return entry;

            // Returns the first matching candidate in the dictionary's enumeration order, which is
            // not defined when several full names end with the same tail.
            foreach (TypeEntry candidate in _types.Values)
            {
                // With name "Entry" and depth 0, "java.util.Map.Entry" has 4 parts, and 4 > 0, and
                // it ends with ".Entry", so it matches. A depth of 4 would reject it. The "."
                // prefix keeps "MyEntry" from matching.
                if (NamingHelper.CountNameParts(candidate.FullName) > qualifierDepth && candidate.FullName.EndsWith("." + name, StringComparison.Ordinal))
                    return candidate;
            }

            return null;
        }
    }

    internal static class NamingHelper
    {
        /// <summary>
        /// Split on "" yields one empty element, so the empty name is special-cased to 0. "a.b.C"
        /// gives 3.
        /// </summary>
        public static int CountNameParts(string name) => name.Length == 0 ? 0 : name.Split('.').Length;

        public static string GetNamePart(string name, int index)
        {
            string[] parts = name.Split('.');
            // An index past the last part gives "" instead of throwing.
            return index < parts.Length ? parts[index] : "";
        }

        /// <summary>
        /// With no dot, LastIndexOf gives -1, and -1 + 1 = 0, so the whole name is returned.
        /// </summary>
        public static string GetLastNamePart(string name) => name.Substring(name.LastIndexOf('.') + 1);

        // a qualifier ("java.util.Map.Entry") read as a type name: the qualifier itself without a trailing dot
        public static string ToTypeName(string qualifier) => qualifier.TrimEnd('.');

        // adopt the letter case of the found type for the name and/or qualifier that differ only in case
        public static bool ChangeNameCase(string typeName, NameCase nameCase, string qualifierName, ref string name, ref string qualifier, ref string arrayRank, bool useTargetNames)
        {
            bool changed = false;
            // Only a case-only difference is adopted: an exact match, an empty type name or a
            // genuinely different name leaves name untouched.
            if (nameCase.AppliesToName && typeName.Length > 0 && name != typeName && string.Equals(name, typeName, StringComparison.OrdinalIgnoreCase))
            {
                name = typeName;
                changed = true;
            }
            if (nameCase.AppliesToQualifier && qualifierName.Length > 0 && qualifier != qualifierName && string.Equals(qualifier, qualifierName, StringComparison.OrdinalIgnoreCase))
            {
                qualifier = qualifierName;
                changed = true;
            }
            // True if the name, the qualifier or both were changed.
            return changed;
        }
    }

    internal static class TypeNameParser
    {
        // "Outer.Inner" -> "Outer"
        public static string GetOuterTypeName(string typeName)
        {
            // Uses the first dot, so "a.b.C" gives "a". A name without a dot is returned whole.
            int dotPosition = typeName.IndexOf('.');
            return dotPosition > -1 ? typeName.Substring(0, dotPosition) : typeName;
        }

        // "java.util.List" -> "java.util"
        public static string GetNamespacePart(string fullName)
        {
            // Uses the last dot, and a name without a dot has an empty namespace.
            int dotPosition = fullName.LastIndexOf('.');
            return dotPosition > -1 ? fullName.Substring(0, dotPosition) : "";
        }

        // "a.b.Name[]" -> name "Name", qualifier "a.b", array rank "[]"
        public static void Split(string typeName, out string name, out string qualifier, out string arrayRank)
        {
            // The search for '[' starts after the last '>', so brackets inside type arguments are
            // not taken as the rank. With no '>', LastIndexOf gives -1 and the search starts at 0.
            int arrayPosition = typeName.IndexOf('[', typeName.LastIndexOf('>') + 1);
            arrayRank = arrayPosition > -1 ? typeName.Substring(arrayPosition) : "";
            // Trims the space left by "Name []" so that the name does not keep it.
            string baseName = arrayPosition > -1 ? typeName.Substring(0, arrayPosition).TrimEnd() : typeName;
            qualifier = GetNamespacePart(baseName);
            name = NamingHelper.GetLastNamePart(baseName);
        }
    }

    internal sealed class TypeDescriptor
    {
        public string TypeName { get; init; } = "";
        public string TargetName { get; init; } = "";
        public string Qualifier { get; init; } = "";
        public string TargetQualifier { get; init; } = "";
        public string ArrayRank { get; init; } = "";
        public TypeDescriptor ElementType { get; init; }
        public NameCase NameCase { get; init; } = new NameCase();
        public bool IsQualifiedByType { get; init; }
    }

    /// <summary>
    /// A record, so two arguments with the same type name and rank compare equal.
    /// </summary>
    internal sealed record TypeArgument(string TypeName, string ArrayRank);
}
