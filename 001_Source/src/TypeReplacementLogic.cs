using System.Collections.Generic;

// The checks and parts of a type replacement as winTypeReplacement enters it.
internal static class TypeReplacementLogic
{
    public const string TypeReplacementHelpMessage = "Enter the fully qualified name of the original type and, to replace the type name, the name of the replacement type."
        + "\n\nA generic type may use the wildcard '?' for any of its type arguments; a wildcard in the replacement type stands for the original type argument in the same position (e.g., java.util.Vector<?> replaced by System.Collections.Generic.List<?>)."
        + "\n\nWithout a replacement type name, the type keeps its name and only its member replacements apply.";

    // the type names are single-line: line breaks pasted into the boxes are dropped
    public static void RemoveTempAsNewLines(ref string originalType, ref string replacementType)
    {
        originalType = originalType.Replace("\r", "").Replace("\n", "");
        replacementType = replacementType.Replace("\r", "").Replace("\n", "");
    }

    // the '?' at wildcardIndex is not a whole type argument (after '<', ',' or "(Of " and before ',', '>' or ')')
    public static bool IsEmbeddedWildcard(string type, int wildcardIndex)
    {
        string before = type.Substring(0, wildcardIndex).TrimEnd();
        string after = type.Substring(wildcardIndex + 1).TrimStart();
        bool startsArgument = before.EndsWith('<') || before.EndsWith(',') || before.EndsWith("(Of");
        bool endsArgument = after.StartsWith(',') || after.StartsWith('>') || after.StartsWith(')');
        return !startsArgument || !endsArgument;
    }

    // the generic type's name, the text of its type arguments and the arguments themselves (null when it is not generic)
    public static void FindTypeSpecifiersOfGenericType(string type, ref string baseType, ref string argumentsText, ref List<string> typeArguments)
    {
        int open = type.IndexOf('<');
        int close = type.LastIndexOf('>');
        if (open < 0 || close < open)
            return;
        baseType = type.Substring(0, open).Trim();
        argumentsText = type.Substring(open + 1, close - open - 1);
        typeArguments = new List<string>();
        int depth = 0, start = 0;
        for (int i = 0; i < argumentsText.Length; i++)
        {
            if (argumentsText[i] == '<')
                depth++;
            else if (argumentsText[i] == '>')
                depth--;
            else if (argumentsText[i] == ',' && depth == 0)
            {
                typeArguments.Add(argumentsText.Substring(start, i - start).Trim());
                start = i + 1;
            }
        }
        typeArguments.Add(argumentsText.Substring(start).Trim());
    }
}
