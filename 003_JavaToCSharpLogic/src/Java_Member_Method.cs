/*
 * Converts Java method declarations and their parameter lists into C# by rewriting the declaration
 * text passed in by reference. Convert_Method_Declaration strips strictfp, synchronized and
 * throws, converts the parameter list through Convert_Parameter_List (which calls Parse_Parameter
 * on each top-level item), moves leading type parameters to after the method name, and adjusts the
 * return type and access modifiers. Java wildcard markers in parameter generics become numbered
 * type parameters T1, T2 and so on, which are returned through addedTypeParameters and written
 * back into the caller's methodGenerics list. Convert_Method_Modifiers then maps final, virtual
 * and override using the original line in ConversionState.CurrentLine and base class methods from
 * ConversionSession.Instance.
 */
using System;
using System.Collections.Generic;

internal static class Java_Member_Method
{
    //A helper method that parses a java parameter string
    public static bool Parse_Parameter(ref string parameter, out string parameterName, out string convertedType, out string arraySuffix, out string generics, out string baseType, out bool isVarargs, out bool isFinal)
    {
        // Only some paths assign generics, isVarargs and isFinal, so they get their defaults
        // first; generics stays empty unless a matching angle bracket pair is found or
        // SplitDeclaration fills it.
        generics = "";
        isVarargs = false;
        isFinal = false;
        
        string annotations;
        bool hasJavaAnnotationsForParamOrReturn, valueTypeOrNonNullAnnotation;
        //The method call below removes the annotations from the Java code.
        AnnotationHandler.RemoveAnnotations(ref parameter, out annotations, out hasJavaAnnotationsForParamOrReturn, out valueTypeOrNonNullAnnotation);

        //Check for the "final" modifier in the param and remove it
        if (CodeStringUtils.IndexOfWord(parameter, Keywords.Final, 0, true) > -1)
        {
            // final is cut out of the text so the type split below sees only type and name;
            // Convert_Parameter_List later turns this flag into the C# "in" modifier.
            isFinal = true;
            parameter = CodeStringUtils.ReplaceWord(parameter, Keywords.Final, "", false, true);
        }

        parameter = parameter.Trim();

        // Varargs path, e.g. "String... args" gives sDataType "String" and parameterName "args".
        // The parameter text itself is not rewritten here; the caller replaces the "..." later.
        if (parameter.Contains("..."))
        {
            //Varargs parameter
            int nVarargs = TextUtils.IndexOutsideLiterals(parameter, "...");
            string sDataType = parameter.Substring(0, nVarargs).Trim();
            parameterName = parameter.Substring(nVarargs + "...".Length).Trim();
            isVarargs = true;

            if (sDataType.EndsWith(']'))
            {
                //array syntax before the varargs
                int nBracket = BracketMatcher.FindOpeningBracket(sDataType, sDataType.Length - 1);
                // For "int[]... x" the bracket found is the '[' after int, so the brackets are
                // "[]", sDataType becomes "int" and arraySuffix "[][]": the varargs adds one more
                // array dimension.
                string sEmptyBracketsUsedInsteadOfVarargs = sDataType.Substring(nBracket);
                sDataType = sDataType.Substring(0, nBracket).TrimEnd();
                arraySuffix = "[]" + sEmptyBracketsUsedInsteadOfVarargs;
            }
            else
                arraySuffix = "[]";

            // Generics run from the first '<' to its matching '>', e.g. "List<String>" gives
            // baseType "List" and generics "<String>"; if no closing bracket is found generics
            // stays empty but baseType is still cut at '<'.
            int genericsBegin = sDataType.IndexOf('<');
            if (genericsBegin > -1)
            {
                baseType = sDataType.Substring(0, genericsBegin).TrimEnd();

                int genericsEnd = BracketMatcher.FindClosingAngleBracket(sDataType, genericsBegin);
                if (genericsEnd > -1)
                {
                    generics = sDataType.Substring(genericsBegin, 1 + genericsEnd - genericsBegin);
                }
            }
            else
                baseType = sDataType;

            // Only the base type is converted; generics and array suffix are kept apart so the
            // caller can rebuild the full type.
            convertedType = TypeConverter.ConvertTypeName(baseType);

            // The varargs path reports success even when no name follows the dots.
            return true;
        }

        // Non-varargs path: SplitDeclaration takes off the type parts and leaves the remainder
        // starting at the parameter name.
        TypeConverter.SplitDeclaration(parameter, out baseType, out convertedType, out generics, out arraySuffix, out string remainder);
        remainder = remainder.Trim();
        
        //scan for the identifier which is the parameter name
        parameterName = IdentifierScanner.ReadIdentifier(remainder, 0);
        // No identifier means the text could not be parsed; the caller then appends the text as it
        // stands, with annotations and final already removed by reference.
        if (parameterName.Length == 0)
            return false;

        // afterName holds what follows the name, e.g. "[]" for "args[]".
        string afterName = remainder.Trim().Substring(parameterName.Length);

        //Check for array syntax after the parameter name (this is a C++ style that's supported in Java).
        if (CodeStringUtils.NextNonSpaceCharIs(afterName, 0, '[', true))
        {
            // C-style "int a[]": the bracket group right after the name replaces any array suffix
            // SplitDeclaration produced, taken up to the first closing square bracket.
            afterName = afterName.TrimStart();
            int nEndBracketIndex = BracketMatcher.FindClosingSquareBracket(afterName, 0);
            if (nEndBracketIndex > -1)
            {
                arraySuffix = afterName.Substring(0, nEndBracketIndex + 1);
            }
        }

        return true;
    }

    public static void Convert_Method_Declaration(ref string line, string className, bool isInterface, bool isInAnonymousClass, out bool isSynchronized, List<string> methodGenerics, out string methodName, out ReturnTypeInfo returnTypeInfo, bool processParameters, out int parameterCount, bool isConstructor)
    {
        // The name is read before any edits are made to the line.
        methodName = DeclarationUtils.GetMethodName(line);
        returnTypeInfo = null;
        parameterCount = 0;

        // strictfp has no C# equivalent, so it is dropped and reported; constructors skip this
        // check.
        if (!isConstructor && CodeStringUtils.IndexOfWord(line, "strictfp ", 0, true) > -1)
        {
            line = CodeStringUtils.ReplaceWord(line, "strictfp ", "", false, true);
            ConversionReport.AddMissingFeature(MissingFeature.Strictfp);
        }

        //Handle the "synchronized" keyword if it exists.
        if (!isConstructor && CodeStringUtils.IndexOfWord(line, "synchronized", 0, true) > -1)
        {
            // The search looks for the bare word but the replacement removes "synchronized " with
            // its trailing space; the flag is handed back so the caller can deal with locking.
            line = CodeStringUtils.ReplaceWord(line, "synchronized ", "", false, true);
            isSynchronized = true;
        }
        else
            isSynchronized = false;

        //Remove "throws" excceptions since they would just add a lot of confusion to the java-to-csharp conversion.
        int nThrows = CodeStringUtils.IndexOfKeyword(line, Keywords.Throws, 0, true);
        if (nThrows > -1)
        {
            // The throws clause is cut off while a trailing semicolon is kept, so "void f() throws
            // IOException;" becomes "void f();".
            bool hadSemicolon = line.EndsWith(';');
            line = line.Substring(0, nThrows).TrimEnd();
            if (hadSemicolon)
                line = line + ";";
            ConversionReport.AddMissingFeature(MissingFeature.MethodThrowsClause);
        }
            
        //Make Java's 'main' into C#'s 'Main'
        if (!isInterface && !isConstructor && CodeStringUtils.IndexOfKeyword(line, Keywords.Static + " " + Keywords.Void + " main", 0, true) > -1)
            line = CodeStringUtils.ReplaceWord(line, "main", "Main", false, true);

        // Registration happens after strictfp, synchronized and throws are removed and main is
        // renamed, so the registered text carries those edits.
        DeclarationUtils.RegisterDeclaration(line);

        // Collects T1, T2 and so on created from wildcard generics in Convert_Parameter_List.
        string addedTypeParameters = "";

        int parenthesesStart = line.IndexOf('(');
        if (parenthesesStart > -1)
        {
            int parenthesesEnd = BracketMatcher.FindClosingParenthesis(line, parenthesesStart);
            if (parenthesesEnd > -1)
            {
                // useParameterIndex is false with -1, so parameters are registered with index 0.
                string convertedParameters = Convert_Parameter_List(BracketMatcher.GetParenthesesContents(line, parenthesesStart, parenthesesEnd), ref addedTypeParameters, methodGenerics, processParameters, isConstructor, false, -1);

                if (convertedParameters.Length > 0)
                {
                    String sOriginal = line;
                    
                    // Only the text between the parentheses is replaced; everything outside stays
                    // as it was.
                    line = TextUtils.ReplaceRange(sOriginal, parenthesesStart + 1, parenthesesEnd - parenthesesStart - 1, convertedParameters);

                    // parameterCount stays 0 for an empty list because the count is taken only
                    // when the converted list is non-empty.
                    parameterCount = CodeStringUtils.SplitTopLevel(convertedParameters, ',', false).Count;
                }
            }
        }

        int genericsBegin = line.IndexOf('<');
        // Only angle brackets before '(' are handled here, such as Java method type parameters in
        // "public <T> void f(T x)".
        if (genericsBegin > -1 && parenthesesStart > -1 && genericsBegin < parenthesesStart)
        {
            int genericsEnd = BracketMatcher.FindClosingAngleBracket(line, genericsBegin);
            if (genericsEnd > -1)
            {
                //conversion specifically for type parameters
                if (DeclarationUtils.IsOnlyModifiers(line.Substring(0, genericsBegin).Trim()))
                {
                    // When there is no space before '<' but one after '>', e.g. "<T> void f()" at
                    // the very start, the space after '>' is dropped and the cached '(' index is
                    // moved back by one.
                    if (line[genericsEnd + 1] == ' ')
                        if (genericsBegin <= 0 || line[genericsBegin - 1] != ' ')
                        {
                            line = line.Remove(genericsEnd + 1, 1);
                            parenthesesStart--;
                        }

                    // Trace "public <T> void f(T x)": typeParameters is "<T>" and is inserted
                    // before '(' giving "public <T> void f<T>(T x)"; removing it at 7 leaves two
                    // spaces, and the check below removes one, giving "public void f<T>(T x)".
                    string typeParameters = line.Substring(genericsBegin, 1 + genericsEnd - genericsBegin);

                    // Wildcard-derived parameters are merged into the existing list, e.g. "<T>"
                    // plus "T1" gives "<T, T1>".
                    if (addedTypeParameters.Length > 0)
                        line = line.Insert(parenthesesStart, typeParameters.Substring(0, typeParameters.Length - 1) + ", " + addedTypeParameters + ">");
                    else
                        line = line.Insert(parenthesesStart, typeParameters);

                    line = line.Remove(genericsBegin, typeParameters.Length);

                    if (line[genericsBegin] == ' ')
                        line = line.Remove(genericsBegin, 1);
                    // If removing the brackets joined two words, a space is put back between them.
                    if (genericsBegin > 0 && line[genericsBegin - 1] != ' ')
                        line = line.Insert(genericsBegin, " ");

                    CodeStringUtils.CollapseSpaces(ref line);

                    parenthesesStart = line.IndexOf('(');   //find the parentheses again since the insertion moved it
                }
                else if (addedTypeParameters.Length > 0)
                {
                    // The brackets belong to something other than method type parameters, such as
                    // a generic return type like "List<String> f(...)", so only the
                    // wildcard-derived parameters are inserted before '('.
                    line = line.Insert(parenthesesStart, "<" + addedTypeParameters + ">");
                    parenthesesStart = line.IndexOf('(');   //find the parentheses again since the insertion moved it
                }
            }
        }
        else if (addedTypeParameters.Length > 0)
        {
            //add the type parameters after the method name
            line = line.Insert(parenthesesStart, "<" + addedTypeParameters + ">");
            // Without angle brackets before '(' the wildcard-derived parameters get a fresh list
            // after the method name.
            parenthesesStart = line.IndexOf('(');   //find the parentheses again since the insertion moved it
        }

        // A constructor with no enclosing class name is only reported, not changed.
        if (isConstructor && className.Length == 0)
            ConversionReport.AddMissingFeature(MissingFeature.ConstructorOutsideOfClass);

        // Checked on the edited line, after throws and other words have been removed.
        bool isStatic = CodeStringUtils.IndexOfWord(line, Keywords.Static, 0, true) > -1;
        
        if (!isInterface)
        {
            bool processJavaNonNullAnnotations;
            // The Main entry point and static constructors skip non-null annotation handling;
            // every other method processes it.
            if (isStatic && CodeStringUtils.IndexOfWord(line, "Main", 0, true) > -1 &&
                    CodeStringUtils.IndexOfWord(line, Keywords.Void, 0, true) > -1)
                processJavaNonNullAnnotations = false;
            else if (isConstructor && isStatic)
                processJavaNonNullAnnotations = false;
            else
                processJavaNonNullAnnotations = true;
            AnnotationHandler.ProcessNullabilityAnnotations(ref line, processJavaNonNullAnnotations, false);
            
            // private becomes internal only when the option is on, the code sits inside an outer
            // class, and the class name does not contain "AnonymousInnerClass".
            if (Options.Current.PrivateToInternalForNestedClasses && ConversionSession.Instance.OuterClassName.Length > 0 && TextUtils.IndexOutsideLiterals(className, "AnonymousInnerClass") == -1)
                line = CodeStringUtils.ReplaceWord(line, Keywords.Private, Keywords.Internal, false, true);
        }
        

        if (!isConstructor)
        {
            // The return type is read after the parameter and type parameter edits, so it reflects
            // the current line.
            string sOriginalReturnType = DeclarationUtils.GetReturnType(line);
            if (sOriginalReturnType.Length > 0)
            {
                TypeSyntax.SplitTypeName(sOriginalReturnType, out string original, out string generics, out string arraySuffix);

                string sReturnType = TypeConverter.ConvertTypeName(original);
                
                // Only return types without generics are wrapped. Value types always qualify;
                // other nullable candidates qualify only when StrictNullability is off. E.g. with
                // "int" converting to "int", generics becomes "<int>" and the declaration shows
                // "System.Nullable<int>".
                if (generics.Length == 0 && Options.Current.NullableValueTypeReturns)
                {
                    if (MethodSignatureAnalyzer.Instance.IsValueType(original) || 
                            (!Options.Current.StrictNullability && MethodSignatureAnalyzer.Instance.IsNullableCandidate(original)))
                    {
                        generics = "<" + sReturnType + ">";   
                        sReturnType = "System.Nullable";
                        line = CodeStringUtils.ReplaceWord(line, sOriginalReturnType, sReturnType + generics + arraySuffix, false, true);
                    }
                }
                
                // returnTypeInfo stays null for constructors and when no return type is found.
                returnTypeInfo = new ReturnTypeInfo(sReturnType, generics, arraySuffix);
            }
        }

        if (isInAnonymousClass)
        {
            // Methods of anonymous classes are marked override, placed after their access
            // modifier.
            Insert_Modifier_Into_Method_Declaration(ref line, Keywords.Override);
        }

        if (Options.Current.InternalToPublic && !isStatic && !isInterface && CodeStringUtils.IndexOfWord(line, Keywords.Private, 0, true) == -1)
        {
            // "protected internal" is replaced first so the next replacement cannot leave
            // "protected public"; private, static and interface methods keep their access.
            line = CodeStringUtils.ReplaceWord(line, Keywords.Protected + " " + Keywords.Internal, Keywords.Public, false, true);
            line = CodeStringUtils.ReplaceWord(line, Keywords.Internal, Keywords.Public, false, true);
        }
    }

    public static string Convert_Parameter_List(string parameterList, ref string addedTypeParameters, List<string> methodGenerics, bool processParameters, bool isConstructor, bool useParameterIndex, int parameterIndex)
    {
        // An empty list yields an empty result.
        if (parameterList.Length > 0)
        {
            // Splitting only at top-level commas keeps generics such as Map<K, V> in one
            // parameter.
            List<String> parameters = CodeStringUtils.SplitTopLevel(parameterList, ',', false);

            string result = "";

            int typeParameterCount = 0;

            for (int i = 0; i < parameters.Count; i++)
            {
                if (i > 0)
                    result += ", ";

                string current = parameters[i].Trim();

                // Parse_Parameter also strips annotations and final from current by reference, so
                // a failed parse still appends that cleaned text.
                if (Parse_Parameter(ref current, out string name, out string type, out string arraySuffix, out string generics, out string baseType, out bool isVarargs, out bool isFinal))
                {
                    if (isVarargs)  //varags type (...)
                    {
                        // Varargs text is rewritten in place: "String... args" becomes "params
                        // String[]  args" and then "params String[] args"; "int[] ... x" gives "]
                        // [", which is joined to "int[][]".
                        current = "params " + current;
                        current = current.Replace("...", "[] ");
                        current = current.Replace("] [", "][");
                        CodeStringUtils.CollapseSpaces(ref current);
                    }
                    else
                    {
                        if (generics.Length > 0)
                        {
                            // A non-array System.Type drops its generic arguments.
                            if (type == "System.Type" && arraySuffix.Length == 0)
                            {
                                //don't add generics for System.Type
                                generics = "";
                            }
                            else if (generics.Contains("JavaToCSharpGenericWildcard"))
                            {
                                // The original Java line is used so generic parameters declared
                                // before this one can be counted: each "extends" before '('
                                // (method type parameters) and each earlier parameter containing
                                // "extends".
                                string declaration = ConversionState.CurrentLine;
                                int nParen = declaration.IndexOf('(');
                                List<String> declaredParameters = CodeStringUtils.SplitTopLevel(BracketMatcher.GetParenthesesContents(declaration, nParen), ',', false);

                                int genericsCountBefore = 0;
                                int nPrevGenericsItem = -1;
                                while ((nPrevGenericsItem = CodeStringUtils.IndexOfWord(declaration, Keywords.Extends, nPrevGenericsItem + 1, true)) > -1)
                                {
                                    if (nPrevGenericsItem >= nParen)
                                        break;
                                    genericsCountBefore++;
                                }
                                for (int j = 0; j < i; j++)
                                {
                                    if (CodeStringUtils.IndexOfWord(declaredParameters[j], Keywords.Extends, 0, true) > -1)  //generic
                                        genericsCountBefore++;
                                }

                                // Constructors in C# cannot declare type parameters, so
                                // "JavaToCSharpGenericWildcard extends " is dropped, e.g. leaving
                                // "<Number>". Setting methodGenerics to null only affects later
                                // checks in this call; the caller's list is untouched.
                                if (isConstructor && TextUtils.IndexOutsideLiterals(generics, "JavaToCSharpGenericWildcard extends ") > -1)
                                {
                                    ConversionReport.AddMissingFeature(MissingFeature.WildcardGenericsInConstructorParametersSimplified);

                                    methodGenerics = null;
                                    generics = generics.Replace("JavaToCSharpGenericWildcard extends ", "");
                                }

                                String sTypeParameters = "";
                                int nPrevWildcard = 0;
                                int nWildcardIndex = -1;
                                // Each wildcard occurrence gets a new name; typeParameterCount
                                // spans the whole list, so the first wildcard becomes T1 and one
                                // in a later parameter T2.
                                while ((nWildcardIndex = TextUtils.IndexOutsideLiterals(generics, "JavaToCSharpGenericWildcard", nWildcardIndex + 1)) > -1)
                                {
                                    nPrevWildcard++;
                                    typeParameterCount++;
                                    string sTypeParameter = "T" + typeParameterCount;
                                    ConversionSession.Instance.AddTypeParameter(sTypeParameter);
                                    if (isConstructor)
                                    {
                                        ConversionReport.AddMissingFeature(MissingFeature.WildcardGenericsInConstructorParameters);

                                        methodGenerics = null;
                                    }
                                    else
                                    {
                                        if (addedTypeParameters.Length == 0)
                                            addedTypeParameters = sTypeParameter;
                                        else
                                            addedTypeParameters = addedTypeParameters + ", " + sTypeParameter;

                                        // The caller's generics are patched only when both splits
                                        // give the same parameter count and this parameter itself
                                        // uses extends.
                                        if (methodGenerics != null && methodGenerics.Count > 0 && parameters.Count == declaredParameters.Count)
                                            if (CodeStringUtils.IndexOfWord(declaredParameters[i], Keywords.Extends, 0, true) > -1) //generic
                                            {
                                                // E.g. one generic declared before and this being
                                                // the first wildcard in the parameter gives index 1
                                                // + 1 - 1 = 1.
                                                int nOverloadedMethodGenericsIndex = genericsCountBefore + nPrevWildcard - 1;
                                                if (methodGenerics.Count > nOverloadedMethodGenericsIndex)
                                                    methodGenerics[nOverloadedMethodGenericsIndex] = methodGenerics[nOverloadedMethodGenericsIndex].Replace("JavaToCSharpGenericWildcard", sTypeParameter);
                                            }
                                    }

                                    if (sTypeParameters.Length > 0)
                                        sTypeParameters += ", ";

                                    sTypeParameters += sTypeParameter;
                                }

                                // The generic argument list is replaced by just the new names,
                                // e.g. a single wildcard gives "<T1>".
                                if (sTypeParameters.Length > 0)
                                    generics = "<" + sTypeParameters + ">";
                            }
                        }

                        // Non-varargs parameters are rebuilt from the converted type in C# order:
                        // type, generics, suffix, name.
                        current = type + generics + arraySuffix;
                        current = current + " " + name;
                    }

                    // A final non-varargs parameter becomes a read-only "in" parameter.
                    if (isFinal && !isVarargs)
                        current = "in " + current;

                    if (processParameters)
                    {
                        // The index is parameterIndex only when useParameterIndex is set,
                        // otherwise 0; a non-empty NewName replaces the name as a whole word in
                        // the rebuilt text.
                        ParameterInfo parameterInfo = MethodSignatureAnalyzer.Instance.RegisterParameter(name, type, useParameterIndex ? parameterIndex : 0, false, generics, arraySuffix, baseType);
                        if (parameterInfo != null && parameterInfo.NewName.Length > 0)
                        {
                            current = CodeStringUtils.ReplaceWord(current, name, parameterInfo.NewName, false, true);
                        }
                    }
                }

                // Parameters that failed to parse are appended as trimmed text.
                result += current.Trim();
            }

            return result;
        }

        return "";
    }

    /// <summary>
    /// Parameters are read from ConversionState.CurrentLine, not from line. The method counts as
    /// overriding for hashCode() or toString() with no parameters, equals with one parameter
    /// mentioning Object, or a match in the base class methods.
    /// </summary>
    public static void Convert_Method_Modifiers(ref string line, string methodName, bool isInterface)
    {
        //get the number of parameters

        string parameterList = DeclarationUtils.GetParameterList(ConversionState.CurrentLine);

        int nParamCount;
        if (parameterList.Length == 0)
            nParamCount = 0;
        else
            nParamCount = CodeStringUtils.SplitTopLevel(parameterList, ',', false).Count;

        bool bPropertyGetterOrSetter = false;
        // && binds tighter than ||, so each name is paired with its own zero-parameter check.
        if (methodName == "hashCode" && nParamCount == 0 || methodName == "toString" && nParamCount == 0)
        {
            bPropertyGetterOrSetter = true;
        }
        else if (methodName == "equals" && nParamCount == 1 && CodeStringUtils.IndexOfKeyword(parameterList, "Object", 0, true) > -1)
        {
            bPropertyGetterOrSetter = true;
        }
        else if (Overrides_Base_Class_Method(ConversionState.CurrentLine, methodName))
        {
            bPropertyGetterOrSetter = true;
        }
        
        // Overriding final methods become override in a final class and sealed override elsewhere;
        // final on other methods is just dropped, since C# methods are non-virtual unless marked.
        if (!isInterface && CodeStringUtils.IndexOfWord(line, Keywords.Final, 0, true) > -1)
        {
            if (bPropertyGetterOrSetter)
            {
                if (ConversionSession.Instance.IsInFinalClass)
                {
                    if (CodeStringUtils.IndexOfWord(line, Keywords.Override, 0, true) == -1)
                    {
                        line = CodeStringUtils.ReplaceWord(line, Keywords.Final, Keywords.Override, false, true);
                    }
                    else
                    {
                        // override is already present, so only "final " with its trailing space is
                        // removed.
                        line = CodeStringUtils.ReplaceWord(line, Keywords.Final + " ", "", false, true);
                    }
                }
                else
                {
                    if (CodeStringUtils.IndexOfWord(line, Keywords.Override, 0, true) == -1)
                    {
                        line = CodeStringUtils.ReplaceWord(line, Keywords.Final, Keywords.Sealed + " " + Keywords.Override, false, true);
                    }
                    else
                    {
                        line = CodeStringUtils.ReplaceWord(line, Keywords.Final, Keywords.Sealed, false, true);
                    }
                }
            }
            else
                line = CodeStringUtils.ReplaceWord(line, Keywords.Final + " ", "", false, true);
        }
        else
        {
            //Insert "virtual" modifier into other methods
            if (bPropertyGetterOrSetter)
            {
                // Non-final overriding methods get override; other methods get virtual unless
                // virtual is barred, the type is an interface or final class, or the method is
                // private or already override.
                if (CodeStringUtils.IndexOfWord(line, Keywords.Override, 0, true) == -1)
                    Insert_Modifier_Into_Method_Declaration(ref line, Keywords.Override);
            }   
            else if (!ConversionSession.Instance.VirtualNotAllowed && !isInterface && !ConversionSession.Instance.IsInFinalClass && CodeStringUtils.IndexOfWord(line, Keywords.Private, 0, true) == -1 && CodeStringUtils.IndexOfWord(line, Keywords.Override, 0, true) == -1)
                Insert_Modifier_Into_Method_Declaration(ref line, Keywords.Virtual);
        }
    }

    /// <summary>
    /// The modifier goes after the first access modifier found, checked in the order public,
    /// private, protected internal, protected, internal; "protected internal" comes before
    /// "protected" so the result is "protected internal override". Without an access modifier the
    /// line is left unchanged.
    /// </summary>
    private static void Insert_Modifier_Into_Method_Declaration(ref string line, string modifier)
    {
        if (CodeStringUtils.IndexOfWord(line, Keywords.Public, 0, true) > -1)
        {
            line = CodeStringUtils.ReplaceWord(line, Keywords.Public, Keywords.Public + " " + modifier, false, true);
        }
        else if (CodeStringUtils.IndexOfWord(line, Keywords.Private, 0, true) > -1)
        {
            line = CodeStringUtils.ReplaceWord(line, Keywords.Private, Keywords.Private + " " + modifier, false, true);
        }
        else if (CodeStringUtils.IndexOfWord(line, Keywords.Protected + " " + Keywords.Internal, 0, true) > -1)
        {
            line = CodeStringUtils.ReplaceWord(line, Keywords.Protected + " " + Keywords.Internal, Keywords.Protected + " " + Keywords.Internal + " " + modifier, false, true);
        }
        else if (CodeStringUtils.IndexOfWord(line, Keywords.Protected, 0, true) > -1)
        {
            line = CodeStringUtils.ReplaceWord(line, Keywords.Protected, Keywords.Protected + " " + modifier, false, true);
        }
        else if (CodeStringUtils.IndexOfWord(line, Keywords.Internal, 0, true) > -1)
        {
            line = CodeStringUtils.ReplaceWord(line, Keywords.Internal, Keywords.Internal + " " + modifier, false, true);
        }
    }

    private static bool Overrides_Base_Class_Method(string declaration, string methodName)
    {
        // With no base class methods known the method is never treated as overriding.
        IReadOnlyList<BaseMethod> baseMethods = ConversionSession.Instance.BaseClassMethods;

        if (baseMethods != null && baseMethods.Count > 0)
        {
            // Parameter types are analysed against the current type parameters; a base method
            // matches when it is non-static, not excluded, and has the same name, parameter count
            // and matching types. The first match returns true.
            MethodSignatureAnalyzer.Instance.AnalyzeParameters(declaration, ConversionSession.Instance.CurrentTypeParameters, false, out int parameterCount, out int requiredParameterCount, out bool hasVarargs, out List<ParameterType> parameterTypes);

            foreach (BaseMethod baseMethod in baseMethods)
            {
                if (!baseMethod.Method.IsStatic && //not static
                        !baseMethod.IsExcluded &&
                        baseMethod.Method.Name == methodName && baseMethod.Method.ParameterCount == parameterCount && MethodSignatureAnalyzer.Instance.ParameterTypesMatch(parameterTypes, baseMethod.ParameterTypes))
                    return true;
            }
        }

        return false;
    }

}
