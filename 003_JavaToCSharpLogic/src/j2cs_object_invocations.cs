/*
 * Rewrites one line of Java-style source text into C# call forms. The rewrites rename members and
 * methods, turn static calls into instance calls or properties, getters and setters into indexers
 * or assignments, and wrapper calls into their bare argument or a cast. Constructor-plus-member
 * expressions are also turned into calls and back. Each method takes the line by ref and edits it
 * in place through TextEdit.ReplaceRange, after locating the call with TextSearch and Parentheses.
 * Arguments are counted with SplitOutsideBrackets, so commas inside nested brackets don't count.
 * These methods keep no state between calls, so the caller decides which rewrites run and in what
 * order.
 */
using System;

internal static partial class ObjectInvocations
{
    public const string AnyValue = "<any>";
    /// <summary>
    /// Renames the member only when the line at dotIndex reads "." followed by javaMember; the
    /// replacement starts at dotIndex + 1, so the dot stays. Example: "a.length" with dotIndex 1
    /// becomes "a.Length" for csharpMember "Length". Returns whether the line changed.
    /// </summary>
    public static bool ReplaceMemberAt(ref string line, int dotIndex, string javaMember, string csharpMember)
    {
            if (dotIndex < line.Length && TextSearch.IsMatchAt(line, dotIndex, "." + javaMember, false, true))
            {
                line = TextEdit.ReplaceRange(line, dotIndex + 1, javaMember.Length, csharpMember);
                return true;
            }

            return false;
        }
    /// <summary>
    /// Like ReplaceMemberAt, but the match must include the opening parenthesis and the call must
    /// take exactly argumentCount arguments. Example: "x.f(a, g(b, c))" counts as two arguments,
    /// because the comma inside g(...) lies within brackets.
    /// </summary>
    public static bool ReplaceMethodAt(ref string line, int dotIndex, string javaMethod, string csharpMethod, int argumentCount)
    {
            if (line.IndexOf('(') > -1 && dotIndex < line.Length && TextSearch.IsMatchAt(line, dotIndex, "." + javaMethod + "(", false, true))
            {
                // The match above included "(", so the first '(' at or after dotIndex is the one
                // right after the method name.
                int openIndex = line.IndexOf('(', dotIndex);
                string arguments = Parentheses.GetInnerText(line, openIndex);
                // An empty argument list matches only a count of zero, and a non-empty one never
                // matches zero; the split count is used only for a non-empty list.
                if (arguments.Length == 0 && argumentCount > 0)
                    return false;

                if (arguments.Length > 0 && argumentCount == 0)
                    return false;

                if (arguments.Length == 0 && argumentCount == 0 || (arguments.Length > 0 && TextSearch.SplitOutsideBrackets(arguments, ',', false).Count == argumentCount))
                {
                    line = TextEdit.ReplaceRange(line, dotIndex + 1, javaMethod.Length, csharpMethod);
                    return true;
                }
            }

            return false;
        }
    /// <summary>
    /// Turns each whole-word call "staticMethod(arg)" with exactly one argument into
    /// "arg.instanceMethod()". The argument is wrapped in parentheses unless
    /// Identifiers.IsSimpleOperand accepts it, so for methods foo and bar, "foo(a + b)" becomes "(a
    /// + b).bar()". Calls with zero or several arguments, or without a closing parenthesis, are
    /// left as they are.
    /// </summary>
    public static void ConvertToInstanceMethod(ref string line, string staticMethod, string instanceMethod)
    {
            int start = -1;
            // Each search resumes one character past the last match. This also moves past the text
            // just inserted, and cancellation stops the loop with the line partly rewritten.
            while ((start = TextSearch.IndexOfWord(line, staticMethod, start + 1, true)) > -1)
            {
                if (AppCore.CancelRequested)
                    return;
                int openIndex;
                string genericArguments;

                openIndex = Expressions.FindArgumentsStart(line, start, staticMethod, out genericArguments);
                if (openIndex > -1)
                {
                    int closeIndex = Parentheses.FindClosing(line, openIndex);
                    if (closeIndex > -1)
                    {
                        string argument = Parentheses.GetInnerText(line, openIndex, closeIndex);
                        if (argument.Length > 0 && TextSearch.SplitOutsideBrackets(argument, ',', false).Count == 1)
                        {
                            if (Identifiers.IsSimpleOperand(argument))
                            {
                                // The range length (1 + closeIndex) - start covers the name
                                // through the closing parenthesis: in "foo(x)", start 0 and
                                // closeIndex 5 give length 6, the whole call.
                                line = TextEdit.ReplaceRange(line, start, (1 + closeIndex) - start, argument + "." + instanceMethod + "()");
                            }
                            else
                            {
                                line = TextEdit.ReplaceRange(line, start, (1 + closeIndex) - start, "(" + argument + ")." + instanceMethod + "()");
                            }
                        }
                    }
                }
            }
        }
    /// <summary>
    /// Same as the three-argument overload, but a complex argument is left unwrapped when
    /// TypeInference infers expectedKind for it. Otherwise conversionPrefix, if not empty, is
    /// written before the parenthesised argument, e.g. prefix P gives "P(a + b).bar()".
    /// </summary>
    public static void ConvertToInstanceMethod(ref string line, string staticMethod, string instanceMethod, DataKind expectedKind, string conversionPrefix)
    {
            int start = -1;
            while ((start = TextSearch.IndexOfWord(line, staticMethod, start + 1, true)) > -1)
            {
                if (AppCore.CancelRequested)
                    return;
                int openIndex;
                string genericArguments;

                openIndex = Expressions.FindArgumentsStart(line, start, staticMethod, out genericArguments);
                if (openIndex > -1)
                {
                    int closeIndex = Parentheses.FindClosing(line, openIndex);
                    if (closeIndex > -1)
                    {
                        string argument = Parentheses.GetInnerText(line, openIndex, closeIndex);
                        if (argument.Length > 0 && TextSearch.SplitOutsideBrackets(argument, ',', false).Count == 1)
                        {
                            if (Identifiers.IsSimpleOperand(argument))
                            {
                                line = TextEdit.ReplaceRange(line, start, (1 + closeIndex) - start, argument + "." + instanceMethod + "()");
                            }
                            else if (TypeInference.InferKind(argument) == expectedKind)
                            {
                                line = TextEdit.ReplaceRange(line, start, (1 + closeIndex) - start, argument + "." + instanceMethod + "()");
                            }
                            else if (conversionPrefix.Length > 0)
                            {
                                line = TextEdit.ReplaceRange(line, start, (1 + closeIndex) - start, conversionPrefix + "(" + argument + ")." + instanceMethod + "()");
                            }
                            else
                            {
                                line = TextEdit.ReplaceRange(line, start, (1 + closeIndex) - start, "(" + argument + ")." + instanceMethod + "()");
                            }
                        }
                    }
                }
            }
        }
    /// <summary>
    /// Same decision order as the conversion overload of ConvertToInstanceMethod, but appends a
    /// property name with no "()", so "foo(x)" becomes "x.Prop" when x counts as a simple operand.
    /// </summary>
    public static void ConvertToInstanceProperty(ref string line, string staticMethod, string instanceProperty, DataKind expectedKind, string conversionPrefix)
    {

            int start = -1;
            while ((start = TextSearch.IndexOfWord(line, staticMethod, start + 1, true)) > -1)
            {
                if (AppCore.CancelRequested)
                    return;
                int openIndex;
                string genericArguments;

                openIndex = Expressions.FindArgumentsStart(line, start, staticMethod, out genericArguments);
                if (openIndex > -1)
                {
                    int closeIndex = Parentheses.FindClosing(line, openIndex);
                    if (closeIndex > -1)
                    {
                        string argument = Parentheses.GetInnerText(line, openIndex, closeIndex);
                        if (argument.Length > 0 && TextSearch.SplitOutsideBrackets(argument, ',', false).Count == 1)
                        {
                            if (Identifiers.IsSimpleOperand(argument))
                            {
                                line = TextEdit.ReplaceRange(line, start, (1 + closeIndex) - start, argument + "." + instanceProperty);
                            }
                            else if (TypeInference.InferKind(argument) == expectedKind)
                            {
                                line = TextEdit.ReplaceRange(line, start, (1 + closeIndex) - start, argument + "." + instanceProperty);
                            }
                            else if (conversionPrefix.Length > 0)
                            {
                                line = TextEdit.ReplaceRange(line, start, (1 + closeIndex) - start, conversionPrefix + "(" + argument + ")." + instanceProperty);
                            }
                            else
                            {
                                line = TextEdit.ReplaceRange(line, start, (1 + closeIndex) - start, "(" + argument + ")." + instanceProperty);
                            }
                        }
                    }
                }
            }
        }
    /// <summary>
    /// Renames every whole-word call of javaName whose argument count equals argumentCount, using
    /// the same empty/non-empty count rule as ReplaceMethodAt. Returns true if at least one call
    /// was renamed.
    /// </summary>
    public static bool ReplaceMethodName(ref string line, string javaName, string csharpName, int argumentCount)
    {
            // With no '(' anywhere on the line there can be no call, so nothing is searched.
            if (line.IndexOf('(') == -1)
                return false;

            bool replaced = false;
            int start = -1;
            while ((start = TextSearch.IndexOfWord(line, javaName, start + 1, true)) > -1)
            {
                if (AppCore.CancelRequested)
                    return false;
                int openIndex;
                string genericArguments;
 
                openIndex = Expressions.FindArgumentsStart(line, start, javaName, out genericArguments);
                if (openIndex > -1)
                {
                    // A call with the wrong argument count is skipped with continue, and the
                    // search goes on to later occurrences instead of stopping.
                    string arguments = Parentheses.GetInnerText(line, openIndex);
                    if (arguments.Length == 0 && argumentCount > 0)
                        continue;

                    if (arguments.Length > 0 && argumentCount == 0)
                        continue;

                    if ((arguments.Length == 0 && argumentCount == 0) || (arguments.Length > 0 && TextSearch.SplitOutsideBrackets(arguments, ',', false).Count == argumentCount))
                    {
                        // A plain name, one without '.' and, when ColonInNames is on, without ':',
                        // is refused if it is a statement keyword. Since javaName never changes,
                        // this fires at the first qualifying match, before anything is replaced.
                        if (javaName.IndexOf('.') == -1)
                        {
                            if (!ConverterOptions.ColonInNames || javaName.IndexOf(':') <= -1)
                            {
                                if (LanguageWords.StatementKeywords.Contains(javaName))
                                    return false;
                            }
                        }
                        line = TextEdit.ReplaceRange(line, start, javaName.Length, csharpName);
                        replaced = true;
                    }
                }
            }

            return replaced;
        }
    /// <summary>
    /// Turns each "target.javaMethod()" into "csharpMethod(target)". Example: in "s.size()" with
    /// csharpMethod "Count", start is 1, target is "s", the "()" found from start is at 6, so
    /// closeIndex is 7 and the range 0..7 becomes "Count(s)".
    /// </summary>
    public static bool ConvertToStaticCall(ref string line, string javaMethod, string csharpMethod)
    {
            if (line.IndexOf('.') == -1)
                return false;

            bool replaced = false;
            int start = -1;
            while ((start = TextSearch.IndexOfOutsideStrings(line, "." + javaMethod + "()", start + 1, true)) > -1)
            {
                if (AppCore.CancelRequested)
                    return false;
                string target = Expressions.GetPrecedingExpression(line, start, ExpressionBoundary.None).Trim();
                // With no preceding expression there is nothing to pass as the argument, so the
                // match is left unchanged.
                if (target.Length > 0)
                {
                    int targetStart = TextEdit.LastIndexOfCode(line, target, start);
                    int closeIndex = TextEdit.IndexOfCode(line, "()", start) + 1;
                    line = TextEdit.ReplaceRange(line, targetStart, (1 + closeIndex) - targetStart, csharpMethod + "(" + target.Trim() + ")");
                    replaced = true;
                }
            }

            return replaced;
        }
    /// <summary>
    /// Turns each argument-free call "javaMethod()" into the bare name csharpProperty; calls with
    /// arguments are left as they are.
    /// </summary>
    public static bool ConvertToProperty(ref string line, string javaMethod, string csharpProperty)
    {
            bool replaced = false;
            int start = -1;
            while ((start = TextSearch.IndexOfWord(line, javaMethod, start + 1, true)) > -1)
            {
                if (AppCore.CancelRequested)
                    return false;
                int openIndex;
                string genericArguments;

                openIndex = Expressions.FindArgumentsStart(line, start, javaMethod, out genericArguments);
                if (openIndex > -1)
                {
                    int closeIndex = Parentheses.FindClosing(line, openIndex);
                    if (closeIndex > -1 && Parentheses.GetInnerText(line, openIndex, closeIndex).Length == 0)
                    {
                        // The parentheses are removed before the rename because they lie after the
                        // name. Renaming first would shift openIndex and closeIndex whenever the
                        // two names differ in length.
                        line = line.Remove(openIndex, 1 + closeIndex - openIndex);
                        line = TextEdit.ReplaceRange(line, start, javaMethod.Length, csharpProperty);
                        replaced = true;
                    }
                }
            }

            return replaced;
        }
    /// <summary>
    /// Rewrites "target.javaMethod(arg)" starting at start into "target[arg]", e.g. "list.get(i)"
    /// becomes "list[i]". It returns true whenever the prefix matches at start, even if the call
    /// was left unchanged because it had zero or several arguments or no closing parenthesis.
    /// </summary>
    public static bool ConvertToIndexer(ref string line, string target, int start, string javaMethod)
    {
            if (TextSearch.IsMatchAt(line, start, target + "." + javaMethod + "(", false, true))
            {
                // The search starts just after the method name, which is the position of the '('
                // that the match above required.
                int openIndex = line.IndexOf('(', start + target.Length + 1 + javaMethod.Length);
                int closeIndex = Parentheses.FindClosing(line, openIndex);
                if (closeIndex > -1)
                {
                    string arguments = Parentheses.GetInnerText(line, openIndex, closeIndex);
                    if (arguments.Length > 0)
                    {
                        System.Collections.Generic.List<string> argumentList = TextSearch.SplitOutsideBrackets(arguments, ',', false);
                        if (argumentList.Count == 1)
                        {
                            line = TextEdit.ReplaceRange(line, start, (1 + closeIndex) - start, target + "[" + argumentList[0].Trim() + "]");
                        }
                    }
                }
                return true;
            }

            return false;
        }
    /// <summary>
    /// Turns a setter statement into a property assignment. With an empty target, "setText(s);"
    /// becomes "Text = s;" and "obj.setText(s);" becomes "obj.Text = s;". In the second case start
    /// is at the dot, and the empty target plus "." + csharpProperty keeps "obj". The call must
    /// begin the line, and exactly one character, such as ";", must follow its closing parenthesis.
    /// </summary>
    public static bool ConvertSetterToAssignment(ref string line, string target, string javaSetter, string csharpProperty)
    {
            int start = TextSearch.IndexOfOutsideStrings(line, target + "." + javaSetter + "(", 0, true);
            bool hasTarget;
            // The search for "." + javaSetter + "(" failed and no target was given, so the line is
            // tried as a bare call that must begin the line.
            if (start == -1 && target.Length == 0)
            {
                if (!TextSearch.IsMatchAt(line, 0, javaSetter + "(", true, false))
                    return false;
                start = TextSearch.IndexOfOutsideStrings(line, javaSetter + "(", 0, true);
                hasTarget = false;
            }
            else
            {
                if (target.Length > 0)
                {
                    if (!TextSearch.IsMatchAt(line, 0, target + "." + javaSetter + "(", true, false))
                        return false;
                }
                else
                {
                    // An empty target matched at a dot, so the expression before that dot must
                    // form the start of the line together with the setter call.
                    string precedingExpression = Expressions.GetPrecedingExpression(line, start, ExpressionBoundary.None);
                    if (precedingExpression.Length > 0 && (!TextSearch.IsMatchAt(line, 0, precedingExpression + "." + javaSetter + "(", true, false)))
                        return false;
                }
                hasTarget = true;
            }
            if (start > -1)
            {
                int openIndex;
                // With a target, the '(' lies after target, the dot and the name; without one, it
                // lies right after the name.
                if (hasTarget)
                    openIndex = line.IndexOf('(', start + target.Length + 1 + javaSetter.Length);
                else
                    openIndex = line.IndexOf('(', start + javaSetter.Length);
                int closeIndex = Parentheses.FindClosing(line, openIndex);
                if (closeIndex > -1)
                {
                    string value = Parentheses.GetInnerText(line, openIndex, closeIndex);
                    if (value.Length > 0 && TextSearch.SplitOutsideBrackets(value, ',', false).Count == 1)
                    {
                        bool isWholeStatement = false;
                        // The call must end one character before the end of the line. A call
                        // embedded in a larger expression is left alone because its value would
                        // change meaning as an assignment.
                        if (closeIndex == line.Length - 2)
                            isWholeStatement = true;

                        if (isWholeStatement)
                        {
                            if (hasTarget)
                            {
                                line = TextEdit.ReplaceRange(line, start, (1 + closeIndex) - start, target + "." + csharpProperty + " = " + value);
                            }
                            else
                            {
                                line = TextEdit.ReplaceRange(line, start, (1 + closeIndex) - start, csharpProperty + " = " + value);
                            }
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    /// <summary>
    /// Turns "target.javaMethod(k, v)" into "target[k] = v" when the call has exactly two arguments
    /// and exactly one character follows it. Example: "map.put(k, v);" becomes "map[k] = v;".
    /// Returns true once the call prefix is found, even if the shape check then leaves the line
    /// unchanged.
    /// </summary>
    public static bool ConvertToIndexerAssignment(ref string line, string target, string javaMethod)
    {
            if (line.IndexOf('.') == -1)
                return false;
            int start = TextSearch.IndexOfOutsideStrings(line, target + "." + javaMethod + "(", 0, true);
            if (start > -1)
            {
                int openIndex = line.IndexOf('(', start + target.Length + 1 + javaMethod.Length);
                int closeIndex = Parentheses.FindClosing(line, openIndex);
                if (closeIndex > -1)
                {
                    string arguments = Parentheses.GetInnerText(line, openIndex, closeIndex);
                    if (arguments.Length > 0)
                    {
                        System.Collections.Generic.List<string> argumentList = TextSearch.SplitOutsideBrackets(arguments, ',', false);
                        if (argumentList.Count == 2)
                        {
                            bool isWholeStatement = false;
                            if (closeIndex == line.Length - 2)
                                isWholeStatement = true;

                            if (isWholeStatement)
                            {
                                line = TextEdit.ReplaceRange(line, start, (1 + closeIndex) - start, target + "[" + argumentList[0].Trim() + "] = " + argumentList[1].Trim());
                            }
                        }
                    }
                }

                return true;
            }

            return false;
        }
    /// <summary>
    /// Replaces each call "methodName(args)" with its bare argument text when the argument count
    /// matches. For example, "f(x)" becomes "x". The wholeWord flag is passed straight to
    /// IndexOfWord.
    /// </summary>
    public static void RemoveWrapperCall(ref string line, string methodName, int argumentCount, bool wholeWord)
    {
            if (line.IndexOf('(') > -1)
            {
                int start = -1;
                while ((start = TextSearch.IndexOfWord(line, methodName, start + 1, wholeWord)) > -1)
                {
                    if (AppCore.CancelRequested)
                        return;
                    int afterName = start + methodName.Length;
                    // Spaces between the name and "(" are allowed; a name not followed by a call
                    // is skipped.
                    if (afterName < line.Length && TextSearch.NextNonSpaceChar(line, afterName) == '(')
                    {
                        int openIndex = line.IndexOf('(', start);
                        int closeIndex = Parentheses.FindClosing(line, openIndex);
                        if (closeIndex > -1)
                        {
                            string arguments = Parentheses.GetInnerText(line, openIndex, closeIndex);
                            if ((arguments.Length == 0 && argumentCount == 0) || (arguments.Length > 0 && TextSearch.SplitOutsideBrackets(arguments, ',', false).Count == argumentCount))
                            {
                                line = TextEdit.ReplaceRange(line, start, (closeIndex + 1) - start, arguments);
                            }
                        }
                    }
                }
            }
        }
    /// <summary>
    /// Turns "methodName(expr)" into the cast "(typeName)expr". Matches are scanned from the end of
    /// the line backwards, so each edit only shifts text at or after the current match. A match at
    /// index 0 ends the loop after it is processed.
    /// </summary>
    public static void ConvertToCast(ref string line, string methodName, string typeName, bool wholeWord = true)
    {
            if (line.IndexOf('(') > -1)
            {
                int start = line.Length;
                while (start > 0 && (start = TextSearch.LastIndexOfWord(line, methodName, start - 1, wholeWord)) > -1)
                {
                    if (AppCore.CancelRequested)
                        return;
                    if (TextSearch.NextNonSpaceChar(line, start + methodName.Length) == '(')
                    {
                        int openIndex = line.IndexOf('(', start);
                        int closeIndex = Parentheses.FindClosing(line, openIndex);
                        // When a member access follows the call, the whole call is wrapped first
                        // so the cast binds before the dot. Example: "toInt(x).y" becomes
                        // "(toInt(x)).y" and the indexes shift by one. The inner parentheses are
                        // then dropped if "x" needs none, giving "((int)x).y".
                        if (closeIndex > -1 && line.Length > closeIndex + 1 && line[closeIndex + 1] == '.')
                        {
                            line = line.Insert(closeIndex, ")");
                            line = line.Insert(start, "(");
                            start++;
                            openIndex++;
                            closeIndex++;
                        }
                        if (!Expressions.NeedsParentheses(Parentheses.GetInnerText(line, openIndex, closeIndex)))
                        {
                            // The closing parenthesis is removed first so that openIndex, which
                            // lies before it, stays valid.
                            line = line.Remove(closeIndex, 1);
                            line = line.Remove(openIndex, 1);
                        }
                        line = TextEdit.ReplaceRange(line, start, methodName.Length, "(" + typeName + ")");
                    }
                }
            }
        }
    /// <summary>
    /// Turns each call "methodName(args)" with the expected argument count into "(new
    /// typeName(args)).member". For example, "f(a)" becomes "(new T(a)).m" for type T and member m.
    /// </summary>
    public static void ConvertToConstructedMember(ref string line, string methodName, string member, string typeName, int argumentCount)
    {
            if (line.IndexOf('(') > -1)
            {
                int start = -1;
                while ((start = TextSearch.IndexOfWord(line, methodName, start + 1, true)) > -1)
                {
                    if (AppCore.CancelRequested)
                        return;
                    if (TextSearch.NextNonSpaceChar(line, start + methodName.Length) == '(')
                    {
                        int openIndex = line.IndexOf('(', start);
                        int closeIndex = Parentheses.FindClosing(line, openIndex);
                        if (closeIndex != -1)
                        {
                            string arguments = Parentheses.GetInnerText(line, openIndex, closeIndex);
                            if (arguments.Length == 0 && argumentCount > 0)
                                continue;

                            if (arguments.Length > 0 && TextSearch.SplitOutsideBrackets(arguments, ',', false).Count != argumentCount)
                                continue;

                            line = TextEdit.ReplaceRange(line, start, (closeIndex + 1) - start, "(new " + typeName + "(" + arguments + "))." + member);
                        }
                    }
                }
            }
        }
    /// <summary>
    /// Reverses ConvertToConstructedMember. Both "new typeName(args).member" and "(new
    /// typeName(args)).member" become "methodName(args)". Example: in "(new T(a)).m", start is 1
    /// and closeIndex is 8. The ").m" after it and the '(' before start choose replaceStart 0, and
    /// replaceEnd 12 covers the whole text, giving "f(a)".
    /// </summary>
    public static void ConvertConstructedMemberToCall(ref string line, string member, string methodName, string typeName, int argumentCount)
    {
            if (line.IndexOf('(') > -1)
            {
                int start = -1;
                // Whether the search ignores case follows the inverse of the MatchCase option.
                while ((start = TextSearch.IndexOfWord(line, KeywordText.New + " " + typeName + "(", start + 1, !ConverterOptions.MatchCase)) > -1)
                {
                    if (AppCore.CancelRequested)
                        return;
                    int openIndex = line.IndexOf('(', start);
                    int closeIndex = Parentheses.FindClosing(line, openIndex);
                    if (closeIndex != -1 && closeIndex + 1 < line.Length)
                    {
                        int replaceStart;
                        // The member directly after the closing parenthesis means the expression
                        // starts at the constructor itself. A wrapped form needs both ").member"
                        // after it and a '(' just before the constructor, otherwise the match is
                        // skipped.
                        if (TextSearch.IsMatchAt(line, closeIndex + 1, "." + member, false, true))
                            replaceStart = start;
                        else if (!TextSearch.IsMatchAt(line, closeIndex + 1, ")." + member, false, true) || TextSearch.PreviousNonSpaceChar(line, start - 1) != '(')
                            continue;
                        else
                            replaceStart = line.LastIndexOf('(', start);

                        // The end of the replaced range is the end of the member's first
                        // occurrence in code after the constructor's closing parenthesis.
                        int replaceEnd = TextEdit.IndexOfCode(line, member, closeIndex) + member.Length;

                        string arguments = Parentheses.GetInnerText(line, openIndex, closeIndex);
                        if (arguments.Length == 0 && argumentCount > 0)
                            continue;

                        if (arguments.Length > 0 && TextSearch.SplitOutsideBrackets(arguments, ',', false).Count != argumentCount)
                            continue;

                        line = TextEdit.ReplaceRange(line, replaceStart, replaceEnd - replaceStart, methodName + "(" + arguments + ")");
                    }
                }
            }
        }
}
