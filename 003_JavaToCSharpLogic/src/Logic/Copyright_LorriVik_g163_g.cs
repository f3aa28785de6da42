using System.Collections.Generic;

internal static partial class JavaLibraryConversion
{
    public static void _g204(ref string line)
    {
        foreach (string keyword in _g933._g949)
        {
            int index = -1;

            while ((index = _g1523._g1565(line, keyword, index + 1, true)) > -1)
            {
                if (AppCore._g43)
                    return;

                int end = index + keyword.Length;
                _g2204.Copyright_LorriVik_g2266(new _g2204("String", "string", "", ""), ref line, ref index, ref end);
            }
        }

        int quoteIndex = -1;
        while ((quoteIndex = _g1523._g1562(line, "\"", quoteIndex + 1, true)) > -1)
        {
            if (AppCore._g43)
                return;

            int prevQuoteIndex = _g1523._g1554(line, quoteIndex);

            if (prevQuoteIndex == -1)
                return;

            if (prevQuoteIndex + 1 < line.Length)
            {
                int invocationOperatorIndex = -1;
                string str = "";
                int start = -1;

                if (line[prevQuoteIndex + 1] == '.')
                {
                    invocationOperatorIndex = prevQuoteIndex + 1;
                    str = line.Substring(quoteIndex, (1 + prevQuoteIndex) - quoteIndex);
                    start = quoteIndex;
                }
                else if (_g1523._g1578(line, prevQuoteIndex + 1) == '+' || (quoteIndex > 0 && _g1523._g1580(line, quoteIndex - 1) == '+'))
                {
                    if (line.IndexOf('(') > -1 && _g107._g119(line, quoteIndex, _g105.Round))
                    {
                        int openingParenIndex = _g107.Copyright_LorriVik_g111(line, quoteIndex, _g105.Round);
                        if (openingParenIndex > 0 && Copyright_LorriVik_g921._g923(_g1523._g1580(line, openingParenIndex - 1)))
                        {
                            str = line.Substring(quoteIndex, (1 + prevQuoteIndex) - quoteIndex);
                            start = quoteIndex;
                        }
                        else
                        {
                            int closingParenIndex = _g107._g112(line, openingParenIndex);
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
                        if (_g1523._g1539(line, invocationOperatorIndex, ".ToString()", false, true) || _g1523._g1539(line, invocationOperatorIndex, ".toString()", false, true))
                        {
                            line = line.Remove(invocationOperatorIndex, ".ToString()".Length);
                            continue;
                        }
                    }

                    line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, start, str.Length, "uniquetempvar");
                    int end = start + "uniquetempvar".Length;
                    _g2204.Copyright_LorriVik_g2266(new _g2204("String", "string", "", ""), ref line, ref start, ref end);
                    line = _g1523._g1558(line, "uniquetempvar", str);
                }
            }

            quoteIndex = prevQuoteIndex;
        }
    }

    public static bool _g207(string line)
    {
        return Copyright_LorriVik_g206.ContainsKey(line);
    }

    public static bool _g208(string line)
    {
        return _g205.ContainsKey(line);
    }

    public static void _g209(ref string line, _g987 lineType)
    {
        bool isMethodHeader = lineType == _g987.StandardMethodHeader || lineType == _g987.ConstructorMethodHeader;

        foreach (string key in _g205.Keys)
        {
            if (isMethodHeader)
            {
                if (_g1523._g1565(line, "static", 0, true) == -1)
                {
                    int openingParenIndex = line.IndexOf('(');
                    if (openingParenIndex == -1)
                        break;

                    string args = _g107._g109(line, openingParenIndex);

                    if (key == "equals")
                    {
                        if (args.Length == 0 || _g1523._g1559(args, ',').Count != 1) // Object.equals(Object other) only has one parameter.
                            continue;
                    }
                    else if (args.Length != 0)
                        continue;

                    line = _g1523._g1558(line, key + "(", _g205[key] + "(", false);
                    line = _g1523._g1558(line, key + "<", _g205[key] + "<", false);
                }
            }
            else
            {
                int index = -1;

                while ((index = _g1523._g1562(line, key + "(", index + 1, true)) > -1)
                {
                    int openingParenIndex = line.IndexOf('(', index);
                    int closingParenIndex = _g107._g112(line, openingParenIndex);
                    if (closingParenIndex == -1)
                        break;

                    string args = _g107._g109(line, openingParenIndex, closingParenIndex);
                    int argCount = args.Length == 0 ? 0 : _g1523._g1559(args, ',').Count;

                    if (key == "equals")
                    {
                        if (argCount != 1) // Object.equals(Object other) only has one parameter.
                            continue;
                    }
                    else if (args.Length != 0)
                        continue;

                    if (Copyright_LorriVik_g921._g929(line, index)) // Method invocation
                    {
                        string className = _g1145._g1155(line, index);
                        if (!Copyright_LorriVik_g2361._g2332._g1615(className))
                            line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, index, key.Length, _g205[key]);
                    }
                    else
                    {
                        string functionName = line.Substring(index, (1 + closingParenIndex) - index);
                        _g2393 method = Copyright_LorriVik_g2361._g2332._g1683(functionName);
                        if (method != null)
                        {
                            if (!method._g958._g413)
                                line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, index, key.Length, _g205[key]);
                        }
                        else
                            line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, index, key.Length, _g205[key]);
                    }
                }
            }
        }

        if (!isMethodHeader)
        {
            foreach (string method in Copyright_LorriVik_g206.Keys)
            {
                int indexOfInvocationOperator = -1;

                while ((indexOfInvocationOperator = _g1523._g1562(line, "." + method, indexOfInvocationOperator + 1, true)) > -1)
                {
                    if (AppCore._g43)
                        return;

                    int methodIndex = indexOfInvocationOperator + 1;
                    string variableName = _g1145._g1155(line, methodIndex);

                    if (variableName.Length > 0)
                    {
                        if (_g1808._g1630(variableName, out string typeName, out string identifier, out string dims, false, false))
                        {
                            _g159 type = _g1808.Copyright_LorriVik_g1871(typeName);
                            if (type == _g159.String)
                            {
                                if (method == "indexOf")
                                {
                                    int index = methodIndex + method.Length;
                                    if (_g1523._g1578(line, index) == '(')
                                    {
                                        int openingParen = line.IndexOf('(', index);
                                        int closingParen = _g107._g112(line, openingParen);
                                        List<string> args = _g1523._g1559(_g107._g109(line, openingParen, closingParen), ',');
                                        if (args.Count == 1 || args.Count == 2)
                                            line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, methodIndex, method.Length, Copyright_LorriVik_g206[method]);
                                        else if (args.Count == 3)
                                        {
                                            // indexOf(str, 1, 3)  -->  IndexOf(str, 1, 3 - 1)
                                            string newArg3 = args[0].Trim() + ", " + args[1].Trim() + ", " + args[2].Trim() + " - " + args[1].Trim();
                                            line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, openingParen + 1, closingParen - openingParen - 1, newArg3);

                                            line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, methodIndex, method.Length, Copyright_LorriVik_g206[method]);
                                        }
                                    }
                                }
                                else
                                    line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, methodIndex, method.Length, Copyright_LorriVik_g206[method]);
                            }
                        }
                        else if (!Copyright_LorriVik_g2361._g2332._g1615(variableName))
                            line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, methodIndex, method.Length, Copyright_LorriVik_g206[method]);
                    }
                }
            }
        }
    }

    public static void _g210(ref string line)
    {
        line = _g1523._g1558(line, Copyright_LorriVik_g1101._g1138 + " java.math.BigInteger", Copyright_LorriVik_g1101._g1138 + " BigInteger");

        int index = -1;
        while ((index = _g1523._g1565(line, Copyright_LorriVik_g1101._g1138 + " BigInteger(", index + 1, true)) > -1)
        {
            if (AppCore._g43)
                return;

            int openingParenIndex = line.IndexOf('(', index);
            int closingParenIndex = _g107._g112(line, openingParenIndex);
            if (closingParenIndex == -1)
                return;

            string args = _g107._g109(line, openingParenIndex, closingParenIndex);
            if (args.Length == 0)
                return;

            List<string> argsList = _g1523._g1559(args, ',');
            if (_g1808._g1853(argsList[0].Trim()))
            {
                string strLiteral = argsList[0].Trim();
                if (strLiteral.Length > 2)
                {
                    if (argsList.Count == 1)
                        line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, index, (1 + closingParenIndex) - index, "System.Numerics.BigInteger.Parse(" + strLiteral + ")");
                    else if (argsList.Count == 2)
                    {
                        if (argsList[1].Trim() == "10")
                            line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, index, (1 + closingParenIndex) - index, "System.Numerics.BigInteger.Parse(" + strLiteral + ", System.Globalization.NumberStyles.Integer)");
                        else if (argsList[1].Trim() == "16")
                        {
                            if (_g1523._g1545(strLiteral) && strLiteral[1] != '0')
                                strLiteral = "\"0" + strLiteral.Substring(1);

                            line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, index, (1 + closingParenIndex) - index, "System.Numerics.BigInteger.Parse(" + strLiteral + ", System.Globalization.NumberStyles.HexNumber)");
                        }
                    }
                }
            }
        }
    }

    public static void _g213(ref string line)
    {
        foreach (string type in _g212)
        {
            line = _g1523._g1558(line, Copyright_LorriVik_g1101._g1138 + " java.lang." + type, Copyright_LorriVik_g1101._g1138 + " " + type);

            int index = -1;
            while ((index = _g1523._g1565(line, Copyright_LorriVik_g1101._g1138 + " " + type + "(", index + 1, true)) > -1)
            {
                if (AppCore._g43)
                    return;

                int openingParenIndex = line.IndexOf('(', index);
                int closingParenIndex = _g107._g112(line, openingParenIndex);
                if (closingParenIndex == -1)
                    return;

                string args = _g107._g109(line, openingParenIndex, closingParenIndex);
                if (args.Length == 0)
                    return;

                if (_g1523._g1559(args, ',').Count == 1)
                {
                    if ((type == "Byte" || type == "Short" || type == "Integer" || type == "Long") && _g2270._g2280(ref args, _g1808.Copyright_LorriVik_g1871(type)))
                        line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, openingParenIndex + 1, closingParenIndex - openingParenIndex - 1, args);
                    else if (_g1808._g1853(args))
                    {
                        string methodName =
                            type == "Byte" ? "System.Convert.ToSByte" : // 8-bit signed integer
                            type == "Short" ? "System.Convert.ToInt16" : // 16-bit signed integer
                            type == "Integer" ? "System.Convert.ToInt32" : // 32-bit signed integer
                            type == "Long" ? "System.Convert.ToInt64" : // 64-bit signed integer
                            type == "Double" ? "System.Convert.ToDouble" : // 64-bit floating point
                            type == "Float" ? "System.Convert.ToSingle" : // 32-bit floating point
                            "";

                        if (methodName.Length > 0)
                            line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, index, openingParenIndex - index, methodName);
                    }
                }
            }
        }

        foreach (string type in Copyright_LorriVik_g211)
        {
            int index = -1;
            while ((index = _g1523._g1565(line, Copyright_LorriVik_g1101._g1138 + " " + type + "(", index + 1, true)) > -1)
            {
                if (AppCore._g43)
                    return;

                line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, index, Copyright_LorriVik_g1101._g1138.Length + 1 + type.Length, Copyright_LorriVik_g1101._g1138 + " System.Nullable<" + _g954._g970(type) + ">");
            }
        }
    }

    public static void _g214(ref string line)
    {
        line = _g1523._g1558(line, Copyright_LorriVik_g1101._g1138 + " java.lang.String", Copyright_LorriVik_g1101._g1138 + " String", true, true);

        int index = -1;
        while ((index = _g1523._g1565(line, Copyright_LorriVik_g1101._g1138 + " String(", index + 1, true)) > -1)
        {
            if (AppCore._g43)
                return;

            int openingParenIndex = line.IndexOf('(', index);
            int closingParenIndex = _g107._g112(line, openingParenIndex);
            if (closingParenIndex == -1)
                return;

            string args = _g107._g109(line, openingParenIndex, closingParenIndex);
            if (args.Length == 0)
                line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, index, (1 + closingParenIndex) - index, "\"\"");
            else
            {
                List<string> argsList = _g1523._g1559(args, ',');
                if (_g1808._g1630(argsList[0].Trim(), out string type, out string identifier, out string dims, false, false) && identifier.Length <= 0)
                {
                    if (dims.Length > 0)
                    {
                        _g159 bytesType = _g1808.Copyright_LorriVik_g1871(type);
                        if ((bytesType == _g159.Byte || bytesType == _g159.SByte) && argsList.Count > 0 && argsList.Count < 5)
                        {
                            _g2082._g2092(Copyright_LorriVik_g2081.StringHelper);
                            string stringHelperClassName = HelperClasses.StringHelperClassName;
                            if (argsList.Count == 1)
                                line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, index, (1 + closingParenIndex) - index, stringHelperClassName + ".NewString(" + argsList[0].Trim() + ")");
                            else if (argsList.Count == 2)
                                line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, index, (1 + closingParenIndex) - index, stringHelperClassName + ".NewString(" + argsList[0].Trim() + ", " + argsList[1].Trim() + ")");
                            else if (argsList.Count == 3)
                                line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, index, (1 + closingParenIndex) - index, stringHelperClassName + ".NewString(" + argsList[0].Trim() + ", " + argsList[1].Trim() + ", " + argsList[2].Trim() + ")");
                            else if (argsList.Count == 4)
                                line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, index, (1 + closingParenIndex) - index, stringHelperClassName + ".NewString(" + argsList[0].Trim() + ", " + argsList[1].Trim() + ", " + argsList[2].Trim() + ", " + argsList[3].Trim() + ")");
                        }
                    }
                    else if (argsList.Count == 1)
                    {
                        if (_g1808.Copyright_LorriVik_g1871(type) == _g159.String)
                            line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, index, (1 + closingParenIndex) - index, args);
                        else if (type == "System.Text.StringBuilder")
                            line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, index, (1 + closingParenIndex) - index, args + ".ToString()");
                    }
                }
            }
        }
    }

    public static void Copyright_LorriVik_g216(ref string line)
    {
        if (Copyright_LorriVik_g1491._g1502(line, "clone") > -1 && !Copyright_LorriVik_g2361._g2332._g1652("clone"))
        {
            line = _g1523._g1558(line, "clone()", "MemberwiseClone()");
            line = _g1523._g1558(line, "this.clone()", "this.MemberwiseClone()");
        }

        line = _g1523._g1558(line, Copyright_LorriVik_g1101._g1138 + " java.util.Scanner(System.in).nextLine()", "System.Console.ReadLine()");
        line = _g1523._g1558(line, "(" + Copyright_LorriVik_g1101._g1138 + " java.util.Scanner(System.in)).nextLine()", "System.Console.ReadLine()");

        line = _g1523._g1558(line, Copyright_LorriVik_g1101._g1138 + " Scanner(System.in).nextLine()", "System.Console.ReadLine()");
        line = _g1523._g1558(line, "(" + Copyright_LorriVik_g1101._g1138 + " Scanner(System.in)).nextLine()", "System.Console.ReadLine()");

        foreach (string method in _g215)
        {
            int index = -1;

            while ((index = _g1523._g1562(line, method + "(", index + 1, true)) > -1)
            {
                if (AppCore._g43)
                    return;

                string monitorArg;
                int startIndex;

                if (Copyright_LorriVik_g921._g929(line, index))
                {
                    monitorArg = _g1688._g1753(line, index - 1, Copyright_LorriVik_g1686.None);
                    startIndex = Copyright_LorriVik_g1491._g1507(line, monitorArg, index - 1); // Start the replacement from the beginning of the expression.
                }
                else
                {
                    monitorArg = Copyright_LorriVik_g1101._g1140;
                    line = line.Insert(index, Copyright_LorriVik_g1101._g1140 + ".");

                    startIndex = index;
                }

                int openingParenIndex = line.IndexOf('(', index);
                int closingParenIndex = _g107._g112(line, openingParenIndex);
                if (closingParenIndex == -1)
                    return;

                string args = _g107._g109(line, openingParenIndex, closingParenIndex);
                if (args.Length == 0)
                {
                    if (method == "wait")
                        line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, startIndex, (1 + closingParenIndex) - startIndex, "System.Threading.Monitor.Wait(" + monitorArg + ")");
                    else if (method == "notify")
                        line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, startIndex, (1 + closingParenIndex) - startIndex, "System.Threading.Monitor.Pulse(" + monitorArg + ")");
                    else if (method == "notifyAll")
                        line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, startIndex, (1 + closingParenIndex) - startIndex, "System.Threading.Monitor.PulseAll(" + monitorArg + ")");
                }
                else if (method == "wait")
                {
                    List<string> argsList = _g1523._g1559(args, ',');
                    if (argsList.Count == 1) // wait(millisecs)
                        line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, startIndex, (1 + closingParenIndex) - startIndex, "System.Threading.Monitor.Wait(" + monitorArg + ", System.TimeSpan.FromMilliseconds(" + argsList[0].Trim() + "))");
                    else if (argsList.Count == 2) // wait(millisecs, nanos)
                    {
                        string argA = _g1688._g1765(argsList[0].Trim()) ? "(" + argsList[0].Trim() + ")" : argsList[0].Trim();
                        string argB = _g1688._g1765(argsList[1].Trim()) ? "(" + argsList[1].Trim() + ")" : argsList[1].Trim();

                        line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, startIndex, (1 + closingParenIndex) - startIndex, "System.Threading.Monitor.Wait(" + monitorArg + ", System.TimeSpan.FromMilliseconds(" + argA + " + " + argB + " / 1000000d))");
                    }
                }
            }
        }

        int randomIndex = -1;
        while ((randomIndex = _g1523._g1565(line, Copyright_LorriVik_g1101._g1138 + " Random(", randomIndex + 1, true)) > -1)
        {
            if (AppCore._g43)
                return;

            int openingParenIndex = line.IndexOf('(', randomIndex);
            int closingParenIndex = _g107._g112(line, openingParenIndex);
            if (closingParenIndex > -1)
            {
                string args = _g107._g109(line, openingParenIndex, closingParenIndex);
                if (args.Length > 0 && _g1808._g1879(args) == _g159.Long)
                    line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, openingParenIndex + 1, closingParenIndex - openingParenIndex - 1, "(int)" + args); // Create a Random with a cast from long to int.
            }
        }

        line = _g1523.Copyright_LorriVik_g1556(line, ".iterator()", ".GetEnumerator()", true, true);

        if (_g1523._g1562(line, ".listIterator()", 0, true) > -1)
        {
            line = _g1523.Copyright_LorriVik_g1556(line, ".listIterator()", ".GetEnumerator()", true, true);

            _g1220._g1242(Copyright_LorriVik_g431.EnumeratorsInDotNetDontAllowAlteringCollection);
        }

        _g218(ref line);
    }

    private static bool _g217(string line)
    {
        foreach (string key in _g990.Copyright_LorriVik_g991.Keys)
        {
            if (Copyright_LorriVik_g1491._g1498(line, "." + key))
                return true;
        }

        return false;
    }

    private static void _g218(ref string line)
    {
        foreach (string key in _g990.Copyright_LorriVik_g991.Keys)
        {
            int index = -1;
            while ((index = _g1523._g1562(line, "." + key, index + 1, true)) > -1)
            {
                if (AppCore._g43)
                    return;

                string str = _g1145._g1155(line, index + 1);

                if (str.Length > 0 && _g1808._g1630(str, out string type, out string boxedValue, out string dims, false, false))
                {
                    _g159 dataType = _g990.Copyright_LorriVik_g991[key];

                    bool isUnbox;
                    _g159 boxedDataType;

                    if (boxedValue.Length > 0 && _g1808._g1917(type))
                    {
                        isUnbox = true;

                        boxedDataType = _g1808.Copyright_LorriVik_g1871(_g903._g919(boxedValue));
                    }
                    else
                    {
                        isUnbox = false;

                        boxedDataType = _g1808.Copyright_LorriVik_g1871(type);
                        if (boxedDataType != dataType)
                            continue;
                    }

                    bool applyCast = true;

                    if (boxedDataType == dataType)
                        applyCast = false;
                    else if (boxedDataType == _g159.Byte)
                    {
                        if (dataType == _g159.Short || dataType == _g159.Int || dataType == _g159.Long || dataType == _g159.Double || dataType == _g159.Float)
                            applyCast = false;
                    }
                    else if (boxedDataType == _g159.Short)
                    {
                        if (dataType == _g159.Int || dataType == _g159.Long || dataType == _g159.Double || dataType == _g159.Float)
                            applyCast = false;
                    }
                    else if (boxedDataType == _g159.Int)
                    {
                        if (dataType == _g159.Long || dataType == _g159.Double || dataType == _g159.Float)
                            applyCast = false;
                    }
                    else if (boxedDataType == _g159.Long)
                    {
                        if (dataType == _g159.Double || dataType == _g159.Float)
                            applyCast = false;
                    }

                    if (applyCast)
                    {
                        int start = Copyright_LorriVik_g1491._g1507(line, str, index); // Start replacement from the beginning of the expression.
                        int end = index + ("." + key).Length;

                        string dataTypeStr = _g1808._g1875(dataType);
                        line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, start, end - start, "(" + dataTypeStr + ")" + str + (isUnbox ? ".Value" : ""));
                    }
                    else
                    {
                        if (isUnbox)
                            line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, index, ("." + key).Length, ".Value");
                        else
                            line = line.Remove(index, ("." + key).Length);
                    }
                }
            }
        }
    }

    public static void _g219(ref string line, string variableName, string typeName, int variableIndex, int operatorIndex)
    {
        if (_g1275._g1278(ref line, operatorIndex, "add", "Insert", 2))
            return;

        if (_g288(ref line, variableName, typeName, ref variableIndex, ref operatorIndex))
            return;

        if (_g289(ref line, variableName, ref variableIndex, ref operatorIndex))
            return;

        if (_g1275.Copyright_LorriVik_g1291(ref line, variableName, "set"))
            return;

        _g1275._g1289(ref line, variableName, variableIndex, "get");
    }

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

    public static void Copyright_LorriVik_g221(ref string line, int operatorIndex)
    {
        if (operatorIndex < line.Length && _g1523._g1539(line, operatorIndex, ".close()", false, true))
            line = Copyright_LorriVik_g1491.Copyright_LorriVik_g1496(line, operatorIndex, ".close".Length, ".Dispose");
    }

    public static void _g222(ref string line, int variableIndex, int operatorIndex)
    {
        _g1275._g1278(ref line, operatorIndex, "compare", "Compare", 2);
    }

    public static void _g223(ref string line, int variableIndex, int operatorIndex)
    {
        _g1275._g1278(ref line, operatorIndex, "compareTo", "CompareTo", 1);
    }

    public static void _g224(ref string line, int operatorIndex)
    {
        if (operatorIndex < line.Length)
        {
            if (_g1523._g1539(line, operatorIndex, ".hasNext()", false, true) || _g1523._g1539(line, operatorIndex, ".next()", false, true) || _g1523._g1539(line, operatorIndex, ".hasMoreElements()", false, true) || _g1523._g1539(line, operatorIndex, ".nextElement()", false, true))
                _g1220._g1242(Copyright_LorriVik_g431.IteratorContext);
            else if (_g1523._g1539(line, operatorIndex, ".remove()", false, true))
                _g1220._g1242(Copyright_LorriVik_g431.IteratorRemove);
        }
    }

    private static void Copyright_LorriVik_g226(ref string line, _g758 imports)
    {
        if (_g1523._g1565(line, "Character.", 0, true) > -1 || imports._g765)
        {
            if (imports._g765)
            {
                line = _g1523._g1558(line, "getNumericValue", "(int)char.GetNumericValue");
                line = _g1523._g1558(line, "getType", "char.GetUnicodeCategory");
            }
            line = _g1523._g1558(line, "Character.getNumericValue", "(int)char.GetNumericValue");
            line = _g1523._g1558(line, "Character.getType", "char.GetUnicodeCategory");

            foreach (string key in _g225.Keys)
            {
                if (imports._g765)
                    line = _g1523._g1558(line, key, "Character." + key);

                if (_g1523._g1565(line, "Character." + key, 0, true) > -1)
                    line = _g1523._g1558(line, "Character." + key, "System.Globalization.UnicodeCategory." + _g225[key]);
            }

            foreach (string key in _g180.Keys)
            {
                if (imports._g765)
                    line = _g1523._g1558(line, key, "Character." + key);

                line = _g1523._g1558(line, "Character." + key, "char." + _g180[key]);
            }
        }
    }
}
