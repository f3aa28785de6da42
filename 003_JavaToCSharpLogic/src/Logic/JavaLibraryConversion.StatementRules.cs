/*
 * Rewrites one Java source line, passed by ref, toward C# for library-level constructs:
 * string-typed expressions, table-driven method renames, BigInteger and wrapper-type constructors,
 * String constructors, clone, console Scanner reads, wait/notify, Random seeds, iterators,
 * unboxing accessors and Character helpers. Nearly every rewrite scans the same way: it finds a
 * pattern, locates its parentheses with FindClosingBracket, splits the argument text on commas
 * with _g1559, splices in replacement text, then restarts the search one character past the last
 * hit. Loops poll AppCore._g43 and return mid-line when it is set, so a caller can receive a
 * partly rewritten line. The entry that handles clone, Scanner and threading calls ends by running
 * the unboxing pass _g218, so that pass sees the other rewrites' output.
 */
using System.Collections.Generic;

internal static partial class JavaLibraryConversion
{
    /// <summary>
    /// Runs two passes. The first hands each occurrence of each CleanupPass._g949 keyword to the
    /// _g2204 rewrite built from the pair "String" and "string". The second walks string literals
    /// and hands the same rewrite a literal, or a bracketed concatenation containing one, when a
    /// member call or a '+' makes it the operand of an expression.
    /// </summary>
    public static void _g204(ref string line)
    {
        foreach (string keyword in JavaToCSharp.CleanupPass._g949)
        {
            int index = -1;

            // The cursor restarts at index + 1 after each hit. Because index is passed by ref to
            // the rewrite, a rewrite that moves it also moves where the next search begins.
            while ((index = StringHelper._g1565(line, keyword, index + 1, true)) > -1)
            {
                // A set AppCore._g43 abandons the whole method, not just this keyword, and leaves
                // the replacements already made in line.
                if (AppCore._g43)
                    return;

                int end = index + keyword.Length;
                _g2204.Copyright_LorriVik_g2266(new _g2204("String", "string", "", ""), ref line, ref index, ref end);
            }
        }

        // quoteIndex is the opening quote of the current literal. After each literal it jumps to
        // that literal's closing quote, so searching from quoteIndex + 1 lands on the next
        // literal's opening quote.
        int quoteIndex = -1;
        while ((quoteIndex = StringHelper._g1562(line, "\"", quoteIndex + 1, true)) > -1)
        {
            if (AppCore._g43)
                return;

            // prevQuoteIndex holds the index FindStringEnd returns for the literal opening at
            // quoteIndex, and the code below uses it as that literal's closing quote.
            int prevQuoteIndex = StringHelper.FindStringEnd(line, quoteIndex);

            // An unterminated literal ends processing of the line, and nothing after it is
            // examined.
            if (prevQuoteIndex == -1)
                return;

            // A literal that ends the line has nothing after it to act on, so it is skipped
            // without change.
            if (prevQuoteIndex + 1 < line.Length)
            {
                int invocationOperatorIndex = -1;
                string str = "";
                int start = -1;

                // Case one is a literal followed directly by '.', as in "ab".length(). Here str is
                // the literal with its quotes and invocationOperatorIndex is the dot.
                if (line[prevQuoteIndex + 1] == '.')
                {
                    invocationOperatorIndex = prevQuoteIndex + 1;
                    str = line.Substring(quoteIndex, (1 + prevQuoteIndex) - quoteIndex);
                    start = quoteIndex;
                }
                else if (StringHelper.NextNonWhitespaceChar(line, prevQuoteIndex + 1) == '+' || (quoteIndex > 0 && StringHelper.PreviousNonWhitespaceChar(line, quoteIndex - 1) == '+'))
                {
                    // Case two is a literal with a '+' on either side. If the literal sits inside
                    // round brackets, the enclosing '(' decides whether str is the literal alone
                    // or the whole bracketed group. If the line has no '(', the literal alone is
                    // used.
                    if (line.IndexOf('(') > -1 && PatternMatchingHelperMethods._g119(line, quoteIndex, BracketType.Round))
                    {
                        int openingParenIndex = PatternMatchingHelperMethods.FindEnclosingOpeningBracket(line, quoteIndex, BracketType.Round);
                        // An identifier character before the '(' means the brackets are an
                        // argument list, as in f("a" + b). Only the literal is taken, and the call
                        // is left whole.
                        if (openingParenIndex > 0 && IdentifierHelper.IsIdentifierChar(StringHelper.PreviousNonWhitespaceChar(line, openingParenIndex - 1)))
                        {
                            str = line.Substring(quoteIndex, (1 + prevQuoteIndex) - quoteIndex);
                            start = quoteIndex;
                        }
                        else
                        {
                            // Otherwise the brackets are a grouping such as ("a" + b).length(),
                            // and str becomes the whole group. A '.' right after ')' marks a
                            // member call on it. A group that is unbalanced or ends the line
                            // leaves str empty, so nothing is rewritten.
                            int closingParenIndex = PatternMatchingHelperMethods.FindClosingBracket(line, openingParenIndex);
                            if (closingParenIndex > -1 && closingParenIndex + 1 < line.Length)
                            {
                                if (line[closingParenIndex + 1] == '.')
                                    invocationOperatorIndex = closingParenIndex + 1;

                                str = line.Substring(openingParenIndex, (1 + closingParenIndex) - openingParenIndex);
                                start = openingParenIndex;
                            }
                        }
                    }
                    else
                    {
                        str = line.Substring(quoteIndex, (1 + prevQuoteIndex) - quoteIndex);
                        start = quoteIndex;
                    }
                }

                if (str.Length > 0)
                {
                    if (invocationOperatorIndex > -1)
                    {
                        // ToString() on a string is dropped, so "a".toString() becomes "a", and
                        // the continue skips the placeholder step below.
                        if (StringHelper._g1539(line, invocationOperatorIndex, ".ToString()", false, true) || StringHelper._g1539(line, invocationOperatorIndex, ".toString()", false, true))
                        {
                            line = line.Remove(invocationOperatorIndex, ".ToString()".Length);
                            continue;
                        }
                    }

                    // str is swapped for the placeholder "uniquetempvar" so the _g2204 rewrite
                    // works on one identifier-shaped token spanning start to end. The placeholder
                    // is then swapped back for the original text. end must come from the
                    // placeholder length, not str.Length, because line holds the placeholder at
                    // that point.
                    line = StringExtensions.Copyright_LorriVik_g1496(line, start, str.Length, "uniquetempvar");
                    int end = start + "uniquetempvar".Length;
                    _g2204.Copyright_LorriVik_g2266(new _g2204("String", "string", "", ""), ref line, ref start, ref end);
                    line = StringHelper._g1558(line, "uniquetempvar", str);
                }
            }

            // Jumping to the closing quote keeps it from being read as the start of a new literal.
            quoteIndex = prevQuoteIndex;
        }
    }

    /// <summary>
    /// True only when the entire line, as given, is a key of the table used for dotted calls in
    /// _g209. No trimming or substring search is done.
    /// </summary>
    public static bool _g207(string line)
    {
        return Copyright_LorriVik_g206.ContainsKey(line);
    }

    /// <summary>
    /// Runs the same exact-key test against _g205, the table _g209 uses for bare method names and
    /// headers.
    /// </summary>
    public static bool _g208(string line)
    {
        return _g205.ContainsKey(line);
    }

    /// <summary>
    /// Renames methods by table lookup. Keys of _g205 are renamed in method headers and in call
    /// sites whose argument count fits: exactly one argument for "equals", none for every other
    /// key. Keys of the second table are renamed only after a '.', and only where the receiver
    /// resolves to a String or is not reported by the registry's _g1615. Header lines never reach
    /// the dotted pass.
    /// </summary>
    public static void _g209(ref string line, SourceTools.HeaderKind lineType)
    {
        bool isMethodHeader = lineType == SourceTools.HeaderKind.StandardMethodHeader || lineType == SourceTools.HeaderKind.ConstructorMethodHeader;

        foreach (string key in _g205.Keys)
        {
            if (isMethodHeader)
            {
                // Only headers without "static" are renamed, so a static method of the same name
                // and shape is left as declared.
                if (StringHelper._g1565(line, "static", 0, true) == -1)
                {
                    int openingParenIndex = line.IndexOf('(');
                    // A header without '(' ends the whole key loop, since no later key could find
                    // a parameter list either.
                    if (openingParenIndex == -1)
                        break;

                    string args = PatternMatchingHelperMethods._g109(line, openingParenIndex);

                    if (key == "equals")
                    {
                        if (args.Length == 0 || StringHelper._g1559(args, ',').Count != 1) // Object.equals(Object other) only has one parameter.
                            continue;
                    }
                    else if (args.Length != 0)
                        continue;

                    // Both the plain "name(" form and the generic "name<" form are replaced, so a
                    // generic header is renamed too. For headers, the argument list is taken from
                    // the first '(' on the line.
                    line = StringHelper._g1558(line, key + "(", _g205[key] + "(", false);
                    line = StringHelper._g1558(line, key + "<", _g205[key] + "<", false);
                }
            }
            else
            {
                int index = -1;

                while ((index = StringHelper._g1562(line, key + "(", index + 1, true)) > -1)
                {
                    int openingParenIndex = line.IndexOf('(', index);
                    // An unbalanced call ends the search for this key only, and the foreach still
                    // tries the remaining keys.
                    int closingParenIndex = PatternMatchingHelperMethods.FindClosingBracket(line, openingParenIndex);
                    if (closingParenIndex == -1)
                        break;

                    string args = PatternMatchingHelperMethods._g109(line, openingParenIndex, closingParenIndex);
                    // Empty argument text counts as zero arguments. Otherwise the count is the
                    // number of pieces _g1559 returns when splitting on ','.
                    int argCount = args.Length == 0 ? 0 : StringHelper._g1559(args, ',').Count;

                    if (key == "equals")
                    {
                        if (argCount != 1) // Object.equals(Object other) only has one parameter.
                            continue;
                    }
                    else if (args.Length != 0)
                        continue;

                    // For a qualified call, the qualifier text before the dot is checked with the
                    // registry's _g1615, and a true result keeps the original name.
                    if (IdentifierHelper._g929(line, index)) // Method invocation
                    {
                        string className = MemberReferenceMatcher.GetPrecedingQualifier(line, index);
                        if (!Source.Convert.DeclarationRegistry._g2332._g1615(className))
                            line = StringExtensions.Copyright_LorriVik_g1496(line, index, key.Length, _g205[key]);
                    }
                    else
                    {
                        // For a bare call, the text from the name through ')' is looked up with
                        // _g1683. A found entry whose _g958._g413 is set keeps its name. An entry
                        // without that flag, or no entry at all, is renamed.
                        string functionName = line.Substring(index, (1 + closingParenIndex) - index);
                        GenericTypeInfo method = Source.Convert.DeclarationRegistry._g2332._g1683(functionName);
                        if (method != null)
                        {
                            if (!method._g958._g413)
                                line = StringExtensions.Copyright_LorriVik_g1496(line, index, key.Length, _g205[key]);
                        }
                        else
                            line = StringExtensions.Copyright_LorriVik_g1496(line, index, key.Length, _g205[key]);
                    }
                }
            }
        }

        if (!isMethodHeader)
        {
            // This second table only matches calls written after a '.'. methodIndex = dot + 1
            // therefore points at the name itself, and the qualifier is read from just before it.
            foreach (string method in Copyright_LorriVik_g206.Keys)
            {
                int indexOfInvocationOperator = -1;

                while ((indexOfInvocationOperator = StringHelper._g1562(line, "." + method, indexOfInvocationOperator + 1, true)) > -1)
                {
                    if (AppCore._g43)
                        return;

                    int methodIndex = indexOfInvocationOperator + 1;
                    string variableName = MemberReferenceMatcher.GetPrecedingQualifier(line, methodIndex);

                    // An empty qualifier leaves the text alone. If the qualifier resolves through
                    // _g1630, the rename happens only when its underlying type is String. If it
                    // does not resolve, the rename happens unless the registry's _g1615 reports
                    // it.
                    if (variableName.Length > 0)
                    {
                        if (JavaToCSharpLogic.DataTypeHelperClass._g1630(variableName, out string typeName, out string identifier, out string dims, false, false))
                        {
                            CorrespondenceSearch.MetadataType type = JavaToCSharpLogic.DataTypeHelperClass.GetUnderlyingType(typeName);
                            if (type == CorrespondenceSearch.MetadataType.String)
                            {
                                if (method == "indexOf")
                                {
                                    int index = methodIndex + method.Length;
                                    // An indexOf not followed by '(' is not a call and stays as
                                    // written.
                                    if (StringHelper.NextNonWhitespaceChar(line, index) == '(')
                                    {
                                        int openingParen = line.IndexOf('(', index);
                                        int closingParen = PatternMatchingHelperMethods.FindClosingBracket(line, openingParen);
                                        List<string> args = StringHelper._g1559(PatternMatchingHelperMethods._g109(line, openingParen, closingParen), ',');
                                        // One or two arguments map directly. Any count other than
                                        // one, two or three leaves the call unchanged.
                                        if (args.Count == 1 || args.Count == 2)
                                            line = StringExtensions.Copyright_LorriVik_g1496(line, methodIndex, method.Length, Copyright_LorriVik_g206[method]);
                                        else if (args.Count == 3)
                                        {
                                            // indexOf(str, 1, 3)  -->  IndexOf(str, 1, 3 - 1)
                                            string newArg3 = args[0].Trim() + ", " + args[1].Trim() + ", " + args[2].Trim() + " - " + args[1].Trim();
                                            // The third argument becomes end minus start, the
                                            // length of the searched range rather than its end.
                                            // The arguments are spliced before the name is renamed
                                            // because they lie after methodIndex; renaming last
                                            // keeps methodIndex valid.
                                            line = StringExtensions.Copyright_LorriVik_g1496(line, openingParen + 1, closingParen - openingParen - 1, newArg3);

                                            line = StringExtensions.Copyright_LorriVik_g1496(line, methodIndex, method.Length, Copyright_LorriVik_g206[method]);
                                        }
                                    }
                                }
                                else
                                    line = StringExtensions.Copyright_LorriVik_g1496(line, methodIndex, method.Length, Copyright_LorriVik_g206[method]);
                            }
                        }
                        else if (!Source.Convert.DeclarationRegistry._g2332._g1615(variableName))
                            line = StringExtensions.Copyright_LorriVik_g1496(line, methodIndex, method.Length, Copyright_LorriVik_g206[method]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Converts a Keywords._g1138 BigInteger(...) expression whose first argument is a string
    /// literal into a System.Numerics.BigInteger.Parse call, and leaves other argument shapes as
    /// written. The java.math-qualified spelling is first shortened so one search pattern covers
    /// both spellings.
    /// </summary>
    public static void _g210(ref string line)
    {
        line = StringHelper._g1558(line, Keywords._g1138 + " java.math.BigInteger", Keywords._g1138 + " BigInteger");

        int index = -1;
        while ((index = StringHelper._g1565(line, Keywords._g1138 + " BigInteger(", index + 1, true)) > -1)
        {
            if (AppCore._g43)
                return;

            int openingParenIndex = line.IndexOf('(', index);
            int closingParenIndex = PatternMatchingHelperMethods.FindClosingBracket(line, openingParenIndex);
            // An unbalanced call or an empty argument list returns from the method for the whole
            // line, not only for this occurrence.
            if (closingParenIndex == -1)
                return;

            string args = PatternMatchingHelperMethods._g109(line, openingParenIndex, closingParenIndex);
            if (args.Length == 0)
                return;

            List<string> argsList = StringHelper._g1559(args, ',');
            if (JavaToCSharpLogic.DataTypeHelperClass.IsString(argsList[0].Trim()))
            {
                string strLiteral = argsList[0].Trim();
                // A literal of two characters or fewer, such as the empty literal, is left alone.
                if (strLiteral.Length > 2)
                {
                    // With one argument the literal is parsed with default styles, so
                    // Keywords._g1138 BigInteger("12") becomes
                    // System.Numerics.BigInteger.Parse("12").
                    if (argsList.Count == 1)
                        line = StringExtensions.Copyright_LorriVik_g1496(line, index, (1 + closingParenIndex) - index, "System.Numerics.BigInteger.Parse(" + strLiteral + ")");
                    else if (argsList.Count == 2)
                    {
                        // A radix of 10 maps to NumberStyles.Integer and a radix of 16 maps to
                        // NumberStyles.HexNumber. Any other radix, or a radix written as an
                        // expression, leaves the call unconverted.
                        if (argsList[1].Trim() == "10")
                            line = StringExtensions.Copyright_LorriVik_g1496(line, index, (1 + closingParenIndex) - index, "System.Numerics.BigInteger.Parse(" + strLiteral + ", System.Globalization.NumberStyles.Integer)");
                        else if (argsList[1].Trim() == "16")
                        {
                            // Parse with HexNumber reads a leading digit of 8 through F as a
                            // negative two's complement value. A single literal not starting with
                            // '0' therefore gets one prepended: "ff" becomes "0ff", which parses
                            // to 255 instead of -1.
                            if (StringHelper.IsSingleStringLiteral(strLiteral) && strLiteral[1] != '0')
                                strLiteral = "\"0" + strLiteral.Substring(1);

                            line = StringExtensions.Copyright_LorriVik_g1496(line, index, (1 + closingParenIndex) - index, "System.Numerics.BigInteger.Parse(" + strLiteral + ", System.Globalization.NumberStyles.HexNumber)");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles boxed wrapper types in two passes. For each name in _g212, the java.lang prefix is
    /// dropped. A one-argument Keywords._g1138 Type(...) then either has its argument adjusted by
    /// ConverterBehavior._g2280 for the four integer wrappers, or becomes a System.Convert call
    /// when the argument is a string. For names in the second list, Keywords._g1138 Type becomes
    /// Keywords._g1138 System.Nullable&lt;T&gt;.
    /// </summary>
    public static void _g213(ref string line)
    {
        foreach (string type in _g212)
        {
            line = StringHelper._g1558(line, Keywords._g1138 + " java.lang." + type, Keywords._g1138 + " " + type);

            int index = -1;
            while ((index = StringHelper._g1565(line, Keywords._g1138 + " " + type + "(", index + 1, true)) > -1)
            {
                if (AppCore._g43)
                    return;

                int openingParenIndex = line.IndexOf('(', index);
                int closingParenIndex = PatternMatchingHelperMethods.FindClosingBracket(line, openingParenIndex);
                // As in _g210, an unbalanced or empty call returns from the whole method, skipping
                // the remaining types and the Nullable pass.
                if (closingParenIndex == -1)
                    return;

                string args = PatternMatchingHelperMethods._g109(line, openingParenIndex, closingParenIndex);
                if (args.Length == 0)
                    return;

                if (StringHelper._g1559(args, ',').Count == 1)
                {
                    // _g2280 may rewrite args for the target integer type. Only when it reports
                    // true is the adjusted text spliced back between the parentheses, and in that
                    // case the string branch is not tried.
                    if ((type == "Byte" || type == "Short" || type == "Integer" || type == "Long") && ConverterBehavior._g2280(ref args, JavaToCSharpLogic.DataTypeHelperClass.GetUnderlyingType(type)))
                        line = StringExtensions.Copyright_LorriVik_g1496(line, openingParenIndex + 1, closingParenIndex - openingParenIndex - 1, args);
                    else if (JavaToCSharpLogic.DataTypeHelperClass.IsString(args))
                    {
                        // Only the span from index up to '(' is replaced, so the parentheses and
                        // string argument stay: Keywords._g1138 Integer("42") becomes
                        // System.Convert.ToInt32("42"). A name outside these six gives an empty
                        // methodName and no change.
                        string methodName =
                            type == "Byte" ? "System.Convert.ToSByte" : // 8-bit signed integer
                            type == "Short" ? "System.Convert.ToInt16" : // 16-bit signed integer
                            type == "Integer" ? "System.Convert.ToInt32" : // 32-bit signed integer
                            type == "Long" ? "System.Convert.ToInt64" : // 64-bit signed integer
                            type == "Double" ? "System.Convert.ToDouble" : // 64-bit floating point
                            type == "Float" ? "System.Convert.ToSingle" : // 32-bit floating point
                            "";

                        if (methodName.Length > 0)
                            line = StringExtensions.Copyright_LorriVik_g1496(line, index, openingParenIndex - index, methodName);
                    }
                }
            }
        }

        foreach (string type in Copyright_LorriVik_g211)
        {
            int index = -1;
            while ((index = StringHelper._g1565(line, Keywords._g1138 + " " + type + "(", index + 1, true)) > -1)
            {
                if (AppCore._g43)
                    return;

                // The replaced span is Keywords._g1138, one space and the type name, so the '('
                // and the arguments that follow are kept. TypeNameComparer._g970 supplies the type
                // argument.
                line = StringExtensions.Copyright_LorriVik_g1496(line, index, Keywords._g1138.Length + 1 + type.Length, Keywords._g1138 + " System.Nullable<" + TypeNameComparer._g970(type) + ">");
            }
        }
    }

    /// <summary>
    /// Converts Keywords._g1138 String(...) calls after reducing the java.lang.String spelling to
    /// String. An empty argument list becomes the empty literal. A byte or sbyte array with one to
    /// four arguments becomes a NewString call on the helper string class. A single String or
    /// StringBuilder argument becomes the argument itself or its ToString(). Other forms stay as
    /// written.
    /// </summary>
    public static void _g214(ref string line)
    {
        line = StringHelper._g1558(line, Keywords._g1138 + " java.lang.String", Keywords._g1138 + " String", true, true);

        int index = -1;
        while ((index = StringHelper._g1565(line, Keywords._g1138 + " String(", index + 1, true)) > -1)
        {
            if (AppCore._g43)
                return;

            int openingParenIndex = line.IndexOf('(', index);
            int closingParenIndex = PatternMatchingHelperMethods.FindClosingBracket(line, openingParenIndex);
            if (closingParenIndex == -1)
                return;

            string args = PatternMatchingHelperMethods._g109(line, openingParenIndex, closingParenIndex);
            if (args.Length == 0)
                line = StringExtensions.Copyright_LorriVik_g1496(line, index, (1 + closingParenIndex) - index, "\"\"");
            else
            {
                List<string> argsList = StringHelper._g1559(args, ',');
                // The first argument must resolve through _g1630 with an empty identifier. A
                // non-empty dims means an array type, which selects the helper path.
                if (JavaToCSharpLogic.DataTypeHelperClass._g1630(argsList[0].Trim(), out string type, out string identifier, out string dims, false, false) && identifier.Length <= 0)
                {
                    if (dims.Length > 0)
                    {
                        CorrespondenceSearch.MetadataType bytesType = JavaToCSharpLogic.DataTypeHelperClass.GetUnderlyingType(type);
                        if ((bytesType == CorrespondenceSearch.MetadataType.Byte || bytesType == CorrespondenceSearch.MetadataType.SByte) && argsList.Count > 0 && argsList.Count < 5)
                        {
                            // _g2092 is called before the class name is read, so the StringHelper
                            // helper kind is requested whenever a call to it is emitted. The
                            // arguments are passed through trimmed and in order.
                            HelperClasses._g2092(HelperClassKind.StringHelper);
                            string stringHelperClassName = HelperClasses.StringHelperClassName;
                            if (argsList.Count == 1)
                                line = StringExtensions.Copyright_LorriVik_g1496(line, index, (1 + closingParenIndex) - index, stringHelperClassName + ".NewString(" + argsList[0].Trim() + ")");
                            else if (argsList.Count == 2)
                                line = StringExtensions.Copyright_LorriVik_g1496(line, index, (1 + closingParenIndex) - index, stringHelperClassName + ".NewString(" + argsList[0].Trim() + ", " + argsList[1].Trim() + ")");
                            else if (argsList.Count == 3)
                                line = StringExtensions.Copyright_LorriVik_g1496(line, index, (1 + closingParenIndex) - index, stringHelperClassName + ".NewString(" + argsList[0].Trim() + ", " + argsList[1].Trim() + ", " + argsList[2].Trim() + ")");
                            else if (argsList.Count == 4)
                                line = StringExtensions.Copyright_LorriVik_g1496(line, index, (1 + closingParenIndex) - index, stringHelperClassName + ".NewString(" + argsList[0].Trim() + ", " + argsList[1].Trim() + ", " + argsList[2].Trim() + ", " + argsList[3].Trim() + ")");
                        }
                    }
                    else if (argsList.Count == 1)
                    {
                        // A call on a String argument collapses to the argument alone, so
                        // Keywords._g1138 String(name) becomes name.
                        if (JavaToCSharpLogic.DataTypeHelperClass.GetUnderlyingType(type) == CorrespondenceSearch.MetadataType.String)
                            line = StringExtensions.Copyright_LorriVik_g1496(line, index, (1 + closingParenIndex) - index, args);
                        else if (type == "System.Text.StringBuilder")
                            line = StringExtensions.Copyright_LorriVik_g1496(line, index, (1 + closingParenIndex) - index, args + ".ToString()");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies a set of fixed library rewrites to one line in this order: clone, Scanner console
    /// reads, wait/notify/notifyAll, long Random seeds, iterator calls, and finally the unboxing
    /// pass _g218.
    /// </summary>
    public static void Copyright_LorriVik_g216(ref string line)
    {
        // clone is mapped to MemberwiseClone only when the line mentions clone and the registry's
        // _g1652 returns false for that name.
        if (StringExtensions._g1502(line, "clone") > -1 && !Source.Convert.DeclarationRegistry._g2332._g1652("clone"))
        {
            line = StringHelper._g1558(line, "clone()", "MemberwiseClone()");
            line = StringHelper._g1558(line, "this.clone()", "this.MemberwiseClone()");
        }

        // Four spellings of a nextLine read from a Scanner on System.in all become
        // System.Console.ReadLine(): qualified or not, and with or without wrapping parentheses.
        line = StringHelper._g1558(line, Keywords._g1138 + " java.util.Scanner(System.in).nextLine()", "System.Console.ReadLine()");
        line = StringHelper._g1558(line, "(" + Keywords._g1138 + " java.util.Scanner(System.in)).nextLine()", "System.Console.ReadLine()");

        line = StringHelper._g1558(line, Keywords._g1138 + " Scanner(System.in).nextLine()", "System.Console.ReadLine()");
        line = StringHelper._g1558(line, "(" + Keywords._g1138 + " Scanner(System.in)).nextLine()", "System.Console.ReadLine()");

        // For each name in _g215, the call is rewritten onto System.Threading.Monitor, with the
        // receiver as the monitor object.
        foreach (string method in _g215)
        {
            int index = -1;

            while ((index = StringHelper._g1562(line, method + "(", index + 1, true)) > -1)
            {
                if (AppCore._g43)
                    return;

                string monitorArg;
                int startIndex;

                // A qualified call takes its receiver expression from _g1688._g1753. startIndex
                // comes from _g1507 so that the replacement also covers the receiver.
                if (IdentifierHelper._g929(line, index))
                {
                    monitorArg = _g1688._g1753(line, index - 1, Copyright_LorriVik_g1686.None);
                    startIndex = StringExtensions._g1507(line, monitorArg, index - 1); // Start the replacement from the beginning of the expression.
                }
                else
                {
                    // An unqualified call gets Keywords._g1140 and a dot inserted before it. index
                    // then points at the inserted text, and the '(' search from index still finds
                    // the call's own parenthesis.
                    monitorArg = Keywords._g1140;
                    line = line.Insert(index, Keywords._g1140 + ".");

                    startIndex = index;
                }

                int openingParenIndex = line.IndexOf('(', index);
                int closingParenIndex = PatternMatchingHelperMethods.FindClosingBracket(line, openingParenIndex);
                if (closingParenIndex == -1)
                    return;

                string args = PatternMatchingHelperMethods._g109(line, openingParenIndex, closingParenIndex);
                // With zero arguments, wait maps to Monitor.Wait, notify to Monitor.Pulse and
                // notifyAll to Monitor.PulseAll, each taking monitorArg. notify and notifyAll with
                // arguments are not rewritten.
                if (args.Length == 0)
                {
                    if (method == "wait")
                        line = StringExtensions.Copyright_LorriVik_g1496(line, startIndex, (1 + closingParenIndex) - startIndex, "System.Threading.Monitor.Wait(" + monitorArg + ")");
                    else if (method == "notify")
                        line = StringExtensions.Copyright_LorriVik_g1496(line, startIndex, (1 + closingParenIndex) - startIndex, "System.Threading.Monitor.Pulse(" + monitorArg + ")");
                    else if (method == "notifyAll")
                        line = StringExtensions.Copyright_LorriVik_g1496(line, startIndex, (1 + closingParenIndex) - startIndex, "System.Threading.Monitor.PulseAll(" + monitorArg + ")");
                }
                else if (method == "wait")
                {
                    List<string> argsList = StringHelper._g1559(args, ',');
                    if (argsList.Count == 1) // wait(millisecs)
                        line = StringExtensions.Copyright_LorriVik_g1496(line, startIndex, (1 + closingParenIndex) - startIndex, "System.Threading.Monitor.Wait(" + monitorArg + ", System.TimeSpan.FromMilliseconds(" + argsList[0].Trim() + "))");
                    else if (argsList.Count == 2) // wait(millisecs, nanos)
                    {
                        // Operands flagged by _g1688._g1765 are parenthesized so the added + and /
                        // keep their meaning. The d suffix forces floating division: wait(5,
                        // 500000) yields FromMilliseconds(5 + 500000 / 1000000d), which is 5.5
                        // milliseconds.
                        string argA = _g1688._g1765(argsList[0].Trim()) ? "(" + argsList[0].Trim() + ")" : argsList[0].Trim();
                        string argB = _g1688._g1765(argsList[1].Trim()) ? "(" + argsList[1].Trim() + ")" : argsList[1].Trim();

                        line = StringExtensions.Copyright_LorriVik_g1496(line, startIndex, (1 + closingParenIndex) - startIndex, "System.Threading.Monitor.Wait(" + monitorArg + ", System.TimeSpan.FromMilliseconds(" + argA + " + " + argB + " / 1000000d))");
                    }
                }
            }
        }

        int randomIndex = -1;
        while ((randomIndex = StringHelper._g1565(line, Keywords._g1138 + " Random(", randomIndex + 1, true)) > -1)
        {
            if (AppCore._g43)
                return;

            int openingParenIndex = line.IndexOf('(', randomIndex);
            int closingParenIndex = PatternMatchingHelperMethods.FindClosingBracket(line, openingParenIndex);
            if (closingParenIndex > -1)
            {
                string args = PatternMatchingHelperMethods._g109(line, openingParenIndex, closingParenIndex);
                // Only arguments whose whole expression type is Long are touched. Int seeds and
                // empty argument lists stay as written, since System.Random already takes an int
                // seed.
                if (args.Length > 0 && JavaToCSharpLogic.DataTypeHelperClass.GetExpressionUnderlyingType(args) == CorrespondenceSearch.MetadataType.Long)
                    line = StringExtensions.Copyright_LorriVik_g1496(line, openingParenIndex + 1, closingParenIndex - openingParenIndex - 1, "(int)" + args); // Create a Random with a cast from long to int.
            }
        }

        // iterator() becomes GetEnumerator() with no note queued.
        line = StringHelper.Copyright_LorriVik_g1556(line, ".iterator()", ".GetEnumerator()", true, true);

        // listIterator() also becomes GetEnumerator(), and the
        // EnumeratorsInDotNetDontAllowAlteringCollection note is queued through Messages._g1242.
        if (StringHelper._g1562(line, ".listIterator()", 0, true) > -1)
        {
            line = StringHelper.Copyright_LorriVik_g1556(line, ".listIterator()", ".GetEnumerator()", true, true);

            Sharp_Conversion_Logic.Messages._g1242(ConversionNote.EnumeratorsInDotNetDontAllowAlteringCollection);
        }

        // Running the unboxing pass here means every line that goes through this method also has
        // its accessor suffixes handled after the rewrites above.
        _g218(ref line);
    }

    /// <summary>
    /// Reports whether the line contains '.' followed by any key of the type-keyed table in
    /// SourceTools, the same keys _g218 searches for. The first match returns true.
    /// </summary>
    private static bool _g217(string line)
    {
        foreach (string key in SourceTools.Copyright_LorriVik_g991.Keys)
        {
            if (StringExtensions._g1498(line, "." + key))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Removes or rewrites receiver.key for each key of the SourceTools table, where each key maps
    /// to a MetadataType. A nullable receiver is unwrapped with .Value. A plain receiver whose
    /// underlying type already equals the key's type just loses the suffix. Other receivers are
    /// skipped.
    /// </summary>
    private static void _g218(ref string line)
    {
        foreach (string key in SourceTools.Copyright_LorriVik_g991.Keys)
        {
            int index = -1;
            while ((index = StringHelper._g1562(line, "." + key, index + 1, true)) > -1)
            {
                if (AppCore._g43)
                    return;

                // Reads the receiver expression that ends at the dot. An empty receiver, or one
                // that _g1630 cannot resolve, leaves the occurrence unchanged.
                string str = MemberReferenceMatcher.GetPrecedingQualifier(line, index + 1);

                if (str.Length > 0 && JavaToCSharpLogic.DataTypeHelperClass._g1630(str, out string type, out string boxedValue, out string dims, false, false))
                {
                    CorrespondenceSearch.MetadataType dataType = SourceTools.Copyright_LorriVik_g991[key];

                    bool isUnbox;
                    CorrespondenceSearch.MetadataType boxedDataType;

                    // A nullable type name with type-argument text in boxedValue marks an
                    // unboxing, and the underlying type is taken from the content of those type
                    // arguments.
                    if (boxedValue.Length > 0 && JavaToCSharpLogic.DataTypeHelperClass.IsNullableName(type))
                    {
                        isUnbox = true;

                        boxedDataType = JavaToCSharpLogic.DataTypeHelperClass.GetUnderlyingType(GenericTypeHelper.GetTypeArgumentsContent(boxedValue));
                    }
                    else
                    {
                        isUnbox = false;

                        boxedDataType = JavaToCSharpLogic.DataTypeHelperClass.GetUnderlyingType(type);
                        // A non-nullable receiver is handled only when its type already equals the
                        // key's type. In that branch applyCast therefore always ends false, and
                        // the suffix is simply removed.
                        if (boxedDataType != dataType)
                            continue;
                    }

                    // The ladder below clears applyCast for widening pairs: Byte to Short, Int,
                    // Long, Double or Float; Short to Int, Long, Double or Float; Int to Long,
                    // Double or Float; Long to Double or Float. A nullable Int read through a key
                    // mapped to Long becomes x.Value with no cast. The same receiver read through
                    // a key mapped to Short becomes a cast of x.Value.
                    bool applyCast = true;

                    if (boxedDataType == dataType)
                        applyCast = false;
                    else if (boxedDataType == CorrespondenceSearch.MetadataType.Byte)
                    {
                        if (dataType == CorrespondenceSearch.MetadataType.Short || dataType == CorrespondenceSearch.MetadataType.Int || dataType == CorrespondenceSearch.MetadataType.Long || dataType == CorrespondenceSearch.MetadataType.Double || dataType == CorrespondenceSearch.MetadataType.Float)
                            applyCast = false;
                    }
                    else if (boxedDataType == CorrespondenceSearch.MetadataType.Short)
                    {
                        if (dataType == CorrespondenceSearch.MetadataType.Int || dataType == CorrespondenceSearch.MetadataType.Long || dataType == CorrespondenceSearch.MetadataType.Double || dataType == CorrespondenceSearch.MetadataType.Float)
                            applyCast = false;
                    }
                    else if (boxedDataType == CorrespondenceSearch.MetadataType.Int)
                    {
                        if (dataType == CorrespondenceSearch.MetadataType.Long || dataType == CorrespondenceSearch.MetadataType.Double || dataType == CorrespondenceSearch.MetadataType.Float)
                            applyCast = false;
                    }
                    else if (boxedDataType == CorrespondenceSearch.MetadataType.Long)
                    {
                        if (dataType == CorrespondenceSearch.MetadataType.Double || dataType == CorrespondenceSearch.MetadataType.Float)
                            applyCast = false;
                    }

                    // The span runs from where the receiver text begins to just past ".key". It
                    // becomes (T)receiver or (T)receiver.Value, with T taken from
                    // GetTargetTypeName.
                    if (applyCast)
                    {
                        int start = StringExtensions._g1507(line, str, index); // Start replacement from the beginning of the expression.
                        int end = index + ("." + key).Length;

                        string dataTypeStr = JavaToCSharpLogic.DataTypeHelperClass.GetTargetTypeName(dataType);
                        line = StringExtensions.Copyright_LorriVik_g1496(line, start, end - start, "(" + dataTypeStr + ")" + str + (isUnbox ? ".Value" : ""));
                    }
                    else
                    {
                        // With no cast, an unboxing swaps ".key" for ".Value"; otherwise ".key" is
                        // deleted and the receiver stands alone.
                        if (isUnbox)
                            line = StringExtensions.Copyright_LorriVik_g1496(line, index, ("." + key).Length, ".Value");
                        else
                            line = line.Remove(index, ("." + key).Length);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tries list-style rewrites at one member access in a fixed order and stops at the first that
    /// reports success: add with two arguments to Insert, then _g288, then _g289, then set to an
    /// indexer assignment. get to an indexer is the fallback and runs only when all the others
    /// report false.
    /// </summary>
    public static void _g219(ref string line, string variableName, string typeName, int variableIndex, int operatorIndex)
    {
        if (ObjectInvocations.ReplaceMethodAt(ref line, operatorIndex, "add", "Insert", 2))
            return;

        if (_g288(ref line, variableName, typeName, ref variableIndex, ref operatorIndex))
            return;

        if (_g289(ref line, variableName, ref variableIndex, ref operatorIndex))
            return;

        if (ObjectInvocations.ConvertToIndexerAssignment(ref line, variableName, "set"))
            return;

        ObjectInvocations.ConvertToIndexer(ref line, variableName, variableIndex, "get");
    }

    /// <summary>
    /// Maps an interface name, short or qualified, to its _g162 value together with the values it
    /// is treated as including. Map and List each bring Collection and Iterable, and Collection
    /// brings Iterable. Any other name returns an empty list, never null.
    /// </summary>
    public static IReadOnlyList<_g162> _g220(string typeName)
    {
        List<_g162> APIInterfaces = new();

        if (typeName == "Map" || typeName == "java.util.Map")
        {
            APIInterfaces.Add(_g162.Map);
            APIInterfaces.Add(_g162.Collection);
            APIInterfaces.Add(_g162.Iterable);
        }
        else if (typeName == "List" || typeName == "java.util.List")
        {
            APIInterfaces.Add(_g162.List);
            APIInterfaces.Add(_g162.Collection);
            APIInterfaces.Add(_g162.Iterable);
        }
        else if (typeName == "Collection" || typeName == "java.util.Collection")
        {
            APIInterfaces.Add(_g162.Collection);
            APIInterfaces.Add(_g162.Iterable);
        }
        else if (typeName == "Iterable" || typeName == "java.lang.Iterable")
            APIInterfaces.Add(_g162.Iterable);
        else if (typeName == "Comparator" || typeName == "java.util.Comparator")
            APIInterfaces.Add(_g162.Comparator);
        else if (typeName == "Comparable" || typeName == "java.lang.Comparable")
            APIInterfaces.Add(_g162.Comparable);
        else if (typeName == "Closeable" || typeName == "java.io.Closeable")
            APIInterfaces.Add(_g162.Closeable);

        return APIInterfaces;
    }

    /// <summary>
    /// Replaces only ".close", so the existing "()" stays and gives .Dispose(). The bounds check
    /// covers an operator index at or past the end of the line.
    /// </summary>
    public static void Copyright_LorriVik_g221(ref string line, int operatorIndex)
    {
        if (operatorIndex < line.Length && StringHelper._g1539(line, operatorIndex, ".close()", false, true))
            line = StringExtensions.Copyright_LorriVik_g1496(line, operatorIndex, ".close".Length, ".Dispose");
    }

    /// <summary>
    /// Renames compare to Compare at operatorIndex through ReplaceMethodAt, with the argument count
    /// 2.
    /// </summary>
    public static void _g222(ref string line, int variableIndex, int operatorIndex)
    {
        ObjectInvocations.ReplaceMethodAt(ref line, operatorIndex, "compare", "Compare", 2);
    }

    /// <summary>
    /// Renames compareTo to CompareTo at operatorIndex the same way, with the argument count 1.
    /// </summary>
    public static void _g223(ref string line, int variableIndex, int operatorIndex)
    {
        ObjectInvocations.ReplaceMethodAt(ref line, operatorIndex, "compareTo", "CompareTo", 1);
    }

    /// <summary>
    /// Leaves line unchanged and only queues notes through Messages._g1242. IteratorContext is
    /// queued for hasNext(), next(), hasMoreElements() or nextElement() at operatorIndex, and
    /// IteratorRemove for remove().
    /// </summary>
    public static void _g224(ref string line, int operatorIndex)
    {
        if (operatorIndex < line.Length)
        {
            if (StringHelper._g1539(line, operatorIndex, ".hasNext()", false, true) || StringHelper._g1539(line, operatorIndex, ".next()", false, true) || StringHelper._g1539(line, operatorIndex, ".hasMoreElements()", false, true) || StringHelper._g1539(line, operatorIndex, ".nextElement()", false, true))
                Sharp_Conversion_Logic.Messages._g1242(ConversionNote.IteratorContext);
            else if (StringHelper._g1539(line, operatorIndex, ".remove()", false, true))
                Sharp_Conversion_Logic.Messages._g1242(ConversionNote.IteratorRemove);
        }
    }

    /// <summary>
    /// Rewrites Character helpers: getNumericValue and getType go to their char counterparts, and
    /// each key of _g225 and _g180 becomes a System.Globalization.UnicodeCategory member or a char
    /// member. Nothing happens unless the line contains "Character." or imports._g765 is set.
    /// </summary>
    private static void Copyright_LorriVik_g226(ref string line, JavaToCSharpLogic.StaticImportFlags imports)
    {
        if (StringHelper._g1565(line, "Character.", 0, true) > -1 || imports._g765)
        {
            if (imports._g765)
            {
                // char.GetNumericValue returns a double, so the (int) cast keeps the int result of
                // the Java call.
                line = StringHelper._g1558(line, "getNumericValue", "(int)char.GetNumericValue");
                line = StringHelper._g1558(line, "getType", "char.GetUnicodeCategory");
            }
            line = StringHelper._g1558(line, "Character.getNumericValue", "(int)char.GetNumericValue");
            line = StringHelper._g1558(line, "Character.getType", "char.GetUnicodeCategory");

            foreach (string key in _g225.Keys)
            {
                // With imports._g765 set, bare keys are first qualified with "Character." so the
                // qualified replacement below handles both spellings the same way.
                if (imports._g765)
                    line = StringHelper._g1558(line, key, "Character." + key);

                if (StringHelper._g1565(line, "Character." + key, 0, true) > -1)
                    line = StringHelper._g1558(line, "Character." + key, "System.Globalization.UnicodeCategory." + _g225[key]);
            }

            // Keys of _g180 map to members of char, so Character.key becomes "char." followed by
            // the mapped name.
            foreach (string key in _g180.Keys)
            {
                if (imports._g765)
                    line = StringHelper._g1558(line, key, "Character." + key);

                line = StringHelper._g1558(line, "Character." + key, "char." + _g180[key]);
            }
        }
    }
}
