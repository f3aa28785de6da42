/// <summary>Type-header text helpers used while acquiring source information.</summary>
public static partial class TypeTools
{
    public static int GetNextCodeLineIndex(System.Collections.Generic.IReadOnlyList<string> lines, int startIndex) => JavaToCSharpLogic.CodeParsing.NextCodeLineIndex(lines, startIndex);

    // "Base<T> implements X {" -> type with arguments "Base<T>", type name "Base"
    public static void SplitAngledPart(string text, out string typeWithArguments, out string typeName)
    {
        // The scan stops at whitespace, '{' or ',' outside angle brackets. A '<' jumps to its
        // matching '>', so "Map<K, V> x" keeps "Map<K, V>"; an unmatched '<' ends the scan there.
        int i = 0;
        while (i < text.Length && !char.IsWhiteSpace(text[i]) && text[i] != '{' && text[i] != ',')
        {
            if (text[i] == '<')
            {
                int close = PatternMatchingHelperMethods.FindClosingBracket(text, i);
                if (close == -1)
                    break;
                i = close;
            }
            i++;
        }
        typeWithArguments = text.Substring(0, i).Trim();
        int open = typeWithArguments.IndexOf('<');
        typeName = open > -1 ? typeWithArguments.Substring(0, open).TrimEnd() : typeWithArguments;
    }

    // "java.util.List<String>" -> "List"
    public static string BaseName(string typeWithArguments)
    {
        int open = typeWithArguments.IndexOf('<');
        string name = open > -1 ? typeWithArguments.Substring(0, open).TrimEnd() : typeWithArguments;
        // Without a dot, LastIndexOf gives -1 and the whole name is kept: "java.util.List<String>"
        // gives "java.util.List", then "List".
        return name.Substring(name.LastIndexOf('.') + 1);
    }
}
