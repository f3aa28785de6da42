/*
 * Compares Java type names that may be written short or package-qualified, splits type text into
 * its parts, and sorts a type argument into a category. AreSame treats two names as one when they
 * are equal or when the longer one ends with "." plus the shorter; NamesEqual forwards to it.
 * GetCategory removes a wildcard bound, the type arguments and the package before it checks the
 * simple name against a fixed set of library interface names. SplitType trims the text and hands
 * it to GenericTypeHelper.
 */
using System.Collections.Generic;

/// <summary>Compares type names written short or qualified, and classifies type arguments.</summary>
internal static partial class TypeNameComparer
{
    /// <summary>
    /// The simple names GetCategory reports as InterfaceType; the package is cut off before lookup,
    /// and the default string comparer makes the match case-sensitive.
    /// </summary>
    private static readonly HashSet<string> knownInterfaces = new HashSet<string>
    {
        "Collection", "List", "Set", "SortedSet", "NavigableSet", "Map", "SortedMap", "NavigableMap", "Queue", "Deque",
        "Iterable", "Iterator", "ListIterator", "Enumeration", "Comparable", "Comparator", "Runnable", "Callable",
        "CharSequence", "Cloneable", "Serializable", "AutoCloseable", "Closeable", "Supplier", "Consumer", "Function",
        "BiFunction", "Predicate", "BiConsumer", "UnaryOperator", "BinaryOperator", "Stream"
    };

    // "List" and "java.util.List" name the same type
    public static bool AreSame(string typeName, string otherTypeName)
    {
        if (typeName == otherTypeName)
            return true;
        // "List" against "java.util.List": the longer name must end with ".List", so the result is
        // true; "List" against "ArrayList" is false because the dot is required.
        if (typeName.Length < otherTypeName.Length)
            return otherTypeName.EndsWith("." + typeName);
        if (otherTypeName.Length < typeName.Length)
            return typeName.EndsWith("." + otherTypeName);
        // Different texts of equal length cannot be one name qualified by the other.
        return false;
    }

    public static bool NamesEqual(string typeName, string otherTypeName) => AreSame(typeName, otherTypeName);

    // "a.B<T>[]" -> base type "a.B", type arguments "<T>", array suffix "[]"; false for an empty type (the flags: callers pass false)
    public static bool SplitType(string typeText, out string baseType, out string typeArguments, out string arraySuffix, bool ignored1, bool ignored2)
    {
        GenericTypeHelper.SplitTypeName(typeText.Trim(), out baseType, out typeArguments, out arraySuffix);
        return baseType.Length > 0;
    }

    // any: a type parameter or wildcard, which matches nothing specific
    public static TypeCategory GetCategory(string typeArgument)
    {
        string name = typeArgument.Trim();
        // A wildcard is judged by its bound: "? extends Comparable<T>" recurses on "Comparable<T>"
        // and gives InterfaceType, while a bare "?" gives any.
        if (name.StartsWith('?'))
        {
            string bound = name.Substring(1).Trim();
            if (bound.StartsWith("extends "))
                return GetCategory(bound.Substring("extends ".Length));
            if (bound.StartsWith("super "))
                return GetCategory(bound.Substring("super ".Length));
            return TypeCategory.any;
        }
        // Everything from the first '<' is dropped, so "Map<K, V>" is judged as "Map".
        int angle = name.IndexOf('<');
        if (angle > -1)
            name = name.Substring(0, angle).TrimEnd();
        // Any array counts as a class, whatever its element type: "T[]" gives ClassType because
        // this check comes before the single-letter rule.
        if (name.EndsWith("[]"))
            return TypeCategory.ClassType;
        int dot = name.LastIndexOf('.');
        if (dot > -1)
            name = name.Substring(dot + 1);
        // A single upper-case letter such as "T" is read as a type parameter; an empty name, as
        // left by "java.util.", also gives any.
        if (name.Length == 0 || (name.Length == 1 && char.IsUpper(name[0])))
            return TypeCategory.any;
        return knownInterfaces.Contains(name) ? TypeCategory.InterfaceType : TypeCategory.ClassType;
    }
}
