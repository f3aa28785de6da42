/// <summary>Why a part of a line is set aside while a possible ternary is examined.</summary>
public static class PossibleTernary
{
    public enum StashReason
    {
        None
    }
}

public static partial class TypeTools
{
    // the text with its top-level parenthesized parts (after startIndex; -1: all) removed: "Base(x) implements I {" -> "Base implements I {"
    public static string StripParameters(string text, int startIndex, PossibleTernary.StashReason reason)
    {
        // A negative startIndex starts at 0.
        int i = startIndex < 0 ? 0 : startIndex;
        while (i < text.Length)
        {
            char c = text[i];
            // Quoted text is skipped so a parenthesis inside a string or char literal is kept. A
            // backslash skips the character after it.
            if (c == '"' || c == '\'')
            {
                int end = i + 1;
                while (end < text.Length && text[end] != c)
                    end += text[end] == '\\' ? 2 : 1;
                i = end + 1;
            }
            else if (c == '(')
            {
                int close = PatternMatchingHelperMethods.FindClosingBracket(text, i);
                // An unclosed parenthesis stops the stripping, and the rest of the text is kept.
                if (close == -1)
                    break;
                // i stays put because the following text moves into the removed span. Nested
                // groups go with their outer group.
                text = text.Remove(i, 1 + close - i);
            }
            else
                i++;
        }
        return text;
    }
}
