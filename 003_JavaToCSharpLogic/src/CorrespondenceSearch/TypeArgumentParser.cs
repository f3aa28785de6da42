/*
 * Turns the generic argument text of a type into a list of TypeArgument values, each with its
 * trailing "[]" pairs split off as its array rank. StringHandling.GetDataWithinEnclosures finds
 * the top-level arguments by counting bracket depth and cutting at commas that sit directly inside
 * the first '<'.
 */
using System.Collections.Generic;

namespace CorrespondenceSearch
{
    /// <summary>Splits a type argument list ("&lt;K, V[]&gt;") into its top-level type arguments.</summary>
    internal static class TypeArgumentParser
    {
        public static IReadOnlyList<TypeArgument> ParseTypeArguments(string typeName, string typeArgumentsText, TypeReference context)
        {
            // With no argument text given, it is taken from the first '<' of typeName onward. A
            // name without '<' has no arguments.
            if (typeArgumentsText.Length == 0)
            {
                int open = typeName.IndexOf('<');
                if (open < 0)
                    return new List<TypeArgument>();
                typeArgumentsText = typeName.Substring(open);
            }

            List<TypeArgument> typeArguments = new List<TypeArgument>();
            foreach (string argument in StringHandling.GetDataWithinEnclosures(typeName, typeArgumentsText))
            {
                string text = argument.Trim();
                int arrayStart = text.Length;
                // Peels "[]" pairs off the end: in "V[][]", arrayStart goes 5 → 3 → 1, giving name
                // "V" and rank "[][]". A spaced "V[ ]" is not peeled.
                while (arrayStart >= 2 && text[arrayStart - 1] == ']' && text[arrayStart - 2] == '[')
                    arrayStart -= 2;
                typeArguments.Add(new TypeArgument(text.Substring(0, arrayStart).TrimEnd(), text.Substring(arrayStart)));
            }
            return typeArguments;
        }
    }

    /// <summary>Text inside the outer angle brackets of a type.</summary>
    internal static class StringHandling
    {
        public static List<string> GetDataWithinEnclosures(string typeName, string typeArgumentsText)
        {
            List<string> parts = new List<string>();
            int open = typeArgumentsText.IndexOf('<');
            if (open < 0)
                return parts;

            // Angle, round and square brackets all count toward one depth. Depth 1 means directly
            // inside the first '<', so "<K, Map<A,B>>" gives "K" and "Map<A,B>".
            int depth = 0;
            int partStart = open + 1;
            for (int i = open; i < typeArgumentsText.Length; i++)
            {
                char c = typeArgumentsText[i];
                if (c == '<' || c == '(' || c == '[')
                    depth++;
                else if (c == '>' || c == ')' || c == ']')
                {
                    depth--;
                    if (depth == 0)
                    {
                        // Stops at the bracket that closes the first '<'. Text after it is
                        // ignored, and if it never closes, the last argument is not added.
                        AddPart(parts, typeArgumentsText.Substring(partStart, i - partStart));
                        break;
                    }
                }
                else if (c == ',' && depth == 1)
                {
                    AddPart(parts, typeArgumentsText.Substring(partStart, i - partStart));
                    partStart = i + 1;
                }
            }
            return parts;
        }

        private static void AddPart(List<string> parts, string part)
        {
            // Blank parts are dropped, so "<>" gives no arguments and "<A,,B>" gives two.
            part = part.Trim();
            if (part.Length > 0)
                parts.Add(part);
        }
    }
}
