/*
 * Strips Java annotations from header or parameter text. Both public methods walk the text with
 * FindAnnotation, which finds the next '@' outside literals. It returns where the annotation
 * starts and where it ends: past the name, any parenthesized arguments and the whitespace after
 * them. RemoveAnnotations takes out every annotation and reports them.
 * ProcessNullabilityAnnotations removes non-null annotations when asked and nullable ones always,
 * and can mark the following type with '?'.
 */
using System.Collections.Generic;

/// <summary>Java annotations on parameters and method headers.</summary>
internal static class AnnotationHandler
{
    private static readonly HashSet<string> nonNullNames = new HashSet<string> { "NonNull", "Nonnull", "NotNull" };
    private static readonly HashSet<string> nullableNames = new HashSet<string> { "Nullable", "CheckForNull" };

    // removes every annotation from the text; returns them, whether there were any, and whether one says "not null"
    public static void RemoveAnnotations(ref string text, out string annotations, out bool hasAnnotations, out bool hasNonNullAnnotation)
    {
        List<string> removed = new List<string>();
        hasNonNullAnnotation = false;
        int index;
        // The search restarts at 0 each time because the found annotation has been removed, so the
        // loop ends once no '@' remains outside literals.
        while ((index = FindAnnotation(text, 0, out int end, out string name)) > -1)
        {
            // For "@NonNull String s", index is 0 and end is 9, past the space; "@NonNull" is kept
            // and the text becomes "String s".
            removed.Add(text.Substring(index, end - index).Trim());
            if (nonNullNames.Contains(name))
                hasNonNullAnnotation = true;
            text = text.Remove(index, end - index);
        }
        text = text.Trim();
        annotations = string.Join(" ", removed);
        hasAnnotations = removed.Count > 0;
    }

    // "@NonNull" annotations are removed (if asked); "@Nullable Type" loses the annotation and, if asked, becomes "Type?"
    public static void ProcessNullabilityAnnotations(ref string line, bool removeNonNullAnnotations, bool markNullableTypes)
    {
        int index = 0;
        // After a removal index stays put, since the rest of the text shifts into the removed
        // span; it moves on to end only for annotations left in place.
        while ((index = FindAnnotation(line, index, out int end, out string name)) > -1)
        {
            if (removeNonNullAnnotations && nonNullNames.Contains(name))
                line = line.Remove(index, end - index);
            else if (nullableNames.Contains(name))
            {
                line = line.Remove(index, end - index);
                if (markNullableTypes)
                {
                    // After the removal index points at the type that followed. For "@Nullable
                    // List<String> x" the name scan stops at '<' and the bracket match moves
                    // typeEnd past '>', giving "List<String>? x".
                    int typeEnd = index;
                    while (typeEnd < line.Length && (char.IsLetterOrDigit(line[typeEnd]) || line[typeEnd] == '_' || line[typeEnd] == '.'))
                        typeEnd++;
                    if (typeEnd < line.Length && line[typeEnd] == '<')
                    {
                        int close = PatternMatchingHelperMethods.FindClosingBracket(line, typeEnd);
                        if (close > -1)
                            typeEnd = close + 1;
                    }
                    // No '?' is added when no type name follows or one is already there.
                    if (typeEnd > index && (typeEnd >= line.Length || line[typeEnd] != '?'))
                        line = line.Insert(typeEnd, "?");
                }
            }
            else
                index = end;
        }
    }

    // the next "@Name", "@a.b.Name" or "@Name(...)" outside literals, with the whitespace after it; name without qualifier
    private static int FindAnnotation(string text, int startIndex, out int end, out string name)
    {
        end = -1;
        name = "";
        int at = StringHelper.IndexOfOutsideLiterals(text, '@', startIndex);
        if (at < 0)
            return -1;
        int i = at;
        // Repeated '@' characters are skipped, so "@@interface" yields the name "interface".
        while (i < text.Length && text[i] == '@')
            i++;
        int nameStart = i;
        while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_' || text[i] == '.'))
            i++;
        string qualifiedName = text.Substring(nameStart, i - nameStart);
        // LastIndexOf gives -1 for an unqualified name, so the +1 keeps the whole name.
        name = qualifiedName.Substring(qualifiedName.LastIndexOf('.') + 1);
        int next = i;
        while (next < text.Length && char.IsWhiteSpace(text[next]))
            next++;
        if (next < text.Length && text[next] == '(')
        {
            int close = PatternMatchingHelperMethods.FindClosingBracket(text, next);
            // A '(' with no match makes the annotation run to the end of the text.
            i = close > -1 ? close + 1 : text.Length;
        }
        while (i < text.Length && char.IsWhiteSpace(text[i]))
            i++;
        end = i;
        return at;
    }
}
