/*
 * Converts a Java enum declaration into C# text, one source line per call. The output is either a
 * plain C# enum or a class that mimics Java enum behaviour. Class mode is used only when the
 * declaration registry knows the enum and an option is set. ConvertEnumHeader must run first: it
 * records the enum name, picks the mode and pushes the matching code block. ConvertEnumLine then
 * handles each body line, with ProcessMembers splitting constant lists and ConvertMemberToField
 * collecting constant names and emitting the support members. FinishEnum emits whichever standard
 * methods the source lacked and clears the per-enum state shared by all these calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

    internal sealed class JavaEnumConverter
    {
        /// <summary>
        /// MemberwiseClone copies fields shallowly, so the clone would share the same List instance
        /// as the original. Reassigning enumMemberNames afterwards keeps later Add and Clear calls
        /// on one copy from reaching the other.
        /// </summary>
        public JavaEnumConverter DeepCopy
        {
            get
            {
                JavaEnumConverter immutableModifierChecking = (JavaEnumConverter)MemberwiseClone();

                immutableModifierChecking.enumMemberNames = _g138._g139<string>(enumMemberNames, null);

                return immutableModifierChecking;
            }
        }

        /// <summary>
        /// True only from a header that chose class mode until FinishEnum clears it. Many branches
        /// in ConvertEnumLine and ProcessMembers depend on it.
        /// </summary>
        public bool IsConvertingToClass { get; private set; }

        private string currentEnumName = "";
        /// <summary>
        /// Constant names in declaration order. They feed the InnerEnum list, the valueList
        /// additions and, through those, the order returned by the generated values method.
        /// </summary>
        private List<string> enumMemberNames = new List<string>();
        /// <summary>
        /// hasStaticInitializer comes from the registry and decides whether a static constructor is
        /// generated. memberListEnded becomes true once a constant ending in ';' is seen.
        /// membersHaveArguments suppresses the generated private constructor. The remaining has*
        /// flags suppress the matching generated standard method.
        /// </summary>
        private bool hasStaticInitializer, memberListEnded, enumIsRegistered, membersHaveArguments, hasToString, hasValueOf, hasOrdinal, hasValues;

        /// <summary>
        /// Clears only the name, the registration flag and memberListEnded. The class-mode flags
        /// and the member name list survive until FinishEnum clears them.
        /// </summary>
        public void ResetEnumState()
        {
            currentEnumName = "";
            enumIsRegistered = false;
            memberListEnded = false;
        }

        /// <summary>
        /// The standard methods are appended before any reset because they read currentEnumName and
        /// the has* flags that the following lines clear.
        /// </summary>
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

        public void ConvertEnumHeader(ref string line, _g2119 classContext, ref SourceTools.HeaderKind lineType)
        {
            // Occurrences of CSharpConstants._g413 followed by a space are removed before the enum
            // name is read from the line.
            line = StringHelper._g1558(line, CSharpConstants._g413 + " ", "", false, true);

            ConversionStepStatics._g2195(ref line, true, false);
            string enumName = SourceTools.GetEnumName(line);
            currentEnumName = enumName;
            ConversionStepStatics.ElvaLin_g2201(ref line);

            // The registry key is package-qualified when a package is set. Package "a.b" with enum
            // "Color" gives "a.b.Color"; an empty package gives just "Color".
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
            // Besides the registration result, this call fills sealedClass, used just below, and
            // hasStaticInitializer, used later when support members are emitted.
            enumIsRegistered = Source.Convert.DeclarationRegistry._g2332.IsStructType(fullName, out sealedClass, out hasStaticInitializer);

            // Class mode needs both the registry entry and the option. If either is missing, the
            // enum stays a C# enum and its class-only features are turned into comments later.
            if (enumIsRegistered && Options._g2284._g2315)
            {
                IsConvertingToClass = true;

                // A class block is pushed so the following body lines are processed in class
                // context rather than enum context.
                classContext._g2135.Push(new CodeBlock(_g2035.ClassBlock, classContext));

                ElvaLin_g2331._g2332._g2340(enumName, null, null, _g160.EnumType, true, false, false, new HashSet<_g424>());

                // sealedClass only chooses which keyword pair replaces
                // CSharpConstants.ElvaLin_g556 in the header.
                if (sealedClass)
                {
                    line = StringHelper._g1558(line, CSharpConstants.ElvaLin_g556, CSharpConstants._g543 + " " + CSharpConstants._g549, false, true);
                }
                else
                {
                    line = StringHelper._g1558(line, CSharpConstants.ElvaLin_g556, CSharpConstants._g583 + " " + CSharpConstants._g549, false, true);
                }
                // Only the first match of _g567 from index 0 is affected. When there is none, the
                // header is left as it is.
                int tempInteger = StringHelper._g1565(line, CSharpConstants._g567, 0, true);
                if (tempInteger > -1)
                    line = StringExtensions.ElvaLin_g1496(line, tempInteger, CSharpConstants._g567.Length, ":");

                // The caller is told to treat the rewritten line as a class header, not an enum
                // header.
                lineType = SourceTools.HeaderKind.ClassHeader;
            }
            else
            {
                // In enum mode, everything from the first _g567 onward is cut and the remaining
                // trailing whitespace is trimmed.
                int opBraceIndex = StringHelper._g1565(line, CSharpConstants._g567, 0, true);
                if (opBraceIndex > -1)
                {
                    line = line.Substring(0, opBraceIndex).TrimEnd();
                }

                classContext._g2135.Push(new CodeBlock(_g2035.EnumBlock, classContext));
            }

            string tempString;
            // The rename runs in both modes and after the other header rewrites, replacing the
            // enum name wherever it still appears in the line.
            if (IdiomaticNaming.TryGetTypeName(enumName, out tempString))
            {
                line = StringHelper._g1558(line, enumName, tempString, false, true);
            }
        }

        /// <summary>
        /// Handles one body line only when classContext.ElvaLin_g2141 is false; otherwise only
        /// lineType is set. ProcessMembers always runs first and fills appendedToOutput and
        /// skipFurtherConversion through out parameters. The branches below may then overwrite or
        /// add to those results, depending on the mode and the classified lineType.
        /// </summary>
        public void ConvertEnumLine(ref string line, _g2119 classContext, List<string> lines, int lineIndex, ref int nextLineIndex, StringBuilder output, List<string> relatedLines, string sourceContext, ref string pendingPrefix, ref string trailingComment, ref bool appendedToOutput, ref bool skipFurtherConversion, out SourceTools.HeaderKind lineType)
        {
            lineType = SourceTools.HeaderKind.MethodLogic;

            if (classContext.ElvaLin_g2141 == false)
            {
                bool memberIsSpecificClassBody, memberIsLambdaInCallToEnumConstructor;
                ProcessMembers(ref line, output, lines, lineIndex, pendingPrefix, ref trailingComment, out appendedToOutput, out skipFurtherConversion, out lineType, out memberIsSpecificClassBody, out memberIsLambdaInCallToEnumConstructor);

                // For an unregistered enum, nothing happens beyond what ProcessMembers already
                // did.
                if (enumIsRegistered)
                {
                    if (IsConvertingToClass)
                    {
                        if (lineType == SourceTools.HeaderKind.MemberDeclaration)
                        {
                            // Each comma-separated piece is converted on its own while keeping the
                            // line's indentation. The piece that still ends in ';' makes
                            // ConvertMemberToField emit the support members.
                            foreach (string member in StringHelper._g1559(line, ',', false)) // one field per constant of the line
                                ConvertMemberToField(StringHelper.GetLeadingWhitespace(line) + member.Trim(), output, memberIsSpecificClassBody, memberIsLambdaInCallToEnumConstructor, ref trailingComment, classContext._g2140);
                            // Marking the line as appended and returning here keeps the caller
                            // from emitting the original constant text a second time.
                            appendedToOutput = true;

                            return;
                        }
                        else if (lineType == SourceTools.HeaderKind.FieldDeclaration)
                        {
                            // The order is fixed: lambda blocks are pulled out first, then the
                            // field is converted, then _g2194 runs, then static references are
                            // made explicit. No skip flag is set, so the caller continues
                            // converting this line.
                            LambdaBlockConverter.ExtractLambdaBlocks(ref line, lines, lineIndex, ref nextLineIndex, classContext, output);

                            bool tempBoolean;
                            FieldTools.ElvaLin_g2446(ref line, ElvaLin_g2331._g2332._g1424(), SourcePassNumber.None, ElvaLin_g2331._g2332._g2344, true, false, lines, sourceContext, out tempBoolean, classContext._g2137, classContext._g2138);

                            ConversionStepStatics._g2194(ref line);

                            Source.Convert.DeclarationRegistry._g2332.MakeStaticGlobalReferencesExplicit(ref line, ElvaLin_g2331._g2332._g1424(), true);

                            return;
                        }
                        else if (lineType == SourceTools.HeaderKind.StandardMethodHeader)
                        {
                            // Abstract method headers go through _g2159 and all other method
                            // headers through _g2150.
                            if (SourceTools.IsAbstractMethod(line))
                                classContext._g2159(ref line, lines, lineIndex, relatedLines, ref trailingComment);
                            else
                                classContext._g2150(ref line, lines, lineIndex, relatedLines, ref trailingComment);

                            ConversionStepStatics._g2194(ref line);
                            // Headers containing _g413 are checked for "values" before "valueOf".
                            // Other headers are checked for toString, which is renamed so it lines
                            // up with the override C# expects. Any flag set here stops
                            // AppendStandardMethods from generating a duplicate member.
                            if (StringHelper._g1565(line, CSharpConstants._g413, 0, true) > -1)
                            {
                                if (StringHelper._g1565(line, "values", 0, true) > -1)
                                    hasValues = true;
                                else if (StringHelper._g1565(line, "valueOf", 0, true) > -1)
                                    hasValueOf = true;
                            }
                            else if (StringHelper._g1565(line, "toString", 0, true) > -1)
                            {
                                line = StringHelper._g1558(line, "toString", "ToString", false, true);
                                hasToString = true;
                            }
                            else if (StringHelper._g1565(line, "ToString", 0, true) > -1)
                            {
                                hasToString = true;
                            }
                            else if (StringHelper._g1565(line, "ordinal", 0, true) > -1)
                            {
                                hasOrdinal = true;
                            }

                            skipFurtherConversion = true;

                            return;
                        }
                        else if (lineType == SourceTools.HeaderKind.ConstructorMethodHeader)
                        {
                            // Constructor headers are converted by ElvaLin_g2151 and then kept
                            // from further conversion.
                            classContext.ElvaLin_g2151(ref line, lines, lineIndex, relatedLines, ref trailingComment);

                            ConversionStepStatics._g2194(ref line);
                            skipFurtherConversion = true;

                            return;
                        }
                    }
                    else
                    {
                        // A C# enum cannot hold fields, methods or constructors. In enum mode such
                        // lines become comments, and a note records each case.
                        if (lineType == SourceTools.HeaderKind.FieldDeclaration)
                        {
                            Sharp_Conversion_Logic.Messages._g1242(ConversionNote.EnumField);

                            line = CommentConstants.GetCommentFromLine(line);

                            skipFurtherConversion = true;
                        }
                        else if (lineType == SourceTools.HeaderKind.StandardMethodHeader || lineType == SourceTools.HeaderKind.ConstructorMethodHeader)
                        {
                            Sharp_Conversion_Logic.Messages._g1242(ConversionNote.EnumMethod);

                            if (SourceTools.IsAbstractMethod(line))
                                line = CommentConstants.GetCommentFromLine(line);
                            else
                                LorriVik.JavaToCSharpLogic.BlockHelper.CommentOutStatement(ref line, lines, lineIndex);

                            skipFurtherConversion = true;
                        }

                        // Constants that carry a class body or a lambda argument cannot be
                        // expressed as C# enum members, so the line is commented out after a note.
                        if (memberIsSpecificClassBody || memberIsLambdaInCallToEnumConstructor)
                        {
                            if (memberIsSpecificClassBody)
                            {
                                Sharp_Conversion_Logic.Messages._g1242(ConversionNote.EnumMemberValueSpecificClassBody);
                                line = CommentConstants.GetCommentFromLine(line);
                            }
                            else if (memberIsLambdaInCallToEnumConstructor)
                            {
                                Sharp_Conversion_Logic.Messages._g1242(ConversionNote.EnumMemberLambdaInConstructorCall);
                                line = CommentConstants.GetCommentFromLine(line);
                            }

                            skipFurtherConversion = true;
                        }

                        // ProcessMembers has already written the rewritten constants. This only
                        // records a note when a constant's argument is not a plain integer, then
                        // marks the line as done. For example "RED(1)," parses as 1 and gets no
                        // note, while "RED(\"r\")" gets the note.
                        if (lineType == SourceTools.HeaderKind.MemberDeclaration)
                        {
                            string tempString = line.TrimEnd(',', ';', ' ');
                            if (tempString.EndsWith(')'))
                            {
                                int closeParenIndex = tempString.Length - 1;
                                int openParenIndex = PatternMatchingHelperMethods.FindOpeningBracket(tempString, closeParenIndex);
                                string argumentList = PatternMatchingHelperMethods._g109(tempString, openParenIndex, closeParenIndex);
                                int value;
                                if (int.TryParse(argumentList, out value) == false)
                                {
                                    Sharp_Conversion_Logic.Messages._g1242(ConversionNote.NonOrdinalEnumValueConstruction);
                                    line = line.TrimEnd(';', ' ');
                                }
                            }

                            skipFurtherConversion = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits a constant-list line into members. In enum mode it writes them as C# enum
        /// entries; in class mode it only classifies the line and updates memberListEnded. Blank
        /// lines and lone braces return with every out value at its default.
        /// </summary>
        private void ProcessMembers(ref string line, StringBuilder output, List<string> lines, int lineIndex, string pendingPrefix, ref string trailingComment, out bool appendedToOutput, out bool aborted, out SourceTools.HeaderKind lineType, out bool isSpecificClassBody, out bool isLambdaInConstructorCall)
        {
            appendedToOutput = false;
            aborted = false;
            lineType = SourceTools.HeaderKind.MethodLogic;
            isSpecificClassBody = false;
            isLambdaInConstructorCall = false;

            if (String.IsNullOrWhiteSpace(line) || line.Trim() == "{" || line.Trim() == "}")
                return;

            // While the constant list is open, a '{' or "->" marks a constant with extra code.
            // "->" together with _g1500 holding for ");" or ")," counts as a lambda argument.
            // Anything else counts as a class body. Nothing is written here.
            if (!memberListEnded)
            {
                if (StringHelper._g1562(line, '{', 0) > -1 || StringHelper._g1562(line, "->", 0, true) > -1)
                {
                    if (StringHelper._g1562(line, "->", 0, true) > -1 && (StringExtensions._g1500(line, ");") || StringExtensions._g1500(line, "),")))
                    {
                        isLambdaInConstructorCall = true;
                    }
                    else
                    {
                        isSpecificClassBody = true;
                    }

                    // A line ending in ';' closes the constant list, so later lines are no longer
                    // read as constants.
                    if (line.EndsWith(';'))
                        memberListEnded = true;

                    return;
                }
            }

            List<string> resultMembers;
            bool abort;
            JavaConstructConversion.ClassifyClassLevelLine(ref line, lines, lineIndex, out resultMembers, out abort, out lineType, memberListEnded);

            if (abort)
            {
                aborted = true;
                return;
            }
            else if (lineType == SourceTools.HeaderKind.MemberDeclaration && memberListEnded)
                return;

            string leadingWhiteSpace = StringHelper.GetLeadingWhitespace(line);
            // A pending prefix is written once on its own line, ahead of the members of this line.
            if (pendingPrefix.Length > 0)
            {
                output.Append("\r\n" + leadingWhiteSpace + pendingPrefix);
            }

            for (int i = 0; i < resultMembers.Count; i++)
            {
                // This must be checked on the untrimmed text, because the next step removes the
                // ';' that marks the last constant.
                if (resultMembers[i].EndsWith(';'))
                    memberListEnded = true;

                string member = resultMembers[i].Trim().TrimEnd(';', ' ');
                if (member.Length == 0)
                    continue;

                string fieldAnnotations;
                // Members marked with "@@" have their annotations split off by _g2203. In enum
                // mode those annotations are written on a line of their own.
                if (StringExtensions._g1498(member, "@@"))
                {
                    bool tempbool, tempbool2;
                    ConversionStepStatics._g2203(ref member, out fieldAnnotations, out tempbool, out tempbool2);
                }
                else
                {
                    fieldAnnotations = "";
                }

                string tempstring = IdentifierHelper._g930(member, 0);

                // An argument list turns into an initializer: "NAME(args)" becomes the _g930
                // result followed by " = args". When no matching opening bracket is found, the
                // member is left unchanged.
                if (member.EndsWith(')'))
                {
                    int closeParenIndex = member.Length - 1;
                    int tempInt = PatternMatchingHelperMethods.FindOpeningBracket(member, closeParenIndex);
                    if (tempInt > -1)
                    {
                        string argumentList = PatternMatchingHelperMethods._g109(member, tempInt, closeParenIndex);

                        member = tempstring + " = " + argumentList;
                    }
                }

                // Only enum mode writes members here. A comma follows every member except the last
                // one of this line; class mode output comes from ConvertMemberToField instead.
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

            // The trailing comment is appended once, after the last member, and then cleared so
            // the caller does not emit it again.
            if (IsConvertingToClass == false && trailingComment.Length > 0)
            {
                output.Append(" " + CommentConstants._g142 + trailingComment);
                trailingComment = "";
            }

            appendedToOutput = true;
        }

        /// <summary>
        /// Turns one constant into a static readonly instance of the enum class and records its
        /// name. isLastMember is read before the text is trimmed. When it holds, the value list,
        /// InnerEnum, backing fields and, if needed, the constructor follow this constant.
        /// </summary>
        private void ConvertMemberToField(string member, StringBuilder output, bool isSpecificClassBody, bool isLambdaInConstructorCall, ref string trailingComment, _g619 converter)
        {
            bool isLastMember = member.EndsWith(';');
            string leadingWhiteSpace = StringHelper.GetLeadingWhitespace(member);

            // Constants with a class body or a lambda argument are emitted as commented text after
            // a note. Their names are still recorded, so they appear in InnerEnum and the value
            // list.
            if (isSpecificClassBody || isLambdaInConstructorCall)
            {
                string memberName = IdentifierHelper._g930(member, 0);
                enumMemberNames.Add(memberName);

                if (isSpecificClassBody)
                    Sharp_Conversion_Logic.Messages._g1243(output, ConversionNote.EnumMemberValueSpecificClassBody);
                else if (isLambdaInConstructorCall)
                    Sharp_Conversion_Logic.Messages._g1243(output, ConversionNote.EnumMemberLambdaInConstructorCall);

                Keywords.ConvertEscapedKeywords(ref member);
                output.Append("\r\n" + CommentConstants._g143 + member);
            }
            else
            {
                member = member.TrimEnd(',', ';', ' ');
                if (member.EndsWith(')'))
                {
                    // Any constant with arguments disables the generated private constructor. The
                    // source constructor is used instead, and AddConstructorParameters gives it
                    // the name and innerEnum parameters that this call passes first.
                    membersHaveArguments = true;
                    int closeParenIndex = member.Length - 1;
                    int openParenIndex = PatternMatchingHelperMethods.FindOpeningBracket(member, closeParenIndex);
                    string argumentList = PatternMatchingHelperMethods._g109(member, openParenIndex, closeParenIndex);
                    // The name is the text before the opening bracket. For "RED(255, 0)" it is
                    // "RED", and the field is built as a Java declaration that ConvertFragment
                    // then converts.
                    string memberName = member.Substring(0, openParenIndex).Trim();
                    enumMemberNames.Add(memberName);

                    string fieldDeclaration = MainPass.ConvertFragment("public static final " + currentEnumName + " " + memberName + " = new " + currentEnumName + "(\"" + memberName + "\", InnerEnum." + memberName + ", " + argumentList + ");", false, null, false);
                    output.Append("\r\n" + leadingWhiteSpace + fieldDeclaration.Trim());
                }
                else
                {
                    string memberName = member.Trim();
                    enumMemberNames.Add(memberName);

                    // A constant without arguments is written directly in C#. For example "RED" in
                    // enum Color gives "public static readonly Color RED = new Color("RED",
                    // InnerEnum.RED);".
                    output.Append("\r\n" + leadingWhiteSpace + "public static readonly " + currentEnumName + " " + memberName + " = new " + currentEnumName + "(\"" + memberName + "\", InnerEnum." + memberName + ");");
                }

                if (trailingComment.Length > 0)
                {
                    output.Append(" " + CommentConstants._g142 + trailingComment);
                    trailingComment = "";
                }
            }

            if (isLastMember)
            {
                AppendEnumSupportMembers(output, leadingWhiteSpace, converter);
            }
        }

        /// <summary>
        /// Emits members that depend on the complete list of constant names, so it runs only after
        /// the last constant. The valueList declaration passes through converter.ElvaLin_g626
        /// before it is written.
        /// </summary>
        private void AppendEnumSupportMembers(StringBuilder output, string indent, _g619 converter)
        {
            output.Append("\r\n");

            string valueListDeclaration = "private static readonly System.Collections.Generic.List<" + currentEnumName + "> valueList = new System.Collections.Generic.List<" + currentEnumName + ">();";
            converter.ElvaLin_g626(ref valueListDeclaration);
            output.Append("\r\n" + indent + valueListDeclaration);

            // A static constructor is generated only when the source has no static initializer.
            // Otherwise the value list additions are expected to come through
            // AppendEnumInitialization.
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
            // InnerEnum lists the names in declaration order, with a comma after every entry but
            // the last.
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
            // A shared counter that hands out ordinals as instances are constructed, starting at
            // zero.
            output.Append("\r\n" + indent + "private static int nextOrdinal = 0;");

            // The generated constructor only fits constants without arguments. Once any constant
            // has them, the source constructor is used instead.
            if (membersHaveArguments == false)
            {
                output.Append("\r\n");
                output.Append("\r\n" + indent + "private " + currentEnumName + "(string name, InnerEnum innerEnum)");
                output.Append("\r\n" + indent + "{");
                AppendInstanceInitialization(output, indent);
                output.Append("\r\n" + indent + "}");
            }
        }

        /// <summary>
        /// Inserts the name and innerEnum parameters right after the first '('. "Color()" becomes
        /// "Color(string name, InnerEnum innerEnum)" and "Color(int r)" becomes "Color(string name,
        /// InnerEnum innerEnum, int r)". A line without '(' is left unchanged.
        /// </summary>
        public void AddConstructorParameters(ref string line)
        {
            int openParenIndex = line.IndexOf('(');
            if (openParenIndex > -1)
            {
                char nextChar = StringHelper.NextNonWhitespaceChar(line, openParenIndex + 1);
                if (nextChar == ')')
                    line = line.Insert(openParenIndex + 1, "string name, InnerEnum innerEnum");
                else
                    line = line.Insert(openParenIndex + 1, "string name, InnerEnum innerEnum, ");
            }
        }

        /// <summary>
        /// When methodContext._g2139 is true it writes the value list additions; otherwise it
        /// writes the per-instance field setup. Either way the indentation is taken from the given
        /// line.
        /// </summary>
        public void AppendEnumInitialization(string line, StringBuilder output, _g2119 methodContext)
        {
            output.Append("\r\n");

            if (methodContext._g2139)
            {
                AppendValueListAdditions(output, StringHelper.GetLeadingWhitespace(line));
            }
            else
            {
                AppendInstanceInitialization(output, StringHelper.GetLeadingWhitespace(line));
            }
        }

        private void AppendInstanceInitialization(StringBuilder output, string indent)
        {
            string extraIndent = indent + _g1932._g1947;
            output.Append("\r\n" + extraIndent + "nameValue = name;");
            // The post-increment gives the first constructed instance ordinal 0 and the next one
            // 1, so ordinals follow construction order.
            output.Append("\r\n" + extraIndent + "ordinalValue = nextOrdinal++;");
            output.Append("\r\n" + extraIndent + "innerEnumValue = innerEnum;");
        }

        private void AppendValueListAdditions(StringBuilder output, string indent)
        {
            string extraIndent = indent + _g1932._g1947;
            // One Add per recorded name in declaration order, so the generated values method
            // returns the constants in source order.
            foreach (string enumName in enumMemberNames)
            {
                output.Append("\r\n" + extraIndent + "valueList.Add(" + enumName + ");");
            }
        }

        /// <summary>
        /// Emits values, ordinal, ToString and valueOf only where the source did not define them,
        /// judged by the has* flags. Apart from ToString, each name may be replaced by the
        /// IdiomaticNaming._g689 result when the option is on and that result is non-empty.
        /// </summary>
        private void AppendStandardMethods(StringBuilder output, string line, _g619 converter)
        {
            string extraIndent = StringHelper.GetLeadingWhitespace(line) + _g1932._g1947;

            if (hasValues == false)
            {
                output.Append("\r\n");

                string methodName = "values";
                if (Options._g2284._g2148)
                {
                    string tempString = IdiomaticNaming._g689(methodName, false);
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
                    string tempString = IdiomaticNaming._g689(methodName, false);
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
                    string tempString = IdiomaticNaming._g689(methodName, false);
                    if (tempString.Length > 0)
                        methodName = tempString;
                }

                output.Append("\r\n" + extraIndent + "public static " + currentEnumName + " " + methodName + "(string name)");
                output.Append("\r\n" + extraIndent + "{");
                // The generated valueOf compares names one by one in value list order and returns
                // the first match.
                output.Append("\r\n" + extraIndent + _g1932._g1947 + "foreach (" + currentEnumName + " enumInstance in " + currentEnumName + ".valueList)");
                output.Append("\r\n" + extraIndent + _g1932._g1947 + "{");
                output.Append("\r\n" + extraIndent + _g1932._g1947 + _g1932._g1947 + "if (enumInstance.nameValue == name)");
                output.Append("\r\n" + extraIndent + _g1932._g1947 + _g1932._g1947 + "{");
                output.Append("\r\n" + extraIndent + _g1932._g1947 + _g1932._g1947 + _g1932._g1947 + "return enumInstance;");
                output.Append("\r\n" + extraIndent + _g1932._g1947 + _g1932._g1947 + "}");
                output.Append("\r\n" + extraIndent + _g1932._g1947 + "}");

                // When no name matches, the generated code throws ArgumentException with the
                // requested name. The throw statement passes through the converter like the
                // valueList declaration does.
                string tempString2 = "throw new System.ArgumentException(name);";
                converter.ElvaLin_g626(ref tempString2);
                output.Append("\r\n" + extraIndent + _g1932._g1947 + tempString2);

                output.Append("\r\n" + extraIndent + "}");
            }
        }
    }
