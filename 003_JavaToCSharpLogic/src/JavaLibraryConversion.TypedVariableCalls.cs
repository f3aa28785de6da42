/*
 * Rewrites Java library calls that follow an identifier in a line of C# text. It edits the csCode
 * string in place, starting at the caller's identifierEnd, which is normally the dot after the
 * identifier. Each public method handles one group of Java members: Class reflection, Thread,
 * StringBuilder/StringBuffer, CountDownLatch-style counters, BitSet, Map.Entry, LocalDateTime,
 * Date and a compareTo case. Each tries a fixed list of patterns in order and stops at the first
 * that applies, so the order of the patterns decides which rewrite wins. Where a rewrite moves the
 * identifier or adds a chained call, the ref indices are refreshed, and several branches then hand
 * the new positions to _g290 along with a Java type name.
 */
using System;
using System.Collections.Generic;

/// <summary>This class converts Java source code to C# source code.</summary>
internal static partial class JavaLibraryConversion
{
    /// <summary>
    /// Unit suffixes used by _g273: each one forms a Java plus and minus method name and a .NET Add
    /// name, so "Days" pairs plusDays and minusDays with AddDays.
    /// </summary>
    private static readonly IReadOnlyList<string> _g272 =
        ["Years", "Months", "Weeks", "Days", "Hours", "Minutes", "Seconds", "Millis", "Nanos"];

    /// <summary>
    /// Maps Java Class reflection calls to System.Type equivalents. Only the newInstance branch
    /// moves the identifier within the text, so only it updates identifierStart and identifierEnd.
    /// The other branches leave both indices as they were.
    /// </summary>
    public static void _g265(ref string csCode, string identifier, ref int identifierStart, ref int identifierEnd)
    {
        // Used in place of Java's getDeclaredFields, getDeclaredMethods and
        // getDeclaredConstructors, which return members of every access level declared by the
        // class itself. DeclaredOnly drops inherited members, and the Public/NonPublic and
        // Static/Instance pairs cover every access level and both member kinds. The names are
        // fully qualified, so the output needs no using directive.
        const string allBindingFlags = "System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public" +
            " | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance";
        // The identifierEnd < csCode.Length guard covers an identifier that ends the text.
        // Example: "cls.newInstance()" becomes "System.Activator.CreateInstance(cls)". The span
        // replaced runs from identifierStart through the call's closing parenthesis.
        if (identifierEnd < csCode.Length && StringHelper._g1539(csCode, identifierEnd, ".newInstance()", false, true))
        {
            // C# doesn't have the newInstance method that converts any constructor overload, so we replace the method identifier
            csCode = StringExtensions.Copyright_LorriVik_g1496(csCode, identifierStart, identifierEnd + ".newInstance()".Length - identifierStart,
                "System.Activator.CreateInstance(" + identifier + ")");

            // The identifier now sits inside the new call, so its start is searched for again from
            // just after the inserted "System.Activator.CreateInstance" text, and its end follows
            // from its length. The caller therefore keeps working on the identifier at its new
            // position.
            identifierStart = StringExtensions._g1502(csCode, identifier,
                identifierStart + "System.Activator.CreateInstance".Length);
            identifierEnd = identifierStart + identifier.Length;
            return;
        }

        // From here each pattern is tried at identifierEnd in turn, and the first call that
        // returns true ends the method. Patterns that end in "(" hold only the member name and the
        // parenthesis, so the arguments that follow are not part of the match. Patterns that end
        // in "()" turn a call with no arguments into a property or a fixed call.
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "getField(", "GetField("))
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "getFields(", "GetFields("))
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "getDeclaredFields()", "GetFields(" + allBindingFlags + ")"))
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "getMethod(", "GetMethod("))
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "getMethods(", "GetMethods("))
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "getDeclaredMethods()", "GetMethods(" + allBindingFlags + ")"))
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "getConstructor(", "GetConstructor("))
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "getConstructors(", "GetConstructors("))
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "getDeclaredConstructors()", "GetConstructors(" + allBindingFlags + ")"))
            return;

        // getSimpleName() becomes the Name property. conversionIndex is placed just past ".Name"
        // and passed, with a _g2204 built from the Java "String" and C# "string" names, to the
        // _g2204 helper. This is because the expression now yields a string.
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "getSimpleName()", "Name"))
        {
            int conversionIndex = identifierEnd + ".Name".Length;
            _g2204.Copyright_LorriVik_g2266(
                new _g2204("String", "string", "", ""), ref csCode, ref identifierStart, ref conversionIndex);
            return;
        }

        // getName() and getCanonicalName() both become FullName. Each records its own
        // ConversionNote through Messages._g1242, because for nested and array types the Java
        // names are not written the same way as Type.FullName.
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "getName()", "FullName"))
        {
            // Emit warning
            Sharp_Conversion_Logic.Messages._g1242(ConversionNote.TypeFullNameNotEquivalentToJavaClassName);
            int conversionIndex = identifierEnd + ".FullName".Length;
            _g2204.Copyright_LorriVik_g2266(
                new _g2204("String", "string", "", ""), ref csCode, ref identifierStart, ref conversionIndex);
            return;
        }

        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "getCanonicalName()", "FullName"))
        {
            Sharp_Conversion_Logic.Messages._g1242(ConversionNote.TypeFullNameNotEquivalentToJavaClassCanonicalName);
            int conversionIndex = identifierEnd + ".FullName".Length;
            _g2204.Copyright_LorriVik_g2266(
                new _g2204("String", "string", "", ""), ref csCode, ref identifierStart, ref conversionIndex);
            return;
        }

        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "getSuperclass()", "BaseType"))
            return;

        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "getDeclaringClass()", "DeclaringType"))
            return;

        // In every call here, the number passed to ReplaceMethodAt matches the argument count of
        // the Java method. ReplaceMethodAt takes the bare method name, while ReplaceMemberAt takes
        // the literal text to match.
        if (ObjectInvocations.ReplaceMethodAt(ref csCode, identifierEnd, "getComponentType", "GetElementType", 0))
            return;
        if (ObjectInvocations.ReplaceMethodAt(ref csCode, identifierEnd, "getClasses", "GetNestedTypes", 0))
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "getDeclaredClasses()", "GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic)"))
            return;
        if (ObjectInvocations.ReplaceMethodAt(ref csCode, identifierEnd, "getInterfaces", "GetInterfaces", 0))
            return;

        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "isArray()", "IsArray"))
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "isAssignableFrom(", "IsAssignableFrom("))
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "isEnum()", "IsEnum"))
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "isInstance(", "IsInstanceOfType("))
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "isInterface()", "IsInterface"))
            return;
        // This is the last pattern, so its result needs no check. If no pattern matches, csCode is
        // left unchanged.
        ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "isPrimitive()", "IsPrimitive");
    }

    /// <summary>
    /// Maps Java Thread members to the .NET Thread names. identifierEnd is passed by value because
    /// none of these rewrites move the identifier. "join(" leaves the arguments alone, so both the
    /// timed and the untimed join pass through.
    /// </summary>
    public static void Copyright_LorriVik_g266(ref string csCode, int identifierEnd)
    {
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "isAlive()", "IsAlive"))
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "join(", "Join("))
            return;

        if (ObjectInvocations.ReplaceMethodAt(ref csCode, identifierEnd, "interrupt", "Interrupt", 0))
            return;
        if (ObjectInvocations.ReplaceMethodAt(ref csCode, identifierEnd, "suspend", "Suspend", 0))
            return;
        if (ObjectInvocations.ReplaceMethodAt(ref csCode, identifierEnd, "resume", "Resume", 0))
            return;
        if (ObjectInvocations.ReplaceMethodAt(ref csCode, identifierEnd, "stop", "Abort", 0))
            return;
        ObjectInvocations.ReplaceMethodAt(ref csCode, identifierEnd, "start", "Start", 0);
    }

    /// <summary>
    /// Rewrites Java StringBuilder and StringBuffer calls into System.Text.StringBuilder form.
    /// identifierStart and identifierEnd are passed by value, so any updates _g290 makes through
    /// its ref parameters stay local to this method.
    /// </summary>
    public static void _g267(ref string csCode, string identifier, int identifierStart, int identifierEnd)
    {
        // setLength is matched together with its opening parenthesis. It is handed to
        // ConvertSetterToAssignment with the Java setter name and the .NET property name, and that
        // helper locates the call from the identifier rather than from a position.
        if (identifierEnd < csCode.Length && StringHelper._g1539(csCode, identifierEnd, ".setLength(", false, true))
        {
            ObjectInvocations.ConvertSetterToAssignment(ref csCode, identifier, "setLength", "Length");
            return;
        }
        // Java's substring has a one-argument and a two-argument overload, and the two calls pass
        // 1 and then 2, so either form becomes Substring. The result goes to _g290 as
        // java.lang.String, because substring yields a string rather than the builder.
        if (ObjectInvocations.ReplaceMethodAt(ref csCode, identifierEnd, "substring", "Substring", 1))
        {
            JavaLibraryConversion._g290(ref csCode, "java.lang.String", ref identifierStart, ref identifierEnd);
            return;
        }
        if (ObjectInvocations.ReplaceMethodAt(ref csCode, identifierEnd, "substring", "Substring", 2))
        {
            JavaLibraryConversion._g290(ref csCode, "java.lang.String", ref identifierStart, ref identifierEnd);
            return;
        }
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "length()", "Length"))
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "capacity()", "Capacity"))
            return;
        // ensureCapacity, indexOf, insert and append are matched without a parenthesis, so the
        // arguments after the name stay as written. indexOf becomes ToString().IndexOf because the
        // .NET StringBuilder has no IndexOf, so the search runs on the string form.
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "ensureCapacity", "EnsureCapacity"))
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "indexOf", "ToString().IndexOf"))
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "insert", "Insert"))
        {
            JavaLibraryConversion._g290(ref csCode, "java.lang.StringBuilder", ref identifierStart, ref identifierEnd);
            return;
        }
        // reverse( is not rewritten. A note is recorded and the method returns, so none of the
        // later patterns touch the call.
        if (identifierEnd < csCode.Length && StringHelper._g1539(csCode, identifierEnd, ".reverse(", false, true))
        {
            // Emit warning
            Sharp_Conversion_Logic.Messages._g1242(ConversionNote.NoDoNetStringBuilderReverse);
            return;
        }
        // This is tried before the plain append pattern because "append" is also a prefix of this
        // text. Example: sb.append("\r\n") becomes sb.AppendLine().
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "append(\"\\r\\n\")", "AppendLine()"))
        {
            JavaLibraryConversion._g290(ref csCode, "java.lang.StringBuilder", ref identifierStart, ref identifierEnd);
            return;
        }
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "append", "Append"))
        {
            JavaLibraryConversion._g290(ref csCode, "java.lang.StringBuilder", ref identifierStart, ref identifierEnd);
            return;
        }
        // setCharAt and charAt become indexer forms through the ObjectInvocations helpers. These
        // are given the identifier, plus identifierStart for charAt, rather than identifierEnd.
        if (ObjectInvocations.ConvertToIndexerAssignment(ref csCode, identifier, "setCharAt"))
            return;
        if (ObjectInvocations.ConvertToIndexer(ref csCode, identifier, identifierStart, "charAt"))
            return;

        // Example: sb.replace(2, 5, "x") splits into three arguments. Both bounds are Int
        // literals, so the length is 5 - 2 = 3 and the call becomes sb.Remove(2, 3).Insert(2,
        // "x"). With non-literal bounds, sb.replace(a, b, s) becomes sb.Remove(a, b - a).Insert(a,
        // s).
        if (identifierEnd < csCode.Length && StringHelper._g1539(csCode, identifierEnd, ".replace(", false, true))
        {
            // StringBuffer/StringBuilder.replace takes an int, int, and string parameter, but the .NET Replace does not,
            // so the invocation is converted to something like this: StringBuilder.Remove(x, y - x).Insert(x, newString)
            int openingParenIndex = csCode.IndexOf('(', identifierEnd);
            string methodCallArgsString = PatternMatchingHelperMethods._g108(csCode, openingParenIndex);
            // An empty argument string, or a count other than three, leaves the call unchanged.
            // The branch still returns, so no later pattern is tried on it.
            if (methodCallArgsString.Length > 0)
            {
                // Each split entry is trimmed before use, so spacing in the Java source does not
                // affect the literal checks or the comparison with "0".
                List<string> argsList = StringHelper._g1559(methodCallArgsString, ',', false);
                // If the method signature is correct:
                if (argsList.Count == 3)
                {
                    string finalArgToRemove;
                    CorrespondenceSearch.MetadataType firstType, secondType;
                    if (JavaToCSharpLogic.NumberHelperClass.Copyright_LorriVik_g1301(argsList[0].Trim(), out firstType) && firstType == CorrespondenceSearch.MetadataType.Int
                        && JavaToCSharpLogic.NumberHelperClass.Copyright_LorriVik_g1301(argsList[1].Trim(), out secondType) && secondType == CorrespondenceSearch.MetadataType.Int)
                    {
                        // If both arguments are int literals, evaluate the subtraction now, just to cut down on code noise:
                        finalArgToRemove = (JavaToCSharpLogic.NumberHelperClass._g1323(argsList[1].Trim()) - JavaToCSharpLogic.NumberHelperClass._g1323(argsList[0].Trim())).ToString();
                    }
                    else
                    {
                        // A start of "0" skips the subtraction, so replace(0, n, s) gives
                        // Remove(0, n).Insert(0, s) rather than n - 0.
                        if (argsList[0].Trim() == "0")
                            finalArgToRemove = argsList[1].Trim();
                        else
                            finalArgToRemove = argsList[1].Trim() + " - " + argsList[0].Trim();
                    }
                    // The span replaced runs from identifierEnd through the closing parenthesis of
                    // the Java call. The receiver is kept and only the member call changes.
                    int groupingEndIndex = PatternMatchingHelperMethods.FindClosingBracket(csCode, openingParenIndex);
                    string methodCalls = ".Remove(" + argsList[0].Trim() + ", " + finalArgToRemove + ").Insert("
                        + argsList[0].Trim() + ", " + argsList[2].Trim() + ")";
                    csCode = StringExtensions.Copyright_LorriVik_g1496(csCode, identifierEnd, groupingEndIndex + 1 - identifierEnd, methodCalls);
                    openingParenIndex = csCode.IndexOf('(', identifierEnd);           // Must refresh the value of openingParenIndex, because we just changed csCode.
                    groupingEndIndex = PatternMatchingHelperMethods.FindClosingBracket(csCode, openingParenIndex);
                    // conversionIndex is one past the bracket matched from the refreshed
                    // parenthesis. It goes to _g290 with java.lang.StringBuilder because Remove
                    // and Insert both return the builder.
                    int conversionIndex = groupingEndIndex + 1;
                    JavaLibraryConversion._g290(ref csCode, "java.lang.StringBuilder", ref identifierStart, ref conversionIndex);
                }
            }
            return;
        }

        // The ".delete(" text includes the parenthesis, so ".deleteCharAt(" does not match here
        // and falls through to the next branch. Examples: sb.delete(1, 4) becomes sb.Remove(1, 3),
        // sb.delete(0, n) becomes sb.Remove(0, n), and sb.delete(a, b) becomes sb.Remove(a, b -
        // a).
        if (identifierEnd < csCode.Length && StringHelper._g1539(csCode, identifierEnd, ".delete(", false, true))
        {
            // StringBuffer/StringBuilder.Delete takes 2 int parameters (start and end), but the .NET implementation takes a start and length, so we have to
            // insert some code.  The current conversion produces something like this: StringBuilder.Remove(x, y)
            int openingParenIndex = csCode.IndexOf('(', identifierEnd);
            string methodCallArgsString = PatternMatchingHelperMethods._g108(csCode, openingParenIndex);
            if (methodCallArgsString.Length > 0)
            {
                List<string> argsList = StringHelper._g1559(methodCallArgsString, ',', false);
                // If the method signature is correct:
                if (argsList.Count == 2)
                {
                    string finalArgToRemove;
                    CorrespondenceSearch.MetadataType firstType, secondType;
                    if (JavaToCSharpLogic.NumberHelperClass.Copyright_LorriVik_g1301(argsList[0].Trim(), out firstType) && firstType == CorrespondenceSearch.MetadataType.Int
                        && JavaToCSharpLogic.NumberHelperClass.Copyright_LorriVik_g1301(argsList[1].Trim(), out secondType) && secondType == CorrespondenceSearch.MetadataType.Int)
                    {
                        // If both arguments are int literals, evaluate the subtraction now, just to cut down on code noise:
                        finalArgToRemove = (JavaToCSharpLogic.NumberHelperClass._g1323(argsList[1].Trim()) - JavaToCSharpLogic.NumberHelperClass._g1323(argsList[0].Trim())).ToString();
                    }
                    else
                    {
                        if (argsList[0].Trim() == "0")
                            finalArgToRemove = argsList[1].Trim();
                        else
                            finalArgToRemove = argsList[1].Trim() + " - " + argsList[0].Trim();
                    }
                    int groupingEndIndex = PatternMatchingHelperMethods.FindClosingBracket(csCode, openingParenIndex);
                    csCode = StringExtensions.Copyright_LorriVik_g1496(csCode, identifierEnd, groupingEndIndex + 1 - identifierEnd,
                        ".Remove(" + argsList[0].Trim() + ", " + finalArgToRemove + ")");
                    // identifierEnd still points at the dot before the new Remove call, and that
                    // position is what _g290 receives here.
                    JavaLibraryConversion._g290(ref csCode, "java.lang.StringBuilder", ref identifierStart, ref identifierEnd);
                }
            }
            return;
        }

        // Example: sb.deleteCharAt(i) becomes sb.Remove(i, 1). With an empty argument string or
        // more than one argument, the text is left as it is.
        if (identifierEnd < csCode.Length && StringHelper._g1539(csCode, identifierEnd, ".deleteCharAt(", false, true))
        {
            // StringBuffer/StringBuilder.DeleteCharAt takes 1 int parameter (start), but the .NET implementation takes a start and length,
            // so we have to insert some code.  The current conversion produces something like this: StringBuilder.Remove(x, 1).
            int openingParenIndex = csCode.IndexOf('(', identifierEnd);
            string methodCallArgsString = PatternMatchingHelperMethods._g108(csCode, openingParenIndex);
            if (methodCallArgsString.Length > 0)
            {
                List<string> argsList = StringHelper._g1559(methodCallArgsString, ',', false);
                // If the method signature is correct:
                if (argsList.Count == 1)
                {
                    string finalArgToRemove = argsList[0].Trim() + ", 1";
                    int groupingEndIndex = PatternMatchingHelperMethods.FindClosingBracket(csCode, openingParenIndex);
                    csCode = StringExtensions.Copyright_LorriVik_g1496(csCode, identifierEnd, groupingEndIndex + 1 - identifierEnd,
                        ".Remove(" + finalArgToRemove + ")");
                }
            }
            return;
        }
    }

    /// <summary>
    /// Rewrites compareTo after the identifier to CompareTo. When the Options flag _g2325 is set,
    /// ".Value" is first inserted after the identifier unless it is already there, and matching
    /// then starts past it, so x.compareTo(y) becomes x.Value.CompareTo(y). If no dot follows the
    /// identifier, nothing is done.
    /// </summary>
    public static void _g268(ref string csCode, string identifier, ref int identifierStart, ref int identifierEnd)
    {
        int startIndex;
        if (identifierEnd < csCode.Length && csCode[identifierEnd] == '.')
        {
            // Checking for an existing ".Value" means a repeat pass over the same text does not
            // insert it a second time.
            if (Options._g2284._g2325 && !StringHelper._g1539(csCode, identifierEnd, ".Value", false, true))
            {
                csCode = csCode.Insert(identifierEnd, ".Value");
                startIndex = identifierEnd + ".Value".Length;
            }
            else
                startIndex = identifierEnd;
        }
        else
            return;
        ObjectInvocations.ReplaceMethodAt(ref csCode, startIndex, "compareTo", "CompareTo", 1);
    }

    /// <summary>
    /// Maps countDown() to Signal() and getCount() to CurrentCount, the member names used by .NET's
    /// CountdownEvent. The first match returns.
    /// </summary>
    public static void _g269(ref string csCode, string identifier, ref int identifierStart, ref int identifierEnd)
    {
        if (ObjectInvocations.ReplaceMethodAt(ref csCode, identifierEnd, "countDown", "Signal", 0))
            return;
        ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "getCount()", "CurrentCount");
    }

    /// <summary>
    /// Rewrites Java BitSet calls into the member shapes of .NET's BitArray (Get, Set, SetAll, Not,
    /// Count). The method name after the dot is read with IdentifierHelper._g930 and switched on.
    /// Names not listed, and shapes a case does not accept, leave csCode unchanged.
    /// </summary>
    public static void _g270(ref string csCode, string identifier, ref int identifierStart, ref int identifierEnd)
    {
        // Returns unless a dot follows the identifier with at least one more character after it,
        // since the method name is read from identifierEnd + 1.
        if (identifierEnd >= csCode.Length - 1 || csCode[identifierEnd] != '.')
            return;

        int methodIdentifierStart = identifierEnd + 1;
        // Get the java method name
        string methodIdentifier = IdentifierHelper._g930(csCode, methodIdentifierStart);
        if (methodIdentifier.Length == 0)
            return;

        switch (methodIdentifier)
        {
            // and, xor and or are rewritten only when the call is the whole statement. The text
            // must match identifier.method( from position 0, the call must have exactly one
            // argument, and its closing parenthesis must be the last character before any trailing
            // semicolons. Example: "  result.or(expected);" becomes "  result.Or(expected);".
            case "and":
            case "xor":
            case "or":
                if (StringHelper._g1539(csCode, 0, identifier + "." + methodIdentifier + "(", true, true))
                {
                    // Get the parameter for the method e.g. result.or(expected) <- expected
                    int openingParenIndex = csCode.IndexOf('(', identifierEnd);
                    int closingParenIndex = PatternMatchingHelperMethods.FindClosingBracket(csCode, openingParenIndex);
                    if (closingParenIndex > -1)
                    {
                        string methodParam = PatternMatchingHelperMethods._g109(csCode, openingParenIndex, closingParenIndex);
                        if (methodParam.Length > 0 && StringHelper._g1559(methodParam, ',', false).Count == 1
                            && closingParenIndex == csCode.TrimEnd(';').Length - 1)
                        {
                            // The line is rebuilt from its leading whitespace, which is allowed
                            // because the checks above ensure the call is the whole statement. A
                            // leading '@' is removed from the method name before its first letter
                            // is capitalised, and the identifier's position is then looked up
                            // again in the new text.
                            csCode = StringHelper.GetLeadingWhitespace(csCode) + identifier + "." + StringHelper.CapitalizeFirst(methodIdentifier.TrimStart('@')) + "("
                                + methodParam + ");";

                            identifierStart = StringHelper._g1565(csCode, identifier, 0, true);
                            identifierEnd = identifierStart + identifier.Length;
                        }
                    }
                }
                break;

            // clear() becomes SetAll(false) and clear(i) becomes Set(i, false). The text is
            // replaced from the method name through the closing parenthesis. Other argument counts
            // break out with no change.
            case "clear":
                {
                    int openingParenIndex = csCode.IndexOf('(', identifierEnd);
                    int closingParenIndex = PatternMatchingHelperMethods.FindClosingBracket(csCode, openingParenIndex);
                    if (closingParenIndex > -1)
                    {
                        string methodParam = PatternMatchingHelperMethods._g109(csCode, openingParenIndex, closingParenIndex);
                        if (methodParam.Length == 0)
                        {
                            ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "clear()", "SetAll(false)");
                            return;
                        }
                        if (StringHelper._g1559(methodParam, ',', false).Count == 1)
                        {
                            csCode = StringExtensions.Copyright_LorriVik_g1496(
                                csCode, methodIdentifierStart,
                                closingParenIndex + 1 - methodIdentifierStart, "Set(" + methodParam + ", false)");
                            return;
                        }
                    }
                    break;
                }

            // flip(i) becomes Set(i, ! bits.Get(i)), writing the argument text twice. flip(0,
            // bits.size()) becomes Not(), which inverts every bit, but only when the second
            // argument is exactly the same identifier followed by ".size()". Any other range is
            // left unchanged.
            case "flip":
                {
                    int openingParenIndex = csCode.IndexOf('(', identifierEnd);
                    int closingParenIndex = PatternMatchingHelperMethods.FindClosingBracket(csCode, openingParenIndex);
                    if (closingParenIndex > -1)
                    {
                        string methodParam = PatternMatchingHelperMethods._g109(csCode, openingParenIndex, closingParenIndex);
                        if (methodParam.Length > 0)
                        {
                            List<string> argsList = StringHelper._g1559(methodParam, ',', false);
                            if (argsList.Count == 1)
                            {
                                csCode = StringExtensions.Copyright_LorriVik_g1496(
                                    csCode, methodIdentifierStart, closingParenIndex + 1 - methodIdentifierStart,
                                    "Set(" + methodParam + ", ! " + identifier + ".Get(" + methodParam + "))");
                                return;
                            }

                            // BitSet.flip(int fromIndex, int toIndex);
                            if (argsList.Count == 2 && argsList[0].Trim() == "0"
                                && argsList[1].Trim() == identifier + ".size()")
                            {
                                csCode = StringExtensions.Copyright_LorriVik_g1496(
                                    csCode, methodIdentifierStart, closingParenIndex + 1 - methodIdentifierStart, "Not()");
                                return;
                            }
                        }
                    }
                    break;
                }

            // Java's BitSet's get(int bitIndex) returns true if the bit is set.
            case "get":
                // The argument is kept as it is, and the case returns whether or not the rewrite
                // applied.
                ObjectInvocations.ReplaceMethodAt(ref csCode, identifierEnd, "get", "Get", 1);
                return;

            // set(i) becomes Set(i, true), and set(i, v) keeps both arguments as Set(i, v). set(0,
            // bits.size(), x) becomes SetAll(true) only when x equals the CSharpConstants value it
            // is compared against. Other shapes break out unchanged.
            case "set":
                {
                    int openingParenIndex = csCode.IndexOf('(', identifierEnd);
                    int closingParenIndex = PatternMatchingHelperMethods.FindClosingBracket(csCode, openingParenIndex);
                    if (closingParenIndex > -1)
                    {
                        string methodParam = PatternMatchingHelperMethods._g109(csCode, openingParenIndex, closingParenIndex);
                        if (methodParam.Length > 0)
                        {
                            List<string> argsList = StringHelper._g1559(methodParam, ',', false);
                            if (argsList.Count == 1)
                            {
                                csCode = StringExtensions.Copyright_LorriVik_g1496(csCode, methodIdentifierStart, closingParenIndex + 1 - methodIdentifierStart,
                                    "Set(" + methodParam + ", true)");
                                return;
                            }

                            if (argsList.Count == 2)
                            {
                                ObjectInvocations.ReplaceMethodAt(ref csCode, identifierEnd, "set", "Set", 2);
                                return;
                            }

                            if (argsList.Count == 3 && argsList[0].Trim() == "0" && argsList[1].Trim() == identifier + ".size()"
                                && argsList[2].Trim() == CSharpConstants.Copyright_LorriVik_g591)
                            {
                                csCode = StringExtensions.Copyright_LorriVik_g1496(csCode, methodIdentifierStart,
                                    closingParenIndex + 1 - methodIdentifierStart, "SetAll(true)");
                                return;
                            }
                        }
                    }
                    break;
                }

            case "size":
                // size() becomes the Count property.
                ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "size()", "Count");
                return;
        }
    }

    /// <summary>
    /// Maps getKey() and getValue() to the Key and Value properties, the member names of a .NET
    /// KeyValuePair. identifierEnd is passed by value because the identifier does not move.
    /// </summary>
    public static void Copyright_LorriVik_g271(ref string csCode, int identifierEnd)
    {
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "getKey()", "Key"))
            return;

        ObjectInvocations.ReplaceMemberAt(ref csCode, identifierEnd, "getValue()", "Value");
    }

    /// <summary>
    /// Rewrites Java LocalDateTime calls into DateTime members. It uses the same optional ".Value"
    /// insertion as _g268, controlled by a different Options flag. Getters become properties, plus
    /// and minus calls become Add calls, and compareTo followed by a comparison with 0 becomes a
    /// direct operator.
    /// </summary>
    public static void _g273(ref string csCode, string identifier, int identifierStart, int identifierEnd)
    {
        int startIndex;
        if (identifierEnd < csCode.Length && csCode[identifierEnd] == '.')
        {
            if (Options._g2284.Copyright_LorriVik_g2321 && !StringHelper._g1539(csCode, identifierEnd, ".Value", false, true))
            {
                csCode = csCode.Insert(identifierEnd, ".Value");
                startIndex = identifierEnd + ".Value".Length;
            }
            else
                startIndex = identifierEnd;
        }
        else
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, startIndex, "getYear()", "Year"))
            return;
        // Java's getMonthValue and .NET's Month both count months from 1 to 12. getDayOfMonth()
        // maps to Day.
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, startIndex, "getMonthValue()", "Month"))
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, startIndex, "getDayOfWeek()", "DayOfWeek"))
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, startIndex, "getDayOfYear()", "DayOfYear"))
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, startIndex, "getDayOfMonth()", "Day"))
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, startIndex, "getHour()", "Hour"))
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, startIndex, "getMinute()", "Minute"))
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, startIndex, "getSecond()", "Second"))
            return;

        // Each unit is tried as plusX and then as minusX before the loop moves to the next unit,
        // and the first match returns. plusX keeps its argument, so plusDays(2) becomes
        // AddDays(2).
        foreach (string unit in _g272)
        {
            if (ObjectInvocations.ReplaceMethodAt(ref csCode, startIndex, "plus" + unit, "Add" + unit, 1))
            {
                JavaLibraryConversion._g290(ref csCode, "java.time.LocalDateTime", ref identifierStart, ref startIndex);
                return;
            }
            // minusX is first renamed to AddX, and its argument is then negated in place between
            // the parentheses. An all-digit argument gives minusDays(3) to AddDays(-3). An
            // argument accepted by _g1688._g1765 is wrapped as AddDays(-1 * (expr)). Any other
            // argument, such as n, gives AddDays(-1 * n).
            if (ObjectInvocations.ReplaceMethodAt(ref csCode, startIndex, "minus" + unit, "Add" + unit, 1))
            {
                int openingParenIndex = csCode.IndexOf('(', startIndex);
                if (openingParenIndex > -1)
                {
                    int closingParenIndex = PatternMatchingHelperMethods.FindClosingBracket(csCode, openingParenIndex);
                    if (closingParenIndex > -1)
                    {
                        string methodArgsString = PatternMatchingHelperMethods._g109(csCode, openingParenIndex, closingParenIndex);
                        string finalArgToRemove;
                        if (JavaToCSharpLogic.NumberHelperClass.IsDigits(methodArgsString))
                            finalArgToRemove = "-" + methodArgsString;
                        else if (_g1688._g1765(methodArgsString))
                            finalArgToRemove = "-1 * (" + methodArgsString + ")";
                        else
                            finalArgToRemove = "-1 * " + methodArgsString;
                        csCode = StringExtensions.Copyright_LorriVik_g1496(csCode,
                                    openingParenIndex + 1, closingParenIndex - openingParenIndex - 1, finalArgToRemove);
                        JavaLibraryConversion._g290(ref csCode, "java.time.LocalDateTime", ref identifierStart, ref startIndex);
                    }
                }
                return;
            }
        }

        // Example: d1.compareTo(d2) >= 0 becomes d1 >= d2. The comparison with 0 is accepted with
        // or without a space before the 0. If no comparison matches, if the call has more than one
        // argument, or if the call ends the text, the code is left unchanged, but the method still
        // returns.
        if (StringHelper._g1539(csCode, startIndex, ".compareTo(", false, true))
        {
            // LocalDateTime.compareTo() should be followed by something like "> 0" or "== 0":
            int openingParenIndex = csCode.IndexOf('(', identifierEnd);
            int closingParenIndex = PatternMatchingHelperMethods.FindClosingBracket(csCode, openingParenIndex);
            if (closingParenIndex > -1 && closingParenIndex + 1 < csCode.Length)
            {
                string methodArgsString = PatternMatchingHelperMethods._g109(csCode, openingParenIndex, closingParenIndex);
                // If the method signature is correct:
                if (StringHelper._g1559(methodArgsString, ',', false).Count == 1)
                {
                    string rest = csCode.Substring(closingParenIndex + 1).TrimStart();
                    string operatorStr = "";
                    char firstChar = StringHelper.NextNonWhitespaceChar(csCode, closingParenIndex + 1);
                    if (firstChar == '<')
                    {
                        if (StringExtensions._g1498(rest, "<= 0") || StringExtensions._g1498(rest, "<=0"))
                            operatorStr = "<=";
                        else if (StringExtensions._g1498(rest, "< 0") || StringExtensions._g1498(rest, "<0"))
                            operatorStr = "<";
                    }
                    else if (firstChar == '>')
                    {
                        if (StringExtensions._g1498(rest, ">= 0") || StringExtensions._g1498(rest, ">=0"))
                            operatorStr = ">=";
                        else if (StringExtensions._g1498(rest, "> 0") || StringExtensions._g1498(rest, ">0"))
                            operatorStr = ">";
                    }
                    else if (firstChar == '=')
                    {
                        if (StringExtensions._g1498(rest, "== 0") || StringExtensions._g1498(rest, "==0"))
                            operatorStr = "==";
                    }

                    // if the code matches the pattern:
                    if (operatorStr.Length > 0)
                    {
                        // The replaced span runs from identifierStart to just past the first '0'
                        // after the closing parenthesis. The receiver, the call and the comparison
                        // are replaced together, and the identifier and the argument are written
                        // back around the operator.
                        int zeroIndex = csCode.IndexOf('0', closingParenIndex + 1) + 1;
                        csCode = StringExtensions.Copyright_LorriVik_g1496(csCode,
                            identifierStart, zeroIndex - identifierStart, identifier + " " + operatorStr + " " + methodArgsString);
                    }
                }
            }
            return;
        }
    }

    /// <summary>
    /// Rewrites Java Date-style calls into DateTime forms, using the same optional ".Value"
    /// insertion and Options flag as _g273. before and after become comparison operators, getTime()
    /// becomes Ticks, setTime becomes an assignment of a new DateTime, and the getters become
    /// properties.
    /// </summary>
    public static void _g274(ref string csCode, int identifierEnd)
    {
        int startIndex;
        if (identifierEnd < csCode.Length && csCode[identifierEnd] == '.')
        {
            if (Options._g2284.Copyright_LorriVik_g2321 && !StringHelper._g1539(csCode, identifierEnd, ".Value", false, true))
            {
                csCode = csCode.Insert(identifierEnd, ".Value");
                startIndex = identifierEnd + ".Value".Length;
            }
            else
                startIndex = identifierEnd;
        }
        else
            return;

        // Only the text from startIndex onward is replaced, so the receiver, and any inserted
        // .Value, stays on the left of the operator. If no closing parenthesis is found, the
        // method returns with no change.
        if (StringHelper._g1539(csCode, startIndex, ".after(", false, true))
        {
            int openingParenIndex = csCode.IndexOf('(', startIndex);
            int closingParenIndex = PatternMatchingHelperMethods.FindClosingBracket(csCode, openingParenIndex);
            if (closingParenIndex < 0)
                return;
            string methodArgsString = PatternMatchingHelperMethods._g109(csCode, openingParenIndex, closingParenIndex);

            // e.g. "date.after(date2)" becomes "date > date2"
            csCode = StringExtensions.Copyright_LorriVik_g1496(csCode, startIndex, closingParenIndex + 1 - startIndex, " > " + methodArgsString);
            return;
        }
        // date.before(date2) becomes date < date2 in the same way.
        if (StringHelper._g1539(csCode, startIndex, ".before(", false, true))
        {
            int openingParenIndex = csCode.IndexOf('(', startIndex);
            int closingParenIndex = PatternMatchingHelperMethods.FindClosingBracket(csCode, openingParenIndex);
            if (closingParenIndex < 0)
                return;
            string methodArgsString = PatternMatchingHelperMethods._g109(csCode, openingParenIndex, closingParenIndex);
            csCode = StringExtensions.Copyright_LorriVik_g1496(csCode, startIndex, closingParenIndex + 1 - startIndex, " < " + methodArgsString);
            return;
        }
        if (StringHelper._g1539(csCode, startIndex, ".getTime()", false, true))
        {
            // e.g. "date.getTime()" becomes "date.Ticks"
            csCode = StringExtensions.Copyright_LorriVik_g1496(csCode, startIndex, ".getTime()".Length, ".Ticks");
            return;
        }
        // Only ".setTime" is replaced, so the argument in parentheses stays and becomes the
        // constructor's argument. Calls with an empty argument string or more than one argument
        // are left unchanged.
        if (StringHelper._g1539(csCode, startIndex, ".setTime(", false, true))
        {
            int openingParenIndex = csCode.IndexOf('(', startIndex);
            int closingParenIndex = PatternMatchingHelperMethods.FindClosingBracket(csCode, openingParenIndex);
            if (closingParenIndex > -1)
            {
                string methodArgsString = PatternMatchingHelperMethods._g109(csCode, openingParenIndex, closingParenIndex);
                if (methodArgsString.Length > 0 && StringHelper._g1559(methodArgsString, ',', false).Count == 1)
                {
                    // e.g. "date.setTime(tickValue)" becomes "date = new DateTime(tickValue)"
                    csCode = StringExtensions.Copyright_LorriVik_g1496(csCode, startIndex,
                        ".setTime".Length, " = new DateTime");
                }
            }
            return;
        }
        // getDate() maps to Day because Java's Date.getDate returns the day of the month.
        // getHours, getMinutes and getSeconds map to the singular DateTime properties, and the
        // first match returns.
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, startIndex, "getYear()", "Year"))
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, startIndex, "getDate()", "Day"))
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, startIndex, "getHours()", "Hour"))
            return;
        if (ObjectInvocations.ReplaceMemberAt(ref csCode, startIndex, "getMinutes()", "Minute"))
            return;
        ObjectInvocations.ReplaceMemberAt(ref csCode, startIndex, "getSeconds()", "Second");
    }
}
