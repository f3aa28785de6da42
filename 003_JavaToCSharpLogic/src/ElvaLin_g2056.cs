using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

    internal sealed class JavaEnumConverter
    {
        public JavaEnumConverter DeepCopy
        {
            get
            {
                JavaEnumConverter immutableModifierChecking = (JavaEnumConverter)MemberwiseClone();

                immutableModifierChecking.enumMemberNames = _g138._g139<string>(enumMemberNames, null);

                return immutableModifierChecking;
            }
        }

        public bool IsConvertingToClass { get; private set; }

        private string currentEnumName = "";
        private List<string> enumMemberNames = new List<string>();
        private bool hasStaticInitializer, memberListEnded, enumIsRegistered, membersHaveArguments, hasToString, hasValueOf, hasOrdinal, hasValues;

        public void ResetEnumState()
        {
            currentEnumName = "";
            enumIsRegistered = false;
            memberListEnded = false;
        }

        public void FinishEnum(StringBuilder output, string line, _g619 converter)
        {
            AppendStandardMethods(output, line, converter);

            ResetEnumState();
            IsConvertingToClass = false;
            membersHaveArguments = false;
            hasStaticInitializer = false;
            hasToString = false;
            hasOrdinal = false;
            hasValueOf = false;
            hasValues = false;
            enumMemberNames.Clear();
        }

        public void ConvertEnumHeader(ref string line, _g2119 classContext, ref _g987 lineType)
        {
            line = _g1523._g1558(line, _g542._g413 + " ", "", false, true);

            _g2192._g2195(ref line, true, false);
            string enumName = _g990._g1017(line);
            currentEnumName = enumName;
            _g2192.ElvaLin_g2201(ref line);

            string packageName = ElvaLin_g2331._g2332._g1433;
            string fullName;
            if (packageName.Length > 0)
            {
                fullName = packageName + "." + enumName;
            }
            else
            {
                fullName = enumName;
            }

            bool sealedClass;
            enumIsRegistered = ElvaLin_g2361._g2332.IsStructType(fullName, out sealedClass, out hasStaticInitializer);

            if (enumIsRegistered && Options._g2284._g2315)
            {
                IsConvertingToClass = true;

                classContext._g2135.Push(new ElvaLin_g2036(_g2035.ClassBlock, classContext));

                ElvaLin_g2331._g2332._g2340(enumName, null, null, _g160.EnumType, true, false, false, new HashSet<_g424>());

                if (sealedClass)
                {
                    line = _g1523._g1558(line, _g542.ElvaLin_g556, _g542._g543 + " " + _g542._g549, false, true);
                }
                else
                {
                    line = _g1523._g1558(line, _g542.ElvaLin_g556, _g542._g583 + " " + _g542._g549, false, true);
                }
                int tempInteger = _g1523._g1565(line, _g542._g567, 0, true);
                if (tempInteger > -1)
                    line = ElvaLin_g1491.ElvaLin_g1496(line, tempInteger, _g542._g567.Length, ":");

                lineType = _g987.ClassHeader;
            }
            else
            {
                int opBraceIndex = _g1523._g1565(line, _g542._g567, 0, true);
                if (opBraceIndex > -1)
                {
                    line = line.Substring(0, opBraceIndex).TrimEnd();
                }

                classContext._g2135.Push(new ElvaLin_g2036(_g2035.EnumBlock, classContext));
            }

            string tempString;
            if (_g645._g685(enumName, out tempString))
            {
                line = _g1523._g1558(line, enumName, tempString, false, true);
            }
        }

        public void ConvertEnumLine(ref string line, _g2119 classContext, List<string> lines, int lineIndex, ref int nextLineIndex, StringBuilder output, List<string> relatedLines, string sourceContext, ref string pendingPrefix, ref string trailingComment, ref bool appendedToOutput, ref bool skipFurtherConversion, out _g987 lineType)
        {
            lineType = _g987.MethodLogic;

            if (classContext.ElvaLin_g2141 == false)
            {
                bool memberIsSpecificClassBody, memberIsLambdaInCallToEnumConstructor;
                ProcessMembers(ref line, output, lines, lineIndex, pendingPrefix, ref trailingComment, out appendedToOutput, out skipFurtherConversion, out lineType, out memberIsSpecificClassBody, out memberIsLambdaInCallToEnumConstructor);

                if (enumIsRegistered)
                {
                    if (IsConvertingToClass)
                    {
                        if (lineType == _g987.MemberDeclaration)
                        {
                            foreach (string member in _g1523._g1559(line, ',', false)) // one field per constant of the line
                                ConvertMemberToField(_g1523._g1534(line) + member.Trim(), output, memberIsSpecificClassBody, memberIsLambdaInCallToEnumConstructor, ref trailingComment, classContext._g2140);
                            appendedToOutput = true;

                            return;
                        }
                        else if (lineType == _g987.FieldDeclaration)
                        {
                            ElvaLin_g2101._g2105(ref line, lines, lineIndex, ref nextLineIndex, classContext, output);

                            bool tempBoolean;
                            _g2443.ElvaLin_g2446(ref line, ElvaLin_g2331._g2332._g1424(), _g0.None, ElvaLin_g2331._g2332._g2344, true, false, lines, sourceContext, out tempBoolean, classContext._g2137, classContext._g2138);

                            _g2192._g2194(ref line);

                            ElvaLin_g2361._g2332.MakeStaticGlobalReferencesExplicit(ref line, ElvaLin_g2331._g2332._g1424(), true);

                            return;
                        }
                        else if (lineType == _g987.StandardMethodHeader)
                        {
                            if (_g990._g1010(line))
                                classContext._g2159(ref line, lines, lineIndex, relatedLines, ref trailingComment);
                            else
                                classContext._g2150(ref line, lines, lineIndex, relatedLines, ref trailingComment);

                            _g2192._g2194(ref line);
                            if (_g1523._g1565(line, _g542._g413, 0, true) > -1)
                            {
                                if (_g1523._g1565(line, "values", 0, true) > -1)
                                    hasValues = true;
                                else if (_g1523._g1565(line, "valueOf", 0, true) > -1)
                                    hasValueOf = true;
                            }
                            else if (_g1523._g1565(line, "toString", 0, true) > -1)
                            {
                                line = _g1523._g1558(line, "toString", "ToString", false, true);
                                hasToString = true;
                            }
                            else if (_g1523._g1565(line, "ToString", 0, true) > -1)
                            {
                                hasToString = true;
                            }
                            else if (_g1523._g1565(line, "ordinal", 0, true) > -1)
                            {
                                hasOrdinal = true;
                            }

                            skipFurtherConversion = true;

                            return;
                        }
                        else if (lineType == _g987.ConstructorMethodHeader)
                        {
                            classContext.ElvaLin_g2151(ref line, lines, lineIndex, relatedLines, ref trailingComment);

                            _g2192._g2194(ref line);
                            skipFurtherConversion = true;

                            return;
                        }
                    }
                    else
                    {
                        if (lineType == _g987.FieldDeclaration)
                        {
                            _g1220._g1242(ElvaLin_g431.EnumField);

                            line = _g140.ElvaLin_g151(line);

                            skipFurtherConversion = true;
                        }
                        else if (lineType == _g987.StandardMethodHeader || lineType == _g987.ConstructorMethodHeader)
                        {
                            _g1220._g1242(ElvaLin_g431.EnumMethod);

                            if (_g990._g1010(line))
                                line = _g140.ElvaLin_g151(line);
                            else
                                _g490._g493(ref line, lines, lineIndex);

                            skipFurtherConversion = true;
                        }

                        if (memberIsSpecificClassBody || memberIsLambdaInCallToEnumConstructor)
                        {
                            if (memberIsSpecificClassBody)
                            {
                                _g1220._g1242(ElvaLin_g431.EnumMemberValueSpecificClassBody);
                                line = _g140.ElvaLin_g151(line);
                            }
                            else if (memberIsLambdaInCallToEnumConstructor)
                            {
                                _g1220._g1242(ElvaLin_g431.EnumMemberLambdaInConstructorCall);
                                line = _g140.ElvaLin_g151(line);
                            }

                            skipFurtherConversion = true;
                        }

                        if (lineType == _g987.MemberDeclaration)
                        {
                            string tempString = line.TrimEnd(',', ';', ' ');
                            if (tempString.EndsWith(')'))
                            {
                                int closeParenIndex = tempString.Length - 1;
                                int openParenIndex = _g107._g113(tempString, closeParenIndex);
                                string argumentList = _g107._g109(tempString, openParenIndex, closeParenIndex);
                                int value;
                                if (int.TryParse(argumentList, out value) == false)
                                {
                                    _g1220._g1242(ElvaLin_g431.NonOrdinalEnumValueConstruction);
                                    line = line.TrimEnd(';', ' ');
                                }
                            }

                            skipFurtherConversion = true;
                        }
                    }
                }
            }
        }

        private void ProcessMembers(ref string line, StringBuilder output, List<string> lines, int lineIndex, string pendingPrefix, ref string trailingComment, out bool appendedToOutput, out bool aborted, out _g987 lineType, out bool isSpecificClassBody, out bool isLambdaInConstructorCall)
        {
            appendedToOutput = false;
            aborted = false;
            lineType = _g987.MethodLogic;
            isSpecificClassBody = false;
            isLambdaInConstructorCall = false;

            if (String.IsNullOrWhiteSpace(line) || line.Trim() == "{" || line.Trim() == "}")
                return;

            if (!memberListEnded)
            {
                if (_g1523._g1562(line, '{', 0) > -1 || _g1523._g1562(line, "->", 0, true) > -1)
                {
                    if (_g1523._g1562(line, "->", 0, true) > -1 && (ElvaLin_g1491._g1500(line, ");") || ElvaLin_g1491._g1500(line, "),")))
                    {
                        isLambdaInConstructorCall = true;
                    }
                    else
                    {
                        isSpecificClassBody = true;
                    }

                    if (line.EndsWith(';'))
                        memberListEnded = true;

                    return;
                }
            }

            List<string> resultMembers;
            bool abort;
            _g973._g979(ref line, lines, lineIndex, out resultMembers, out abort, out lineType, memberListEnded);

            if (abort)
            {
                aborted = true;
                return;
            }
            else if (lineType == _g987.MemberDeclaration && memberListEnded)
                return;

            string leadingWhiteSpace = _g1523._g1534(line);
            if (pendingPrefix.Length > 0)
            {
                output.Append("\r\n" + leadingWhiteSpace + pendingPrefix);
            }

            for (int i = 0; i < resultMembers.Count; i++)
            {
                if (resultMembers[i].EndsWith(';'))
                    memberListEnded = true;

                string member = resultMembers[i].Trim().TrimEnd(';', ' ');
                if (member.Length == 0)
                    continue;

                string fieldAnnotations;
                if (ElvaLin_g1491._g1498(member, "@@"))
                {
                    bool tempbool, tempbool2;
                    _g2192._g2203(ref member, out fieldAnnotations, out tempbool, out tempbool2);
                }
                else
                {
                    fieldAnnotations = "";
                }

                string tempstring = ElvaLin_g921._g930(member, 0);

                if (member.EndsWith(')'))
                {
                    int closeParenIndex = member.Length - 1;
                    int tempInt = _g107._g113(member, closeParenIndex);
                    if (tempInt > -1)
                    {
                        string argumentList = _g107._g109(member, tempInt, closeParenIndex);

                        member = tempstring + " = " + argumentList;
                    }
                }

                if (IsConvertingToClass == false)
                {
                    if (fieldAnnotations.Length > 0)
                    {
                        output.Append("\r\n" + leadingWhiteSpace + fieldAnnotations);
                    }

                    if (i < resultMembers.Count - 1)
                    {
                        output.Append("\r\n" + leadingWhiteSpace + member + ",");
                    }
                    else
                    {
                        output.Append("\r\n" + leadingWhiteSpace + member);
                    }
                }
            }

            if (IsConvertingToClass == false && trailingComment.Length > 0)
            {
                output.Append(" " + _g140._g142 + trailingComment);
                trailingComment = "";
            }

            appendedToOutput = true;
        }

        private void ConvertMemberToField(string member, StringBuilder output, bool isSpecificClassBody, bool isLambdaInConstructorCall, ref string trailingComment, _g619 converter)
        {
            bool isLastMember = member.EndsWith(';');
            string leadingWhiteSpace = _g1523._g1534(member);

            if (isSpecificClassBody || isLambdaInConstructorCall)
            {
                string memberName = ElvaLin_g921._g930(member, 0);
                enumMemberNames.Add(memberName);

                if (isSpecificClassBody)
                    _g1220._g1243(output, ElvaLin_g431.EnumMemberValueSpecificClassBody);
                else if (isLambdaInConstructorCall)
                    _g1220._g1243(output, ElvaLin_g431.EnumMemberLambdaInConstructorCall);

                ElvaLin_g1101._g1137(ref member);
                output.Append("\r\n" + _g140._g143 + member);
            }
            else
            {
                member = member.TrimEnd(',', ';', ' ');
                if (member.EndsWith(')'))
                {
                    membersHaveArguments = true;
                    int closeParenIndex = member.Length - 1;
                    int openParenIndex = _g107._g113(member, closeParenIndex);
                    string argumentList = _g107._g109(member, openParenIndex, closeParenIndex);
                    string memberName = member.Substring(0, openParenIndex).Trim();
                    enumMemberNames.Add(memberName);

                    string fieldDeclaration = _g2115._g2117("public static final " + currentEnumName + " " + memberName + " = new " + currentEnumName + "(\"" + memberName + "\", InnerEnum." + memberName + ", " + argumentList + ");", false, null, false);
                    output.Append("\r\n" + leadingWhiteSpace + fieldDeclaration.Trim());
                }
                else
                {
                    string memberName = member.Trim();
                    enumMemberNames.Add(memberName);

                    output.Append("\r\n" + leadingWhiteSpace + "public static readonly " + currentEnumName + " " + memberName + " = new " + currentEnumName + "(\"" + memberName + "\", InnerEnum." + memberName + ");");
                }

                if (trailingComment.Length > 0)
                {
                    output.Append(" " + _g140._g142 + trailingComment);
                    trailingComment = "";
                }
            }

            if (isLastMember)
            {
                AppendEnumSupportMembers(output, leadingWhiteSpace, converter);
            }
        }

        private void AppendEnumSupportMembers(StringBuilder output, string indent, _g619 converter)
        {
            output.Append("\r\n");

            string valueListDeclaration = "private static readonly System.Collections.Generic.List<" + currentEnumName + "> valueList = new System.Collections.Generic.List<" + currentEnumName + ">();";
            converter.ElvaLin_g626(ref valueListDeclaration);
            output.Append("\r\n" + indent + valueListDeclaration);

            if (hasStaticInitializer == false)
            {
                output.Append("\r\n");
                output.Append("\r\n" + indent + "static " + currentEnumName + "()");
                output.Append("\r\n" + indent + "{");
                AppendValueListAdditions(output, indent);
                output.Append("\r\n" + indent + "}");
            }

            output.Append("\r\n");
            output.Append("\r\n" + indent + "public enum InnerEnum");
            output.Append("\r\n" + indent + "{");
            for (int i = 0; i < enumMemberNames.Count; i++)
            {
                if (i == enumMemberNames.Count - 1)
                    output.Append("\r\n" + indent + _g1932._g1947 + enumMemberNames[i]);
                else
                    output.Append("\r\n" + indent + _g1932._g1947 + enumMemberNames[i] + ",");
            }
            output.Append("\r\n" + indent + "}");

            output.Append("\r\n");
            output.Append("\r\n" + indent + "public readonly InnerEnum innerEnumValue;");
            output.Append("\r\n" + indent + "private readonly string nameValue;");
            output.Append("\r\n" + indent + "private readonly int ordinalValue;");
            output.Append("\r\n" + indent + "private static int nextOrdinal = 0;");

            if (membersHaveArguments == false)
            {
                output.Append("\r\n");
                output.Append("\r\n" + indent + "private " + currentEnumName + "(string name, InnerEnum innerEnum)");
                output.Append("\r\n" + indent + "{");
                AppendInstanceInitialization(output, indent);
                output.Append("\r\n" + indent + "}");
            }
        }

        public void AddConstructorParameters(ref string line)
        {
            int openParenIndex = line.IndexOf('(');
            if (openParenIndex > -1)
            {
                char nextChar = _g1523._g1578(line, openParenIndex + 1);
                if (nextChar == ')')
                    line = line.Insert(openParenIndex + 1, "string name, InnerEnum innerEnum");
                else
                    line = line.Insert(openParenIndex + 1, "string name, InnerEnum innerEnum, ");
            }
        }

        public void AppendEnumInitialization(string line, StringBuilder output, _g2119 methodContext)
        {
            output.Append("\r\n");

            if (methodContext._g2139)
            {
                AppendValueListAdditions(output, _g1523._g1534(line));
            }
            else
            {
                AppendInstanceInitialization(output, _g1523._g1534(line));
            }
        }

        private void AppendInstanceInitialization(StringBuilder output, string indent)
        {
            string extraIndent = indent + _g1932._g1947;
            output.Append("\r\n" + extraIndent + "nameValue = name;");
            output.Append("\r\n" + extraIndent + "ordinalValue = nextOrdinal++;");
            output.Append("\r\n" + extraIndent + "innerEnumValue = innerEnum;");
        }

        private void AppendValueListAdditions(StringBuilder output, string indent)
        {
            string extraIndent = indent + _g1932._g1947;
            foreach (string enumName in enumMemberNames)
            {
                output.Append("\r\n" + extraIndent + "valueList.Add(" + enumName + ");");
            }
        }

        private void AppendStandardMethods(StringBuilder output, string line, _g619 converter)
        {
            string extraIndent = _g1523._g1534(line) + _g1932._g1947;

            if (hasValues == false)
            {
                output.Append("\r\n");

                string methodName = "values";
                if (Options._g2284._g2148)
                {
                    string tempString = _g645._g689(methodName, false);
                    if (tempString.Length > 0)
                        methodName = tempString;
                }

                output.Append("\r\n" + extraIndent + "public static " + currentEnumName + "[] " + methodName + "()");
                output.Append("\r\n" + extraIndent + "{");
                output.Append("\r\n" + extraIndent + _g1932._g1947 + "return valueList.ToArray();");
                output.Append("\r\n" + extraIndent + "}");
            }
            if (hasOrdinal == false)
            {
                output.Append("\r\n");

                string methodName = "ordinal";
                if (Options._g2284._g2148)
                {
                    string tempString = _g645._g689(methodName, false);
                    if (tempString.Length > 0)
                        methodName = tempString;
                }

                output.Append("\r\n" + extraIndent + "public int " + methodName + "()");
                output.Append("\r\n" + extraIndent + "{");
                output.Append("\r\n" + extraIndent + _g1932._g1947 + "return ordinalValue;");
                output.Append("\r\n" + extraIndent + "}");
            }
            if (hasToString == false)
            {
                output.Append("\r\n");

                output.Append("\r\n" + extraIndent + "public override string ToString()");
                output.Append("\r\n" + extraIndent + "{");
                output.Append("\r\n" + extraIndent + _g1932._g1947 + "return nameValue;");
                output.Append("\r\n" + extraIndent + "}");
            }
            if (hasValueOf == false)
            {
                output.Append("\r\n");

                string methodName = "valueOf";

                if (Options._g2284._g2148)
                {
                    string tempString = _g645._g689(methodName, false);
                    if (tempString.Length > 0)
                        methodName = tempString;
                }

                output.Append("\r\n" + extraIndent + "public static " + currentEnumName + " " + methodName + "(string name)");
                output.Append("\r\n" + extraIndent + "{");
                output.Append("\r\n" + extraIndent + _g1932._g1947 + "foreach (" + currentEnumName + " enumInstance in " + currentEnumName + ".valueList)");
                output.Append("\r\n" + extraIndent + _g1932._g1947 + "{");
                output.Append("\r\n" + extraIndent + _g1932._g1947 + _g1932._g1947 + "if (enumInstance.nameValue == name)");
                output.Append("\r\n" + extraIndent + _g1932._g1947 + _g1932._g1947 + "{");
                output.Append("\r\n" + extraIndent + _g1932._g1947 + _g1932._g1947 + _g1932._g1947 + "return enumInstance;");
                output.Append("\r\n" + extraIndent + _g1932._g1947 + _g1932._g1947 + "}");
                output.Append("\r\n" + extraIndent + _g1932._g1947 + "}");

                string tempString2 = "throw new System.ArgumentException(name);";
                converter.ElvaLin_g626(ref tempString2);
                output.Append("\r\n" + extraIndent + _g1932._g1947 + tempString2);

                output.Append("\r\n" + extraIndent + "}");
            }
        }
    }
