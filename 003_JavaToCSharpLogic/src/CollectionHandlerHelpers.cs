/*
 * Converts a Java sub-list range into the count a .NET range call takes. It also reads a
 * variable's declared Java type from the current member data. That type is split into a converted
 * type name, type arguments as C# keywords, and the base name as written.
 */
using System.Collections.Generic;

// Arguments of a converted Java sub-list range call.
internal static class JavaTranslationOverridable
{
    // Java's (from, to) range -> .NET's (index, count): count = to - from
    public static string WorkAroundSubListClearMethodBug(string startingIndex, string endingIndex, out bool rangeVariableWasAdded)
    {
        rangeVariableWasAdded = false;
        // Two literal numbers are folded: "2" and "5" give "3".
        if (int.TryParse(startingIndex, out int start) && int.TryParse(endingIndex, out int end))
            return (end - start).ToString();
        // From zero the count is the end itself: "0" and "n" give "n".
        if (startingIndex == "0")
            return endingIndex;
        bool isSimple = true;
        foreach (char c in startingIndex)
            isSimple &= char.IsLetterOrDigit(c) || c == '_' || c == '.';
        // A start made only of letters, digits, '_' and '.' stays bare, as in "n - i". Any other
        // start is parenthesized, so "i + 1" gives "n - (i + 1)" rather than "n - i + 1".
        return endingIndex + " - " + (isSimple ? startingIndex : "(" + startingIndex + ")");
    }
}

// The declared type of a variable of the type being converted.
internal static class JavaClassNamespacesCollector
{
    internal static class MemberTypeVisitor
    {
        // "HashMap<String, Integer> map" -> "Dictionary", "<string, int>", "java.util.HashMap"
        public static void GetNameAndTypeStrings(string variableName, out string typeName, out string typeArguments, out string qualifiedTypeName)
        {
            typeName = "";
            typeArguments = "";
            qualifiedTypeName = "";
            // An unknown variable leaves all three outputs empty.
            if (!JavaToCSharpLogic.TypeMemberData.Current.TryGetVariableType(variableName, out string declaredType))
                return;
            int typeArgumentsStart = declaredType.IndexOf('<');
            string baseType = typeArgumentsStart > -1 ? declaredType.Substring(0, typeArgumentsStart).Trim() : declaredType;
            // The qualified name is the base type as declared, so a variable declared as
            // "HashMap<...>" gives just "HashMap".
            qualifiedTypeName = baseType;
            typeName = JavaTypeConversion.ConvertTypeName(baseType.Substring(baseType.LastIndexOf('.') + 1));
            if (typeArgumentsStart > -1)
            {
                List<string> arguments = new();
                foreach (string argument in GenericTypeHelper.GetTypeArguments(declaredType.Substring(typeArgumentsStart)))
                    arguments.Add(CSharpKeywordTypeMapping.ToKeyword(argument));
                typeArguments = "<" + string.Join(", ", arguments) + ">";
            }
        }
    }
}
