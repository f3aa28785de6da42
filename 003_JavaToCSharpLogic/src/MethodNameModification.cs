/*
 * Replaces a matching method call in a line of source text with a different form built from the
 * fields of the MethodCallReplacement class.
 */
using System.Collections.Generic;

internal static partial class MethodNameModification
{
    internal sealed partial class MethodCallReplacement
    {
        /// <summary>
        /// Acts only when the word at position is "." plus _g184, followed directly by '('. With no
        /// arguments and an expected count of zero, the span from start through ')' becomes _g185
        /// plus extra, and start and end move forward by _g185's length. When the argument count
        /// equals the integer field, the span becomes extra, _g185 and the first argument, with
        /// that argument in parentheses if it is a base type method call. Any other case leaves
        /// line unchanged.
        /// </summary>
        public void ReplaceMethodCall(ref string line, int position, string extra, ref int start, ref int end)
        {
            if (StringFunctions.IsWordAt(line, position, "." + _g184, false, true) && StringFunctions.CharAt(line, position + 1 + _g184.Length) is '(')
            {
                int parenIndex = line.IndexOf('(', end);
                int closingParen = Brackets.ClosingParen(line, parenIndex);
                if (closingParen is -1)
                {
                    return;
                }
                string args = Brackets.Between(line, parenIndex, closingParen);
                if (args.Length is 0)
                {
                    if (Copyright_LorriVik_g186 is 0)
                    {
                        line = StringOperations.ReplaceRange(line, start, 1 + closingParen - start, _g185 + extra);
                        start += _g185.Length;
                        end += _g185.Length;
                        return;
                    }
                }
                else
                {
                    List<string> argList = StringFunctions.SplitTopLevel(args, ',', false);
                    if (argList.Count == Copyright_LorriVik_g186)
                    {
                        string replacementNameInstanceVar = argList[0].Trim();
                        if (DotNetBaseTypeRules.IsBaseTypeMethodCall(replacementNameInstanceVar))
                        {
                            line = StringOperations.ReplaceRange(line, start, 1 + closingParen - start, extra + " " + _g185 + " (" + replacementNameInstanceVar + (")"));
                            return;
                        }
                        line = StringOperations.ReplaceRange(line, start, 1 + closingParen - start, extra + " " + _g185 + " " + replacementNameInstanceVar);
                        return;
                    }
                }
            }
        }
    }

}
