/// <summary>Replaces package-qualified Java collection type references in an argument by their .NET type.</summary>
internal static class NamespaceHelper
{
    // "(java.util.List<String>) x" with "System.Collections.Generic.IList" and "<String>" -> "(System.Collections.Generic.IList<String>) x":
    // the element named by the package-qualified reference is the object the .NET type names (List for List and IList)
    public static void ReplaceMemberAccessIfNamespaceOrAssemblyElementNameMatchesObjectName(ref string code, string dotNetTypeName, string typeArguments)
    {
        // Takes the simple name after the last dot and drops a leading interface 'I' when a
        // capital letter follows it, so "System.Collections.Generic.IList" gives "List", while
        // "Item" stays "Item" because its second letter is lower case.
        string objectName = dotNetTypeName.Substring(dotNetTypeName.LastIndexOf('.') + 1);
        if (objectName.Length > 2 && objectName[0] == 'I' && char.IsUpper(objectName[1]))
            objectName = objectName.Substring(1);

        int index = -1;
        // After a match, the search restarts one character later; after a replacement, it restarts
        // just past the inserted text.
        while ((index = StringHelper.IndexOfCode(code, "." + objectName, index + 1, true)) > -1)
        {
            int nameEnd = index + 1 + objectName.Length;
            // Skips matches that are only the start of a longer identifier, such as
            // ".ListIterator" when looking for ".List".
            if (nameEnd < code.Length && (char.IsLetterOrDigit(code[nameEnd]) || code[nameEnd] == '_'))
                continue;

            int start = index;
            // Walks back over letters, digits, '_' and dots to find where the qualifier begins,
            // for example "java.util" before ".List".
            while (start > 0 && (char.IsLetterOrDigit(code[start - 1]) || code[start - 1] == '_' || code[start - 1] == '.'))
                start--;
            // Only dotted lower-case parts count as a package, so "java.util" qualifies but an
            // upper-case qualifier such as "Outer" does not.
            if (!IsPackageName(code.Substring(start, index - start)))
                continue;

            int end = nameEnd;
            if (end < code.Length && code[end] == '<')
            {
                // ClosingAngle returns -1 when the brackets never balance, which makes end 0 and
                // skips this match.
                end = ClosingAngle(code, end) + 1;
                if (end == 0)
                    continue;
            }
            else if (end < code.Length && (code[end] == '.' || code[end] == '('))
                continue; // a static member of the Java type, not a type reference

            // Non-empty typeArguments replace the Java ones; an empty string keeps the original
            // text, such as "<String>".
            string replacement = dotNetTypeName + (typeArguments.Length > 0 ? typeArguments : code.Substring(nameEnd, end - nameEnd));
            code = code.Substring(0, start) + replacement + code.Substring(end);
            // Moves the search past the inserted .NET name so that it is not matched again.
            index = start + replacement.Length - 1;
        }
    }

    private static bool IsPackageName(string qualifier)
    {
        // A qualifier that starts or ends with a dot would split into an empty part, so it is
        // rejected here.
        if (qualifier.Length == 0 || qualifier[0] == '.' || qualifier[^1] == '.')
            return false;
        foreach (string part in qualifier.Split('.'))
        {
            if (part.Length == 0 || !char.IsLower(part[0]))
                return false;
        }
        return true;
    }

    private static int ClosingAngle(string code, int openIndex)
    {
        int depth = 0;
        // Counts nesting so that "<Map<K,V>>" closes at the outer '>'; a '(' or ';' found before
        // the brackets balance gives up with -1.
        for (int i = openIndex; i < code.Length; i++)
        {
            if (code[i] == '<')
                depth++;
            else if (code[i] == '>' && --depth == 0)
                return i;
            else if (code[i] == '(' || code[i] == ';')
                return -1;
        }
        return -1;
    }
}
