/*
 * Rewrites Java library calls inside a line or expression of converted source into .NET
 * equivalents, working directly on the text. Almost every conversion follows one pattern: find an
 * occurrence outside string and char literals, find its matching closing parenthesis, split the
 * arguments, splice in the replacement, then search again just past the match.
 * TryConvertOtherExpressions is the main entry point and runs the group converters and the direct
 * replacements in a fixed order. Several steps first turn a short class name into its fully
 * qualified Java form, so the loops after them only need to look for one spelling. Some
 * conversions also record that a helper class or the System.Linq namespace must be emitted with
 * the output.
 */
using System;
using System.Collections.Generic;

internal static partial class ExternalMethodsPhase2
{
    /// <summary>
    /// Wraps a text that begins with a parenthesised lambda parameter list, such as "(a, b) -&gt; a
    /// - b", in a Comparer Create call, and returns true only when it did so.
    /// comparatorInterfaceType is appended straight after "Comparer", so it has to carry its own
    /// generic brackets.
    /// </summary>
    public static bool TryConvertComparatorMethodCalls(ref string code,
        string anonymousClassEnd, string comparatorInterfaceType)
    {
        // Only code that opens with "(" can start a lambda parameter list here; for anything else
        // the method returns false and leaves the code unchanged.
        if (code.StartsWith("(", StringComparison.Ordinal))
        {
            // j is the index of the ")" that closes the opening "(", or -1 if there is none; the j
            // + 1 bound check below keeps the next lookup inside the string.
            int j = ConversionHelpers.GetClosingParentheses(code, 0);
            if (j > -1 && j + 1 < code.Length)
            {
                // The matching ")" must be followed by "->" for the text to count as a lambda; a
                // plain parenthesised expression such as "(a + b)" is not wrapped.
                if (StringExtensions.CodeAppearsAtPosition(code, j + 1, "->",
                        true, true))
                {
                    // Example: with comparatorInterfaceType "<int>" and code "(a, b) -> a - b" the
                    // result is "System.Collections.Generic.Comparer<int>.Create((a, b) -> a -
                    // b)"; the lambda body itself is left as it is.
                    code = "System.Collections.Generic.Comparer" + comparatorInterfaceType + ".Create(" + code + ")";
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Converts three helpers, Objects.equals, Objects.isNull and Objects.nonNull, each in its own
    /// loop over every occurrence outside literals. A "!" written directly before a call is taken
    /// into the replacement, so the negation ends up inside the comparison operator.
    /// </summary>
    public static void TryConvertObjectsClassMethodCalls(ref string code)
    {
        int j = -1;
        // The search resumes at j + 1 after each rewrite; the replacement text no longer begins
        // with "Objects.equals(", so the same position is not matched again. Occurrences with
        // unmatched parentheses or a different argument count are left unchanged.
        while ((j = StringExtensions.IndexOfAppearanceOutsideStringAndChar(code, "Objects.equals(", j + 1, true)) > -1)
        {
            int k = code.IndexOf('(', j);
            int l = ConversionHelpers.GetClosingParentheses(code, k);
            if (l > -1)
            {
                string parameterText = ConversionHelpers.GetMethodParameters(code, k, l);
                if (parameterText.Length > 0)
                {
                    List<string> parameterList = StringExtensions.ParseArguments(parameterText, ',', false);
                    if (parameterList.Count == 2)
                    {
                        // Only when the first argument is judged to be of string type is the call
                        // turned into an operator comparison. Any other type keeps a method call,
                        // and only the name is renamed.
                        if (CSharpConversion.RefersToStringType(parameterList[0].Trim()))
                        {
                            // Example: for "!Objects.equals(a, b)" with a of string type, n is the
                            // index of the "!", and the text from n through the closing ")"
                            // becomes "a != b".
                            if (j > 0 && StringExtensions.PreviousNonWhiteSpaceChar(code, j - 1) == '!')
                            {
                                // LastIndexOf from j - 1 finds the "!" even when whitespace
                                // separates it from the call, which the PreviousNonWhiteSpaceChar
                                // check has allowed for.
                                int n = code.LastIndexOf('!', j - 1);
                                code = CSharpCodeModifier.ReplaceCode(code, n,
                                    1 + l - n, parameterList[0].Trim() + " != " + parameterList[1].Trim());
                            }
                            else
                            {
                                code = CSharpCodeModifier.ReplaceCode(code, j, 1 + l - j,
                                    parameterList[0].Trim() + " == " + parameterList[1].Trim());
                            }
                        }
                        else
                        {
                            // Only the length of "Objects.equals" is replaced, so the original
                            // argument list stays in place behind the C# name for Object followed
                            // by ".Equals".
                            code = CSharpCodeModifier.ReplaceCode(code, j, "Objects.equals".Length,
                                CSharpConversion.GetCSharpTypeName(BuiltInTypeName.Object) + ".Equals");
                        }
                    }
                }
            }
        }

        j = -1;
        // Objects.isNull(x) becomes "x == " plus the null literal, and "!Objects.isNull(x)"
        // becomes the "!=" form. The untrimmed argument text is used as it stands, and only calls
        // with exactly one argument are changed.
        while ((j = StringExtensions.IndexOfAppearanceOutsideStringAndChar(code, "Objects.isNull(", j + 1, true)) > -1)
        {
            int k = code.IndexOf('(', j);
            int l = ConversionHelpers.GetClosingParentheses(code, k);
            if (l > -1)
            {
                string parameterText = ConversionHelpers.GetMethodParameters(code, k, l);
                if (parameterText.Length > 0)
                {
                    if (StringExtensions.ParseArguments(parameterText, ',', false).Count == 1)
                    {
                        // As with equals, a preceding "!" is taken into the replaced range so that
                        // the negation turns into the operator.
                        if (j > 0 && StringExtensions.PreviousNonWhiteSpaceChar(code, j - 1) == '!')
                        {
                            int n = code.LastIndexOf('!', j - 1);
                            code = CSharpCodeModifier.ReplaceCode(code, n, 1 + l - n,
                                parameterText + " != " + CSharpNamesHelper.NullReference);
                        }
                        else
                        {
                            code = CSharpCodeModifier.ReplaceCode(code, j, 1 + l - j,
                                parameterText + " == " + CSharpNamesHelper.NullReference);
                        }
                    }
                }
            }
        }

        j = -1;
        // Objects.nonNull is handled the mirror way to isNull: a plain call becomes "!=" against
        // null, and a negated call becomes "==".
        while ((j = StringExtensions.IndexOfAppearanceOutsideStringAndChar(code, "Objects.nonNull(", j + 1, true)) > -1)
        {
            int k = code.IndexOf('(', j);
            int l = ConversionHelpers.GetClosingParentheses(code, k);
            if (l > -1)
            {
                string parameterText = ConversionHelpers.GetMethodParameters(code, k, l);
                if (parameterText.Length > 0)
                {
                    if (StringExtensions.ParseArguments(parameterText, ',', false).Count == 1)
                    {
                        if (j > 0 && StringExtensions.PreviousNonWhiteSpaceChar(code, j - 1) == '!')
                        {
                            int n = code.LastIndexOf('!', j - 1);
                            code = CSharpCodeModifier.ReplaceCode(code, n, 1 + l - n,
                                parameterText + " == " + CSharpNamesHelper.NullReference);
                        }
                        else
                        {
                            code = CSharpCodeModifier.ReplaceCode(code, j, 1 + l - j,
                                parameterText + " != " + CSharpNamesHelper.NullReference);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies every Java-to-.NET expression conversion in this class to a single line, in a fixed
    /// order. Group converters come first, then direct System, Runtime and environment
    /// replacements, then the remaining groups and the List, Collections, UUID, Base64 and BitSet
    /// rewrites. Each step sees the line as the earlier steps left it.
    /// </summary>
    public static void TryConvertOtherExpressions(ref string line, ConsoleCandidates consoleCandidates,
        bool input)
    {
        // The bare "in.read" style calls are handled by TryConvertReadConsoleExpressions before
        // TryConvertConsoleExpressions, and both of them depend on consoleCandidates, which tells
        // which console names may appear without the System prefix.
        TryConvertRuntimeExpressions(ref line, input);
        TryConvertStringExpressions(ref line);
        TryConvertExpressionGroup1(ref line);
        TryConvertExpressionGroup2(ref line, consoleCandidates);
        TryConvertExpressionGroup3(ref line);
        TryConvertExpressionGroup4(ref line);
        TryConvertExpressionGroup5(ref line);
        TryConvertExpressionGroup6(ref line);
        TryConvertReadConsoleExpressions(ref line, consoleCandidates);
        TryConvertConsoleExpressions(ref line, consoleCandidates);
        TryConvertCurrentTimeMillisExpressions(ref line);

        // The exit call is rewritten in three spellings, System.exit, the fully qualified Runtime
        // form and the short Runtime form. Each maps to Environment.Exit, and the 1 is passed as
        // the last argument every time.
        MethodCallConverter.ModifyAndReplaceMethodParameters(ref line, "System.exit",
            "System.Environment.Exit", 1);
        MethodCallConverter.ModifyAndReplaceMethodParameters(ref line,
            "java.lang.Runtime.getRuntime().exit", "System.Environment.Exit", 1);
        MethodCallConverter.ModifyAndReplaceMethodParameters(ref line,
            "Runtime.getRuntime().exit", "System.Environment.Exit", 1);

        // These literal replacements only match the exact text, including the empty parentheses. A
        // call that is written with spaces inside them is not matched.
        line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line, "System.gc()", "System.GC.Collect()", true, true);

        line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line, "System.runFinalization()", "System.GC.WaitForPendingFinalizers()", true, true);

        line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line, "System.lineSeparator()", "System.Environment.NewLine", true, true);

        line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line, "System.getProperty(\"line.separator\")", "System.Environment.NewLine", true, true);

        line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line, "System.getProperty(\"os.version\")", "System.Environment.OSVersion", true, true);

        line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line, "System.getProperty(\"user.name\")", "System.Environment.UserName", true, true);

        MethodCallConverter.ModifyAndReplaceMethodParameters(ref line, "System.getenv",
            "System.Environment.GetEnvironmentVariable", 1);

        TryConvertExpressionGroup7(ref line, consoleCandidates);
        TryConvertExpressionGroup8(ref line);
        TryConvertOptionalClassExpressions(ref line);
        TryConvertExpressionGroup9(ref line);
        TryConvertExpressionGroup10(ref line);
        TryConvertExpressionGroup11(ref line);
        TryConvertExpressionGroup12(ref line);
        TryConvertDateTimeExpressions(ref line);
        TryConvertExpressionGroup13(ref line);
        TryConvertDoubleExpressions(ref line);
        TryConvertExpressionGroup14(ref line, consoleCandidates);
        TryConvertArraysClassExpressions(ref line);

        // The short name is qualified only when it is judged to refer to the Java type. The
        // unmodifiableList loop below then only needs to look for the fully qualified spelling.
        if (CSharpConversion.RefersToExternallyMappedType("List", "java.util.List"))
        {
            line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line, "List.of",
                "java.util.List.of", true, true);
        }
        if (CSharpConversion.RefersToExternallyMappedType("Collections", "java.util.Collections"))
        {
            line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line, "Collections.unmodifiableList",
                "java.util.Collections.unmodifiableList", true, true);
        }

        // Each Collections.unmodifiableList(x) becomes x.AsReadOnly(). The argument is wrapped in
        // parentheses when it may need them, so that, for example, a conditional expression is not
        // cut in two by the member access.
        int j = -1;
        while ((j = StringExtensions.IndexOfAppearanceOutsideStringAndChar(line,
                   "java.util.Collections.unmodifiableList(", j + 1, true)) > -1)
        {
            int k = line.IndexOf('(', j);
            int l = ConversionHelpers.GetClosingParentheses(line, k);
            if (l > -1)
            {
                string parameterText = ConversionHelpers.GetMethodParameters(line, k, l);
                // MayNeedToBeParenthesized decides; a plain variable name is expected to be left
                // bare.
                if (VariableTypeHelper.MayNeedToBeParenthesized(parameterText))
                    parameterText = "(" + parameterText + ")";
                line = CSharpCodeModifier.ReplaceCode(line, j, 1 + l - j, parameterText + ".AsReadOnly()");
            }
        }

        TryConvertCollectionsClassExpressions(ref line);

        line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line, "java.util.UUID.fromString",
            "System.Guid.Parse", true, true);
        if (CSharpConversion.RefersToExternallyMappedType("UUID", "java.util.UUID"))
        {
            line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line, "UUID.fromString",
                "System.Guid.Parse", true, true);
        }

        // The short Base64 name is qualified first so that the encoder loop below matches a single
        // spelling; the replacement only happens when Base64 is judged to mean the Java type.
        if (CSharpConversion.RefersToExternallyMappedType("Base64", "java.util.Base64"))
        {
            line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line, "Base64",
                "java.util.Base64", true, true);
        }

        // Rewrites java.util.Base64.getEncoder().encodeToString(x) as a Convert.ToBase64String
        // call. The range replaced runs from the start of the chain, at m, through the closing ")"
        // of encodeToString, at n.
        int m = -1;
        while ((m = StringExtensions.IndexOfAppearanceOutsideStringAndChar(line,
                   "java.util.Base64.getEncoder().encodeToString(", m + 1, true)) > -1)
        {
            // k points at "encodeToString(" inside this same chain, and l at its "(", so the
            // arguments come from the encodeToString call rather than from getEncoder().
            int k = CSharpCodeModifier.IndexOfOutsideStringAndChar(line, "encodeToString(", m);
            int l = line.IndexOf('(', k);
            int n = ConversionHelpers.GetClosingParentheses(line, l);
            if (n > -1)
            {
                string parameterText = ConversionHelpers.GetMethodParameters(line, l, n);
                // The argument is cast through object to an array of Temp_DotNet_Byte. That double
                // cast compiles whatever static type the argument has.
                line = CSharpCodeModifier.ReplaceCode(line, m, 1 + n - m,
                    "System.Convert.ToBase64String((Temp_DotNet_Byte[])(object)" + parameterText + ")");
            }
        }

        // BitSet.valueOf(x) becomes "new System.Collections.BitArray(x)". Only the name part is
        // replaced, so the parenthesised argument list becomes the constructor arguments.
        int b = -1;
        while ((b = StringExtensions.IndexOfAppearanceOutsideStringAndChar(line,
                   "java.util.BitSet.valueOf(", b + 1, true)) > -1)
        {
            line = CSharpCodeModifier.ReplaceCode(line, b, "java.util.BitSet.valueOf".Length,
                "new System.Collections.BitArray");
        }
        // This runs after the fully qualified loop has rewritten those occurrences, and it applies
        // only when BitSet is judged to mean the Java type.
        if (CSharpConversion.RefersToExternallyMappedType("BitSet", "java.util.BitSet"))
        {
            b = -1;
            while ((b = StringExtensions.IndexOfAppearanceOutsideStringAndChar(line,
                       "BitSet.valueOf(", b + 1, true)) > -1)
            {
                line = CSharpCodeModifier.ReplaceCode(line, b, "BitSet.valueOf".Length,
                    "new System.Collections.BitArray");
            }
        }
    }

    /// <summary>
    /// Converts System.arraycopy, reflective Array calls and java.util.Arrays static methods. fill,
    /// copyOf and copyOfRange are sent to the array helper class, and the method records whether
    /// that class has to be emitted.
    /// </summary>
    private static void TryConvertArraysClassExpressions(ref string code)
    {
        // Every pattern handled here contains a dot, so a line without any "." can be returned
        // unchanged at once.
        if (code.IndexOf('.') == -1)
            return;

        code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
            "System.arraycopy", "System.Array.Copy", true, true);

        code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
            "java.lang.reflect.Array.newInstance", "System.Array.CreateInstance", true, true);
        code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
            "Array.newInstance", "System.Array.CreateInstance", true, true);

        // The fully qualified reflective set is shortened first, so the loop below only has to
        // match "Array.set(".
        code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
            "java.lang.reflect.Array.set", "Array.set", true, true);
        int j = -1;
        // The loop stops early when the application-wide halt flag is set. This loop and several
        // others in this class check the same flag on every pass.
        while ((j = StringExtensions.IndexOfAppearanceOutsideStringAndChar(code, "Array.set(",
                   j + 1, true)) > -1)
        {
            if (AppCore.HaltExecutionDueToUnexpectedError)
                return;
            int k = code.IndexOf('(', j);
            int l = ConversionHelpers.GetClosingParentheses(code, k);
            if (l > -1)
            {
                string parameterText = ConversionHelpers.GetMethodParameters(code, k, l);
                if (parameterText.Length > 0)
                {
                    List<string> parameterList = StringExtensions.ParseArguments(parameterText, ',', false);
                    if (parameterList.Count == 3)
                    {
                        string firstParameter = parameterList[0].Trim();
                        string secondParameter = parameterList[1].Trim();
                        string thirdParameter = parameterList[2].Trim();

                        // Array.set(arr, i, v) becomes ((System.Array)arr).SetValue(v, i). The
                        // second and third arguments swap places because SetValue takes the value
                        // first and the index second.
                        code = CSharpCodeModifier.ReplaceCode(code, j, 1 + l - j,
                            "((System.Array)" + firstParameter + ").SetValue(" + thirdParameter + ", " + secondParameter + ")");
                    }
                }
            }
        }

        bool arrayHelperClassUsed = false;

        // Qualifying the short Arrays name lets every check below look only for
        // "java.util.Arrays." forms.
        if (CSharpConversion.RefersToExternallyMappedType("Arrays", "java.util.Arrays"))
        {
            code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code, "Arrays",
                "java.util.Arrays", true, true);
        }

        // Arrays.toString(a) becomes "\"[\" + string.Join(\", \", a) + \"]\"", which gives Java's
        // "[1, 2, 3]" layout. This happens only for a single argument that is recognised as an
        // array.
        j = -1;
        while ((j = StringExtensions.IndexOfAppearanceOutsideStringAndChar(code,
                   "java.util.Arrays.toString(", j + 1, true)) > -1)
        {
            int k = code.IndexOf('(', j);
            int l = ConversionHelpers.GetClosingParentheses(code, k);
            if (l > -1)
            {
                string parameterText = ConversionHelpers.GetMethodParameters(code, k, l);
                if (parameterText.Length > 0)
                {
                    if (StringExtensions.ParseArguments(parameterText, ',', false).Count == 1)
                    {
                        // Only the array levels string from this call is used; the two discarded
                        // outputs are not needed here.
                        if (CSharpConversion.TryGetArrayNameAndLevelsFromFullDeclaration(parameterText, out string _, out string _, out string arrayLevels, false, false))
                        {
                            // An arrayLevels value that contains "[[" points to a nested array.
                            // string.Join would not reproduce Java's output for it, so such calls
                            // are left as they are.
                            if (arrayLevels.Length > 0 && CSharpCodeModifier.IndexOfOutsideStringAndChar(arrayLevels, "[[") == -1)
                            {
                                code = CSharpCodeModifier.ReplaceCode(code, j, 1 + l - j,
                                    "\"[\" + string.Join(\", \", " + parameterText + ") + \"]\"");
                            }
                        }
                    }
                }
            }
        }

        // The helper class name is fetched once and used for the fill, copyOf and copyOfRange
        // replacements that follow.
        string arrayHelperClassName = HelperClasses.ArrayHelperClassName;

        // Each helper-backed method is checked for first, so arrayHelperClassUsed becomes true
        // only when a replacement really happened.
        if (StringExtensions.IndexOfAppearanceOutsideStringAndChar(code,
                "java.util.Arrays.fill", 0, true) > -1)
        {
            code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
                "java.util.Arrays.fill", arrayHelperClassName + ".Fill", true, true);
            arrayHelperClassUsed = true;
        }

        code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
            "java.util.Arrays.sort", "System.Array.Sort", true, true);

        code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
            "java.util.Arrays.binarySearch", "System.Array.BinarySearch", true, true);

        j = -1;
        while ((j = StringExtensions.IndexOfAppearanceOutsideStringAndChar(code,
                   "java.util.Arrays.equals(", j + 1, true)) > -1)
        {
            if (AppCore.HaltExecutionDueToUnexpectedError)
                return;
            int k = code.IndexOf('(', j);
            int l = ConversionHelpers.GetClosingParentheses(code, k);
            if (l > -1)
            {
                string parameterText = ConversionHelpers.GetMethodParameters(code, k, l);
                if (parameterText.Length > 0)
                {
                    List<string> parameterList = StringExtensions.ParseArguments(parameterText, ',', false);
                    if (parameterList.Count == 2)
                    {
                        // SequenceEqual is a System.Linq extension method, so the namespace is
                        // marked as used before the call text is produced, for example
                        // "a.SequenceEqual(b)".
                        NamespaceUsage.SetSystemLinqUsed();
                        code = CSharpCodeModifier.ReplaceCode(code, j, 1 + l - j,
                            parameterList[0].Trim() + ".SequenceEqual(" + parameterList[1].Trim() + ")");
                    }
                }
            }
        }

        if (StringExtensions.IndexOfAppearanceOutsideStringAndChar(code,
                "java.util.Arrays.copyOf", 0, true) > -1)
        {
            code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
                "java.util.Arrays.copyOf", arrayHelperClassName + ".CopyOf", true, true);
            arrayHelperClassUsed = true;
        }

        if (StringExtensions.IndexOfAppearanceOutsideStringAndChar(code,
                "java.util.Arrays.copyOfRange", 0, true) > -1)
        {
            code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
                "java.util.Arrays.copyOfRange", arrayHelperClassName + ".CopyOfRange", true, true);
            arrayHelperClassUsed = true;
        }

        // The helper class is registered at most once per call, after all three helper-backed
        // replacements have had their chance.
        if (arrayHelperClassUsed)
            CSharpOutputHelper.SetHelperClassToBeUsed(HelperClassName.ArrayHelper);
    }

    /// <summary>
    /// Handles the DateTime class helper calls named DateTimeFromDate() and DateTimeFromCalendar().
    /// Each occurrence first goes through ReplaceDateTimeClassHelperMethodCall with the matching
    /// Java type name, and any that remain are then renamed to plain DateTime().
    /// </summary>
    private static void TryConvertDateTimeExpressions(ref string line)
    {
        int j = -1;
        while ((j = StringExtensions.IndexOfAppearanceOutsideStringAndChar(line,
                   CSharpNamesHelper.DateTimeClass + " DateTimeFromDate()", j + 1, true)) > -1)
        {
            if (AppCore.HaltExecutionDueToUnexpectedError)
                return;
            // k is the index where the method name starts, just past the class name and the single
            // space that follows it. j and k are passed by reference, so the helper can move the
            // search position.
            int k = j + CSharpNamesHelper.DateTimeClass.Length + 1;
            ReplaceDateTimeClassHelperMethodCall(ref line, "java.util.Date",
                ref j, ref k);
        }

        int l = -1;
        while ((l = StringExtensions.IndexOfAppearanceOutsideStringAndChar(line,
                   CSharpNamesHelper.DateTimeClass + " DateTimeFromCalendar()", l + 1, true)) > -1)
        {
            if (AppCore.HaltExecutionDueToUnexpectedError)
                return;
            int k = l + CSharpNamesHelper.DateTimeClass.Length + 1;
            ReplaceDateTimeClassHelperMethodCall(ref line, "java.util.Calendar",
                ref l, ref k);
        }

        // This rename runs after both loops and catches the occurrences that the helper calls left
        // unchanged.
        line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line,
            CSharpNamesHelper.DateTimeClass + " DateTimeFromDate()", CSharpNamesHelper.DateTimeClass + " DateTime()", true, true);
        line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line,
            CSharpNamesHelper.DateTimeClass + " DateTimeFromCalendar()", CSharpNamesHelper.DateTimeClass + " DateTime()", true, true);
    }

    /// <summary>
    /// Maps Optional onto plain values. Optional.empty() becomes the null literal, and
    /// Optional.of(x) becomes x itself.
    /// </summary>
    private static void TryConvertOptionalClassExpressions(ref string code)
    {
        // The qualified Optional.of is shortened to one spelling first, so the loop below handles
        // both forms.
        code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
            "java.util.Optional.of", "Optional.of", true, true);

        // The fully qualified empty() has to be replaced before the short one. Otherwise the short
        // pattern would match inside it and leave the "java.util." prefix behind.
        code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
            "java.util.Optional.empty()", CSharpNamesHelper.NullReference, true, true);

        code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
            "Optional.empty()", CSharpNamesHelper.NullReference, true, true);

        int j = -1;
        while ((j = StringExtensions.IndexOfAppearanceOutsideStringAndChar(code, "Optional.of(",
                   j + 1, true)) > -1)
        {
            if (AppCore.HaltExecutionDueToUnexpectedError)
                return;
            int k = code.IndexOf('(', j);
            int l = ConversionHelpers.GetClosingParentheses(code, k);
            if (l == -1)
                break;
            string parameterText = ConversionHelpers.GetMethodParameters(code, k, l);
            if (parameterText.Length > 0)
            {
                if (StringExtensions.ParseArguments(parameterText, ',', false).Count == 1)
                {
                    // Parentheses are added only when the call does not directly follow "=" and
                    // the argument may need them. Example: "return Optional.of(a ? b : c);"
                    // becomes "return (a ? b : c);", while "x = Optional.of(a ? b : c);" becomes
                    // "x = a ? b : c;".
                    if (StringExtensions.PreviousNonWhiteSpaceChar(code, j - 1) != '=' && VariableTypeHelper.MayNeedToBeParenthesized(parameterText))
                    {
                        code = CSharpCodeModifier.ReplaceCode(code, j, 1 + l - j, "(" +
                            parameterText + ")");
                    }
                    else
                    {
                        code = CSharpCodeModifier.ReplaceCode(code, j, 1 + l - j, parameterText);
                    }
                }
            }
        }
    }

    /// <summary>
    /// For each method name listed in _g254, qualifies "Collections.&lt;name&gt;" and then rewrites
    /// the generic form "java.util.Collections.&lt;name&gt;&lt;T&gt;" as
    /// "System.Linq.Enumerable.Empty&lt;T&gt;".
    /// </summary>
    private static void TryConvertCollectionsClassExpressions(ref string code)
    {
        if (code.IndexOf('.') == -1 || code.IndexOf('(') == -1)
            return;

        // The early return above skips lines that cannot contain a qualified call, meaning lines
        // with no "." or no "(".
        foreach (string arrayCollectionsMethod in _g254)
        {
            code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
                "Collections." + arrayCollectionsMethod, "java.util.Collections." + arrayCollectionsMethod, true, true);

            int j = -1;
            while ((j = StringExtensions.IndexOfAppearanceOutsideStringAndChar(code,
                       "java.util.Collections." + arrayCollectionsMethod + "<", j + 1, true)) > -1)
            {
                if (AppCore.HaltExecutionDueToUnexpectedError)
                    return;
                // k is the index of the "<". Only the text before it is replaced, so the type
                // arguments and the call parentheses are kept, for example
                // "java.util.Collections.<name><int>()" becomes
                // "System.Linq.Enumerable.Empty<int>()".
                int k = j + "java.util.Collections.".Length + arrayCollectionsMethod.Length;
                code = CSharpCodeModifier.ReplaceCode(code, j, k - j,
                    "System.Linq.Enumerable.Empty");
            }
        }
    }

    /// <summary>
    /// Attempts the Random method conversions at position j in a fixed order and stops after the
    /// first one that reports success. nextBytes is tried last, and its result is not checked.
    /// </summary>
    public static void TryConvertRandomClassExpressions(ref string code, int j)
    {
        // A start position at or past the end of the code has nothing to convert.
        if (j >= code.Length)
            return;

        // nextInt is tried twice, with 0 and then 1 as the final argument, so that both forms
        // passed to the converter get a chance.
        if (MethodCallConverter.TryConvertRandomGenerationMethodExpression(ref code, j,
                "nextInt", "Next", 0))
        {
            return;
        }

        if (MethodCallConverter.TryConvertRandomGenerationMethodExpression(ref code, j,
                "nextInt", "Next", 1))
        {
            return;
        }

        if (MethodCallConverter.TryConvertRandomGenerationMethodExpression(ref code, j,
                "nextDouble", "NextDouble", 0))
        {
            return;
        }

        MethodCallConverter.TryConvertRandomGenerationMethodExpression(ref code, j, "nextBytes",
            "NextBytes", 1);
    }

    /// <summary>
    /// Replaces System.currentTimeMillis() with the helper class method that returns the current
    /// Unix time in milliseconds, and registers that helper class each time it does so.
    /// </summary>
    private static void TryConvertCurrentTimeMillisExpressions(ref string code)
    {
        int j = -1;
        while ((j = StringExtensions.IndexOfAppearanceOutsideStringAndChar(code,
                   "System.currentTimeMillis()", j + 1, true)) > -1)
        {
            if (AppCore.HaltExecutionDueToUnexpectedError)
                return;
            // Occurrences that appear before ".setTimeInMillis(" are skipped, as is the case where
            // the call starts the code (j is 0). In that case the call text stays untouched here.
            if (j <= 0 || !StringExtensions.CodeAppearsBeforePosition(code, j - 1, ".setTimeInMillis(", false, true))
            {
                CSharpOutputHelper.SetHelperClassToBeUsed(HelperClassName.DateTimeHelper);
                // Only the name is replaced and the "()" is kept, so the result reads as a call to
                // the helper method.
                code = CSharpCodeModifier.ReplaceCode(code, j, "System.currentTimeMillis".Length,
                    HelperClasses.DateTimeHelperClassName + "." + HelperClasses.CurrentUnixTimeMillisMethodName);
            }
        }
    }

    /// <summary>
    /// Converts Double.doubleToLongBits to BitConverter.DoubleToInt64Bits. It also rewrites
    /// Double.compare(a, b) and Float.compare(a, b) as a.CompareTo(b).
    /// </summary>
    private static void TryConvertDoubleExpressions(ref string code)
    {
        code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
            "java.lang.Double.doubleToLongBits", "System.BitConverter.DoubleToInt64Bits", true, true);

        code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
            "Double.doubleToLongBits", "System.BitConverter.DoubleToInt64Bits", true, true);

        // Unlike the other loops, an empty argument list is not rejected up front. Any text that
        // does not split into exactly two arguments is simply left unchanged.
        int j = -1;
        while ((j = StringExtensions.IndexOfAppearanceOutsideStringAndChar(code,
                   "Double.compare(", j + 1, true)) > -1)
        {
            if (AppCore.HaltExecutionDueToUnexpectedError)
                return;
            int k = code.IndexOf('(', j);
            int l = ConversionHelpers.GetClosingParentheses(code, k);
            if (l > -1)
            {
                string parameterText = ConversionHelpers.GetMethodParameters(code, k, l);

                List<string> parameterList = StringExtensions.ParseArguments(parameterText, ',', false);
                if (parameterList.Count == 2)
                {
                    string firstParameter = parameterList[0].Trim();
                    string secondParameter = parameterList[1].Trim();

                    // The receiver is wrapped when it may need it. Example: "Double.compare(x - y,
                    // 0)" becomes "(x - y).CompareTo(0)" rather than "x - y.CompareTo(0)".
                    if (VariableTypeHelper.MayNeedToBeParenthesized(firstParameter))
                        firstParameter = "(" + firstParameter + ")";

                    code = CSharpCodeModifier.ReplaceCode(code, j, 1 + l - j,
                        firstParameter + ".CompareTo(" + secondParameter + ")");
                }
            }
        }

        int m = -1;
        while ((m = StringExtensions.IndexOfAppearanceOutsideStringAndChar(code, "Float.compare(",
                   m + 1, true)) > -1)
        {
            if (AppCore.HaltExecutionDueToUnexpectedError)
                return;
            int k = code.IndexOf('(', m);
            int l = ConversionHelpers.GetClosingParentheses(code, k);
            if (l > -1)
            {
                string parameterText = ConversionHelpers.GetMethodParameters(code, k, l);

                List<string> parameterList = StringExtensions.ParseArguments(parameterText, ',', false);
                if (parameterList.Count == 2)
                {
                    string firstParameter = parameterList[0].Trim();
                    string secondParameter = parameterList[1].Trim();

                    if (VariableTypeHelper.MayNeedToBeParenthesized(firstParameter))
                        firstParameter = "(" + firstParameter + ")";

                    code = CSharpCodeModifier.ReplaceCode(code, m, 1 + l - m,
                        firstParameter + ".CompareTo(" + secondParameter + ")");
                }
            }
        }
    }

    /// <summary>
    /// Turns Java console output calls into System.Console calls. Unqualified out and err calls are
    /// first prefixed with System when consoleCandidates allows it, then the System forms are
    /// renamed, and printf is handled last.
    /// </summary>
    private static void TryConvertConsoleExpressions(ref string code,
        ConsoleCandidates consoleCandidates)
    {
        // out and in are C# keywords, so these identifiers may already appear escaped as "@out"
        // and "@in". Both spellings are therefore prefixed.
        if (consoleCandidates.System || consoleCandidates.Out)
        {
            code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
                "out.format", "System.out.format", false, true);
            code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
                "out.print", "System.out.print", false, true);
            code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
                "out.println", "System.out.println", false, true);
            code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
                "@out.format", "System.out.format", false, true);
            code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
                "@out.print", "System.out.print", false, true);
            code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
                "@out.println", "System.out.println", false, true);
        }
        if (consoleCandidates.System || consoleCandidates.Err)
        {
            code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
                "err.print", "System.err.print", false, true);
            code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
                "err.println", "System.err.println", false, true);
        }

        // Each rename is guarded by a search, so the replacement pass only runs when the pattern
        // is present outside literals.
        if (StringExtensions.IndexOfAppearanceOutsideStringAndChar(code, "System.out.print", 0, true) > -1)
        {
            code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
                "System.out.print", "System.Console.Write", true, true);
        }

        if (StringExtensions.IndexOfAppearanceOutsideStringAndChar(code, "System.err.print", 0, true) > -1)
        {
            code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
                "System.err.print", "System.Console.Error.Write", true, true);
        }

        if (StringExtensions.IndexOfAppearanceOutsideStringAndChar(code,
                "System.out.println", 0, true) > -1)
        {
            code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
                "System.out.println", "System.Console.WriteLine", true, true);
        }

        if (StringExtensions.IndexOfAppearanceOutsideStringAndChar(code,
                "System.err.println", 0, true) > -1)
        {
            code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
                "System.err.println", "System.Console.Error.WriteLine", true, true);
        }

        // printf and format need their format strings rewritten, so they go through their own
        // converter instead of a simple rename.
        TryConvertPrintfMethodCalls(ref code, consoleCandidates);
    }

    private static void TryConvertReadConsoleExpressions(ref string code, ConsoleCandidates consoleCandidates)
    {
        if (consoleCandidates.System || consoleCandidates.In)
        {
            code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
                "in.read", "System.in.read", false, true);
            code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
                "@in.read", "System.in.read", false, true);
        }

        if (StringExtensions.IndexOfAppearanceOutsideStringAndChar(code, "System.in.read", 0, true) > -1)
        {
            code = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(code,
                "System.in.read", "System.Console.Read", true, true);
        }
    }

    /// <summary>
    /// Converts System.out.printf (and format, which is normalised to printf first) into
    /// System.Console.Write with a C# composite format string. Only the first occurrence in the
    /// line is handled, and the call must either start the line or be the value of an assignment.
    /// Returns true when a conversion was made.
    /// </summary>
    private static bool TryConvertPrintfMethodCalls(ref string line, ConsoleCandidates consoleCandidates)
    {
        line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line,
            "System.out.format", "System.out.printf", false, true);

        if (consoleCandidates.System || consoleCandidates.Out)
        {
            line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line,
                "out.printf", "System.out.printf", false, true);
            line = StringExtensions.ReplaceAppearancesOutsideStringAndCharLiterals(line,
                "@out.printf", "System.out.printf", false, true);
        }

        int j = StringExtensions.IndexOfAppearanceOutsideStringAndChar(line,
            "System.out.printf", 0, true);
        if (j > -1)
        {
            bool startsWithCall = StringExtensions.CodeAppearsAtPosition(line, 0,
                "System.out.printf", true, true);
            bool assignedValue = false;
            // An assignment case counts only when the text before "=" is judged numeric or the
            // next code element is a method call or array access. The printf call is then kept,
            // but the assignment is removed below.
            if (!startsWithCall
                && StringExtensions.PreviousNonWhiteSpaceChar(line, j - 1) == '=')
            {
                int k = line.LastIndexOf('=', j);
                if (NumericTypeHelper.RefersToNumericType(line.Substring(0, k).Trim())
                    || VariableTypeHelper.IsNextCodeElementMethodOrArrayAccess(line))
                {
                    assignedValue = true;
                }
            }

            // After "System.out.printf" the next non-whitespace character has to be "(", otherwise
            // the text is not treated as a call and false is returned.
            if ((startsWithCall | assignedValue) && StringExtensions.NextNonWhiteSpaceChar(
                    line, j + "System.out.printf".Length) == '(')
            {
                int l = line.IndexOf('(', j);
                int m = ConversionHelpers.GetClosingParentheses(line, l);
                if (m == -1)
                    return false;

                string parameterText = ConversionHelpers.GetMethodParameters(line, l, m);
                if (parameterText.Length == 0)
                    return false;

                List<string> parameterList = StringExtensions.ParseArguments(parameterText, ',', false);
                // With a single argument there are no placeholders to renumber, so only the method
                // name is replaced.
                if (parameterList.Count == 1)
                {
                    line = CSharpCodeModifier.ReplaceCode(line, j, "System.out.printf".Length,
                        "System.Console.Write");
                    if (assignedValue)
                        line = StringExtensions.ExtractLeadingWhiteSpace(line) + line.Substring(j);

                    return true;
                }

                string formattedText = parameterList[0].Trim();
                if (formattedText.Length == 0)
                    return false;

                // The format is rewritten only when it is a string literal. A format held in a
                // variable makes the method return false, and the line is left unchanged.
                if (!CSharpCodeModifier.StartsWith(formattedText, "\""))
                    return false;

                // The converted literal replaces the original text in the line first; only after
                // that is the method name swapped, which keeps index j valid for that second step.
                string stringFormatText = ConvertJavaToCSharpStringFormat(formattedText);
                line = StringExtensions.ReplaceOutsideStringAndCharLiterals(line,
                    formattedText, stringFormatText, false,
                    true);
                line = CSharpCodeModifier.ReplaceCode(line, j, "System.out.printf".Length,
                    "System.Console.Write");

                if (assignedValue)
                    line = StringExtensions.ExtractLeadingWhiteSpace(line) + line.Substring(j);

                return true;
            }

            return false;
        }
        return false;
    }

    /// <summary>
    /// Rewrites each String.format call as string.Format and, when there is more than one argument
    /// and the first is a string literal, converts that literal from Java format syntax to C#
    /// composite format.
    /// </summary>
    private static void TryConvertStringExpressions(ref string code)
    {
        int j = -1;
        while ((j = StringExtensions.IndexOfAppearanceOutsideStringAndChar(code,
                   "String.format", j + 1, true)) > -1)
        {
            if (AppCore.HaltExecutionDueToUnexpectedError)
                return;
            if (StringExtensions.NextNonWhiteSpaceChar(code, j + "String.format".Length) == '(')
            {
                int k = code.IndexOf('(', j);
                int l = ConversionHelpers.GetClosingParentheses(code, k);
                // An unmatched "(" ends the whole method, since no later occurrence can be parsed
                // reliably. An empty or non-literal format only skips the current occurrence.
                if (l == -1)
                    return;

                string parameterText = ConversionHelpers.GetMethodParameters(code, k, l);
                if (parameterText.Length == 0)
                    continue;

                List<string> parameterList = StringExtensions.ParseArguments(parameterText, ',', false);
                // A single-argument call has no arguments to substitute, so only the name changes.
                if (parameterList.Count == 1)
                {
                    code = CSharpCodeModifier.ReplaceCode(code, j, "String.format".Length,
                        "string.Format");
                }
                else
                {
                    string formattedText = parameterList[0].Trim();
                    if (formattedText.Length == 0)
                        continue;
                    // A format that is not a string literal cannot be rewritten. That occurrence
                    // keeps its Java name, and the loop moves on.
                    if (!CSharpCodeModifier.StartsWith(formattedText, "\""))
                        continue;

                    string stringFormatText = ConvertJavaToCSharpStringFormat(formattedText);
                    code = StringExtensions.ReplaceOutsideStringAndCharLiterals(code,
                        formattedText, stringFormatText, false, true);
                    code = CSharpCodeModifier.ReplaceCode(code, j, "String.format".Length,
                        "string.Format");
                }
            }
        }
    }

    /// <summary>
    /// Converts a Java format literal such as "%-10s: %5.2f" into C# composite format, "{0,-10}:
    /// {1,5:F2}". Specifiers are numbered in the order they appear, and a specifier that cannot be
    /// converted stops the conversion with a warning.
    /// </summary>
    private static string ConvertJavaToCSharpStringFormat(string javaFormatString)
    {
        string cSharpFormatString = javaFormatString;

        // Literal braces are doubled before any placeholders are inserted. If this ran later, the
        // placeholders would be doubled too and would print as text instead of being filled in.
        cSharpFormatString = cSharpFormatString.Replace("{", "{{");
        cSharpFormatString = cSharpFormatString.Replace("}", "}}");

        // Java argument numbers start at 1 and C# placeholders at 0, which is why the placeholder
        // written below uses argumentNumber - 1.
        int nextArgumentNumber = 1;
        int percentSignPosition = -1;
        while ((percentSignPosition = cSharpFormatString.IndexOf('%', percentSignPosition + 1)) > -1)
        {
            if (AppCore.HaltExecutionDueToUnexpectedError)
                return "";
            // A "%" at the very end of the string has no specifier after it and is left as it is.
            if (percentSignPosition + 1 < cSharpFormatString.Length)
            {
                // "%%" becomes a single "%", which is the literal percent sign in C# format. The
                // next search starts past that "%", so it is not read as the start of a specifier.
                if (cSharpFormatString[percentSignPosition + 1] == '%')
                {
                    cSharpFormatString =
                        cSharpFormatString.Remove(percentSignPosition + 1, 1);
                }
                else
                {
                    // The parser receives the string by reference, so a copy is kept. On an
                    // unsupported conversion, that copy is returned: specifiers converted earlier
                    // stay converted, and this one and all later ones keep their Java form.
                    string originalCSharpFormatString = cSharpFormatString;

                    FormatSpecifierHelper.ParseJavaFormatSpecifier(
                        ref cSharpFormatString,
                        percentSignPosition,
                        nextArgumentNumber, out int formatSpecifierIndex, out bool leftAlign,
                        out int argumentNumber, out string minimumWidth, out string precisionOrMaximumWidth,
                        out bool zeroPadded, out char conversionCharacter);

                    char cSharpConversionCharacter;

                    bool stringConversionCharacter = false;

                    // 'd' maps to 'D' and 'f' to 'F'. e, g and x keep their case. s and c, and an
                    // absent conversion character, get no C# format letter; s is also marked so
                    // that a precision can be refused for it.
                    switch (conversionCharacter)
                    {
                        case '\0':
                            cSharpConversionCharacter = '\0';
                            break;
                        case 'c':
                            cSharpConversionCharacter = '\0';
                            break;
                        case 's':
                            cSharpConversionCharacter = '\0';
                            stringConversionCharacter = true;
                            break;
                        case 'd':
                            cSharpConversionCharacter = 'D';
                            break;
                        case 'f':
                            cSharpConversionCharacter = 'F';
                            break;
                        case 'E':
                        case 'G':
                        case 'X':
                        case 'e':
                        case 'g':
                        case 'x':
                            cSharpConversionCharacter = conversionCharacter;
                            break;
                        default:
                            StatementConverter.AddWarning(
                                WarningMessages.JavaFormatSpecifierCannotBeConverted);
                            return originalCSharpFormatString;
                    }
                    // Example: "%-10s" with argument 1 gives "{0", then ",-10" for the
                    // left-aligned width. No format letter is added, so the result is "{0,-10}".
                    string cSharpFormatSpecifier = "{" + (argumentNumber - 1);

                    // A plain width becomes the alignment component after the comma. Zero-padded
                    // widths are handled further down, because C# expresses zero padding through
                    // the format string and not through the alignment.
                    if (minimumWidth.Length > 0 && !zeroPadded)
                    {
                        cSharpFormatSpecifier += ",";
                        if (leftAlign)
                            cSharpFormatSpecifier += "-";
                        cSharpFormatSpecifier += minimumWidth;
                    }

                    // Example: "%5.2f" gives "{0,5", then ":F" is added here, and the precision
                    // "2" is added below, giving "{0,5:F2}".
                    if (cSharpConversionCharacter != '\0')
                        cSharpFormatSpecifier += ":" + cSharpConversionCharacter;

                    // Java uses a precision on %s as a maximum width. C# has no format for that,
                    // so a warning is added and the precision is left out.
                    if (precisionOrMaximumWidth.Length > 0)
                    {
                        if (stringConversionCharacter)
                        {
                            StatementConverter.AddWarning(
                                WarningMessages
                                .DotNetDoesNotAllowSettingFormatSpecifierMaximumStringWidth);
                        }
                        else
                        {
                            // Without a format letter the precision still needs the ":" separator
                            // before it.
                            if (cSharpConversionCharacter == '\0')
                                cSharpFormatSpecifier += ":";

                            cSharpFormatSpecifier += precisionOrMaximumWidth;
                        }
                    }

                    // Zero padding is only applied when a width is given; a zero flag without a
                    // width changes nothing.
                    if (minimumWidth.Length > 0 && zeroPadded)
                    {
                        // Example: "%08.3f" gives precision 3 and 8 - 3 - 1 = 4 integer zeros, so
                        // the placeholder is rebuilt as "{0:0000.000}". Math.Max keeps at least
                        // one integer digit, so "%03.2f" becomes "{0:0.00}".
                        if (precisionOrMaximumWidth.Length > 0 && cSharpConversionCharacter == 'F')
                        {
                            int precision = int.Parse(precisionOrMaximumWidth);
                            cSharpFormatSpecifier = "{" + (argumentNumber - 1) + ":"
                                + new string('0', Math.Max(1, int.Parse(minimumWidth) - precision - 1))
                                + "." + new string('0', precision);
                        }
                        else if (precisionOrMaximumWidth.Length == 0)
                        {
                            // Example: "%05d" already reads "{0:D", the width is added to give
                            // "{0:D5}", and C# pads that integer to five digits with leading
                            // zeros. A zero-padded width that comes with a precision, other than
                            // F, adds nothing here.
                            if (leftAlign)
                                cSharpFormatSpecifier += "-";
                            cSharpFormatSpecifier += minimumWidth;
                        }
                    }

                    cSharpFormatSpecifier += "}";

                    // formatSpecifierIndex marks the last character of the Java specifier, so the
                    // replaced span runs from the "%" through that character inclusive.
                    cSharpFormatString = CSharpCodeModifier.ReplaceCode(cSharpFormatString,
                        percentSignPosition, 1 + formatSpecifierIndex - percentSignPosition,
                        cSharpFormatSpecifier);

                    // The default argument number moves on once for every converted specifier.
                    // "%%" and the unconverted cases above do not move it.
                    nextArgumentNumber++;
                }
            }
        }

        return cSharpFormatString;
    }

    /// <summary>
    /// Replaces the newInstance( call found at position with Invoke(, and the argument list after
    /// it is kept.
    /// </summary>
    public static void TryConvertNewInstanceMethodCall(ref string code, int statementStart, int position)
    {
        MethodCallConverter.ReplaceMethodCallAtPosition(ref code, position, "newInstance(", "Invoke(");
    }
}
