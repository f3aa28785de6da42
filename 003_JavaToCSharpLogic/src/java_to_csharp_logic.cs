/*
 * Text helpers for generic type-argument lists and identifiers. GenericTypeHelper builds, counts,
 * strips, splits and infers lists written as "<...>" (and, when parsing, "(Of ..."), always as raw
 * text; content that contains a comma is handed to StringHelper._g1559, and bracket matching is
 * done by PatternMatchingHelperMethods. Inference pairs a call's argument text with parameter
 * descriptors and produces a "<...>" string only when every index from zero up to the highest seen
 * is filled. IdentifierHelper scans forward or backward from a position for plain or dotted
 * identifiers and classifies identifier characters. The trailing class blocks add short-named
 * forwarders to these methods.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Buffers;
using System.Diagnostics;
using System.Linq;
using System.Collections.Concurrent;

//======================= START java_to_csharp_logic.cs ==================

internal static partial class GenericTypeHelper
{

    /// <summary>
    /// Joins the entries in order with ", " inside angle brackets, e.g. ["int", "string"] gives
    /// "&lt;int, string&gt;"; null or empty input yields "" rather than "&lt;&gt;".
    /// </summary>
    public static string BuildTypeArgumentList(List<string> typeArguments)
    {
        if ((typeArguments == null) || (typeArguments.Count == 0))
            return "";

        string result = "<";
        for (int i = 0; i < typeArguments.Count; ++i)
        {
            if (i > 0)
                result += ", ";
            result += typeArguments[i];
        }
        result += ">";
        return result;
    }
    /// <summary>
    /// Acts only when the character just before endIndex is ')'; it finds the first '(' at or after
    /// startIndex and passes the text _g109 returns for that range to the overload below. Any step
    /// that fails yields "".
    /// </summary>
    public static string InferTypeArguments(string line, int startIndex, int endIndex, IReadOnlyList<VariableInfo> parameters)
    {
        if (line[endIndex - 1] == ')')
        {
            int openIndex = line.IndexOf('(', startIndex);
            if (openIndex > -1)
            {
                string arguments = PatternMatchingHelperMethods._g109(line, openIndex, endIndex - 1);
                if (arguments.Length > 0)
                    return InferTypeArguments(arguments, parameters);
            }
        }
        return "";
    }
    /// <summary>
    /// Returns a complete "&lt;...&gt;" list or "". It first gives up unless some parameter's _g635
    /// flag is set, then pairs each parameter with the argument at the same position and records
    /// one type per index taken from _g630 or from the companion index field checked beside it.
    /// </summary>
    public static string InferTypeArguments(string arguments, IReadOnlyList<VariableInfo> parameters)
    {
        bool hasGenericParameter = false;
        foreach (VariableInfo parameter in parameters)
        {
            if (parameter._g2249._g635)
            {
                hasGenericParameter = true;
                break;
            }
        }
        if (!hasGenericParameter)
            return "";

        Dictionary<int, string> inferredTypes = new();
        List<string> argumentList;
        // With no comma the whole argument text is the single entry; otherwise StringHelper._g1559
        // produces the list.
        if (arguments.IndexOf(',') == -1)
        {
            argumentList = [arguments];
        }
        else
        {
            argumentList = StringHelper._g1559(arguments, ',');
        }

        int maxIndex = -1;
        for (int i = 0; i < parameters.Count; ++i)
        {
            // Parameters carrying neither index are skipped, arguments past the list's end are
            // ignored, and _g1630 must accept the trimmed argument, supplying its type name,
            // type-argument text and suffix.
            if ((parameters[i]._g2249._g630 > -1) || (parameters[i]._g2249.Copyright_LorriVik_g631 > -1))
            {
                if ((i < argumentList.Count) && (JavaToCSharpLogic.DataTypeHelperClass._g1630(argumentList[i].Trim(), out string typeName, out string typeArguments, out string suffix)))   // see if valid type argument
                {
                    string lastTypeArgument;
                    if (typeArguments.Length > 0)
                        lastTypeArgument = GetElementTypeArgument(typeArguments);
                    else
                        lastTypeArgument = "";

                    // Under _g630 the whole argument type is recorded: typeName plus its element
                    // type argument, so "Map" with "<String, Integer>" gives "Map<Integer>". The
                    // suffix is added only when the parameter's _g423 is empty, and a later
                    // parameter mapped to the same index never overwrites the first.
                    if (parameters[i]._g2249._g630 > -1)
                    {
                        if (parameters[i]._g2249._g630 > maxIndex)
                            maxIndex = parameters[i]._g2249._g630;
                        if (!inferredTypes.ContainsKey(parameters[i]._g2249._g630))   // use the 1st encountered type argument as the inferred type
                        {
                            string inferredType = "";
                            if (lastTypeArgument.Length > 0)
                                inferredType = typeName + "<" + lastTypeArgument + ">";
                            else
                                inferredType = typeName;
                            if (parameters[i]._g423.Length == 0)
                                inferredType += suffix;
                            inferredTypes.Add(parameters[i]._g2249._g630, inferredType);
                        }
                    }
                    else if (parameters[i]._g2249.Copyright_LorriVik_g631 > -1)
                    {
                        if (parameters[i]._g2249.Copyright_LorriVik_g631 > maxIndex)
                            maxIndex = parameters[i]._g2249.Copyright_LorriVik_g631;
                        inferredTypes.TryAdd(parameters[i]._g2249.Copyright_LorriVik_g631, lastTypeArgument);
                    }
                }
            }
        }
        // Indices must run without gaps from 0 to maxIndex with non-blank types; with indices 0
        // and 2 filled but 1 missing, "" is returned instead of a partial list.
        if (maxIndex > -1)
        {
            bool complete = true;
            string result = "<";
            for (int i = 0; i <= maxIndex; ++i)
            {
                if (!inferredTypes.ContainsKey(i) || string.IsNullOrWhiteSpace(inferredTypes[i]))
                {
                    complete = false;
                    break;
                }
                else
                {
                    if (i > 0)
                        result += ", ";
                    result += inferredTypes[i];
                }
            }
            if (complete)
            {
                result += ">";
                return result;
            }
        }
        return "";
    }
    /// <summary>
    /// With _g635 set it reads from typeArguments, either by _g630 (the argument as-is) or by the
    /// companion index (wrapped as typeName&lt;...&gt;); otherwise, when typeParameters is
    /// non-empty and the companion flag is set, it looks up the entry through DeclarationRegistry
    /// by _g632 or _g633. A non-empty result gets the suffix and is split back into the three refs
    /// by _g1688._g1732.
    /// </summary>
    public static bool TryApplyTypeArgument(string typeArguments, _g629 typeInfo, string typeParameters, ref string typeName, ref string genericPart, ref string suffix, bool useAlternate = false)
    {
        if (typeInfo is null)
            return false;

        string result = "";
        if (typeInfo._g635)
        {
            if (typeArguments.Length > 0)
            {
                if (typeInfo._g630 > -1)
                    result = GetTypeArgument(typeArguments, typeInfo._g630);
                else if (typeInfo.Copyright_LorriVik_g631 > -1)
                {
                    string typeArgument = GetTypeArgument(typeArguments, typeInfo.Copyright_LorriVik_g631);
                    if (typeArgument.Length > 0)
                    {
                        string elementType = GetElementTypeArgument(genericPart);
                        // When the current element type ends in ']', the tail from the index
                        // FindStartOfGroupChain returns is carried over, so array brackets on the
                        // old element type follow the new argument.
                        if ((genericPart.Length > 0) && elementType.EndsWith(']'))
                        {
                            int bracketIndex = PatternMatchingHelperMethods.FindStartOfGroupChain(elementType, elementType.Length - 1);
                            string arrayPart = elementType.Substring(bracketIndex);
                            result = typeName + "<" + typeArgument + arrayPart + ">";
                        }
                        else
                            result = typeName + "<" + typeArgument + ">";
                    }
                }
                // The suffix is appended before re-splitting so it reaches the ref outputs.
                if (result.Length > 0)
                    result += suffix;
            }
            else
                return false;
        }
        else if ((typeParameters.Length > 0) && typeInfo.Copyright_LorriVik_g636)
        {
            if (typeInfo._g632 > -1)
            {
                // The 'Type Argument's Index' and 'Type Parameter's Index' are the same:
                if (AppCore._g28 & useAlternate)
                    result = Source.Convert.DeclarationRegistry._g2332.Copyright_LorriVik_g1666(typeParameters, typeInfo._g632);
                else
                    result = Source.Convert.DeclarationRegistry._g2332._g1665(typeParameters, typeInfo._g632);
                if (result.Length > 0)
                    result += suffix;
            }
            else if (typeInfo._g633 > -1)
            {
                string typeParameter;
                // The 'Type Argument's Index' and 'Type Parameter's Index' are NOT the same:
                if (AppCore._g28 & useAlternate)
                    typeParameter = Source.Convert.DeclarationRegistry._g2332.Copyright_LorriVik_g1666(typeParameters, typeInfo._g633);
                else
                    typeParameter = Source.Convert.DeclarationRegistry._g2332._g1665(typeParameters, typeInfo._g633);
                if (typeParameter.Length > 0)
                {
                    if (genericPart.Length > 0)
                    {
                        string elementType = GetElementTypeArgument(genericPart);
                        if (elementType.EndsWith(']'))
                        {
                            int bracketIndex = PatternMatchingHelperMethods.FindStartOfGroupChain(elementType, elementType.Length - 1);
                            string arrayPart = elementType.Substring(bracketIndex);
                            result = typeName + "<" + typeParameter + arrayPart + ">";
                        }
                        else
                            result = typeName + "<" + typeParameter + ">";
                    }
                    else
                        result = typeName + "<" + typeParameter + ">";
                    if (result.Length > 0)
                        result += suffix;
                }
                else
                    return false;
            }
            else
                return false;
        }
        else
            return false;

        // The refs are written only here, so every false return leaves typeName, genericPart and
        // suffix as they came in.
        if (result.Length > 0)
        {
            _g1688._g1732(result, out typeName, out genericPart, out suffix);
            return true;
        }
        return false;
    }
    /// <summary>
    /// For text ending in ')' whose '(' is preceded, ignoring whitespace, by '&gt;', returns the
    /// angle-bracket group in front of it including both brackets, e.g. "Foo&lt;Bar&gt;()" gives
    /// "&lt;Bar&gt;"; otherwise "".
    /// </summary>
    public static string GetTypeArgumentsBeforeParentheses(string expression)
    {
        if (expression.EndsWith(')'))
        {
            int openIndex = PatternMatchingHelperMethods.FindOpeningBracket(expression, expression.Length - 1);
            if ((openIndex > 0) && (StringHelper.PreviousNonWhitespaceChar(expression, openIndex - 1) == '>'))
            {
                int closeAngleIndex = expression.LastIndexOf('>', openIndex - 1);
                int openAngleIndex = PatternMatchingHelperMethods.FindOpeningGenericBracket(expression, closeAngleIndex);
                if (openAngleIndex > -1)
                    return expression.Substring(openAngleIndex, 1 + closeAngleIndex - openAngleIndex);
            }
        }
        return "";
    }
    /// <summary>
    /// Zero-based index into the trimmed comma-separated entries, e.g. ("&lt;K, V&gt;", 1) gives
    /// "V". A negative or out-of-range index, or text not starting with '&lt;' and ending with
    /// '&gt;', gives "".
    /// </summary>
    public static string GetTypeArgument(string typeArguments, int index)
    {
        if (typeArguments.Length == 0)
            return "";
        if (index < 0)
            return "";
        string content = GetTypeArgumentsContent(typeArguments);
        if (content.Length == 0)
            return "";
        List<string> parts;
        if (content.IndexOf(',') == -1)
        {
            parts = [content];
        }
        else
        {
            parts = StringHelper._g1559(content, ',');
        }

        if (index < parts.Count)
            return parts[index].Trim();
        else
            return "";
    }
    /// <summary>
    /// With empty typeArguments it matches name against typeParameters and sets parameterIndex;
    /// otherwise argumentIndex gets the position in typeParameters of the first parameter equal to
    /// any entry of typeArguments, not that entry's position in the list. Both outputs start at -1,
    /// and at most one is set.
    /// </summary>
    public static bool TryFindTypeParameter(IReadOnlyList<string> typeParameters, string name, string typeArguments, out int parameterIndex, out int argumentIndex)
    {
        parameterIndex = -1;
        argumentIndex = -1;
        if (typeParameters != null)
        {
            for (int i = 0; i < typeParameters.Count; ++i)
            {
                if ((typeArguments.Length == 0) && (name == typeParameters[i]))
                {
                    parameterIndex = i;
                    return true;
                }
                if (typeArguments.Length > 0)
                {
                    foreach (string typeArgument in GetTypeArguments(typeArguments))
                    {
                        if (typeArgument == typeParameters[i])
                        {
                            argumentIndex = i;
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Text that is not a '&lt;...&gt;' list gives content "", which still becomes one empty entry,
    /// so the result is never empty.
    /// </summary>
    public static IReadOnlyList<string> GetTypeArguments(string typeArguments)
    {
        List<string> result = new();
        string content = GetTypeArgumentsContent(typeArguments);
        List<string> parts;
        if (content.IndexOf(',') == -1)
        {
            parts = [content];
        }
        else
        {
            parts = StringHelper._g1559(content, ',');
        }

        foreach (string part in parts)
        {
            result.Add(part.Trim());
        }
        return result;
    }
    /// <summary>
    /// Only a leading '&lt;' is checked; the first character and the last of the trimmed length are
    /// cut off, so "&lt;A, B&gt;" counts 2, and comma-free content, including "&lt;&gt;", counts 1.
    /// </summary>
    public static int CountTypeArguments(string typeArguments)
    {
        if ((typeArguments != null) && (typeArguments.Length > 0) && (typeArguments.StartsWith('<')))
        {
            string content = typeArguments.Substring(1, typeArguments.AsSpan().Trim().Length - 2).Trim();
            if (content.IndexOf(',') == -1)
                return 1;
            return StringHelper._g1559(content, ',').Count;
        }
        return 0;
    }
    /// <summary>
    /// Cuts at the first '&lt;' and trims trailing space, so "Map &lt;K, V&gt;[]" becomes "Map";
    /// anything after the list is lost too.
    /// </summary>
    public static void RemoveTypeArguments(ref string typeName)
    {
        int angleIndex = typeName.IndexOf('<');
        if (angleIndex > -1)
            typeName = typeName.Substring(0, angleIndex).TrimEnd();
    }
    /// <summary>
    /// Finds each '&lt;' via _g1562 starting at i + 1 and removes through the index _g130 returns.
    /// A space is inserted after the group unless a space or '.' follows, so "List&lt;T&gt;x"
    /// becomes "List x" rather than "Listx", and CollapseSpaces folds any double spaces. An
    /// unmatched '&lt;' stays, and the method returns early while AppCore._g43 is set.
    /// </summary>
    public static void RemoveAllTypeArguments(ref string text)
    {
        int i = -1;
        while ((i < text.Length - 1) && ((i = StringHelper._g1562(text, '<', i + 1)) > -1))
        {
            if (AppCore._g43)
                return;

            int closeIndex = PatternMatchingHelperMethods._g130(text, i);
            if (closeIndex > -1)
            {
                bool followedByPeriod = false;
                if (closeIndex + 1 < text.Length)
                {
                    followedByPeriod = text[closeIndex + 1] == '.';
                    if ((text[closeIndex + 1] != ' ') && !followedByPeriod)
                        text = text.Insert(closeIndex + 1, " ");
                }
                text = text.Remove(i, 1 + closeIndex - i);
                StringHelper.CollapseSpaces(ref text);
            }
        }
    }
    /// <summary>
    /// A one-entry list returns its content untrimmed and a two-entry list returns the trimmed
    /// second entry, e.g. "&lt;String&gt;" gives "String" and "&lt;K, V&gt;" gives "V"; three or
    /// more entries, or text not wrapped in '&lt;' and '&gt;', give "".
    /// </summary>
    public static string GetElementTypeArgument(string typeArguments)
    {
        if ((typeArguments.Length > 0) && (typeArguments[0] == '<'))
        {
            if (!typeArguments.EndsWith('>'))
                return "";
            string content = PatternMatchingHelperMethods._g109(typeArguments, 0, typeArguments.Length - 1);
            if (content.Length > 0)
            {
                List<string> parts;
                if (content.IndexOf(',') == -1)
                {
                    parts = [content];
                }
                else
                {
                    parts = StringHelper._g1559(content, ',');
                }

                if (parts.Count == 1)
                    return content;
                else if (parts.Count == 2)
                    return parts[1].Trim().TrimEnd();
            }
        }
        return "";
    }
    /// <summary>
    /// Inner text from _g109 for a list that starts with '&lt;' and ends with '&gt;'; anything else
    /// gives "".
    /// </summary>
    public static string GetTypeArgumentsContent(string typeArguments)
    {
        if ((typeArguments.Length > 0) && (typeArguments[0] == '<'))
        {
            if (!typeArguments.EndsWith('>'))
                return "";
            return PatternMatchingHelperMethods._g109(typeArguments, 0, typeArguments.Length - 1);
        }
        return "";
    }
    /// <summary>
    /// Accepts text starting with '&lt;' or text StringExtensions._g1498 matches against "(Of ";
    /// empty or other text returns null. Every entry is trimmed, and in the "(Of " form the leading
    /// "Of " is removed from the first entry when StringHelper._g1539 finds it.
    /// </summary>
    public static IReadOnlyList<string> ParseTypeArgumentList(string text)
    {
        if (text.Length == 0)
            return null;

        bool isAngleSyntax = text[0] == '<';
        bool isOfSyntax = !isAngleSyntax && StringExtensions._g1498(text, "(Of ");
        if (!isAngleSyntax && !isOfSyntax)
            return null;

        List<string> result = new();
        List<string> parts = StringHelper._g1559(PatternMatchingHelperMethods._g109(text, 0), ',');
        for (int i = 0; i < parts.Count; ++i)
        {
            string typeArgument;
            if (isOfSyntax && (i == 0))
            {
                if (StringHelper._g1539(parts[i], 0, "Of ", true, true))
                    typeArgument = parts[i].Trim().Substring("Of ".Length);
                else
                    typeArgument = parts[i].Trim();
            }
            else
                typeArgument = parts[i].Trim();
            result.Add(typeArgument);
        }
        return result;
    }
}

public static partial class IdentifierHelper
{
    /// <summary>
    /// Any of these characters in the trimmed text makes IsValidIdentifier fail; SearchValues
    /// precomputes the set for IndexOfAny.
    /// </summary>
    private static readonly SearchValues<char> InvalidIdentifierChars = SearchValues.Create(" {}[]()=,/<>+*-;:\"^~#%&|'\\?!`".AsSpan());

    /// <summary>
    /// A start may be a letter as IsIdentifierLetter defines it, '_' or '@'; digits are allowed
    /// only after the start, in IsIdentifierChar.
    /// </summary>
    [DebuggerStepThrough]
    internal static bool IsIdentifierStartChar(char character)
    {
        if (IsIdentifierLetter(character))
            return true;
        if (character == '_')
            return true;
        if (character == '@')
            return true;
        return false;
    }
    [DebuggerStepThrough]
    internal static bool IsIdentifierChar(char character)
    {
        return IsIdentifierLetter(character) || char.IsDigit(character) || (character == '_');
    }
    /// <summary>
    /// '$' and every character above 127 count as letters with no Unicode category check, and NUL
    /// never does.
    /// </summary>
    [DebuggerStepThrough]
    internal static bool IsIdentifierLetter(char character)
    {
        if (character == 0)
            return false;
        if (character == '$')
            return true;
        if (character > 127)
            return true;    // DEV NOTE: See C# Identifier Naming Requirements: https://docs.microsoft.com/en-us/dotnet/csharp/language-reference/keywords/identifier-names#remarks
        return char.IsLetter(character);
    }
    /// <summary>
    /// Rejects empty text, a leading digit, any InvalidIdentifierChars, and an '@' past index 0
    /// unless a '.' precedes it; only the last '@' is checked, so "a@b" fails but "x.@y" passes.
    /// </summary>
    [DebuggerStepThrough]
    public static bool IsValidIdentifier(string text)
    {
        if (text.Length == 0)
            return false;
        if (char.IsDigit(text[0]))
            return false;
        int atIndex = text.LastIndexOf('@');
        if ((atIndex > 0) && (text[atIndex - 1] != '.'/*If the at sign is preceded by a period, we can ignore that*/))
            return false;
        if (text.AsSpan().Trim().IndexOfAny(InvalidIdentifierChars) > -1)
            return false;
        return true;
    }
    [DebuggerStepThrough]
    public static string GetIdentifierBefore(string text, int position = -1)
    {
        if (position == -1)
            position = text.Length - 1;
        int lastIndex = -1;
        for (int i = position; i > -1; --i)
        {
            if ((text[i] != ' ') && (text[i] != '\t') && (text[i] != '\r') && (text[i] != '\n'))
            {
                lastIndex = i;
                break;
            }
        }
        if (lastIndex == -1)
            return "";

        for (int i = lastIndex; i > -1; --i)
        {
            if (text[i] == '@')
                return text.Substring(i, 1 + lastIndex - i);
            if (!IsIdentifierLetter(text[i]) && (!char.IsDigit(text, i)) && (text[i] != '_'))
            {
                if (lastIndex > i)
                    return text.Substring(i + 1, lastIndex - i);
                return "";
            }
        }
        if (lastIndex == text.Length - 1)
            return text;
        return text.Substring(0, lastIndex + 1);
    }
    /// <summary>
    /// Like GetIdentifierBefore but continues across '.', so "x = a.b.c" gives "a.b.c". An '@' ends
    /// the scan, included, only when i &gt; 1 and no '.' precedes it; otherwise the walk goes on
    /// past it.
    /// </summary>
    [DebuggerStepThrough]
    public static string GetQualifiedIdentifierBefore(string text, int position = -1)
    {
        if (position == -1)
            position = text.Length - 1;
        int lastIndex = -1;
        for (int i = position; i > -1; --i)
        {
            if ((text[i] != ' ') && (text[i] != '\t') && (text[i] != '\r') && (text[i] != '\n'))
            {
                lastIndex = i;
                break;
            }
        }
        if (lastIndex == -1)
            return "";
        for (int i = lastIndex; i > -1; --i)
        {
            if (!IsIdentifierLetter(text[i]) && !char.IsDigit(text[i]) && (text[i] != '_'))
            {
                if (text[i] == '@')
                {
                    // check if it's not preceded by a period
                    if (i > 1 && text[i - 1] != '.')
                        return text.Substring(i, 1 + lastIndex - i);
                }
                else if (i > 0 && text[i] == '.')
                {
                    continue;
                }
                else
                {
                    if (lastIndex > i)
                        return text.Substring(i + 1, lastIndex - i);
                    return "";
                }
            }
        }
        if (lastIndex == text.Length - 1)
            return text;
        return text.Substring(0, lastIndex + 1);
    }
    /// <summary>
    /// Checks only the single character before position, so whitespace between a '.' and position
    /// gives false, and position 0 always gives false.
    /// </summary>
    [DebuggerStepThrough]
    public static bool IsPrecededByPeriod(string text, int position)
    {
        if ((position > 0) && (text[position - 1] == '.'))
            return true;
        return false;
    }
    // Overloaded to return the index of the period
    [DebuggerStepThrough]
    public static bool IsPrecededByPeriod(string text, int position, out int periodIndex)
    {
        if ((position > 0) && (text[position - 1] == '.'))
        {
            periodIndex = position - 1;
            return true;
        }
        periodIndex = -1;
        return false;
    }
    /// <summary>
    /// Skips spaces and tabs from position, requires an identifier start character, then takes
    /// letters, digits and '_' up to the first other character, e.g. ("  foo(x)", 0) gives "foo". A
    /// leading '@' is kept because it is a start character, but a later '@' ends the identifier.
    /// </summary>
    [DebuggerStepThrough]
    public static string GetIdentifierAt(string text, int position = 0)
    {
        int firstIndex = -1;
        for (int i = position; i < text.Length; ++i)
        {
            if ((text[i] != ' ') && (text[i] != '\t'))
            {
                firstIndex = i;
                break;
            }
        }
        if (firstIndex == -1)
            return "";
        if (!IsIdentifierStartChar(text[firstIndex]))
            return "";

        for (int i = firstIndex + 1; i < text.Length; ++i)
        {
            if (!IsIdentifierLetter(text[i]) && !char.IsDigit(text[i]) && (text[i] != '_'))
                return text.Substring(firstIndex, i - firstIndex);
        }
        if (firstIndex == 0)
            return text;
        return text.Substring(firstIndex);
    }
    /// <summary>
    /// Like GetIdentifierAt but runs across '.', so "a.b.c(x)" gives "a.b.c". afterPeriod lets an
    /// '@' directly after a '.' continue the name, as in "a.@if". A '.' not followed by more
    /// identifier text stays in the result, so "a.(" gives "a.".
    /// </summary>
    [DebuggerStepThrough]
    public static string GetQualifiedIdentifierAt(string text, int position = 0)
    {
        int firstIndex = -1;
        for (int i = position; i < text.Length; ++i)
        {
            if ((text[i] != ' ') && (text[i] != '\t'))
            {
                firstIndex = i;
                break;
            }
        }
        if (firstIndex == -1)
            return "";
        if (!IsIdentifierStartChar(text[firstIndex]))
            return "";

        bool afterPeriod = false;
        for (int i = firstIndex + 1; i < text.Length; ++i)
        {
            if (!IsIdentifierLetter(text[i]) && !char.IsDigit(text[i]) && (text[i] != '_'))
            {
                if (!afterPeriod || text[i] != '@')
                {
                    if (text[i] == '.')
                    {
                        afterPeriod = true;
                        continue;
                    }
                    return text.Substring(firstIndex, i - firstIndex);
                }
            }

            afterPeriod = false;
        }
        if (firstIndex == 0)
            return text;
        return text.Substring(firstIndex);
    }
    // This function removes all characters not allowed in an identifier
    [DebuggerStepThrough]
    internal static string RemoveNonIdentifierChars(string text)
    {
        string result = "";
        for (int i = 0; i < text.Length; ++i)
        {
            if (IsIdentifierLetter(text[i]) || char.IsDigit(text[i]) || (text[i] == '_'))
                result += text[i];
        }
        return result;
    }
}
//=========================== END java_to_csharp_logic.cs ===================

internal static partial class GenericTypeHelper
{
    /// <summary>
    /// These forwarders pass every argument, defaults included, straight through to the methods
    /// above.
    /// </summary>
    public static string Copyright_LorriVik_g906(string line, int startIndex, int endIndex, IReadOnlyList<VariableInfo> parameters) => InferTypeArguments(line, startIndex, endIndex, parameters);
    public static bool _g907(string typeArguments, _g629 typeInfo, string typeParameters, ref string typeName, ref string genericPart, ref string suffix, bool useAlternate = false) => TryApplyTypeArgument(typeArguments, typeInfo, typeParameters, ref typeName, ref genericPart, ref suffix, useAlternate);
}

public static partial class IdentifierHelper
{
    /// <summary>
    /// The last two forwarders both call GetQualifiedIdentifierAt.
    /// </summary>
    public static bool Copyright_LorriVik_g926(string text) => IsValidIdentifier(text);
    public static string _g928(string text, int position = -1) => GetQualifiedIdentifierBefore(text, position);
    public static bool _g929(string text, int position) => IsPrecededByPeriod(text, position);
    public static string _g930(string text, int position = 0) => GetIdentifierAt(text, position);
    public static string Copyright_LorriVik_g931(string text, int position = 0) => GetQualifiedIdentifierAt(text, position);
    public static string ElvaLin_g931(string text, int position = 0) => GetQualifiedIdentifierAt(text, position);
}
