/*
 * Reads the first angle-bracket group in the header text and takes the first word of each
 * comma-separated parameter, so "T extends Comparable<T>" counts as "T". It then stores the
 * position of typeName among those parameters, or -1 when it is absent. The position goes to
 * MethodTypeParameterIndex when a '(' follows the group with at most two words between them, as in
 * "<T> T get(". Otherwise it goes to TypeParameterIndex. The other property stays -1, and both
 * stay -1 when there is no '<' or the group never closes.
 */
using System.Collections.Generic;

/// <summary>
/// Finds a type name among the type parameters of a declaration header: the parameters written before a
/// method's name, and the parameters written after a type's name.
/// </summary>
internal sealed class GenericInfo
{
    public int MethodTypeParameterIndex { get; } = -1;
    public int TypeParameterIndex { get; } = -1;

    public GenericInfo(string typeName, string context)
    {
        int open = context.IndexOf('<');
        if (open == -1)
            return;
        int close = open;
        // Depth counting makes close stop at the '>' that matches the first '<', so "<K, List<V>>"
        // ends at the last character. If no '>' matches, the loop runs to context.Length, which
        // the next check treats as no group.
        for (int depth = 0; close < context.Length; close++)
        {
            if (context[close] == '<')
                depth++;
            else if (context[close] == '>' && --depth == 0)
                break;
        }
        if (close == context.Length)
            return;
        List<string> parameters = new List<string>();
        foreach (string parameter in context.Substring(open + 1, close - open - 1).Split(','))
            parameters.Add(parameter.Trim().Split(' ')[0]);
        int index = parameters.IndexOf(typeName.Trim());
        int paren = context.IndexOf('(');
        // For "public <T> T get(", the text " T get" holds 2 words, so this is a method parameter.
        // For "class Box<T> { void f(" the text holds 3 words, so it is a type parameter, as it
        // also is when there is no '(' at all.
        if (paren > close && CountWords(context.Substring(close + 1, paren - close - 1)) <= 2)
            MethodTypeParameterIndex = index;
        else
            TypeParameterIndex = index;
    }

    private static int CountWords(string text)
    {
        int words = 0, depth = 0;
        bool inWord = false;
        foreach (char c in text)
        {
            // Depth is tracked so that a space inside "Map<K, V>" does not start a new word. Every
            // character except a top-level space, including '<', ',' and '{', starts or continues
            // a word.
            if (c == '<')
                depth++;
            else if (c == '>')
                depth--;
            if (c == ' ' && depth == 0)
                inWord = false;
            else if (!inWord)
            {
                inWord = true;
                words++;
            }
        }
        return words;
    }
}
