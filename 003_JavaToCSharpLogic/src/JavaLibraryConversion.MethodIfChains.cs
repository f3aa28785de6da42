/*
 * Rewrites Java member calls on one known variable into C# forms, with one chain per kind of type:
 * Date/Calendar, exceptions, strings, maps, linked lists and array lists. Each chain gets the
 * whole source line by ref, the variable name, pos (where the name starts) and endPos (just past
 * the name). It then tries its patterns in a fixed order at endPos, and most branches return after
 * the first pattern that matches. The line is rewritten in place, so offsets are found again in
 * the new text. Where a rewrite moves the variable, pos and endPos are reset for the caller.
 * Several chains hand over to shared chains (CollectionMethodIfChain,
 * StringsAndArraysMethodIfChain) and, as side effects, register helper classes or add conversion
 * notes.
 */
using System;
using System.Collections.Generic;

internal static partial class JavaLibraryConversion
{
    /// <summary>
    /// Converts calls on a date/calendar variable. ".getTime()" is handled first, then ".Value" may
    /// be inserted, and then one branch is chosen from the text at methodPos. Each branch returns,
    /// so at most one call is converted per invocation.
    /// </summary>
    public static void DateMethodIfChain(ref string line, string name, ref int pos, ref int endPos)
    {
        // ".getTime()" is exactly 10 characters long, so removing it turns "d.getTime()" into "d".
        if (endPos < line.Length && StringFunctions.RegionMatches(line, endPos, ".getTime()", false, true))
        {
            line = line.Remove(endPos, 10);

            return;
        }

        // methodPos is where the next member access starts. It moves forward if ".Value" is
        // inserted, while endPos stays at the end of the name.
        int methodPos = endPos;
        if (endPos < line.Length && line[endPos] == '.')
        {
            // ".Value" is not inserted before a member that already is ".Value", or before any
            // setter. Setters are rewritten below into assignments to the variable itself.
            if (Options.Instance.AppendDateValue && !StringFunctions.RegionMatches(line, endPos, ".Value", false, true) && !StringFunctions.RegionMatches(line, endPos, ".set", false, true) && !StringFunctions.RegionMatches(line, endPos, ".setTime", false, true) && !StringFunctions.RegionMatches(line, endPos, ".setTimeInMillis", false, true))
            {
                line = line.Insert(endPos, ".Value");
                // Moves past the 6 characters of ".Value" so the checks below look at the original
                // member call.
                methodPos += 6;
            }
        }
        else
        {
            // If no '.' follows the name, there is no member call to convert.
            return;
        }

        if (ConversionMethods.ReplaceFunctionName(ref line, methodPos, "getTimeInMillis()", "Ticks"))
        {
            return;
        }

        // For example, "d.after(e)" becomes "d > e": everything from methodPos through the
        // matching ')' is replaced by the operator and the argument.
        if (StringFunctions.RegionMatches(line, methodPos, ".after(", false, true))
        {
            int open = line.IndexOf('(', methodPos);
            int close = Helpers.GetMatchingParenthesis(line, open);
            // An unbalanced call leaves the line unchanged.
            if (close < 0)
                return;
            string arg = Helpers.GetMethodArgumentsString(line, open, close);
            line = StringUtility.ReplaceSubstring(line, methodPos, close + 1 - methodPos, " > " + arg);
            return;
        }
        else if (StringFunctions.RegionMatches(line, methodPos, ".before(", false, true))
        {
            int open = line.IndexOf('(', methodPos);
            int close = Helpers.GetMatchingParenthesis(line, open);
            if (close < 0)
                return;
            string arg = Helpers.GetMethodArgumentsString(line, open, close);
            line = StringUtility.ReplaceSubstring(line, methodPos, close + 1 - methodPos, " < " + arg);
            return;
        }
        else if (StringFunctions.RegionMatches(line, methodPos, ".setTime(", false, true))
        {
            int open = line.IndexOf('(', methodPos);
            int close = Helpers.GetMatchingParenthesis(line, open);
            if (close > -1)
            {
                string arg = Helpers.GetMethodArgumentsString(line, open, close);
                if (arg.Length > 0 && StringFunctions.Split(arg, ',', false).Count == 1)
                {
                    line = StringUtility.ReplaceSubstring(line, methodPos, ".setTime".Length, " = new DateTime");
                }
            }
            return;
        }
        else if (StringFunctions.RegionMatches(line, methodPos, ".setTimeInMillis(System.currentTimeMillis())", false, true))
        {
            // The "())" search finds the end of "currentTimeMillis())", and +2 points at the final
            // ')'. So "c.setTimeInMillis(System.currentTimeMillis())" becomes "c = DateTime.Now".
            int closeParenthesisIndex = StringUtility.IndexOf(line, "())", methodPos) + 2;
            line = StringUtility.ReplaceSubstring(line, methodPos, closeParenthesisIndex + 1 - methodPos, " = DateTime.Now");
            return;
        }
        else if (StringFunctions.RegionMatches(line, 0, name + ".add(", true, true))
        {
            int open = line.IndexOf('(', methodPos);
            int close = Helpers.GetMatchingParenthesis(line, open);
            if (close > -1)
            {
                string arguments = Helpers.GetMethodArgumentsString(line, open, close);
                if (arguments.Length > 0)
                {
                    List<string> args = StringFunctions.Split(arguments, ',', false);
                    if (args.Count == 2)
                    {
                        string timeSpanMethod = "";
                        // Each field is matched both by its Calendar constant name (qualified or
                        // not) and by a numeric literal string. Any field not listed leaves
                        // timeSpanMethod empty and the line unchanged.
                        switch (args[0].Trim())
                        {
                            case "java.util.Calendar.YEAR":
                            case "Calendar.YEAR":
                            case "1":
                                timeSpanMethod = "AddYears";
                                break;
                            case "java.util.Calendar.MONTH":
                            case "Calendar.MONTH":
                            case "2":
                                timeSpanMethod = "AddMonths";
                                break;
                            case "java.util.Calendar.DATE":
                            case "Calendar.DATE":
                            case "java.util.Calendar.DAY_OF_MONTH":
                            case "Calendar.DAY_OF_MONTH":
                            case "java.util.Calendar.DAY_OF_YEAR":
                            case "Calendar.DAY_OF_YEAR":
                            case "5":
                            case "6":
                                timeSpanMethod = "AddDays";
                                break;
                            case "java.util.Calendar.HOUR_OF_DAY":
                            case "Calendar.HOUR_OF_DAY":
                            case "11":
                                timeSpanMethod = "AddHours";
                                break;
                            case "12":
                            case "java.util.Calendar.MINUTE":
                            case "Calendar.MINUTE":
                                timeSpanMethod = "AddMinutes";
                                break;
                            case "13":
                            case "java.util.Calendar.SECOND":
                            case "Calendar.SECOND":
                                timeSpanMethod = "AddSeconds";
                                break;
                            case "java.util.Calendar.MILLISECOND":
                            case "Calendar.MILLISECOND":
                            case "14":
                                timeSpanMethod = "AddMilliseconds";
                                break;
                        }

                        if (timeSpanMethod.Length > 0)
                        {
                            // The replacement starts at pos, so the variable name is rewritten as
                            // well. For example, "cal.add(Calendar.MONTH, 3)" becomes "cal =
                            // cal.AddMonths(3)".
                            line = StringUtility.ReplaceSubstring(line, pos, close + 1 - pos, name + " = " + name + "." + timeSpanMethod + "(" + args[1].Trim() + ")");
                        }
                    }
                }
            }
            return;
        }
        else if (StringFunctions.RegionMatches(line, methodPos, ".get(", false, true))
        {
            int open = line.IndexOf('(', methodPos);
            int close = Helpers.GetMatchingParenthesis(line, open);
            if (close > -1)
            {
                string fieldName = Helpers.GetMethodArgumentsString(line, open, close);
                // Only a single argument is converted. It is matched exactly as extracted, without
                // being trimmed.
                if (fieldName.Length > 0 && StringFunctions.Split(fieldName, ',', false).Count == 1)
                {
                    string property = "";

                    switch (fieldName)
                    {
                        case "java.util.Calendar.YEAR":
                        case "Calendar.YEAR":
                        case "1":
                            property = "Year";
                            break;
                        case "java.util.Calendar.MONTH":
                        case "Calendar.MONTH":
                        case "2":
                            property = "Month";
                            break;
                        case "java.util.Calendar.DAY_OF_WEEK":
                        case "Calendar.DAY_OF_WEEK":
                        case "7":
                            property = "DayOfWeek";
                            break;
                        case "java.util.Calendar.DAY_OF_YEAR":
                        case "Calendar.DAY_OF_YEAR":
                        case "6":
                            property = "DayOfYear";
                            break;
                        case "java.util.Calendar.DATE":
                        case "Calendar.DATE":
                        case "java.util.Calendar.DAY_OF_MONTH":
                        case "Calendar.DAY_OF_MONTH":
                        case "5":
                            property = "Day";
                            break;
                        case "java.util.Calendar.HOUR_OF_DAY":
                        case "Calendar.HOUR_OF_DAY":
                        case "11":
                            property = "Hour";
                            break;
                        case "12":
                        case "java.util.Calendar.MINUTE":
                        case "Calendar.MINUTE":
                            property = "Minute";
                            break;
                        case "13":
                        case "java.util.Calendar.SECOND":
                        case "Calendar.SECOND":
                            property = "Second";
                            break;
                        case "java.util.Calendar.MILLISECOND":
                        case "Calendar.MILLISECOND":
                        case "14":
                            property = "Millisecond";
                            break;
                    }

                    if (property.Length > 0)
                    {
                        // For example, "cal.get(Calendar.YEAR)" becomes "cal.Year". Unknown fields
                        // leave the call as it is.
                        line = StringUtility.ReplaceSubstring(line, methodPos, close + 1 - methodPos, "." + property + "");
                    }
                }
            }
            return;
        }
        else if (StringFunctions.RegionMatches(line, methodPos, ".set(", false, true))
        {
            int open = line.IndexOf('(', methodPos);
            int close = Helpers.GetMatchingParenthesis(line, open);
            if (close > -1)
            {
                string arguments = Helpers.GetMethodArgumentsString(line, open, close);
                if (arguments.Length > 0)
                {
                    List<string> args = StringFunctions.Split(arguments, ',', false);
                    // The 3, 5 and 6 argument forms are passed straight to a DateTime constructor.
                    // Any other count is left unconverted.
                    if (args.Count == 3 || args.Count == 5 || args.Count == 6)
                    {
                        if (args.Count == 5)
                        {
                            // The 5-argument form gets a zero seconds argument, so "c.set(y, m, d,
                            // h, mi)" becomes "c = new DateTime(y, m, d, h, mi, 0)" (using the
                            // ConversionResources.New text).
                            arguments += ", 0";
                        }

                        line = StringUtility.ReplaceSubstring(line, methodPos, close + 1 - methodPos, " = " + ConversionResources.New + " DateTime(" + arguments + ")");
                    }
                }
            }
            return;
        }
    }

    /// <summary>
    /// Maps exception accessors onto properties. getCause is renamed without returning, so one more
    /// accessor chained after it is converted in the same call.
    /// </summary>
    public static void ExceptionMethodIfChain(ref string line, string name, ref int pos, ref int endPos)
    {
        if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "getMessage()", "Message"))
        {
            return;
        }
        // For example, "e.getCause().getMessage()" first becomes "e.InnerException.getMessage()"
        // and then, by the next check, "e.InnerException.Message".
        ConversionMethods.ReplaceFunctionName(ref line, endPos, "getCause()", "InnerException");

        if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "InnerException.getMessage()", "InnerException.Message"))
        {
            return;
        }

        if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "InnerException.getCause()", "InnerException.InnerException"))
        {
            return;
        }

        // Only a statement made of nothing but the printStackTrace call (an optional ';' aside,
        // after trimming) is replaced.
        if (line.Trim().TrimEnd(';') == name + ".printStackTrace()")
        {
            string firstWhitespaces = StringFunctions.GetFirstWhitespaces(line);
            // The statement becomes two console statements joined by "\r\n", each with the
            // original leading whitespace.
            line = firstWhitespaces + "System.Console.WriteLine(" + name + ".ToString());\r\n" + firstWhitespaces + "System.Console.Write(" + name + ".StackTrace);";
            // The line now holds different text, so pos and endPos are found again from the first
            // occurrence of the name as a word.
            pos = StringFunctions.IndexOfWord(line, name, 0, true);
            endPos = pos + name.Length;
        }
    }

    /// <summary>
    /// Converts calls and operators on a string variable. The first block only runs when text
    /// follows the name. The order of checks matters, because the more specific argument forms must
    /// be tried before the general renames. The calls after that block also run when it finds
    /// nothing.
    /// </summary>
    public static void StringMethodIfChain(ref string line, string name, ref int pos, ref int endPos)
    {
        if (endPos < line.Length)
        {
            if (StringFunctions.RegionMatches(line, endPos, "==", true, true))
            {
                // The '=' is searched for from endPos, not assumed to sit at endPos. The operand
                // is then found again after the operator so its end can be worked out: start of
                // operand plus its length.
                int equalsIndex = line.IndexOf('=', endPos);
                string operandAfterEqual = ParsingHelper.GetSimpleExpressionAfterOperator(line, equalsIndex + 1, OperatorParseOptions.None).Trim();
                if (operandAfterEqual.Length > 0)
                {
                    int indexOfEqualsOperand = StringUtility.IndexOf(line, operandAfterEqual, equalsIndex + 2) + operandAfterEqual.Length;
                    // For example, "s == t" becomes "string.ReferenceEquals(s, t)", replacing from
                    // the name to the end of the operand. If no operand is found, nothing changes
                    // but the chain still returns.
                    line = StringUtility.ReplaceSubstring(line, pos, indexOfEqualsOperand - pos, "string.ReferenceEquals(" + name + ", " + operandAfterEqual + ")");
                }
                return;
            }
            else if (StringFunctions.RegionMatches(line, endPos, "!=", true, true))
            {
                int notIndex = line.IndexOf('!', endPos);
                string operandAfterNegation = ParsingHelper.GetSimpleExpressionAfterOperator(line, notIndex + 1, OperatorParseOptions.None).Trim();
                if (operandAfterNegation.Length > 0)
                {
                    int indexOfNotOperand = StringUtility.IndexOf(line, operandAfterNegation, notIndex + 2) + operandAfterNegation.Length;
                    // Same as the "==" case, but the result is negated: "s != t" becomes
                    // "!string.ReferenceEquals(s, t)".
                    line = StringUtility.ReplaceSubstring(line, pos, indexOfNotOperand - pos, "!string.ReferenceEquals(" + name + ", " + operandAfterNegation + ")");
                }
                return;
            }
            else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "toUpperCase(java.util.Locale.ROOT)", "ToUpperInvariant()"))
            {
                MethodNameConverted(ref line, "java.lang.String", ref pos, ref endPos);
                return;
            }
            else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "toUpperCase(Locale.ROOT)", "ToUpperInvariant()"))
            {
                MethodNameConverted(ref line, "java.lang.String", ref pos, ref endPos);
                return;
            }
            else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "toLowerCase(java.util.Locale.ROOT)", "ToLowerInvariant()"))
            {
                MethodNameConverted(ref line, "java.lang.String", ref pos, ref endPos);
                return;
            }
            else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "toLowerCase(Locale.ROOT)", "ToLowerInvariant()"))
            {
                MethodNameConverted(ref line, "java.lang.String", ref pos, ref endPos);
                return;
            }
            else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "endsWith", "EndsWith", 1))
            {
                // After the rename, the call may get an ordinal comparison argument added,
                // depending on options.
                ReplaceStringComparisonParameter(ref line, endPos, "endsWith");
                return;
            }
            else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "startsWith", "StartsWith", 1))
            {
                ReplaceStringComparisonParameter(ref line, endPos, "startsWith");
                return;
            }
            else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "indexOf", "IndexOf", 1) || ConversionMethods.ReplaceFunctionName(ref line, endPos, "indexOf", "IndexOf", 2))
            {
                ReplaceStringComparisonParameter(ref line, endPos, "indexOf");
                return;
            }
            else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "lastIndexOf", "LastIndexOf", 1) || ConversionMethods.ReplaceFunctionName(ref line, endPos, "lastIndexOf", "LastIndexOf", 2))
            {
                ReplaceStringComparisonParameter(ref line, endPos, "lastIndexOf");
                return;
            }
            else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "toCharArray", "ToCharArray", 0))
            {
                return;
            }
            else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "toLowerCase", "ToLower", 0))
            {
                MethodNameConverted(ref line, "java.lang.String", ref pos, ref endPos);
                return;
            }
            else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "toLowerCase", "ToLower", 1))
            {
                MethodNameConverted(ref line, "java.lang.String", ref pos, ref endPos);
                return;
            }
            else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "toUpperCase", "ToUpper", 0))
            {
                MethodNameConverted(ref line, "java.lang.String", ref pos, ref endPos);
                return;
            }
            else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "toUpperCase", "ToUpper", 1))
            {
                MethodNameConverted(ref line, "java.lang.String", ref pos, ref endPos);
                return;
            }
            else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "trim", "Trim", 0))
            {
                MethodNameConverted(ref line, "java.lang.String", ref pos, ref endPos);
                return;
            }
            else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "strip", "Trim", 0))
            {
                MethodNameConverted(ref line, "java.lang.String", ref pos, ref endPos);
                return;
            }
            else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "stripLeading", "TrimStart", 0))
            {
                MethodNameConverted(ref line, "java.lang.String", ref pos, ref endPos);
                return;
            }
            else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "stripTrailing", "TrimEnd", 0))
            {
                MethodNameConverted(ref line, "java.lang.String", ref pos, ref endPos);
                return;
            }
            else if (endPos < line.Length && StringFunctions.RegionMatches(line, endPos, ".isBlank()", false, true))
            {
                // For example, "s.isBlank()" becomes "s.Trim().Length == 0".
                line = StringUtility.ReplaceSubstring(line, endPos, ".isBlank()".Length, ".Trim().Length == 0");
                return;
            }
            else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "substring", "Substring", 1) || ConversionMethods.ReplaceFunctionName(ref line, endPos, "substring", "Substring", 2))
            {
                MethodNameConverted(ref line, "java.lang.String", ref pos, ref endPos);
                return;
            }
            else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "startsWith", "StartsWith", 2) || ConversionMethods.ReplaceFunctionName(ref line, endPos, "getBytes", "GetBytes", 0))
            {
                HelperClassConverter.ContainsReference(HelperClasses.StringHelper);
                return;
            }
            else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "getBytes", "GetBytes", 1))
            {
                int openParenthesis = line.IndexOf('(', endPos);
                int closeParenthesis = Helpers.GetMatchingParenthesis(line, openParenthesis);
                if (closeParenthesis > -1)
                {
                    // The charset argument is rewritten by HandleCharsetArgument and put back
                    // between the parentheses. If the parenthesis doesn't match, this branch does
                    // not return and the checks after the block still run.
                    string argument = HandleCharsetArgument(Helpers.GetMethodArgumentsString(line, openParenthesis, closeParenthesis));
                    line = StringUtility.ReplaceSubstring(line, openParenthesis + 1, closeParenthesis - openParenthesis - 1, argument);
                    HelperClassConverter.ContainsReference(HelperClasses.StringHelper);
                    return;
                }
            }
            else if (StringFunctions.RegionMatches(line, endPos, ".compareTo(", false, true))
            {
                int openParenthesis = line.IndexOf('(', endPos);
                int closeParenthesis = Helpers.GetMatchingParenthesis(line, openParenthesis);
                if (closeParenthesis > -1)
                {
                    string arguments = Helpers.GetMethodArgumentsString(line, openParenthesis, closeParenthesis);
                    if (StringFunctions.Split(arguments, ',', false).Count == 1)
                    {
                        // For example, "s.compareTo(t)" becomes "string.CompareOrdinal(s, t)".
                        // Calls with more than one argument are left unchanged.
                        line = StringUtility.ReplaceSubstring(line, pos, closeParenthesis + 1 - pos, "string.CompareOrdinal(" + name + ", " + arguments + ")");
                    }
                }
                return;
            }
            else if (StringFunctions.RegionMatches(line, endPos, ".codePointAt(", false, true))
            {
                int openParenthesis = line.IndexOf('(', endPos);
                int closeParenthesis = Helpers.GetMatchingParenthesis(line, openParenthesis);

                string arguments = Helpers.GetMethodArgumentsString(line, openParenthesis, closeParenthesis);

                // For example, "s.codePointAt(i)" becomes "char.ConvertToUtf32(s, i)". The
                // matching parenthesis is not checked here.
                line = StringUtility.ReplaceSubstring(line, pos, closeParenthesis + 1 - pos, "char.ConvertToUtf32(" + name + ", " + arguments + ")");
                return;
            }
            else if (StringFunctions.RegionMatches(line, endPos, ".getChars(", false, true))
            {
                int openParenthesis = line.IndexOf('(', endPos);
                int closeParenthesis = Helpers.GetMatchingParenthesis(line, openParenthesis);
                if (closeParenthesis > -1)
                {
                    List<string> arguments = StringFunctions.Split(Helpers.GetMethodArgumentsString(line, openParenthesis, closeParenthesis), ',', false);
                    // Java getChars(srcBegin, srcEnd, dst, dstBegin) becomes CopyTo(srcBegin, dst,
                    // dstBegin, count). Any other argument count falls through to the checks after
                    // the block.
                    if (arguments.Count == 4)
                    {
                        string arg1 = arguments[0].Trim();
                        string arg2 = arguments[1].Trim();
                        string countNumber;
                        VarType arg1Type;
                        VarType arg2Type;
                        if (LiteralHelper.DetermineVariableType(arg1, out arg1Type) && arg1Type == VarType.Int && LiteralHelper.DetermineVariableType(arg2, out arg2Type) && arg2Type == VarType.Int)
                        {
                            // When both bounds are int literals, the count is computed directly.
                            // For example, getChars(2, 7, buf, 0) gives CopyTo(2, buf, 0, 5).
                            // Otherwise it is written as the expression "arg2 - arg1".
                            countNumber = "" + (LiteralHelper.ConvertToInt(arg2) - LiteralHelper.ConvertToInt(arg1)) + "";
                        }
                        else
                        {
                            countNumber = "" + arg2 + " - " + arg1 + "";
                        }

                        string arg3 = arguments[2].Trim();
                        string arg4 = arguments[3].Trim();
                        String resultString = "" + arg1 + ", " + arg3 + ", " + arg4 + ", " + countNumber + "";
                        line = StringUtility.ReplaceSubstring(line, endPos, closeParenthesis + 1 - endPos, ".CopyTo(" + resultString + ")");
                        return;
                    }
                }
            }
            else if (StringFunctions.RegionMatches(line, endPos, ".concat(", false, true))
            {
                int openParenthesis = line.IndexOf('(', endPos);
                int closeParenthesis = Helpers.GetMatchingParenthesis(line, openParenthesis);
                if (closeParenthesis > -1)
                {
                    string arguments = Helpers.GetMethodArgumentsString(line, openParenthesis, closeParenthesis);
                    if (StringFunctions.Split(arguments, ',', false).Count == 1)
                    {
                        // For example, "s.concat(t)" becomes "s + t".
                        line = StringUtility.ReplaceSubstring(line, pos, closeParenthesis + 1 - pos, "" + name + " + " + arguments + "");
                    }
                }
                return;
            }
            else if (StringFunctions.RegionMatches(line, endPos, ".equalsIgnoreCase(", false, true))
            {
                int openParenthesis = line.IndexOf('(', endPos);
                int closeParenthesis = Helpers.GetMatchingParenthesis(line, openParenthesis);
                if (closeParenthesis > -1)
                {
                    string arguments = Helpers.GetMethodArgumentsString(line, openParenthesis, closeParenthesis);
                    if (StringFunctions.Split(arguments, ',', false).Count == 1)
                    {
                        // For example, "a.equalsIgnoreCase(b)" becomes "a.Equals(b,
                        // System.StringComparison.OrdinalIgnoreCase)".
                        line = StringUtility.ReplaceSubstring(line, pos, closeParenthesis + 1 - pos, "" + name + ".Equals(" + arguments + ", System.StringComparison.OrdinalIgnoreCase)");
                    }
                }
                return;
            }
            else if (StringFunctions.RegionMatches(line, endPos, ".compareToIgnoreCase(", false, true))
            {
                int openParenthesis = line.IndexOf('(', endPos);
                int closeParenthesis = Helpers.GetMatchingParenthesis(line, openParenthesis);
                if (closeParenthesis > -1)
                {
                    string arguments = Helpers.GetMethodArgumentsString(line, openParenthesis, closeParenthesis);
                    if (StringFunctions.Split(arguments, ',', false).Count == 1)
                    {
                        // For example, "a.compareToIgnoreCase(b)" becomes "string.Compare(a, b,
                        // System.StringComparison.OrdinalIgnoreCase)".
                        line = StringUtility.ReplaceSubstring(line, pos, closeParenthesis + 1 - pos, "string.Compare(" + name + ", " + arguments + ", System.StringComparison.OrdinalIgnoreCase)");
                    }
                }
                return;
            }
        }

        // These checks run when the first block found nothing, including when the name ends the
        // line.
        if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "length()", "Length"))
        {
            return;
        }

        // insert, replace and replaceAll do not return here, but nothing else runs after this
        // if/else chain anyway.
        if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "insert", "Insert"))
        {
            MethodNameConverted(ref line, "java.lang.String", ref pos, ref endPos);
        }
        else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "contains", "Contains", 1))
        {
            return;
        }
        else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "replace", "Replace", 2))
        {
            MethodNameConverted(ref line, "java.lang.String", ref pos, ref endPos);
        }
        else if (endPos < line.Length && StringFunctions.RegionMatches(line, endPos, ".replaceAll(", false, true))
        {
            // replaceAll is not renamed here. It is only handed to MethodNameConverted.
            MethodNameConverted(ref line, "java.lang.String", ref pos, ref endPos);
        }
        else if (ConversionMethods.ReplaceMethodWithIndexOperator(ref line, name, pos, "charAt"))
        {
            return;
        }
        else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "isEmpty()", "Length == 0"))
        {
            // After isEmpty() becomes "Length == 0", the surrounding test is passed to
            // ConvertEmptyTest with pos and endPos by ref.
            ExpressionConverter.ConvertEmptyTest(ref line, ref pos, ref endPos);
        }
        else if (endPos < line.Length && StringFunctions.RegionMatches(line, endPos, ".split(", false, true))
        {
            int openParenthesis = line.IndexOf('(', endPos);
            int closeParenthesis = Helpers.GetMatchingParenthesis(line, openParenthesis);

            if (closeParenthesis == -1)
            {
                return;
            }

            List<string> arguments = StringFunctions.Split(Helpers.GetMethodArgumentsString(line, openParenthesis, closeParenthesis), ',', false);

            // One argument, or a limit of "0", means trailing empty strings are removed. A limit
            // starting with '-' means no limit. A positive limit matches neither case, so the call
            // is left as Java text.
            bool removeTrailingEmptyStrings = false, noSplitLimit = false;
            if (arguments.Count == 1)
            {
                removeTrailingEmptyStrings = true;
            }
            else if (arguments.Count == 2)
            {
                if (arguments[1].Trim() == "0")
                {
                    removeTrailingEmptyStrings = true;
                }
                else if (StringFunctions.RegionMatches(arguments[1], 0, '-', true))
                {
                    noSplitLimit = true;
                }
            }

            if (removeTrailingEmptyStrings || noSplitLimit)
            {
                string pattern = arguments[0].Trim();
                // The bool is written in lower case, so s.split(",") becomes s.Split(",", true)
                // and s.split(",", -1) becomes s.Split(",", false). These depend on StringHelper,
                // which is registered below.
                String newArguments = "" + pattern + ", " + removeTrailingEmptyStrings.ToString().ToLower() + "";

                line = StringUtility.ReplaceSubstring(line, pos, closeParenthesis + 1 - pos, "" + name + ".Split(" + newArguments + ")");
                // The rewrite starts at pos, so the name is found again from pos to reset pos and
                // endPos.
                pos = StringFunctions.IndexOfWord(line, name, pos, true);
                endPos = pos + name.Length;

                HelperClassConverter.ContainsReference(HelperClasses.StringHelper);
            }
        }
    }

    /// <summary>
    /// Adds ", System.StringComparison.Ordinal" just before the closing parenthesis of the call
    /// that follows pos. This only happens when UseOrdinalComparison is set and the call has
    /// arguments.
    /// </summary>
    private static void ReplaceStringComparisonParameter(ref string line, int pos, String methodName)
    {
        if (Options.Instance.UseOrdinalComparison)
        {
            int open = line.IndexOf('(', pos);
            int close = Helpers.GetMatchingParenthesis(line, open);
            if (close > -1)
            {
                string arg = Helpers.GetMethodArgumentsString(line, open, close);
                if (arg.Length > 0)
                {
                    List<string> args = StringFunctions.Split(arg, ',', false);
                    if (args.Count > 0)
                    {
                        bool addStringComparison = true;
                        // For indexOf and lastIndexOf, the comparison is added only when the first
                        // argument's type is determined to be String. Calls on any other
                        // determined type stay as they are.
                        if (methodName == "indexOf" || methodName == "lastIndexOf")
                        {
                            if (TypeDetermination.DetermineVariableType(args[0].Trim()) != VarType.String)
                            {
                                addStringComparison = false;
                            }
                        }

                        if (addStringComparison)
                        {
                            // For example, "s.EndsWith(x)" becomes "s.EndsWith(x,
                            // System.StringComparison.Ordinal)".
                            line = line.Insert(close, ", System.StringComparison.Ordinal");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tries the shared collection chain first. If that chain reports a match and the result is a
    /// Contains call, its argument is checked against the key type taken from the map's generic
    /// parameters. If the collection chain finds nothing, only remove is renamed.
    /// </summary>
    public static void MapMethodIfChain(ref string line, string name, string typeName, ref int pos, ref int endPos)
    {
        if (CollectionMethodIfChain(ref line, name, ref pos, ref endPos))
        {
            // The argument can only be checked when typeName is known.
            if (endPos < line.Length && StringFunctions.RegionMatches(line, endPos, ".Contains(", false, true) && typeName.Length > 0)
            {
                int open = line.IndexOf('(', endPos);
                int close = Helpers.GetMatchingParenthesis(line, open);
                if (close > -1)
                {
                    string arg = Helpers.GetMethodArgumentsString(line, open, close);
                    string type, key, value;
                    // The C# form of typeName is split into its base type and key/value type
                    // parameters for the TypeCheck below.
                    ParsingHelper.GetGenericTypeParameters(TypeNames.CSharpTypeName(typeName), out type, out key, out value);
                    TypeCheck typeCheckKeyType = new TypeCheck(type, key, value);
                    if (typeCheckKeyType.VariableReferencesCorrectType(ref arg, false))
                    {
                        // VariableReferencesCorrectType may change arg by ref. When it reports
                        // success, the possibly changed argument replaces the original text
                        // between the parentheses.
                        line = StringUtility.ReplaceSubstring(line, open + 1, close - open - 1, arg);
                    }
                }
            }

            return;
        }
        else
        {
            ConversionMethods.ReplaceFunctionName(ref line, endPos, "remove", "Remove");
        }
    }

    /// <summary>
    /// Maps Java list, queue and deque calls onto LinkedList members. Matched calls return at once.
    /// An add call, or any call not matched, goes on to the shared strings/arrays chain and then to
    /// the collection chain. If neither of those matches, reversed is renamed.
    /// </summary>
    public static void LinkedListMethodIfChain(ref string line, string name, ref int pos, ref int endPos, String typeName)
    {
        if (endPos < line.Length && StringFunctions.RegionMatches(line, endPos, ".get(", false, true))
        {
            int open = line.IndexOf('(', endPos);
            int close = Helpers.GetMatchingParenthesis(line, open);
            if (close > -1)
            {
                string indexString = Helpers.GetMethodArgumentsString(line, open, close);
                if (indexString.Length > 0)
                {
                    LinkedListConversion.ContainsLinkedListElementAtMethod();
                    // Indexed access becomes ".ToList()[i]", and the element-at support is
                    // registered with LinkedListConversion. For example, "list.get(2)" becomes
                    // "list.ToList()[2]".
                    line = StringUtility.ReplaceSubstring(line, endPos, close + 1 - endPos, ".ToList()[" + indexString + "]");
                }
            }

            return;
        }
        else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "poll", "RemoveFirst", 0))
        {
            return;
        }
        else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "remove", "RemoveFirst", 0))
        {
            return;
        }
        else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "offer(", "AddLast("))
        {
            return;
        }
        else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "peek()", "First.Value"))
        {
            return;
        }
        else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "element()", "First.Value"))
        {
            return;
        }
        else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "pop", "RemoveFirst", 0))
        {
            return;
        }
        else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "push(", "AddFirst("))
        {
            return;
        }
        else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "offerLast(", "AddLast("))
        {
            return;
        }
        else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "pollFirst", "RemoveFirst", 0))
        {
            return;
        }
        else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "peekFirst()", "First.Value"))
        {
            return;
        }
        else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "addFirst(", "AddFirst("))
        {
            return;
        }
        else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "addLast(", "AddLast("))
        {
            return;
        }
        else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "getFirst()", "First.Value"))
        {
            return;
        }
        else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "getLast()", "Last.Value"))
        {
            return;
        }
        else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "removeFirst(", "RemoveFirst("))
        {
            return;
        }
        else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "removeLast(", "RemoveLast("))
        {
            return;
        }
        else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "descendingIterator", "GetReverse().GetEnumerator", 0))
        {
            return;
        }
        else if (endPos < line.Length && StringFunctions.RegionMatches(line, endPos, ".remove(", false, true))
        {
            ConversionNotes.Add(ConversionNote.NoDoNetLinkedListRemoveMethod);

            return;
        }
        else if (endPos < line.Length && StringFunctions.RegionMatches(line, endPos, ".add(", false, true))
        {
            int open = line.IndexOf('(', endPos);
            string arguments = Helpers.GetMethodArgumentsString(line, open);
            if (arguments.Length > 0)
            {
                List<string> args = StringFunctions.Split(arguments, ',', false);
                if (args.Count == 1)
                {
                    line = StringUtility.ReplaceSubstring(line, endPos, ".add".Length, ".AddLast");
                }
                else if (args.Count == 2)
                {
                    ConversionNotes.Add(ConversionNote.NoDoNetLinkedListTwoParameterAddMethod);
                }
            }
        }

        // The shared chains are tried in order, and the first one that reports a match ends this
        // chain.
        if (StringsAndArraysMethodIfChain(ref line, name, typeName, ref pos, ref endPos))
        {
            return;
        }

        if (CollectionMethodIfChain(ref line, name, ref pos, ref endPos))
        {
            return;
        }

        ConversionMethods.ReplaceFunctionName(ref line, endPos, "reversed", "Reverse", 0);
    }

    /// <summary>
    /// Runs the shared collection chain first. If that finds nothing, sequence methods become
    /// LINQ-style or C# names.
    /// </summary>
    public static void ArrayListMethodIfChain(ref string line, String name, string typeName, ref int pos, ref int endPos)
    {
        if (CollectionMethodIfChain(ref line, name, ref pos, ref endPos))
        {
            return;
        }

        // first() and last() become Min and Max. The C# type name is passed on to
        // ReplacePassThroughMethods.
        if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "first()", "Min"))
        {
            ReplacePassThroughMethods(ref line, TypeNames.CSharpName(typeName), "Min", ref pos, ref endPos);
            return;
        }
        else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "last()", "Max"))
        {
            ReplacePassThroughMethods(ref line, TypeNames.CSharpName(typeName), "Max", ref pos, ref endPos);
            return;
        }
        else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "getFirst", "First", 0))
        {
            MethodNameConverted(ref line, TypeNames.CSharpName(typeName), ref pos, ref endPos);
            return;
        }
        else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "getLast", "Last", 0))
        {
            MethodNameConverted(ref line, TypeNames.CSharpName(typeName), ref pos, ref endPos);
            return;
        }
        else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "reversed", "Reverse", 0))
        {
            return;
        }
        else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "addFirst", "Prepend", 1))
        {
            return;
        }
        else if (ConversionMethods.ReplaceFunctionName(ref line, endPos, "addLast", "Append", 1))
        {
            return;
        }
    }
}
