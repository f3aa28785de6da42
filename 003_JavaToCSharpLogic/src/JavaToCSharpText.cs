/*
 * Decides whether a name found at a given index in one line of source text is a reference to a
 * particular method, field, constructor or local variable, using only the text itself plus lookups
 * in Source.Convert.DeclarationRegistry._g2332. Each Is...Reference entry point takes any
 * qualifier before the name from GetPrecedingQualifier, works out where the reference ends, and
 * then asks IsExcluded, which runs the modifier, unqualified, variable, constructor and method
 * mismatch checks in turn. IsMethodReference and IsFieldReference then also test a qualifier with
 * IsTypeQualifiedAccess or QualifierMatchesType. ParseMemberAccess and the argument-count helpers
 * split a whole member-access expression and test the shape of its trailing call or index. Two
 * static dictionaries memoise qualifier parsing across all calls and are emptied only by
 * ClearCaches.
 */
using System;
using System.Collections.Generic;

internal static partial class MemberReferenceMatcher
{
    /// <summary>
    /// Memoises ParseMemberAccess results, keyed by the trimmed expression after any trailing get
    /// call has been stripped; entries stay until ClearCaches runs, and TryAdd keeps the first
    /// entry stored for a repeated key.
    /// </summary>
    private static readonly Dictionary<string, QualifierInfo> QualifierCache = new Dictionary<string, QualifierInfo>();
    /// <summary>
    /// Memoises GetPrecedingQualifier results under the key formed by the line text followed by the
    /// position digits, so the same line and position reuse the earlier answer until ClearCaches
    /// runs.
    /// </summary>
    private static readonly Dictionary<string, string> PrecedingQualifierCache = new Dictionary<string, string>();
    /// <summary>
    /// Immutable record of one ParseMemberAccess result, so a cache hit can restore qualifier,
    /// qualification flag and member name together.
    /// </summary>
    private sealed class QualifierInfo
    {
        public bool IsQualified { get; }
        public string Qualifier { get; } = "";
        public string MemberName { get; } = "";
        public QualifierInfo(string qualifier, bool isQualified, string memberName)
        {
            Qualifier = qualifier;
            IsQualified = isQualified;
            MemberName = memberName;
        }
    }
    /// <summary>
    /// Both tables are static and keyed only by text, so entries from earlier lines remain visible
    /// to every later call until this runs.
    /// </summary>
    public static void ClearCaches()
    {
        QualifierCache.Clear();
        PrecedingQualifierCache.Clear();
    }
    /// <summary>
    /// Matches a class-level method call at position: the name must be followed by an argument
    /// list, and endPosition ends one past its closing bracket. Unlike IsMethodReference there is
    /// no qualifier-to-type check, so only IsExcluded can still reject a match once the argument
    /// list is found.
    /// </summary>
    public static bool IsClassLevelMethodReference(string line, string name, int position, out string qualifier, out int qualifierStart, out int endPosition, bool assignmentTarget, _g408 member, IReadOnlyList<VariableInfo> argumentTypes, bool checkArgumentTypes, bool relaxedMatch = false)
    {
        // When IdentifierHelper._g929 holds for the position, the name counts as qualified and a
        // qualifier must be found, otherwise the method fails with qualifierStart and endPosition
        // at -1; an unqualified name starts its reference at position itself.
        if (IdentifierHelper._g929(line, position))
        {
            qualifier = GetPrecedingQualifier(line, position);
            if (qualifier.Length > 0)
            {
                qualifierStart = StringExtensions._g1507(line, qualifier, position - 1);
            }
            else
            {
                qualifierStart = -1;
                endPosition = -1;
                return false;
            }
        }
        else
        {
            qualifier = "";
            qualifierStart = position;
        }
        int argumentsStart;
        string arguments;
        // _g1688._g1730 gives the index where the argument list starts, or -1, and returns the
        // list text in arguments, which this method does not pass on.
        argumentsStart = _g1688._g1730(line, position, name, out arguments);
        if (argumentsStart > -1)
        {
            // One past the matching bracket: a list closing at 14 gives endPosition 15. When
            // FindClosingBracket reports -1, endPosition becomes 0.
            endPosition = 1 + PatternMatchingHelperMethods.FindClosingBracket(line, argumentsStart);
        }
        else
        {
            endPosition = -1;
        }
        // Rejects both a missing argument list (-1) and an unmatched bracket (0), since neither
        // lies past the start of the name.
        if (endPosition <= position)
        {
            return false;
        }
        // IsExcluded runs in method mode with ClassLevel scope and UserCode origin, without
        // unqualified argument-type checks or invocation allowance.
        if (IsExcluded(line, position, name, qualifier, false, assignmentTarget, Field.OriginKind.UserCode, _g158.ClassLevel, member, argumentTypes, checkArgumentTypes, false, relaxedMatch, false))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Returns the text standing directly before the name at position, after reshaping a leading
    /// bracketed group and a leading Keywords._g1138 word. Every return path stores its value in
    /// PrecedingQualifierCache first.
    /// </summary>
    public static string GetPrecedingQualifier(string line, int position)
    {
        string cached;
        if (PrecedingQualifierCache.TryGetValue(line + position.ToString(), out cached))
        {
            return cached;
        }
        // _g1688._g1753 is read from position - 1, the character just before the name; the trimmed
        // result is the raw qualifier the steps below reshape.
        string expression = _g1688._g1753(line, position - 1, ElvaLin_g1686.None).Trim();
        // A leading bracket is kept whole when it closes at the very end or is followed directly
        // by a dot. Otherwise only the text after it is kept: "(Foo) bar" closes at 4, index 5 is
        // a space, so "bar" is returned.
        if (expression.StartsWith('('))
        {
            int closeIndex = PatternMatchingHelperMethods.FindClosingBracket(expression, 0);
            if (closeIndex == expression.Length - 1)
            {
                PrecedingQualifierCache.TryAdd(line + position.ToString(), expression);
                return expression;
            }
            if (expression[closeIndex + 1] == '.')
            {
                PrecedingQualifierCache.TryAdd(line + position.ToString(), expression);
                return expression;
            }
            expression = expression[(closeIndex + 1)..].TrimStart();
            PrecedingQualifierCache.TryAdd(line + position.ToString(), expression);
            return expression;
        }
        // When StringExtensions._g1498 holds for the text and Keywords._g1138 plus a space, that
        // word and its space are cut off and the remainder is returned.
        if (StringExtensions._g1498(expression, Keywords._g1138 + " "))
        {
            expression = expression[(Keywords._g1138.Length + 1)..];
        }
        PrecedingQualifierCache.TryAdd(line + position.ToString(), expression);
        return expression;
    }
    /// <summary>
    /// Turns a qualifier into a _g422 type description, or null. Generic arguments are split off
    /// first so the registry lookup can use the base name and argument count; a registry hit also
    /// sets isKnownType. Otherwise DataTypeHelperClass._g1630 parses the whole qualifier as a
    /// fallback.
    /// </summary>
    public static _g422 ResolveQualifierType(string qualifier, out bool isKnownType)
    {
        isKnownType = false;
        string baseName, typeArguments;
        int typeArgumentCount;
        // For "Map<K, V>" the '<' is at 3, so baseName is "Map", typeArguments is "<K, V>" and
        // CountTypeArguments supplies the count for the lookup. A trailing '>' with no '<' gives
        // null.
        if (qualifier.EndsWith('>'))
        {
            int angleIndex = qualifier.IndexOf('<');
            if (angleIndex == -1)
            {
                return null;
            }
            baseName = qualifier[..angleIndex].TrimEnd();
            typeArguments = qualifier[angleIndex..];
            typeArgumentCount = GenericTypeHelper.CountTypeArguments(typeArguments);
        }
        else
        {
            baseName = qualifier;
            typeArguments = "";
            typeArgumentCount = 0;
        }
        bool isSpecialName = false;
        // isSpecialName blocks the registry lookup below. A name holding '.' (or, when
        // ProductInfo._g75 is set, "::" or "->") is special only if _g1498 holds for it with
        // Keywords._g1140 or Keywords.ElvaLin_g1141; other names are special when the registry's
        // _g1640 or _g1634 accepts them.
        if (baseName.Contains('.') || ProductInfo._g75 && (baseName.Contains("::") || baseName.Contains("->")))
        {
            if (StringExtensions._g1498(baseName, Keywords._g1140) || StringExtensions._g1498(baseName, Keywords.ElvaLin_g1141))
            {
                isSpecialName = true;
            }
        }
        else if (Source.Convert.DeclarationRegistry._g2332._g1640(baseName) || Source.Convert.DeclarationRegistry._g2332._g1634(baseName))
        {
            isSpecialName = true;
        }
        EnumTypeInfo knownType;
        // The lookup uses the base name and the type-argument count together, so "List" and
        // "List<T>" can resolve differently; the result keeps the original type-argument text and
        // an empty suffix.
        if (!isSpecialName && Source.Convert.DeclarationRegistry._g2332._g1615(baseName, typeArgumentCount, out knownType))
        {
            isKnownType = true;
            return new _g422(knownType._g1459, typeArguments, "");
        }
        string typeName, genericPart, suffix;
        // Fallback parse of the full qualifier; GetFullTypeName gets arity 0 without a generic
        // part and the counted arguments otherwise, and the parsed suffix is kept in the result.
        if (JavaToCSharpLogic.DataTypeHelperClass._g1630(qualifier, out typeName, out genericPart, out suffix, false, AppCore._g28))
        {
            if (genericPart.Length == 0)
            {
                return new _g422(JavaToCSharpLogic.DataTypeHelperClass.GetFullTypeName(typeName, 0), genericPart, suffix);
            }
            int arity = GenericTypeHelper.CountTypeArguments(genericPart);
            return new _g422(JavaToCSharpLogic.DataTypeHelperClass.GetFullTypeName(typeName, arity), genericPart, suffix);
        }
        return null;
    }
    /// <summary>
    /// Main test for a method reference at position. It finds the qualifier and end of the
    /// reference, refuses bare names in Global scope, runs IsExcluded, and for qualified
    /// class-level or global references checks that the qualifier fits typeName. Any exception from
    /// these steps is reported as no match.
    /// </summary>
    public static bool IsMethodReference(string line, string name, int position, _g158 scope, string typeName, int typeArity, IReadOnlyList<string> typeParameters, out string qualifier, out int qualifierStart, out int endPosition, out string arguments, bool skipTypeCheck, string currentTypeName, _g408 member, bool assignmentTarget, Field.OriginKind origin, IReadOnlyList<VariableInfo> argumentTypes, bool checkArgumentTypes, bool checkUnqualifiedArgumentTypes, bool relaxedMatch = false, bool allowInvocation = false)
    {
        if (IdentifierHelper._g929(line, position))
        {
            qualifier = GetPrecedingQualifier(line, position);
            if (qualifier.Length > 0)
            {
                qualifierStart = StringExtensions._g1507(line, qualifier, position - 1);
                // A qualifier that cannot be located ends the test, because the exclusion checks
                // index the line from qualifierStart.
                if (qualifierStart == -1)
                {
                    endPosition = -1;
                    arguments = "";
                    return false;
                }
            }
            else
            {
                qualifierStart = -1;
                endPosition = -1;
                arguments = "";
                return false;
            }
        }
        else
        {
            qualifier = "";
            qualifierStart = position;
        }
        // A member with _g412 set ends right after its name and needs no argument list; any other
        // member must be followed by a bracketed list, and endPosition lands one past its close.
        if (member != null && member._g412)
        {
            endPosition = position + name.Length;
            arguments = "";
        }
        else
        {
            int argumentsStart = _g1688._g1730(line, position, name, out arguments);
            if (argumentsStart > -1)
            {
                endPosition = 1 + PatternMatchingHelperMethods.FindClosingBracket(line, argumentsStart);
            }
            else
            {
                endPosition = -1;
            }
        }
        // Rejects a missing or unmatched argument list, as in IsClassLevelMethodReference.
        if (endPosition <= position)
        {
            return false;
        }
        // In Global scope only qualified references can match, so a bare name returns false before
        // any exclusion work.
        if ((qualifier.Length == 0) && (scope == _g158.Global))
        {
            return false;
        }
        try
        {
            if (IsExcluded(line, position, name, qualifier, false, assignmentTarget, origin, scope, member, argumentTypes, checkArgumentTypes, checkUnqualifiedArgumentTypes, relaxedMatch, allowInvocation))
            {
                return false;
            }
            // The qualifier check is skipped for members with ElvaLin_g411 set and for Local
            // scope. With no typeName, IsTypeQualifiedAccess decides; with one,
            // QualifierMatchesType must accept the qualifier unless skipTypeCheck is set, using
            // member._g413 as the static flag.
            if ((qualifier.Length > 0) && ((member == null) || (!member.ElvaLin_g411)) && ((scope == _g158.ClassLevel) || (scope == _g158.Global)))
            {
                if (typeName.Length == 0)
                {
                    if (IsTypeQualifiedAccess(line, qualifier, name, position))
                    {
                        return false;
                    }
                }
                else
                {
                    bool isStatic = member != null && member._g413;
                    if (!skipTypeCheck && !QualifierMatchesType(scope, typeName, typeArity, typeParameters, isStatic, qualifier, currentTypeName, origin, member))
                    {
                        return false;
                    }
                }
            }
        }
        catch (Exception)
        {
            // Any exception thrown by the checks above becomes a false result instead of reaching
            // the caller.
            return false;
        }
        return true;
    }
    /// <summary>
    /// Field counterpart of IsMethodReference: the reference ends right after the name, IsExcluded
    /// runs in variable mode with no member or argument types, and a qualified reference is
    /// type-checked in every non-Global scope, using the caller's isStatic flag.
    /// </summary>
    public static bool IsFieldReference(string line, string name, int position, _g158 scope, bool isStatic, string typeName, int typeArity, IReadOnlyList<string> typeParameters, out string qualifier, out int qualifierStart, out int endPosition, bool skipTypeCheck, string currentTypeName, bool assignmentTarget, Field.OriginKind origin, bool allowInvocation = false)
    {
        if (IdentifierHelper._g929(line, position))
        {
            qualifier = GetPrecedingQualifier(line, position);
            if (qualifier.Length > 0)
            {
                qualifierStart = StringExtensions._g1507(line, qualifier, position - 1);
                if (qualifierStart == -1)
                {
                    endPosition = -1;
                    return false;
                }
            }
            else
            {
                qualifierStart = -1;
                endPosition = -1;
                return false;
            }
        }
        else
        {
            qualifier = "";
            qualifierStart = position;
        }
        endPosition = position + name.Length;
        if ((qualifier.Length == 0) && (scope == _g158.Global))
        {
            return false;
        }
        try
        {
            if (IsExcluded(line, position, name, qualifier, true, assignmentTarget, origin, scope, null, null, false, false, false, allowInvocation))
            {
                return false;
            }
            if (qualifier.Length > 0)
            {
                if (typeName.Length == 0)
                {
                    if (IsTypeQualifiedAccess(line, qualifier, name, position))
                    {
                        return false;
                    }
                }
                else if (!skipTypeCheck && !QualifierMatchesType(scope, typeName, typeArity, typeParameters, isStatic, qualifier, currentTypeName, origin, null))
                {
                    return false;
                }
            }
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// A local has no qualifier, so IsExcluded with Local scope and an empty qualifier alone
    /// decides; no qualifier or end position is reported.
    /// </summary>
    public static bool IsLocalVariableReference(string line, string name, int position, bool assignmentTarget, bool allowInvocation = false)
    {
        if (IsExcluded(line, position, name, "", true, assignmentTarget, Field.OriginKind.UserCode, _g158.Local, null, null, false, false, false, allowInvocation))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// True when the word just before an unqualified name is a reserved C# keyword from the listed
    /// set, which IsExcluded treats as disqualifying. Keywords._g1138 also counts when it is
    /// reserved, except for members with ElvaLin_g411 set.
    /// </summary>
    private static bool IsPrecededByModifier(string line, string previousWord, _g408 member, string name, int position)
    {
        if (Keywords.IsReservedCSharpKeyword(previousWord))
        {
            if (((member == null) || (!member.ElvaLin_g411)) && (previousWord == Keywords._g1138))
            {
                return true;
            }
            switch (previousWord)
            {
                case "private":
                case "public":
                case "static":
                case "protected":
                case "internal":
                case "abstract":
                case "const":
                    return true;
                default:
                    if ((previousWord == "readonly") || (previousWord == "as") || (previousWord == "is") || (previousWord == "sealed") || (previousWord == "override"))
                    {
                        return true;
                    }
                    break;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns true when the text around the name cannot be a use of member, mixing position checks
    /// on the qualifier with argument-count and argument-type checks. For a member with _g412
    /// unset, _g415 = 2, ElvaLin_g416 = 1 and _g417 unset, "f(a, b, c)" has 3 arguments and fails,
    /// "f()" has 0 and fails, and "f(a)" goes on to the type check.
    /// </summary>
    private static bool IsMethodMismatch(string line, _g408 member, int position, int qualifierStart, string name, string qualifier, char nextChar, int endIndex, IReadOnlyList<VariableInfo> argumentTypes, bool allowInvocation, bool relaxedMatch, bool checkArgumentTypes, bool checkUnqualifiedArgumentTypes, _g158 scope)
    {
        // For a qualified reference to a member with none of _g412, _g410 and ElvaLin_g411 set,
        // any text before the qualifier is a mismatch, unless _g1500 holds for "->" or "=>", or
        // the text holds a '(' and _g1495 gives "for(".
        if (qualifierStart > 0)
        {
            if (!member._g412 && !member._g410 && !member.ElvaLin_g411)
            {
                string precedingText = line[..qualifierStart].Trim();
                if ((precedingText.Length > 0) && !StringExtensions._g1500(precedingText, "->") && !StringExtensions._g1500(precedingText, "=>"))
                {
                    if ((precedingText.IndexOf('(') <= -1) || !(StringExtensions._g1495(precedingText) == "for("))
                    {
                        return true;
                    }
                }
            }
            // Members without ElvaLin_g411 are also rejected when StringHelper._g1540 finds
            // Keywords._g1138 at the character before the qualifier.
            if ((!member.ElvaLin_g411) && StringHelper._g1540(line, qualifierStart - 1, Keywords._g1138, true, true))
            {
                return true;
            }
        }
        if (!member._g414 && member._g415 == 0) // a member without parameters (_g415: the parameter count before any varargs)
        {
            // For a parameterless member, a following '(' is a mismatch when _g412 is set or the
            // brackets hold any text. Without '(' the member must have _g412 set, and the registry
            // then rules out names it recognises.
            if (nextChar == '(')
            {
                if (member._g412)
                {
                    return true;
                }
                int openIndex = line.IndexOf('(', position);
                if (PatternMatchingHelperMethods._g109(line, openIndex).Length > 0)
                {
                    return true;
                }
            }
            else
            {
                if (!member._g412)
                {
                    return true;
                }
                if (qualifier.Length > 0)
                {
                    // The qualified text runs from qualifierStart to endIndex: for "a.size" with a
                    // at 0 and size at 2, endIndex is 6 and the text is "a.size".
                    string qualifiedText = line.Substring(qualifierStart, endIndex - qualifierStart);
                    if (Source.Convert.DeclarationRegistry._g2332._g1663(qualifiedText))
                    {
                        return true;
                    }
                }
                else
                {
                    if (Source.Convert.DeclarationRegistry._g2332._g1634(name))
                    {
                        return true;
                    }
                    bool isKnown;
                    if (Source.Convert.DeclarationRegistry._g2332._g1640(name, out isKnown))
                    {
                        return true;
                    }
                }
            }
        }
        // forceCheck stays false, so this block runs only for members with _g412 unset.
        bool forceCheck = false;
        if ((!member._g412) | (forceCheck))
        {
            // A name at the very end of the line leaves no room for arguments and is a mismatch,
            // as is a name for which _g1730 finds no argument list.
            if (line.Length > endIndex)
            {
                int argumentsStart;
                string arguments;
                argumentsStart = _g1688._g1730(line, position, name, out arguments);
                if (argumentsStart > -1)
                {
                    if (member._g415 > 0)
                    {
                        string argumentList = PatternMatchingHelperMethods._g109(line, argumentsStart);
                        int argumentCount;
                        // An empty list counts as zero arguments; otherwise the count is the
                        // number of pieces StringHelper._g1559 returns when splitting on commas.
                        if (argumentList.Length == 0)
                        {
                            argumentCount = 0;
                        }
                        else
                        {
                            argumentCount = StringHelper._g1559(argumentList, ',', false).Count;
                        }
                        // A count below ElvaLin_g416 is a mismatch whatever _g417 says.
                        if ((argumentCount < member.ElvaLin_g416))
                        {
                            return true;
                        }
                        // Extra arguments pass only when _g417 is set. For an in-range count with
                        // argumentTypes given, types are compared only if checkArgumentTypes is
                        // set, or the reference is unqualified with checkUnqualifiedArgumentTypes
                        // set, and only for a non-empty list.
                        if ((argumentCount > member._g415))
                        {
                            if (!member._g417)
                            {
                                return true;
                            }
                        }
                        else if (argumentTypes != null)
                        {
                            if (checkArgumentTypes || (checkUnqualifiedArgumentTypes && (qualifier.Length == 0)))
                            {
                                if (argumentList.Length > 0)
                                {
                                    if (Source.Convert.MemberOverloadHelper.IsArgumentMismatch(StringHelper._g1559(argumentList, ',', false), member, argumentTypes))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                    // When _g410 is unset, a call whose closing bracket is directly followed by
                    // '.' is a mismatch; whitespace between them is not skipped.
                    if (!member._g410 && !forceCheck)
                    {
                        int closeIndex = PatternMatchingHelperMethods.FindClosingBracket(line, argumentsStart);
                        if (closeIndex > -1)
                        {
                            if ((closeIndex + 1 < line.Length) && (line[closeIndex + 1] == '.'))
                            {
                                return true;
                            }
                        }
                    }
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Rules out a variable use at this position. A following '(' is a mismatch unless
    /// allowInvocation is set. Unqualified class-level names accepted by the registry's _g1634 are
    /// also mismatches.
    /// </summary>
    private static bool IsVariableMismatch(string line, char nextChar, bool allowInvocation, int position, int qualifierStart, string qualifier, string name, _g158 scope)
    {
        if (nextChar == '(')
        {
            if (allowInvocation)
            {
                int openIndex = line.IndexOf('(', position);
                int closeIndex = PatternMatchingHelperMethods.FindClosingBracket(line, openIndex);
                if (closeIndex > -1)
                {
                    if (PatternMatchingHelperMethods._g109(line, openIndex, closeIndex).Length > 0)
                    {
                        // With invocation allowed, a call with non-empty arguments is still a
                        // mismatch when the slice from qualifierStart through the end index from
                        // _g128 is as long as the whole trimmed line; only the two lengths are
                        // compared, not their text.
                        int expressionEnd = PatternMatchingHelperMethods._g128(line, openIndex);
                        ReadOnlySpan<char> span = line.AsSpan()[(qualifierStart)..(1 + expressionEnd)];
                        int length = span.Length;
                        span = line.AsSpan().Trim();
                        if (length == span.Length)
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                return true;
            }
        }
        if ((qualifier.Length == 0) && (scope == _g158.ClassLevel))
        {
            if (Source.Convert.DeclarationRegistry._g2332._g1634(name))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Looks at the text on both sides of an unqualified name for shapes that rule it out; any hit
    /// returns true. For non-variables it applies only to members with _g412 set.
    /// </summary>
    private static bool IsUnqualifiedMismatch(string line, _g408 member, bool isVariable, char nextChar, int position, string name, int endIndex, string previousWord)
    {
        if (!isVariable)
        {
            if ((member == null) || !member._g412)
            {
                return false;
            }
        }
        EnumTypeInfo knownType;
        string precedingText;
        char precedingChar;
        // A name the registry knows as a type, followed by '.', is a mismatch when that type's
        // _g1460 accepts the word after the dot.
        if ((nextChar == '.') && Source.Convert.DeclarationRegistry._g2332._g1615(name, out knownType))
        {
            string nextWord = IdentifierHelper._g930(line, endIndex + 1);
            if (nextWord.Length > 0)
            {
                if (knownType._g1460(nextWord))
                {
                    return true;
                }
            }
        }
        if (position > 1)
        {
            if (LineFormatting.IsCast(line, name, position))
            {
                return true;
            }
        }
        // At the start of the line precedingText is empty and precedingChar is '\0', so the
        // bracket tests below cannot match there.
        if (position > 0)
        {
            precedingText = line[..position].TrimEnd();
            precedingChar = StringHelper.PreviousNonWhitespaceChar(line, position - 1);
        }
        else
        {
            precedingText = "";
            precedingChar = '\0';
        }
        // A variable right after a '(' that _g1540 matches against "foreach (" is excluded.
        if (isVariable && (precedingChar == '(') && StringHelper._g1540(precedingText, precedingText.Length - 1, "foreach (", false, true))
        {
            return true;
        }
        if (endIndex < line.Length)
        {
            // A name next to '<', ',' or '>' is excluded when _g119 places it inside angle
            // brackets and the previous character is '<' or ','; in "Map<Key, Value>" both Key and
            // Value fit, given that _g119 reports them.
            if ((nextChar == '>') || (nextChar == ',') || (nextChar == '<'))
            {
                if (position > 0)
                {
                    if (PatternMatchingHelperMethods._g119(line, position, BracketType.Angle) && ((precedingChar == '<') || (precedingChar == ',')))
                    {
                        return true;
                    }
                }
            }
            else if (nextChar == ')')
            {
                if (position > 0)
                {
                    // A name wrapped in brackets and followed by an identifier that is not a
                    // reserved keyword is excluded, as in "(Foo) bar"; closeIndex is the first ')'
                    // at or after endIndex.
                    if (precedingChar == '(')
                    {
                        int closeIndex = line.IndexOf(')', endIndex);
                        if (closeIndex + 1 < line.Length)
                        {
                            if (IdentifierHelper.IsIdentifierStartChar(StringHelper.NextNonWhitespaceChar(line, closeIndex + 1)))
                            {
                                if (!Keywords.IsReservedCSharpKeyword(IdentifierHelper.ElvaLin_g931(line, closeIndex + 1)))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
        }
        // A name passed directly to typeof( is excluded, but not when that typeof is preceded by
        // '.'.
        if (position > 1)
        {
            if ((StringHelper.PreviousNonWhitespaceChar(line, position - 1) == '('))
            {
                if (StringHelper._g1540(line, position - 1, "typeof(", false, true))
                {
                    if (!StringHelper._g1540(line, position - 1, ".typeof(", false, true))
                    {
                        return true;
                    }
                }
            }
        }
        if (position > 1 && endIndex < line.Length)
        {
            // The dot must sit exactly at endIndex, with no whitespace skipped, before _g1539
            // checks for ".class".
            if (line[endIndex] == '.')
            {
                if (StringHelper._g1539(line, endIndex, ".class", false, true))
                {
                    return true;
                }
            }
        }
        // With no word before the name, a following word excludes it, as in "Foo bar", unless that
        // word is instanceof, is, as, in or switch; an empty word from ElvaLin_g931 also excludes
        // it.
        if (position > 1)
        {
            if (previousWord.Length == 0)
            {
                if (IdentifierHelper.IsIdentifierLetter(nextChar))
                {
                    string nextWord = IdentifierHelper.ElvaLin_g931(line, endIndex);
                    if (nextWord.Length == 0)
                    {
                        return true;
                    }
                    bool isOperatorWord = false;
                    if (!isOperatorWord)
                    {
                        if ((nextWord == "instanceof") || (nextWord == "is"))
                        {
                            isOperatorWord = true;
                        }
                    }
                    if (!isOperatorWord)
                    {
                        if ((nextWord == "is") || (nextWord == "as") || (nextWord == "in") || (nextWord == "switch"))
                        {
                            isOperatorWord = true;
                        }
                    }
                    if (!isOperatorWord)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// A constructor reference needs Keywords._g1138 as the word before it. With no word before,
    /// only a name equal to Keywords._g1140 or Keywords.ElvaLin_g1141 can pass, and only when
    /// StringHelper._g1539 accepts it at the start of the line.
    /// </summary>
    private static bool IsConstructorMismatch(string line, string previousWord, string name)
    {
        if (previousWord.Length == 0)
        {
            if ((name == Keywords._g1140) || (name == Keywords.ElvaLin_g1141))
            {
                if (!StringHelper._g1539(line, 0, name, true, true))
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }
        else if (previousWord != Keywords._g1138)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Deletes a generic argument list that follows the name so later checks see the call bracket
    /// next. For "foo&lt;T&gt;(x)" with endIndex 3, '&lt;' is at 3, _g130 gives 5, and 3 characters
    /// go, leaving "foo(x)". Only IsExcluded's own copy of the line changes, and indexes before
    /// endIndex stay valid.
    /// </summary>
    private static bool RemoveTypeArguments(ref string line, int endIndex, char nextChar)
    {
        if (endIndex < line.Length)
        {
            if (nextChar == '<')
            {
                int openIndex = line.IndexOf('<', endIndex);
                int closeIndex = PatternMatchingHelperMethods._g130(line, openIndex);
                if (closeIndex > -1)
                {
                    line = line.Remove(openIndex, 1 + closeIndex - openIndex);
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Central veto used by every Is...Reference method: true means the name at position is not the
    /// wanted reference. It strips type arguments, applies the assignment-target rules, finds the
    /// previous word and qualifier start, then runs the bare-name checks and the variable,
    /// constructor or method checks. A non-variable with no member is rejected only by type
    /// arguments, the assignment rules or a preceding modifier.
    /// </summary>
    public static bool IsExcluded(string line, int position, string name, string qualifier, bool isVariable, bool assignmentTarget, Field.OriginKind origin, _g158 scope, _g408 member, IReadOnlyList<VariableInfo> argumentTypes, bool checkArgumentTypes, bool checkUnqualifiedArgumentTypes, bool relaxedMatch = false, bool allowInvocation = false)
    {
        int endIndex = position + name.Length;
        char nextChar = StringHelper.NextNonWhitespaceChar(line, endIndex);
        if (!isVariable && RemoveTypeArguments(ref line, endIndex, nextChar))
        {
            // Explicit type arguments rule out a null member and members with _g412 set; other
            // members need _g418 or ElvaLin_g411 set, and nextChar is then re-read from the
            // shortened line.
            if ((member == null) || (member._g412))
            {
                return true;
            }
            if ((!member._g418) && (!member.ElvaLin_g411))
            {
                return true;
            }
            nextChar = StringHelper.NextNonWhitespaceChar(line, endIndex);
        }
        // For a variable target, when StringHelper._g1562 finds '=', a name before it must be
        // followed by '=' or ','; "x = 1" keeps x, while in "a[x] = 1" x is followed by ']' and is
        // excluded. With no '=', only end of line ('\0'), ';' or ',' may follow. A non-variable
        // target must stand after the '='.
        if (assignmentTarget)
        {
            if (isVariable)
            {
                int equalsIndex = StringHelper._g1562(line, '=', 0);
                if (equalsIndex > -1)
                {
                    if ((position < equalsIndex) && (nextChar != '=') && (nextChar != ','))
                    {
                        return true;
                    }
                }
                else
                {
                    switch (nextChar)
                    {
                        case '\0':
                        case ';':
                            break;
                        default:
                            if (nextChar != ',')
                            {
                                return true;
                            }
                            break;
                    }
                }
            }
            else
            {
                int equalsIndex = StringHelper._g1562(line, '=', 0);
                if ((equalsIndex == -1) || (position < equalsIndex))
                {
                    return true;
                }
            }
        }
        string previousWord;
        int qualifierStart;
        // previousWord is only looked up past the first two characters. For a qualified name it is
        // the word before the qualifier, and only for members with ElvaLin_g411 set, which
        // IsConstructorMismatch then reads.
        if (position > 1)
        {
            if (qualifier.Length > 0)
            {
                qualifierStart = StringExtensions._g1507(line, qualifier, position - 1);
                if ((member != null) && member.ElvaLin_g411)
                {
                    previousWord = IdentifierHelper._g928(line, qualifierStart - 1);
                }
                else
                {
                    previousWord = "";
                }
            }
            else
            {
                previousWord = IdentifierHelper._g928(line, position - 1);
                qualifierStart = position;
            }
        }
        else
        {
            previousWord = "";
            qualifierStart = position;
        }
        // Bare names must get past the modifier check and IsUnqualifiedMismatch before the
        // kind-specific checks run.
        if (qualifier.Length == 0)
        {
            if (previousWord.Length > 0)
            {
                if (IsPrecededByModifier(line, previousWord, member, name, position))
                {
                    return true;
                }
            }
            if (IsUnqualifiedMismatch(line, member, isVariable, nextChar, position, name, endIndex, previousWord))
            {
                return true;
            }
        }
        if (isVariable)
        {
            if (IsVariableMismatch(line, nextChar, allowInvocation, position, qualifierStart, qualifier, name, scope))
            {
                return true;
            }
        }
        else if (member != null)
        {
            // Members with ElvaLin_g411 set must pass the constructor check and then, like other
            // members, the method checks.
            if (member.ElvaLin_g411)
            {
                if (IsConstructorMismatch(line, previousWord, name))
                {
                    return true;
                }
            }
            if (IsMethodMismatch(line, member, position, qualifierStart, name, qualifier, nextChar, endIndex, argumentTypes, allowInvocation, relaxedMatch, checkArgumentTypes, checkUnqualifiedArgumentTypes, scope))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Splits an expression into qualifier and member name. A trailing ".get(...)" call is stripped
    /// first and reported in isGetCall, which is worked out on every call, while the other three
    /// outputs may come from QualifierCache. Early exits for empty text, a non-identifier start or
    /// unmatched brackets leave those outputs empty and store nothing.
    /// </summary>
    public static void ParseMemberAccess(ref string expression, out string memberName, out string qualifier, out bool isQualified, out bool isGetCall)
    {
        memberName = "";
        qualifier = "";
        isQualified = false;
        isGetCall = false;
        expression = expression.Trim();
        if (expression.Length == 0)
        {
            return;
        }
        isGetCall = StripGetCall(ref expression);
        char firstChar = expression[0];
        if (!IdentifierHelper.IsIdentifierStartChar(firstChar) && firstChar != '(')
        {
            return;
        }
        string text;
        QualifierInfo cached;
        int dotIndex;
        // A leading bracketed group followed by an identifier, as in "(Foo) bar", is not split and
        // returns empty outputs.
        if (firstChar == '(')
        {
            int closeIndex = PatternMatchingHelperMethods.FindClosingBracket(expression, 0);
            if (closeIndex > -1)
            {
                if (closeIndex < expression.Length - 1)
                {
                    if (IdentifierHelper.IsIdentifierStartChar(StringHelper.NextNonWhitespaceChar(expression, closeIndex + 1)))
                    {
                        return;
                    }
                }
            }
        }
        text = expression;
        if (QualifierCache.TryGetValue(expression, out cached))
        {
            qualifier = cached.Qualifier;
            isQualified = cached.IsQualified;
            memberName = cached.MemberName;
            return;
        }
        // A trailing index group, then a trailing call bracket, then a trailing generic list are
        // cut off so the last dot can separate qualifier and member; "a.b(x)" is reduced to "a.b".
        // An index or call bracket whose start is not above 0 ends parsing without caching.
        if (text.EndsWith(']'))
        {
            int bracketIndex = PatternMatchingHelperMethods.FindStartOfGroupChain(text, text.Length - 1);
            if (bracketIndex > 0)
            {
                text = text[..bracketIndex].TrimEnd();
            }
            else
            {
                return;
            }
        }
        if (text.EndsWith(')'))
        {
            int parenIndex = PatternMatchingHelperMethods.FindOpeningBracket(text, text.Length - 1);
            if (parenIndex > 0)
            {
                text = text[..parenIndex].TrimEnd();
            }
            else
            {
                return;
            }
        }
        if (text.Length > 0)
        {
            if (text.EndsWith('>'))
            {
                int angleIndex = PatternMatchingHelperMethods.FindOpeningGenericBracket(text, text.Length - 1);
                if (angleIndex > -1)
                {
                    text = text[..angleIndex].TrimEnd();
                }
            }
        }
        // The part after the dot is used only if _g1754, read from the dot, yields exactly that
        // part; memberName is then the identifier at its start and the qualifier comes from _g1753
        // before the dot.
        dotIndex = StringHelper._g1567(text, '.', -1);
        if (dotIndex > -1)
        {
            string lastPart = text[(dotIndex + 1)..];
            if (_g1688._g1754(text, dotIndex, ElvaLin_g1686.None) == lastPart)
            {
                memberName = IdentifierHelper._g930(lastPart, 0);
                qualifier = _g1688._g1753(text, dotIndex, ElvaLin_g1686.None);
                if (qualifier.Length > 0)
                {
                    int qualifierLength = qualifier.Length;
                    ReadOnlySpan<char> prefix = text.AsSpan()[..dotIndex];
                    // A qualifier shorter than the whole text before the dot means more precedes
                    // it; the member name is then dropped and the result cached with isQualified
                    // still false.
                    if (qualifierLength < prefix.Length)
                    {
                        memberName = "";
                        QualifierCache.TryAdd(expression, new QualifierInfo(qualifier, isQualified, memberName));
                        return;
                    }
                    isQualified = true;
                    if ((qualifier[0] == '(') && (StringHelper.NextNonWhitespaceChar(qualifier, 0) != '('))
                    {
                        int closeIndex = PatternMatchingHelperMethods.FindClosingBracket(qualifier, 0);
                        if ((closeIndex > -1) && (closeIndex != qualifier.Length - 1))
                        {
                            if (closeIndex + 1 < qualifier.Length)
                            {
                                qualifier = qualifier[(closeIndex + 1)..].Trim();
                            }
                        }
                    }
                }
            }
        }
        else if (_g1688._g1754(text, -1, ElvaLin_g1686.None) == text)
        {
            memberName = IdentifierHelper._g930(text, 0);
        }
        // The unqualified case is cached too: with no dot, memberName is filled only when _g1754
        // returns the whole text.
        QualifierCache.TryAdd(expression, new QualifierInfo(qualifier, isQualified, memberName));
    }
    /// <summary>
    /// Removes a final ".get(...)" call and reports whether it did. The call bracket must close at
    /// the end of the text, _g1540 must find ".get" just before it, and the cut is made where
    /// _g1507 places ".get".
    /// </summary>
    private static bool StripGetCall(ref string expression)
    {
        if (expression.Length > 0)
        {
            if (expression.EndsWith(')'))
            {
                int openIndex = PatternMatchingHelperMethods.FindOpeningBracket(expression, expression.Length - 1);
                if (openIndex > -1)
                {
                    if (StringHelper._g1540(expression, openIndex - 1, ".get", false, true))
                    {
                        int getIndex = StringExtensions._g1507(expression, ".get", openIndex);
                        expression = expression[..getIndex];
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Checks the call at the end of an expression against a parameter range. The text must end in
    /// a bracketed call; an empty list needs minArguments 0, a non-empty one needs maxArguments
    /// above 0 and a comma-split count within the limits, extra arguments passing only with
    /// isVariadic. For "f(a, b, c)" with max 2 and min 1, the count 3 fails unless variadic.
    /// </summary>
    public static bool HasMatchingArgumentCount(string expression, int maxArguments, int minArguments, bool isVariadic, out bool isIndexed)
    {
        isIndexed = false;
        if (expression.Length == 0)
        {
            return false;
        }
        if (expression.EndsWith(']'))
        {
            int bracketIndex = PatternMatchingHelperMethods.FindStartOfGroupChain(expression, expression.Length - 1);
            if (bracketIndex > 0)
            {
                expression = expression[..bracketIndex].TrimEnd();
            }
            // isIndexed is set even when FindStartOfGroupChain gives no start above 0 and the text
            // is left unchanged.
            isIndexed = true;
        }
        if (expression.EndsWith(')'))
        {
            int openIndex = PatternMatchingHelperMethods.FindOpeningBracket(expression, expression.Length - 1);
            if (openIndex == -1)
            {
                return false;
            }
            string argumentList = PatternMatchingHelperMethods._g109(expression, openIndex);
            if (argumentList.Length == 0)
            {
                if (minArguments > 0)
                {
                    return false;
                }
            }
            else
            {
                if (maxArguments == 0)
                {
                    return false;
                }
                List<string> arguments = StringHelper._g1559(argumentList, ',', false);
                if (arguments.Count < minArguments)
                {
                    return false;
                }
                if (arguments.Count > maxArguments)
                {
                    if (!isVariadic)
                    {
                        return false;
                    }
                }
            }
        }
        else
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// After any trailing index group is removed, a call form is accepted only when memberName
    /// passes _g1498 with "get" or "Get", while text not ending in ')' is accepted outright; empty
    /// text is rejected.
    /// </summary>
    public static bool IsGetterAccess(string expression, string memberName, out bool isIndexed)
    {
        isIndexed = false;
        if (expression.Length == 0)
        {
            return false;
        }
        if (expression.EndsWith(']'))
        {
            int bracketIndex = PatternMatchingHelperMethods.FindStartOfGroupChain(expression, expression.Length - 1);
            if (bracketIndex > 0)
            {
                expression = expression[..bracketIndex].TrimEnd();
            }
            isIndexed = true;
        }
        if (expression.EndsWith(')'))
        {
            if (StringExtensions._g1498(memberName, "get") || StringExtensions._g1498(memberName, "Get"))
            {
                return true;
            }
            return false;
        }
        return true;
    }
    /// <summary>
    /// True for a non-empty expression that, once any trailing index group is removed, does not end
    /// in a call bracket; "items[0]" gives true with isIndexed set, "size()" gives false.
    /// </summary>
    public static bool IsNonCallAccess(string expression, out bool isIndexed)
    {
        isIndexed = false;
        if (expression.Length == 0)
        {
            return false;
        }
        if (expression.EndsWith(']'))
        {
            int bracketIndex = PatternMatchingHelperMethods.FindStartOfGroupChain(expression, expression.Length - 1);
            if (bracketIndex > 0)
            {
                expression = expression[..bracketIndex].TrimEnd();
            }
            isIndexed = true;
        }
        if (expression.EndsWith(')'))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Reports a qualified access, neither call nor assignment, whose qualifier the registry's
    /// _g1627 accepts; IsMethodReference and IsFieldReference reject such references when no
    /// typeName is given. Names followed by '(' or '=', names at position 0 or 1, names where
    /// line[position - 2] is ')', and ToString and GetEnumerator never count.
    /// </summary>
    private static bool IsTypeQualifiedAccess(string line, string qualifier, string name, int position)
    {
        char nextChar;
        if (position + name.Length < line.Length)
        {
            nextChar = StringHelper.NextNonWhitespaceChar(line, position + name.Length);
        }
        else
        {
            nextChar = '\0';
        }
        switch (nextChar)
        {
            case '(':
            case '=':
                break;
            default:
                if (position > 1)
                {
                    if (line[position - 2] != ')')
                    {
                        if (name != "ToString")
                        {
                            if (name != "GetEnumerator")
                            {
                                if (Source.Convert.DeclarationRegistry._g2332._g1627(qualifier))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                break;
        }
        return false;
    }
    /// <summary>
    /// Decides whether qualifier can denote the type given by typeName and typeArity. Class-level
    /// statics accept the type name, Keywords._g1140 or Keywords.ElvaLin_g1141, a parsed name
    /// matching typeName, or a type parameter. Class-level instance members accept Keywords._g1140,
    /// Keywords.ElvaLin_g1141 when typeParameters is not empty, or a parsed type related to
    /// ElvaLin_g2331._g2332._g1433 or currentTypeName. Other scopes reach a generic-aware
    /// comparison at the end.
    /// </summary>
    public static bool QualifierMatchesType(_g158 scope, string typeName, int typeArity, IReadOnlyList<string> typeParameters, bool isStatic, string qualifier, string currentTypeName, Field.OriginKind origin, _g408 member)
    {
        if (qualifier.Length == 0)
        {
            return false;
        }
        // A static member reached through a qualifier ending in ')' is refused at once.
        if (isStatic)
        {
            if (qualifier.EndsWith(')'))
            {
                return false;
            }
        }
        // checkParsedName never changes, so every path outside class level reaches the final
        // parse.
        bool checkParsedName = true;
        if (scope == _g158.ClassLevel)
        {
            string parsedName, genericPart, suffix;
            int index;
            if (isStatic)
            {
                if (JavaToCSharpLogic.DataTypeHelperClass.ElvaLin_g1911(qualifier, typeName))
                {
                    return true;
                }
                if (checkParsedName)
                {
                    if ((qualifier == Keywords._g1140) || (qualifier == Keywords.ElvaLin_g1141))
                    {
                        return true;
                    }
                    if (JavaToCSharpLogic.DataTypeHelperClass._g1630(qualifier, out parsedName, out genericPart, out suffix, true, false))
                    {
                        if (JavaToCSharpLogic.DataTypeHelperClass.ElvaLin_g1911(parsedName, typeName))
                        {
                            return true;
                        }
                    }
                }
                // Type parameters are searched from last to first; any one that ElvaLin_g1911
                // pairs with the qualifier matches.
                if (typeParameters != null)
                {
                    for (index = typeParameters.Count - 1; index >= 0; index--)
                    {
                        if (JavaToCSharpLogic.DataTypeHelperClass.ElvaLin_g1911(qualifier, typeParameters[index]))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            else
            {
                if (qualifier == Keywords._g1140)
                {
                    return true;
                }
                if (qualifier == Keywords.ElvaLin_g1141 && typeParameters.Count > 0)
                {
                    return true;
                }
                string instanceTypeName, instanceGenericPart, instanceSuffix;
                if (JavaToCSharpLogic.DataTypeHelperClass._g1630(qualifier, out instanceTypeName, out instanceGenericPart, out instanceSuffix, true, false))
                {
                    // The registry's _g1622 receives currentTypeName here, not typeName, together
                    // with the qualifier's counted arity and typeArity.
                    if (JavaToCSharpLogic.DataTypeHelperClass.ElvaLin_g1911(instanceTypeName, ElvaLin_g2331._g2332._g1433))
                    {
                        return true;
                    }
                    int arity;
                    if (instanceGenericPart.Length > 0)
                    {
                        arity = GenericTypeHelper.CountTypeArguments(instanceGenericPart);
                    }
                    else
                    {
                        arity = 0;
                    }
                    if (Source.Convert.DeclarationRegistry._g2332._g1622(instanceTypeName, arity, currentTypeName, typeArity))
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    return false;
                }
            }
        }
        else
        {
            // Outside class level a static qualifier must agree with typeArity about generics:
            // "Box<T>" needs typeArity above 0 and is compared by its base name "Box", while a
            // plain "Box" needs typeArity 0.
            if (isStatic)
            {
                string baseName;
                if (qualifier.EndsWith('>'))
                {
                    if (typeArity == 0)
                    {
                        return false;
                    }
                    int angleIndex = qualifier.IndexOf('<');
                    if (angleIndex > -1)
                    {
                        baseName = qualifier[..angleIndex].TrimEnd();
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    if (typeArity > 0)
                    {
                        return false;
                    }
                    baseName = qualifier;
                }
                if (JavaToCSharpLogic.DataTypeHelperClass.ElvaLin_g1911(baseName, typeName))
                {
                    return true;
                }
                // The registry check passes arity 0 for the base name even when the qualifier
                // carried type arguments.
                if (Source.Convert.DeclarationRegistry._g2332._g1622(baseName, 0, typeName, typeArity))
                {
                    return true;
                }
                if (!checkParsedName)
                {
                    return false;
                }
            }
        }
        // Reached only outside class level, for instance members and for statics not matched
        // above. Any suffix rejects; generic arguments must be present exactly when typeArity is
        // above 0; then a direct name match or the registry's _g1622 or _g1619 relation to
        // typeName accepts.
        if (!isStatic | checkParsedName)
        {
            string parsedName, genericPart, suffix;
            if (JavaToCSharpLogic.DataTypeHelperClass._g1630(qualifier, out parsedName, out genericPart, out suffix, false, false))
            {
                int arity;
                if (genericPart.Length > 0)
                {
                    arity = GenericTypeHelper.CountTypeArguments(genericPart);
                }
                else
                {
                    arity = 0;
                }
                if (suffix.Length > 0)
                {
                    return false;
                }
                if ((typeArity == 0) && (genericPart.Length > 0))
                {
                    return false;
                }
                if ((typeArity > 0) && (genericPart.Length == 0))
                {
                    return false;
                }
                if (JavaToCSharpLogic.DataTypeHelperClass.ElvaLin_g1911(parsedName, typeName))
                {
                    return true;
                }
                if (Source.Convert.DeclarationRegistry._g2332._g1622(parsedName, arity, typeName, typeArity))
                {
                    return true;
                }
                if (Source.Convert.DeclarationRegistry._g2332._g1619(parsedName, arity, typeName))
                {
                    return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }
        return true;
    }
}

internal static partial class MemberReferenceMatcher
{
    /// <summary>
    /// Forwards every argument unchanged to IsClassLevelMethodReference.
    /// </summary>
    public static bool _g1152(string line, string name, int position, out string qualifier, out int qualifierStart, out int endPosition, bool assignmentTarget, _g408 member, IReadOnlyList<VariableInfo> argumentTypes, bool checkArgumentTypes, bool relaxedMatch = false) => IsClassLevelMethodReference(line, name, position, out qualifier, out qualifierStart, out endPosition, assignmentTarget, member, argumentTypes, checkArgumentTypes, relaxedMatch);
    /// <summary>
    /// Forwards every argument unchanged to IsMethodReference.
    /// </summary>
    public static bool _g1157(string line, string name, int position, _g158 scope, string typeName, int typeArity, IReadOnlyList<string> typeParameters, out string qualifier, out int qualifierStart, out int endPosition, out string arguments, bool skipTypeCheck, string currentTypeName, _g408 member, bool assignmentTarget, Field.OriginKind origin, IReadOnlyList<VariableInfo> argumentTypes, bool checkArgumentTypes, bool checkUnqualifiedArgumentTypes, bool relaxedMatch = false, bool allowInvocation = false) => IsMethodReference(line, name, position, scope, typeName, typeArity, typeParameters, out qualifier, out qualifierStart, out endPosition, out arguments, skipTypeCheck, currentTypeName, member, assignmentTarget, origin, argumentTypes, checkArgumentTypes, checkUnqualifiedArgumentTypes, relaxedMatch, allowInvocation);
    /// <summary>
    /// Forwards every argument unchanged to IsFieldReference.
    /// </summary>
    public static bool _g1158(string line, string name, int position, _g158 scope, bool isStatic, string typeName, int typeArity, IReadOnlyList<string> typeParameters, out string qualifier, out int qualifierStart, out int endPosition, bool skipTypeCheck, string currentTypeName, bool assignmentTarget, Field.OriginKind origin, bool allowInvocation = false) => IsFieldReference(line, name, position, scope, isStatic, typeName, typeArity, typeParameters, out qualifier, out qualifierStart, out endPosition, skipTypeCheck, currentTypeName, assignmentTarget, origin, allowInvocation);
    /// <summary>
    /// Forwards every argument unchanged to IsLocalVariableReference.
    /// </summary>
    public static bool _g1159(string line, string name, int position, bool assignmentTarget, bool allowInvocation = false) => IsLocalVariableReference(line, name, position, assignmentTarget, allowInvocation);
}
