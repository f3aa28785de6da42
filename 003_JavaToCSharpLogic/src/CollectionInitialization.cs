using System.Collections.Generic;

internal static partial class CollectionInitialization
{
    /// <summary>
    /// Finds a list factory call and takes its argument text into valueStr, then picks one of two
    /// shapes. A single array creation of the element type (new T[n] or new T[]{...}) becomes a
    /// sized or filled list, and any other argument text becomes a collection initializer.
    /// collectionType and typeArguments describe the declared target, and typeArguments is expected
    /// to include its angle brackets. Returns false when neither shape can be built.
    /// </summary>
    public static bool ConvertListInitialization(ref string expression, string collectionType, string typeArguments)
    {
        // Modifications for Java:
        expression = StringFunctions.ReplaceWholeWord(expression, "java.util.List.of", "List.of", true, true);
        expression = StringFunctions.ReplaceWholeWord(expression, "java.util.Arrays.asList", "Arrays.asList", true, true);
        // Casts are converted before matching, so the argument text copied out below already
        // carries the converted casts.
        if (DotNetBaseTypeRules.HasBaseTypeCast(expression))
        {
            expression = DotNetBaseTypeRules.ConvertBaseTypeCasts(expression);
        }
        // args stays empty unless a factory call is recognized, and the args.Length check below is
        // the only way into conversion.
        string args = "";
        // A bare call is taken whole, and its argument list is found later from its first '('.
        if (StringOperations.StartsWithOrdinal(expression, "Arrays.asList(") || StringOperations.StartsWithOrdinal(expression, "asList("))
        {
            args = expression;
        }
        else if (StringOperations.StartsWithOrdinal(expression, "List.of(") || StringOperations.StartsWithOrdinal(expression, "of("))
        {
            args = expression;
        }
        else if (StringOperations.StartsWithOrdinal(expression, Keywords.New + " ") && expression.EndsWith(')'))
        {
            // OpeningParen walks back from the final ')' to the matching parenthesis, which opens
            // the outer constructor's argument list. That argument is kept only when it begins
            // with a factory call, so new ArrayList<>(Arrays.asList(a, b)) sets args to
            // Arrays.asList(a, b).
            int start = expression.Length - 1;
            int openParen = Brackets.OpeningParen(expression, start);
            if (openParen > -1)
            {
                if (StringFunctions.IsWordAt(expression, openParen + 1, "Arrays.asList(", true, true) || StringFunctions.IsWordAt(expression, openParen + 1, "asList(", true, true))
                {
                    args = Brackets.Between(expression, openParen, expression.Length - 1);
                }
                else if (StringFunctions.IsWordAt(expression, openParen + 1, "List.of(", true, true) || StringFunctions.IsWordAt(expression, openParen + 1, "of(", true, true))
                {
                    args = Brackets.Between(expression, openParen, expression.Length - 1);
                }
            }
        }
        if (args.Length > 0)
        {
            // leftParen is the factory call's own parenthesis, and ClosingParen finds its match.
            // If no match is found, nothing is converted.
            int leftParen = args.IndexOf('(');
            int rightParen = Brackets.ClosingParen(args, leftParen);
            if (rightParen > -1)
            {
                // valueStr is the raw argument text, for example 1, 2 for Arrays.asList(1, 2), or
                // new int[]{1, 2} when a single array is passed.
                string valueStr = Brackets.Between(args, leftParen, rightParen);
                string typeName;
                string leadingWhiteSpace;
                string str;
                // The element type from typeArguments is split into three parts that the prefixes
                // below join back together. Only the first part, typeName, goes through keyword
                // mapping.
                DotNetBaseTypeRules.SplitTypeName(GenericArguments.InnerType(typeArguments), out typeName, out leadingWhiteSpace, out str);
                // lastIndex stays -1 unless valueStr starts with an array creation of the element
                // type. It then marks the position just past that type, where a '[' must follow
                // for the array branch.
                int lastIndex = -1;
                string mappedTypeName;
                if (Options.TypeOptions.MapWrapperTypes)
                {
                    mappedTypeName = CSharpKeywordTypeMapping.ToKeyword(typeName) + leadingWhiteSpace + str;
                }
                else
                {
                    mappedTypeName = typeName + leadingWhiteSpace + str;
                }
                // Candidate prefixes are tried in order and the first match wins. The order is the
                // element type itself, then ArrayList and java.util.ArrayList with the same
                // suffix, then the target language's nullable or optional wrapper around each of
                // these.
                if (StringOperations.StartsWithOrdinal(valueStr, Keywords.New + " " + mappedTypeName))
                {
                    lastIndex = (Keywords.New + " " + mappedTypeName).Length;
                }
                else if (StringOperations.StartsWithOrdinal(valueStr, Keywords.New + " ArrayList" + leadingWhiteSpace + str))
                {
                    lastIndex = (Keywords.New + " ArrayList" + leadingWhiteSpace + str).Length;
                }
                else if (StringOperations.StartsWithOrdinal(valueStr, Keywords.New + " java.util.ArrayList" + leadingWhiteSpace + str))
                {
                    lastIndex = (Keywords.New + " java.util.ArrayList" + leadingWhiteSpace + str).Length;
                }
                else if (Language.ToCSharp)
                {
                    if (StringOperations.StartsWithOrdinal(valueStr, Keywords.New + " System.Nullable<" + mappedTypeName + ">"))
                    {
                        lastIndex = (Keywords.New + " System.Nullable<" + mappedTypeName + ">").Length;
                    }
                    else if (StringOperations.StartsWithOrdinal(valueStr, Keywords.New + " System.Nullable<ArrayList" + leadingWhiteSpace + str + ">"))
                    {
                        lastIndex = (Keywords.New + " System.Nullable<ArrayList" + leadingWhiteSpace + str + ">").Length;
                    }
                    else if (StringOperations.StartsWithOrdinal(valueStr, Keywords.New + " System.Nullable<java.util.ArrayList" + leadingWhiteSpace + str + ">"))
                    {
                        lastIndex = (Keywords.New + " System.Nullable<java.util.ArrayList" + leadingWhiteSpace + str + ">").Length;
                    }
                }
                else if (Language.ToCPlus) // C++
                {
                    // C++ checks the same three shapes, wrapped in std::optional instead of
                    // System.Nullable.
                    if (StringOperations.StartsWithOrdinal(valueStr, "new std::optional<" + mappedTypeName + ">"))
                    {
                        lastIndex = (Keywords.New + " std::optional<" + mappedTypeName + ">").Length;
                    }
                    else if (StringOperations.StartsWithOrdinal(valueStr, "new std::optional<ArrayList" + leadingWhiteSpace + str + ">"))
                    {
                        lastIndex = (Keywords.New + " std::optional<ArrayList" + leadingWhiteSpace + str + ">").Length;
                    }
                    else if (StringOperations.StartsWithOrdinal(valueStr, "new std::optional<java.util.ArrayList" + leadingWhiteSpace + str + ">"))
                    {
                        lastIndex = (Keywords.New + " std::optional<java.util.ArrayList" + leadingWhiteSpace + str + ">").Length;
                    }
                }
                
                // Java to C# mapping fix:
                if (Language.ToCSharp && collectionType == "System.Collections.Generic.IList")
                {
                    collectionType = "System.Collections.Generic.List";
                }
                
                //one dimension array
                if (lastIndex > -1 && lastIndex < valueStr.Length && StringFunctions.CharAt(valueStr, lastIndex) is '[')
                {
                    // This equals lastIndex, since the character at lastIndex was just checked to
                    // be '['.
                    int indexLeftBracket = valueStr.IndexOf('[', lastIndex);
                    int rightBracket = Brackets.ClosingBracket(valueStr, indexLeftBracket);
                    if (rightBracket > -1)
                    {
                        //If there's no array-initialization portion:
                        if (rightBracket + 1 == valueStr.Length)
                        {
                            if (Language.ToCSharp)
                            {
                                expression = Keywords.New + " " + collectionType + typeArguments + "(" + valueStr + ")";
                            }
                            else if (Language.ToCPlus)
                            {
                                string sizeStr = valueStr.Substring(indexLeftBracket + 1, rightBracket - indexLeftBracket - 1);
                                expression = Keywords.New + " " + collectionType + typeArguments + "(" + sizeStr + ")";
                            }
                            else if (Language.ToPython)
                            {
                                string sizeStr = valueStr.Substring(indexLeftBracket + 1, rightBracket - indexLeftBracket - 1);
                                TypeKind typeKind = DotNetTypeRules.GetTypeKind(typeName);
                                string nullStr;
                                // The Python fill value depends on the element kind: 0 for numeric
                                // types, False for boolean, a NUL character literal for char, and
                                // None otherwise. With an int element type, new int[3] becomes [0
                                // for _ in range(3)].
                                if (DotNetTypeRules.IsNumericType(typeKind))
                                {
                                    nullStr = "0";
                                }
                                else if (typeKind is TypeKind.Boolean)
                                {
                                    nullStr = "False";
                                }
                                else if (typeKind is TypeKind.Char)
                                {
                                    nullStr = @"'\0'";
                                }
                                else
                                {
                                    nullStr = "None";
                                }
                                expression = "[" + nullStr + " for _ in range(" + sizeStr + ")]";
                            }
                            return true;
                        }
                        //else there's an array-initialization portion
                        else if ((rightBracket + 1 < valueStr.Length) && StringFunctions.CharAt(valueStr, rightBracket + 1) is '{')
                        {
                            int indexLeftCurly = valueStr.IndexOf('{', rightBracket + 1);
                            int rightCurly = Brackets.ClosingParen(valueStr, indexLeftCurly);
                            if (rightCurly == valueStr.Length - 1)
                            {
                                string arrayInit = Brackets.Between(valueStr, indexLeftCurly, valueStr.Length - 1);
                                // The contents are wrapped in braces again so
                                // ConvertInitializerElements can treat them as one initializer. lc
                                // holds the index of the closing brace, and the outer braces are
                                // stripped off afterwards.
                                string arrInit = "{" + arrayInit + "}";
                                int lc = arrInit.Length - 1;
                                Utility.ConvertInitializerElements(ref arrInit, GenericArguments.ElementType(typeArguments), "", CollectionKind.ListType, 1, 0, ref lc);
                                arrayInit = arrInit.Substring(1, arrInit.Length - 2);
                                if (Language.ToCSharp)
                                {
                                    expression = Keywords.New + " " + collectionType + typeArguments + " {" + arrayInit + "}";
                                }
                                else if (Language.ToCPlus)
                                {
                                    expression = Keywords.New + " " + collectionType + typeArguments + " {" + arrayInit + "}";
                                }
                                else if (Language.ToPython)
                                {
                                    // Python puts the converted elements between square brackets,
                                    // so new int[]{1, 2} becomes [1, 2] when the elements need no
                                    // change.
                                    expression = "[" + arrInit.Substring(1, arrInit.Length - 2) + "]";
                                }

                                return true;
                            }
                        }
                    }
                }
                else
                {
                    // For a nested list element type, each top-level argument is converted by a
                    // recursive call. For example, in C# with typeArguments
                    // <System.Collections.Generic.List<int>>, the inner asList calls become inner
                    // list initializers. The inner-list name checked depends on the target: the C#
                    // or C++ collection name, or the Java ArrayList name for Python.
                    if (typeArguments.StartsWith('<'))
                    {
                        // This is the text inside the outer angle brackets, which is the element
                        // type.
                        string targetDataType = Brackets.Between(typeArguments, 0);
                        if (((Language.ToCSharp && StringOperations.StartsWithOrdinal(targetDataType, "System.Collections.Generic.List<")) ||
                            (Language.ToCPlus && StringOperations.StartsWithOrdinal(targetDataType, "std::vector<")) ||
                            (Language.ToPython && (StringOperations.StartsWithOrdinal(targetDataType, "ArrayList<") ||
                            StringOperations.StartsWithOrdinal(targetDataType, "java.util.ArrayList<")))))
                        {
                            string innerTypeName;
                            string innerLeadingWhiteSpace;
                            string innerTrailingWhiteSpace;
                            // innerTypeName becomes the recursive call's collectionType, and
                            // innerTrailingWhiteSpace becomes its typeArguments.
                            DotNetBaseTypeRules.SplitTypeName(targetDataType, out innerTypeName, out innerLeadingWhiteSpace, out innerTrailingWhiteSpace);
                            // Arguments are split on top-level commas and rejoined with ", " after
                            // conversion. An argument the recursive call can't convert is kept in
                            // trimmed form, apart from the prefix shortening that call performs
                            // first.
                            List<string> argList = StringFunctions.SplitTopLevel(valueStr, ',', false);
                            string newArgs = "";
                            for (int index = 0; index < argList.Count; index++)
                            {
                                if (index > 0)
                                {
                                    newArgs += ", ";
                                }
                                string arg = argList[index].Trim();
                                //recursive conversion
                                ConvertListInitialization(ref arg, innerTypeName, innerTrailingWhiteSpace);
                                newArgs += arg;
                            }
                            valueStr = newArgs;
                        }
                    }
                    // This is the same wrap, convert and unwrap step as in the array branch,
                    // applied here to the plain argument list.
                    string arrInit2 = "{" + valueStr + "}";
                    int lc2 = arrInit2.Length - 1;
                    Utility.ConvertInitializerElements(ref arrInit2, GenericArguments.ElementType(typeArguments), "", CollectionKind.ListType, 1, 0, ref lc2);
                    valueStr = arrInit2.Substring(1, arrInit2.Length - 2);
                    // C# and C++ both build new, the collection name, the type arguments, and the
                    // elements in braces. For Arrays.asList(1, 2) with an IList target and
                    // typeArguments <int>, C# gives new System.Collections.Generic.List<int> {1,
                    // 2}, assuming element conversion leaves 1 and 2 as they are.
                    if (Language.ToCSharp)
                    {
                        expression = Keywords.New + " " + collectionType + typeArguments + " {" + valueStr + "}";
                    }
                    else if (Language.ToCPlus)
                    {
                        expression = Keywords.New + " " + collectionType + typeArguments + " {" + valueStr + "}";
                    }
                    else if (Language.ToPython)
                    {
                        expression = "[" + valueStr + "]";
                    }

                    return true;
                }
            }
        }
        // Reached when no factory call was recognized, when the call's parenthesis has no match,
        // or when an array-shaped argument couldn't be converted.
        return false;
    }
    /// <summary>
    /// Tries Map.ofEntries first and then Map.of, each either bare or as a new-expression's
    /// constructor argument, and builds {key, value} pair initializers. Only values go through
    /// KeyValueTypeCodeConverter, and keys are copied after trimming. A malformed entry or an odd
    /// Map.of argument count returns false at once. An empty ofEntries() falls through to the
    /// Map.of attempt, and an empty Map.of() ends in false.
    /// </summary>
    public static bool ConvertMapInitialization(ref string expression, string collectionType, string typeArguments)
    {
        // Modification for Java:
        expression = StringFunctions.ReplaceWholeWord(expression, "java.util.Map.ofEntries", "Map.ofEntries", true, true);
        expression = StringFunctions.ReplaceWholeWord(expression, "java.util.Map.entry", "Map.entry", true, true);
        string args = "";
        // java:
        if (StringOperations.StartsWithOrdinal(expression, "Map.ofEntries(") || StringOperations.StartsWithOrdinal(expression, "ofEntries("))
        {
            args = expression;
        }
        else if (StringOperations.StartsWithOrdinal(expression, Keywords.New + " ") && expression.EndsWith(')'))
        {
            int start = expression.Length - 1;
            int openParen = Brackets.OpeningParen(expression, start);
            if (openParen > -1)
            {
                if (StringFunctions.IsWordAt(expression, openParen + 1, "Map.ofEntries(", true, true) || StringFunctions.IsWordAt(expression, openParen + 1, "ofEntries(", true, true))
                {
                    args = Brackets.Between(expression, openParen, expression.Length - 1);
                }
            }
        }

        if (args.Length > 0)
        {
            int leftParen = args.IndexOf('(');
            int rightParen = Brackets.ClosingParen(args, leftParen);
            if (rightParen > -1)
            {
                string argsStr = Brackets.Between(args, leftParen, rightParen);
                if (argsStr.Length > 0)
                {
                    // Split(typeArguments)[1] is the value type, so typeArguments must hold at
                    // least two arguments here, for example <String, Integer>. One converter is
                    // created and reused for every entry.
                    KeyValueTypeCodeConverter _kvTypeCodeConverter = new KeyValueTypeCodeConverter(GenericArguments.Split(typeArguments)[1], "", "");
                    List<string> argList = StringFunctions.SplitTopLevel(argsStr, ',', false);
                    string newArgs = "";
                    for (int index = 0; index < argList.Count; index++)
                    {
                        string arg = argList[index].Trim();
                        // Every argument must be an entry call with exactly two top-level parts.
                        // Any other argument, an unmatched parenthesis or an empty entry abandons
                        // the whole conversion.
                        if (StringOperations.StartsWithOrdinal(arg, "Map.entry(") || StringOperations.StartsWithOrdinal(arg, "entry("))
                        {
                            int arg_leftParen = arg.IndexOf('(');
                            int arg_rightParen = Brackets.ClosingParen(arg, arg_leftParen);
                            if (arg_rightParen is -1)
                            {
                                return false;
                            }
                            string entryStr = Brackets.Between(arg, arg_leftParen, arg_rightParen);
                            List<string> entryStrs = StringFunctions.SplitTopLevel(entryStr, ',', false);
                            if (entryStr.Length is 0 || entryStrs.Count is not 2)
                            {
                                return false;
                            }
                            if (index > 0)
                            {
                                newArgs += ", ";
                            }
                            // Map.entry("a", 1) becomes {"a", 1} when the converter leaves 1
                            // unchanged.
                            string value = entryStrs[1].Trim();
                            _kvTypeCodeConverter.ConvertValue(ref value, false);
                            newArgs += "{" + entryStrs[0].Trim() + ", " + value + "}";
                        }
                        else
                        {
                            return false;
                        }
                    }
                    // IDictionary is an interface, so the C# target swaps in Dictionary to make
                    // the new-expression valid.
                    if (Language.ToCSharp && collectionType == "System.Collections.Generic.IDictionary")
                    {
                        collectionType = "System.Collections.Generic.Dictionary";
                    }
                    if (Language.ToCSharp)
                    {
                        expression = Keywords.New + " " + collectionType + typeArguments + " { " + newArgs + " }";
                    }
                    else if (Language.ToCPlus)
                    {
                        expression = Keywords.New + " " + collectionType + typeArguments + " { " + newArgs + " }";
                    }
                    else if (Language.ToPython)
                    {
                        // Python gets the pair list in braces without a new-expression or
                        // collection name.
                        expression = "{ " + newArgs + " }";
                    }
                    return true;
                }
            }
        }
        // Java to C# mapping fix, as for Map.ofEntries:
        if (Language.ToCSharp && collectionType == "System.Collections.Generic.IDictionary")
        {
            collectionType = "System.Collections.Generic.Dictionary";
        }
        //java:
        expression = StringFunctions.ReplaceWholeWord(expression, "java.util.Map.of", "Map.of", true, true);
        args = "";
        // java:
        if (StringOperations.StartsWithOrdinal(expression, "Map.of(") || StringOperations.StartsWithOrdinal(expression, "of("))
        {
            args = expression;
        }
        else if (StringOperations.StartsWithOrdinal(expression, Keywords.New + " ") && expression.EndsWith(')'))
        {
            int start = expression.Length - 1;
            int openParen = Brackets.OpeningParen(expression, start);
            if (openParen > -1)
            {
                if (StringFunctions.IsWordAt(expression, openParen + 1, "Map.of(", true, true) || StringFunctions.IsWordAt(expression, openParen + 1, "of(", true, true))
                {
                    args = Brackets.Between(expression, openParen, expression.Length - 1);
                }
            }
        }

        if (args.Length > 0)
        {
            int leftParen = args.IndexOf('(');
            int rightParen = Brackets.ClosingParen(args, leftParen);
            if (rightParen > -1)
            {
                string argsStr = Brackets.Between(args, leftParen, rightParen);
                if (argsStr.Length > 0)
                {
                    List<string> argList = StringFunctions.SplitTopLevel(argsStr, ',', false);
                    // Map.of takes alternating keys and values. Map.of("a", 1, "b", 2) gives four
                    // arguments and two pairs, while three arguments cannot form pairs and return
                    // false.
                    if (argList.Count % 2 != 0)
                    {
                        return false;
                    }
                    KeyValueTypeCodeConverter _kvTypeCodeConverter = new KeyValueTypeCodeConverter(GenericArguments.Split(typeArguments)[1], "", "");
                    string newArgs = "";
                    // index moves forward by 2, so argList[index] is a key and argList[index + 1]
                    // is its value.
                    for (int index = 0; index < argList.Count; index += 2)
                    {
                        string key = argList[index].Trim();
                        string value = argList[index + 1].Trim();
                        if (index > 0)
                        {
                            newArgs += ", ";
                        }
                        _kvTypeCodeConverter.ConvertValue(ref value, false);
                        newArgs += "{" + key + ", " + value + "}";
                    }
                    if (Language.ToCSharp)
                    {
                        expression = Keywords.New + " " + collectionType + typeArguments + " { " + newArgs + " }";
                    }
                    else if (Language.ToCPlus)
                    {
                        expression = Keywords.New + " " + collectionType + typeArguments + " { " + newArgs + " }";
                    }
                    else if (Language.ToPython)
                    {
                        expression = "{ " + newArgs + " }";
                    }

                    return true;
                }
            }
        }

        // Reached when neither factory form was recognized, or when the Map.of argument list was
        // empty or its parenthesis unmatched.
        return false;
    }

}

/// <summary>
/// Immutable holder for a name, a type and a value, all set once in the constructor.
/// </summary>
public sealed class InstanceofTransformation
{
    public string Name { get; }
    public string Type { get; }
    public string Value { get; }
    public InstanceofTransformation(string name, string type, string value)
    {
        Name = name;
        Type = type;
        Value = value;
    }
}

/// <summary>
/// Immutable find-and-replace setting with matching flags. _timing is display text derived from the
/// postConversion flag, so it always agrees with IsPostConversion.
/// </summary>
public sealed class MemberVariableNameModification
{
    private const string PostConversion = "Post-conversion";
    private const string PreConversion = "Pre-conversion";
    public string _find { get; }
    public string _replace { get; }
    public bool _active { get; }
    public bool IsPostConversion { get; }
    public string _timing { get; }
    public bool _matchCase { get; }
    public bool _matchWholeWord { get; }
    public bool _matchInComments { get; }
    public bool _matchInStringLiterals { get; }
    public bool _regex { get; }
    public MemberVariableNameModification(string find, string replace, bool active, bool postConversion, bool matchCase, bool matchWholeWord, bool matchInComments,
        bool matchInStringLiterals, bool regex)
    {
        _find = find;
        _replace = replace;
        _active = active;
        IsPostConversion = postConversion;
        _timing = postConversion ? PostConversion : PreConversion;
        _matchCase = matchCase;
        _matchWholeWord = matchWholeWord;
        _matchInComments = matchInComments;
        _matchInStringLiterals = matchInStringLiterals;
        _regex = regex;
    }
}

/// <summary>
/// Immutable match setting. HasStartOffset is derived rather than passed, and is true only when
/// StartOffset is positive, so 0 or a negative value means no offset. The constructor takes isRegex
/// before matchInStringLiterals, unlike the property order, so positional bool arguments must
/// follow the parameter list.
/// </summary>
internal sealed class RegularExpressionMatchTransformation
{
    public string Value { get; }
    public bool MatchCase { get; }
    public bool MatchWholeWord { get; }
    public bool MatchInComments { get; }
    public bool MatchInStringLiterals { get; }
    public bool HasStartOffset { get; }
    public int StartOffset { get; }
    public int LineOffset { get; }
    public bool IsRegex { get; }
    public bool IsPostConversion { get; }
    public RegularExpressionMatchTransformation(string value, bool matchCase, bool matchWholeWord, bool matchInComments, int startOffset, int lineOffset, bool isRegex, bool matchInStringLiterals, bool isPostConversion)
    {
        Value = value;
        MatchCase = matchCase;
        MatchWholeWord = matchWholeWord;
        MatchInComments = matchInComments;
        MatchInStringLiterals = matchInStringLiterals;
        StartOffset = startOffset;
        LineOffset = lineOffset;
        IsRegex = isRegex;
        IsPostConversion = isPostConversion;
        HasStartOffset = startOffset > 0;
    }
}

/// <summary>
/// Immutable holder for a name, a type and an expression string.
/// </summary>
internal sealed class InstanceofInfo
{
    public string Name { get; }
    public string Type { get; }
    public string Expression { get; }
    public InstanceofInfo(string name, string type, string expression)
    {
        Name = name;
        Type = type;
        Expression = expression;
    }
}


/// <summary>
/// TypeArgumentCount is computed only for a non-empty typeArguments and stays 0 otherwise. A null
/// typeArguments throws at the Length check.
/// </summary>
internal sealed class TypeArgumentInfo
{
    public string Name { get; }
    public string Type { get; }
    public string Value { get; }
    public string TypeArguments { get; }
    public int TypeArgumentCount { get; }
    public TypeArgumentInfo(string name, string type, string value, string typeArguments)
    {
        Name = name;
        Type = type;
        Value = value;
        TypeArguments = typeArguments;
        if (typeArguments.Length > 0)
        {
            TypeArgumentCount = GenericArguments.Count(typeArguments);
        }
    }
}

public sealed partial class Comment
{
    public string _text { get; }
    public CommentType Type { get; }
    public bool IsInline { get; }
    public Comment(string text, CommentType type, bool isInline)
    {
        _text = text;
        Type = type;
        IsInline = isInline;
    }
    public override string ToString()
    {
        return _text + " (" + Type.ToString() + ")";
    }
    /// <summary>
    /// Adds the configured prefix for Note, Warning or Task comments. Any other comment type
    /// displays as an empty string, whereas ToString always shows the text followed by the type
    /// name.
    /// </summary>
    public string DisplayString
    {
        get
        {
            switch (Type)
            {
                default:
                    return "";
                case CommentType.Note:
                    return Options.Comments.NotePrefix + _text;
                case CommentType.Warning:
                    return Options.Comments.WarningPrefix + _text;
                case CommentType.Task:
                    return Options.Comments.TaskPrefix + _text;
            }
        }
    }
}

/// <summary>
/// Builds a year-range string for a converter type: a single year when the first and current years
/// are equal, otherwise "first - current". An unlisted converter type has an empty first year, so
/// its range begins with " - ".
/// </summary>
public static class CopyrightInfo
{
    private static string FirstCopyrightYear(CodeConverterType converterType)
    {
        switch (converterType)
        {
            case CodeConverterType.CPlusToPythonConverter:
            case CodeConverterType.JavaToPythonConverter:
                return "2021";
            case CodeConverterType.CSharpToPythonConverter:
                return "2022";
            case CodeConverterType.InstantCSharp:
            case CodeConverterType.InstantVB:
                return "2003";
            case CodeConverterType.CSharpToCPlusConverter:
                return "2004";
            case CodeConverterType.CPlusToCSharpConverter:
            case CodeConverterType.CPlusToJavaConverter:
                return "2006";
            case CodeConverterType.JavaToCSharpConverter:
            case CodeConverterType.JavaToCPlusConverter:
            case CodeConverterType.CSharpToJavaConverter:
                return "2007";
            default:
                return "";
        }
    }
    private static string CurrentCopyrightYear
    {
        get
        {
            return "2026";
        }
    }
    public static string CopyrightYearRange(CodeConverterType converterType)
    {
        if (FirstCopyrightYear(converterType) == CurrentCopyrightYear)
        {
            return CurrentCopyrightYear;
        }
        else
        {
            return FirstCopyrightYear(converterType) + " - " + CurrentCopyrightYear;
        }
    }
}

internal static class TypeModification
{
    /// <summary>
    /// Returns the length of the longest run of '"' characters, or 0 when there are none. Each
    /// IndexOf hit starts a run, and the inner loop moves index across the rest of that run so the
    /// next search begins after it. For text a""b"""c the runs are 2 and 3, so the result is 3.
    /// </summary>
    public static int MaxConsecutiveQuotes(string text)
    {
        int maxNumOfQuotesToUse = 0;
        int index = -1;
        while ((index = text.IndexOf('"', index + 1)) > -1)
        {
            int temp = 1;
            for (int j = index + 1; j < text.Length; j++)
            {
                if (text[j] != '"')
                {
                    break;
                }
                index++;
                temp++;
            }

            if (temp > maxNumOfQuotesToUse)
            {
                maxNumOfQuotesToUse = temp;
            }
        }

        return maxNumOfQuotesToUse;
    }

    /// <summary>
    /// When the style option is on, removes the type between the first whole-word new and the
    /// following '('. This happens only when '=' is the previous non-space character. The type name
    /// always occurs right after new, so its first whole-word match falls before new only if the
    /// name also appears earlier. For example, List&lt;int&gt; a = new List&lt;int&gt;(); becomes
    /// List&lt;int&gt; a = new();.
    /// </summary>
    public static void UseTargetTypedNew(ref string line)
    {
        if (Options.Style.UseTargetTypedNew)
        {
            int start = StringFunctions.IndexOfWord(line, "new", 0, true);
            if (start > 0 && StringFunctions.PreviousNonSpaceChar(line, start - 1) is '=')
            {
                int parenEnd = line.IndexOf('(', start);
                if (parenEnd > -1)
                {
                    int typeStart = start + "new".Length;
                    string typeName = line.Substring(typeStart, parenEnd - typeStart).Trim();

                    if (StringOperations.IndexOfWholeWord(line, typeName) < start)
                    {
                        line = line.Remove(typeStart, parenEnd - typeStart);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Only the first word after leading whitespace is checked, and it must be followed by a space,
    /// so a tab after the modifier doesn't match.
    /// </summary>
    public static bool StartsWithAccessModifier(string line)
    {
        string trimmedLine = line.TrimStart();
        return (StringOperations.StartsWithOrdinal(trimmedLine, "private ") || StringOperations.StartsWithOrdinal(trimmedLine, "public ") || StringOperations.StartsWithOrdinal(trimmedLine, "protected ") || StringOperations.StartsWithOrdinal(trimmedLine, "internal "));
    }
    /// <summary>
    /// private protected is accepted only when the language is Visual Basic. The two-word
    /// protected/internal pair is accepted in either word order for every language.
    /// </summary>
    public static bool IsAccessModifier(string modifier)
    {
        return (modifier == "public" || modifier == "private" || modifier == "internal" || modifier == "protected" ||
               (Language.IsVisualBasic && modifier == "private protected") ||
               modifier == "protected internal" ||
               modifier == "internal protected");
    }

    /// <summary>
    /// Integral kinds are checked before the switch, so they return 0 whatever the cases say. The
    /// Double and Char literals depend on the language. Any kind not listed, like String and
    /// Object, yields null.
    /// </summary>
    public static string DefaultValue(TypeKind typeKind)
    {
        if (DotNetTypeRules.IsIntegralType(typeKind))
        {
            return "0";
        }
        switch (typeKind)
        {
            case TypeKind.String:
                return "null";
            case TypeKind.Double:
                if (Language.IsVisualBasic)
                {
                    return "0R";
                }
                else
                {
                    return "0D";
                }
            case TypeKind.Float:
                return "0F";
            case TypeKind.Boolean:
                return "false";
            case TypeKind.Object:
                return "null";
            case TypeKind.Char:
                if (Language.ToVisualBasic)
                {
                    return "Microsoft.VisualBasic.ControlChars.NullChar";
                }
                else
                {
                    return @"'\0'";
                }
            case TypeKind.Decimal:
                return "0";
            case TypeKind.Date:
                if (Language.IsVisualBasic)
                {
                    return "default(System.DateTime)";
                }
                else
                {
                    return "default(DateTime)";
                }
            case TypeKind.IntPtr:
                return "System.IntPtr.Zero";
            case TypeKind.UIntPtr:
                return "System.UIntPtr.Zero";
            default:
                return "null";
        }
    }
    /// <summary>
    /// Tries each lookup in turn: the built-in kind (unless skipBuiltInTypes is set), then project
    /// enum types as 0, then a type parameter in context as default(name), and finally null. With
    /// skipBuiltInTypes true, a built-in name such as int yields null unless it is also a known
    /// enum or type parameter.
    /// </summary>
    public static string DefaultValue(string typeName, string context, bool skipBuiltInTypes)
    {
        if (!skipBuiltInTypes)
        {
            TypeKind typeKind = DotNetTypeRules.GetTypeKind(typeName);
            if (typeKind is not TypeKind.Other)
            {
                return DefaultValue(typeKind);
            }
        }

        if (ProjectSymbols.EnumTypes.ContainsType(typeName))
        {
            return "0";
        }

        // An index above -1 from either lookup means the name is a type parameter of the method or
        // type described by context.
        GenericInfo genericInfo = new GenericInfo(typeName, context);
        if (genericInfo.MethodTypeParameterIndex > -1 || genericInfo.TypeParameterIndex > -1)
        {
            return "default(" + typeName + ")";
        }

        return "null";
    }
}
