using System.Collections.Generic;

/// <summary>The packages and classes imported by the Java file being converted.</summary>
internal static class KnownNamespaces
{
    /// <summary>
    /// The set is static and shared by every conversion in the process. Clear must run before each
    /// file, or imports from an earlier file stay known.
    /// </summary>
    private static readonly HashSet<string> names = new HashSet<string>();

    public static bool Contains(string name) => names.Contains(name);

    public static void Add(string name) => names.Add(name);

    public static void Add(string name, out bool alreadyAdded) => alreadyAdded = !names.Add(name);

    public static void Clear() => names.Clear();

    // a class of the package was imported by "import package.Class;"
    public static bool ContainsTypeOf(string packageName)
    {
        foreach (string name in names)
            if (name.Length > packageName.Length + 1 && name.StartsWith(packageName + ".") && name.IndexOf('.', packageName.Length + 1) == -1 && char.IsUpper(name[packageName.Length + 1]))
                return true;
        return false;
    }

    // the longest known namespace that qualifies the name ("java.util.Arrays.asList" -> "java.util")
    public static bool TryGetNamespace(string qualifiedName, out string namespaceName)
    {
        // Dots are walked from the right, so the longest known prefix wins. "dot > 0" never tests
        // the empty prefix.
        for (int dot = qualifiedName.LastIndexOf('.'); dot > 0; dot = qualifiedName.LastIndexOf('.', dot - 1))
        {
            if (names.Contains(qualifiedName.Substring(0, dot)))
            {
                namespaceName = qualifiedName.Substring(0, dot);
                return true;
            }
        }
        namespaceName = "";
        return false;
    }
}
