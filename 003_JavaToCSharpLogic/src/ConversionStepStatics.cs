/*
 * Rewrites single lines of Java source into C# form: call arguments, type names, modifiers,
 * generic argument lists, instanceof tests, imports and annotations. Each method takes the line by
 * ref and edits it in place. Several of them track string offsets that must be shifted whenever
 * text before or at them changes length. They share state held elsewhere: Options.Current decides
 * which rewrites run, TypeRegistry.Current and KnownNamespaces are read and added to, and
 * AppCore.CancelRequested can end a loop early and leave the line partly converted.
 * ConvertAnnotations finishes by passing its attribute text through ConvertInstanceOf with no
 * context.
 */
using System;
using System.Collections.Generic;

internal static partial class ConversionStepStatics
{
    /// <summary>
    /// One key/value pair. ApplyKeywordReplacements turns the key word into the value word, and
    /// RevertKeywordReplacements does the reverse. A line that already held the value word before
    /// Apply will also have that word turned into the key on Revert.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, string> _keywordReplacements = new Dictionary<string, string>
        { { Keywords.Base, Keywords.Super } };

    /// <summary>
    /// Splits the list on top-level commas, converts each trimmed argument with the behavior of the
    /// parameter at the same index, and joins the results with ", ". Without varargs, each argument
    /// index needs a matching entry in parameters. converted is set only when a non-varargs
    /// argument's behavior reports a change.
    /// </summary>
    public static string ConvertArguments(string argumentList, Replacer method, IReadOnlyList<ParameterReplacement> parameters, string ownerType, string methodName, out bool converted)
    {
        converted = false;
        string result = "";
        List<string> arguments = StringUtility.SplitOutsideGroups(argumentList, ',', false);

        for (int index = 0; index < arguments.Count; index++)
        {
            if (index > 0)
                result += ", ";
            string argument = arguments[index].Trim();

            if (method.HasVarArgs)
            {
                bool passesArray = false;
                // An array is passed straight through only when it is the last argument and sits
                // exactly at the varargs index, and SplitType finds an array suffix on it.
                if (index == method.VarArgsIndex && index == arguments.Count - 1 && TypeParser.SplitType(argument, out _, out _, out string arraySuffix, false, false) && arraySuffix.Length > 0)
                    passesArray = true;

                // Every argument at or after the varargs index uses the varargs parameter's types
                // with an empty suffix. For f(a, b, c) with VarArgsIndex 1, both b and c are
                // converted that way, and converted is left untouched.
                if (index >= method.VarArgsIndex)
                {
                    if (!passesArray)
                    {
                        ConverterBehavior varArgsBehavior = new ConverterBehavior(parameters[method.VarArgsIndex].JavaType, parameters[method.VarArgsIndex].CSharpType, "");
                        varArgsBehavior.Apply(ref argument, false);
                    }
                    result += argument;
                    continue;
                }
            }

            string javaType = parameters[index].JavaType;
            string csharpType = parameters[index].CSharpType;
            string suffix = parameters[index].Suffix;
            ConverterBehavior behavior;
            // A method- and parameter-specific rule found by TryReplaceType takes priority over
            // the parameter's precomputed Behavior. When that Behavior is null, the argument is
            // copied unchanged.
            if (JavaConverter.TryReplaceType(methodName, parameters[index].ParameterName, ownerType, ref javaType, ref csharpType, ref suffix, false))
                behavior = new ConverterBehavior(javaType, csharpType, suffix);
            else
                behavior = parameters[index].Behavior;
            if (behavior != null && behavior.Apply(ref argument, false))
                converted = true;
            result += argument;
        }

        return result;
    }

    public static void ConvertTypes(ref string line)
    {
        // Normalizes the text first, so that TypeNames.ConvertTypes sees the normalized form.
        TextNormalizer.Normalize(ref line);
        line = TypeNames.ConvertTypes(line);
    }

    /// <summary>
    /// When the line has no modifier, one is prepended after the leading whitespace, but only if
    /// addModifier is set. When it already has one, AddedModifier is inserted after the
    /// AnchorModifier word whatever addModifier says.
    /// </summary>
    public static void AddModifier(ref string line, bool addModifier, bool useAlternateModifier = false)
    {
        if (!StatementParser.HasModifier(line))
        {
            if (addModifier)
                if (useAlternateModifier)
                    line = StringUtility.LeadingWhitespace(line) + Keywords.AlternateModifier + " " + line.Trim();
                else
                    line = StringUtility.LeadingWhitespace(line) + Keywords.AddedModifier + " " + line.Trim()
                    ;
        }
        else
            line = StringUtility.ReplaceWord(line, Keywords.AnchorModifier, Keywords.AnchorModifier + " " + Keywords.AddedModifier, false, true);
    }

    /// <summary>
    /// declaredType is the text starting at typeStart. position and end are offsets after it, so
    /// they are shifted by the same length change to stay valid for the caller.
    /// </summary>
    public static void AdjustDeclaredType(ref string line, string typeName, ref string declaredType, ref int typeStart, ref int position, ref int end)
    {
        if (declaredType.Length == 0)
            return;

        if (declaredType == JavaKeywords.OmittedType || declaredType == JavaKeywords.OmittedModifier)
        {
            // Removes the type plus the one character after it. For a three-character type, four
            // characters go, position becomes typeStart and end drops by 4.
            line = line.Remove(typeStart, 1 + declaredType.Length);
            position = typeStart;
            end -= 1 + declaredType.Length;
            declaredType = "";
        }
        else if (!TypeParser.NamesEqual(declaredType, typeName) && TypeParser.SplitType(declaredType, out string baseType, out _, out _, false, false) && TypeParser.NamesEqual(baseType, typeName))
        {
            // A declared type whose base name matches typeName but whose full text differs is cut
            // down to the bare name. Going from a six-character declaration to a three-character
            // name gives lengthChange -3, which moves position and end back by 3.
            line = TranslationHelper.ReplaceAt(line, typeStart, declaredType.Length, typeName);
            int lengthChange = typeName.Length - declaredType.Length;
            position = position + lengthChange;
            end = end + lengthChange;
            declaredType = typeName;
        }
    }

    public static void ApplyKeywordReplacements(ref string line)
    {
        foreach (var keyword in _keywordReplacements.Keys)
            line = StringUtility.ReplaceWord(line, keyword, _keywordReplacements[keyword], true, true);
    }

    public static void RevertKeywordReplacements(ref string line)
    {
        foreach (var replacement in _keywordReplacements)
            line = StringUtility.ReplaceWord(line, replacement.Value, replacement.Key, true, true);
    }

    public static void ConvertInstanceOf(ref string line, ConverterCommenter context)
    {
        // Searches backward so that each replacement of instanceof with the shorter "is" happens
        // after the earlier matches still to be visited, whose offsets therefore stay valid.
        int position = line.Length; // search from the end for instanceof
        // Each pass searches from one character before the last match, so it ends when no earlier
        // match exists or the start of the line is reached.
        while (position > 0 && ((position = StringUtility.FindLastWord(line, "instanceof", position - 1, true)) > -1))
        {
            if (AppCore.CancelRequested)
                return;

            int typeStart = position + "instanceof".Length;
            string typeText = ExpressionParser.NextExpression(line, typeStart, ExpressionOptions.None).Trim(); //get next portion after instanceof
            // With no type text, this occurrence is left unchanged. position still points at it,
            // so the next search moves on to an earlier one.
            if (typeText.Length == 0)
                continue;

            // The trimmed type text is found again to get its real start, which skips any
            // whitespace after the keyword.
            int typeIndex = TranslationHelper.Find(line, typeText, typeStart);

            int afterType = typeIndex + typeText.Length;

            // Text after the type may be a pattern variable. A null context, as passed from
            // ConvertAnnotations, skips pattern handling, though the keyword is still replaced.
            if (afterType < line.Length && context is not null)
            {
                if (typeText.EndsWith(')')) //if there is a closing ) it means we are already in pattern form
                    JavaToCSharpConverter.ReportUnsupported(UnsupportedFeature.InstanceOfOperatorPatternVariable);
                else
                {
                    string variableName = WordProcessing.NextIdentifier(line, afterType);
                    if (variableName.Length > 0 && !JavaKeywords.IsKeyword(variableName))
                    {
                        ExpressionParser.SplitGenericType(typeText, out string baseType, out string genericArguments, out string arraySuffix); //split generic type parameters or array from actual type
                        string convertedType = TypeNames.ConvertType(baseType);
                        // The variable is registered at an index equal to the current count of the
                        // context's local variables.
                        TypeRegistry.Current.AddLocalVariable(variableName, convertedType, context.LocalVariables.Count, false, genericArguments, arraySuffix, baseType);

                        // A System.Nullable<X> test is replaced by the converted generic argument
                        // alone.
                        if (baseType == "System.Nullable" && genericArguments.Length > 0)
                            line = TranslationHelper.ReplaceAt(line, typeIndex, typeText.Length, JavaConverter.ConvertGenericArgument(genericArguments));
                    }
                }
            }

            // The type lies after position, so a type replacement above does not shift the
            // keyword's offset.
            line = TranslationHelper.ReplaceAt(line, position, "instanceof".Length, "is");
        }
    }

    public static void ConvertGenerics(ref string line)
    {
        List<string> constraints = null;
        // Constraints collected by the main overload are discarded here.
        ConvertGenerics(ref line, ref constraints);
    }

    /// <summary>
    /// Walks every '&lt;', matches its closing '&gt;' and rebuilds the argument list. Wildcards
    /// become a placeholder identifier, super bounds are dropped and reported, and extends bounds
    /// move into "where" clauses in constraints. When ConvertNull is on, primitive arguments (and
    /// value-type arguments unless NullableGenericPrimitives is set) are gathered. After the scan,
    /// each whole-word use of them anywhere in the line is wrapped in System.Nullable&lt;&gt;.
    /// </summary>
    public static void ConvertGenerics(ref string line, ref List<string> constraints)
    {
        List<string> nullableTypes;
        if (Options.Current.ConvertNull)
            nullableTypes = [];
        else
            nullableTypes = null;

        int start = -1;
        while ((start = StringUtility.FindChar(line, '<', start + 1)) > -1)
        {
            if (AppCore.CancelRequested)
                return;

            // On "<<", start is advanced once here and once more by the next search, so both
            // characters are passed over.
            if (start + 1 < line.Length && line[start + 1] == '<') // don't process <<
            {
                start++; // skip beyond next '<'
                continue;
            }

            // A '<' with no generic match (-1) is left alone, and the search continues from the
            // next character.
            int end = Language.MatchGenerics(line, start);
            if (end > -1)
            {
                string content = Language.ContentWithinGrouping(line, start);
                string result = "<";
                if (!string.IsNullOrWhiteSpace(content))
                {
                    bool skip = false;
                    // The placeholder gives NextIdentifier an identifier to read. "? extends
                    // Number" yields the constraint "where JavaToCSharpGenericWildcard : Number",
                    // and that argument keeps its bound text because the strip below skips the
                    // placeholder.
                    string replacedContent = content.Replace("?", "JavaToCSharpGenericWildcard");
                    line = TranslationHelper.ReplaceAt(line, start + 1, content.Length, replacedContent); // replace wildcards temporarily
                    // The placeholder is longer than '?', so the closing offset is recomputed
                    // before the replacement at the end of this group.
                    end = Language.MatchGenerics(line, start); // update for the new length
                    List<string> arguments = StringUtility.SplitOutsideGroups(replacedContent, ',', false);
                    for (int index = 0; index < arguments.Count; index++)
                    {
                        string argumentName = WordProcessing.NextIdentifier(arguments[index], 0);
                        // Any " super" bound reduces the argument to its bare name, which then
                        // equals its trimmed text and skips the checks below.
                        if (TranslationHelper.Find(arguments[index], " " + Keywords.Super) > -1)
                        {
                            JavaToCSharpConverter.ReportUnsupported(UnsupportedFeature.GenericSuperConstraint);
                            arguments[index] = argumentName; // remove bounds
                        }

                        if (argumentName != arguments[index].Trim())
                        {
                            // An array argument is accepted only if its first '[' closes at the
                            // last non-space character. For "int[]" the bracket at 3 matches at 4,
                            // which equals length 5 minus 1.
                            if (TranslationHelper.StartsWithText(TranslationHelper.RemoveWhitespace(arguments[index]), argumentName + "[")) // arrays are proper types
                            {
                                int bracketIndex = arguments[index].IndexOf('[');
                                if (Language.MatchBlock(arguments[index], bracketIndex) != arguments[index].AsSpan().TrimEnd().Length - 1)
                                {
                                    skip = true;
                                    break;
                                }
                            }
                            else if (StringUtility.StartsWithWordAt(arguments[index], 0, argumentName + " " + Keywords.Extends, true, true)) // replace bounds with 'where' constraints
                            {
                                int extendsIndex = StringUtility.FindWord(arguments[index], Keywords.Extends, 0, true);
                                // Bounds joined by '&' become a comma list. "T extends A & B" adds
                                // "where T : A, B" and leaves the argument as "T".
                                List<string> bounds = StringUtility.SplitOutsideGroups(arguments[index][(extendsIndex + Keywords.Extends.Length)..].Trim(), '&', false); // get constraints after 'extends'
                                string boundList = "";
                                for (int boundIndex = 0; boundIndex < bounds.Count; boundIndex++)
                                {
                                    if (boundIndex > 0)
                                        boundList += ", ";
                                    boundList += bounds[boundIndex].Trim();
                                }

                                constraints ??= [];
                                constraints.Add("where " + argumentName + " : " + boundList);

                                if (argumentName != "JavaToCSharpGenericWildcard")
                                    arguments[index] = arguments[index][..extendsIndex].Trim(); // strip off constraints
                            }
                            else if (!TranslationHelper.StartsWithText(TranslationHelper.RemoveWhitespace(arguments[index]), argumentName + "<"))
                            {
                                skip = true;
                                break;
                            }
                        }

                        if (index > 0)
                            result += ", ";

                        // Contains keeps each type once. nullableTypes is non-null only when
                        // ConvertNull is on, which this check guarantees.
                        if (Options.Current.ConvertNull) // when primitive types are in generic argument they must be all nullable
                            if ((TypeRegistry.Current.IsPrimitive(arguments[index].Trim()) || (!Options.Current.NullableGenericPrimitives && TypeRegistry.Current.IsValueType(arguments[index].Trim()))) && !nullableTypes.Contains(arguments[index].Trim()))
                                nullableTypes.Add(arguments[index].Trim());

                        result += arguments[index].Trim();
                    }

                    // A skipped group keeps the text already written into the line, including the
                    // wildcard placeholders, and the scan moves to the next '<'.
                    if (skip)
                        continue;
                }

                result += ">";
                // Replaces from '<' through '>' inclusive. The next search starts at start + 1,
                // inside the rewritten group, so nested lists are handled on later passes.
                line = TranslationHelper.ReplaceAt(line, start, 1 + end - start, result);
            }
        }

        if (Options.Current.ConvertNull && nullableTypes.Count > 0)
            foreach (var nullableType in nullableTypes)
                line = StringUtility.ReplaceWord(line, nullableType, "System.Nullable<" + nullableType + ">", true, true);
    }

    public static void ConvertModifiers(ref string line)
    {
        if (Options.Current.ConvertMethodStaticUsings)
        {
            // The anchor-plus-added pair is collapsed first. Replacing the lone added word first
            // would leave the anchor in front of the alternate modifier.
            line = StringUtility.ReplaceWord(line, Keywords.AnchorModifier + " " + Keywords.AddedModifier, Keywords.AlternateModifier, false, true);
            line = StringUtility.ReplaceWord(line, Keywords.AddedModifier, Keywords.AlternateModifier, false, true);
            line = StringUtility.ReplaceWord(line, Keywords.LegacyModifier, Keywords.AlternateModifier, false, true);
        }
    }

    /// <summary>
    /// Static imports are skipped if duplicated or ignored, commented out and reported if they use
    /// a wildcard, and otherwise turned into "using static" after their owner is registered. Other
    /// imports either register a wildcard package, are handled by a known replacement, are reduced
    /// to the package of a known class, or become an alias. skip tells the caller to drop the line.
    /// </summary>
    public static void ConvertImport(ref string line, Dictionary<string, string> importReplacements, Dictionary<string, string> importAliases, ComponentNames imports, out bool skip)
    {
        skip = false;
        if (StringUtility.FindWord(line, Keywords.Static, 0, true) > -1)
        {
            if (imports.IsDuplicate(line))
            {
                skip = true;
                return;
            }
            if (Options.ImportSettings.IsIgnored(line))
            {
                skip = true;
                return;
            }
            if (TranslationHelper.Find(line, ".*") > -1)
            {
                JavaToCSharpConverter.ReportUnsupported(UnsupportedFeature.JavaImportStaticCouldNotBeConverted);
                line = CodeComments.CommentOut(line);
                return;
            }
            string qualifiedName = WordProcessing.QualifiedNameBefore(line.TrimEnd(';'), -1);
            if (KnownNamespaces.TryGetNamespace(qualifiedName, out string namespaceName))
            {
                if (namespaceName.Length > 0 && !KnownNamespaces.Contains(namespaceName))
                    KnownNamespaces.Add(namespaceName);
            }
            else
            {
                // Without a known namespace, the owner is the text before the last dot: a.b.C.m
                // registers a.b.C.
                int lastDot = qualifiedName.LastIndexOf('.');
                if (lastDot > -1)
                {
                    string ownerName = qualifiedName[..lastDot];
                    if (ownerName.Length > 0 && !KnownNamespaces.Contains(ownerName))
                        KnownNamespaces.Add(ownerName);
                }
            }
            line = StringUtility.ReplaceWord(line, "import " + Keywords.Static, Keywords.Using + " " + Keywords.Static, false, true);
            return;
        }

        if (line.Contains(".*"))
        {
            // After ".*" is removed, the package name is the last qualified name. A package that
            // is already known, or that Add reports as already added, causes the line to be
            // dropped.
            line = StringUtility.ReplaceText(line, ".*", "", false, true);
            string packageName = WordProcessing.QualifiedNameBefore(line.TrimEnd(';'), -1);
            if (KnownNamespaces.Contains(packageName))
            {
                skip = true;
                return;
            }
            KnownNamespaces.Add(packageName, out bool alreadyAdded);
            if (alreadyAdded)
            {
                skip = true;
                return;
            }
        }
        else if (line.IndexOf('.') > -1)
        {
            // A known import is converted by TryConvertKnownImport, so the line itself is dropped.
            StatementParser.TryConvertKnownImport(line, importReplacements, importAliases, out bool handled);
            if (handled)
            {
                skip = true;
                return;
            }
            string qualifiedName = WordProcessing.QualifiedNameBefore(line.TrimEnd(';', ' '), -1);
            int lastDot = qualifiedName.LastIndexOf('.');
            // A known class is imported through its package: "import a.b.C;" becomes "import
            // a.b;".
            if (TypeRegistry.Current.IsKnownClass(qualifiedName) && lastDot > -1)
            {
                string packageName = qualifiedName[..lastDot];
                line = StringUtility.LeadingWhitespace(line) + "import " + packageName + ";";
            }
            else
            {
                string className = WordProcessing.IdentifierBefore(line.TrimEnd(';', ' '), -1);
                // A name with no package would produce an alias of itself.
                if (TypeParser.NamesEqual(className, qualifiedName))
                {
                    skip = true; // alias assignment to self is an error
                    return;
                }
                // "import a.b.C;" becomes "import C = a.b.C;" and, after the final replacement
                // below, "using C = a.b.C;".
                line = StringUtility.ReplaceWord(line, "import", "import " + className + " =", false, true);
            }
        }

        // The ignore check here sees the rewritten line, not the original.
        if (Options.ImportSettings.IsIgnored(line))
        {
            skip = true;
            return;
        }

        line = StringUtility.ReplaceWord(line, "import", Keywords.Using, false, true);
    }

    /// <summary>
    /// Consumes the "@@"-marked annotations from the left of the line, builds a bracketed C#
    /// attribute list in attributes, and leaves only the leading whitespace and the remaining text
    /// in line. Override and FunctionalInterface only set their flags. Annotations with no mapping
    /// are dropped and reported once at the end.
    /// </summary>
    public static void ConvertAnnotations(ref string line, out string attributes, out bool isOverride, out bool isFunctionalInterface)
    {
        attributes = "";
        isOverride = false;
        isFunctionalInterface = false;

        if (line.IndexOf('.') > -1 && TranslationHelper.Find(line, "java.lang.") > -1)
        {
            line = StringUtility.ReplaceText(line, "java.lang.annotation.Retention", "Retention", true, true);
            line = StringUtility.ReplaceText(line, "java.lang.annotation.RetentionPolicy", "RetentionPolicy", true, true);
            line = StringUtility.ReplaceText(line, "java.lang.annotation.Target", "Target", true, true);
            line = StringUtility.ReplaceText(line, "java.lang.annotation.Inherited", "Inherited", true, true);
        }

        bool inherited;
        // The Inherited marker is removed before the loop, so it is not counted as unsupported and
        // its value is known when Target is handled, whichever comes first.
        if (line.Contains("@@Inherited"))
        {
            inherited = true;
            if (StringUtility.StartsWithWordAt(line, 0, "@@Inherited", true, true))
                line = StringUtility.LeadingWhitespace(line) + line.Replace("@@Inherited", "").TrimStart();
            else
                line = line.Replace("@@Inherited", "");
        }
        else
            inherited = false;

        bool unsupported = false;
        int annotationIndex;
        int position = 0;
        while (position < line.Length && (annotationIndex = TranslationHelper.Find(line, "@@", position)) > -1)
        {
            if (AppCore.CancelRequested)
                return;

            // A "@@" inside round brackets ends the loop, and that text stays in the line from
            // position on.
            if (Language.IsInsideGrouping(line, annotationIndex, BracketKind.Round))
                break;
            string annotationName = WordProcessing.NextIdentifier(line, annotationIndex + "@@".Length);
            int nameIndex = TranslationHelper.Find(line, annotationName, annotationIndex);
            string attribute = "";
            if (StringUtility.NextNonWhitespaceChar(line, nameIndex + annotationName.Length) == '(') // if there are any parameters in the use of the annotation
            {
                int openIndex = StringUtility.FindChar(line, '(', nameIndex);
                int closeIndex = Language.MatchParentheses(line, openIndex);
                // The attribute text spans from the name through the matching closing parenthesis.
                attribute = line.Substring(nameIndex, 1 + closeIndex - nameIndex)
                                .Trim();
                if (annotationName == "Deprecated" || annotationName == "java.lang.Deprecated")
                {
                    // Deprecated with arguments keeps its parenthesized arguments after
                    // System.Obsolete.
                    attribute = "System.Obsolete" + line.Substring(openIndex, 1 + closeIndex - openIndex);
                }
                else if (attribute.Contains("RetentionPolicy.RUNTIME")) // runtime retention is the default retention
                {
                    attribute = ""; // remove
                }
                else if (annotationName == "Target")
                {
                    string targets = "";
                    string targetText = Language.ParenthesizedContent(line, openIndex); // parameters
                    // An array of element types is converted item by item and joined with " | ".
                    // {A, B} gives "System.AttributeUsage(A' | B', AllowMultiple = false,
                    // Inherited = false)" when no Inherited marker was present, where A' and B'
                    // are the converted names.
                    if (targetText.StartsWith('{')) // is array
                    {
                        string elementTypes = Language.ContentWithinGrouping(targetText, 0);
                        if (elementTypes.Length > 0)
                        {
                            List<string> elementTypeList = StringUtility.SplitOutsideGroups(elementTypes, ',', false);
                            for (int index = 0; index < elementTypeList.Count; index++)
                            {
                                if (index > 0)
                                    targets += " | ";
                                targets += TypeNames.ConvertElementType(elementTypeList[index].Trim());
                            }
                        }
                    }
                    else
                        targets = TypeNames.ConvertElementType(targetText);

                    attribute = "System.AttributeUsage(" + targets + ", ";
                    attribute += "AllowMultiple" + " = " + bool.FalseString.ToLower();
                    attribute += ", ";
                    attribute += "Inherited" + " = " + inherited.ToString().ToLower();
                    attribute += ")";
                }
                else if (TypeRegistry.Current.IsKnownAttribute(annotationName))
                    attribute = StringUtility.ReplaceText(attribute, "=", ":", true, true);
                else
                {
                    unsupported = true;
                    attribute = "";
                }

                // Continues scanning after the closing parenthesis, so the arguments are consumed
                // with the name.
                position = closeIndex + 1;
            }
            else
            {
                position = nameIndex + annotationName.Length;
                if (annotationName == "Override" || annotationName == "java.lang.Override")
                    isOverride = true;
                else if (annotationName == "FunctionalInterface" || annotationName == "java.lang.FunctionalInterface")
                    isFunctionalInterface = true;
                else if (annotationName == "Deprecated" || annotationName == "java.lang.Deprecated")
                    attribute = "System.Obsolete";
                else if (annotationName == "WebService" || annotationName == "javax.jws.WebService")
                    attribute = "System.Web.Services.WebService";
                else if (annotationName == "WebMethod" || annotationName == "javax.jws.WebMethod")
                    attribute = "System.Web.Services.WebMethod";
                else
                {
                    unsupported = true;
                    attribute = "";
                }
            }

            if (attribute.Length > 0)
            {
                if (attributes.Length > 0)
                    attributes += ", ";
                attributes += attribute;
            }
        }

        // Drops everything consumed up to position. A cancel inside the loop returns before this,
        // leaving the line unstripped.
        line = StringUtility.LeadingWhitespace(line) + line.Substring(position)
                                                           .TrimStart();

        if (unsupported)
            JavaToCSharpConverter.ReportUnsupported(UnsupportedFeature.MostJavaAnnotationsWillNotHaveDirectEquivalents);

        // With no attributes there is nothing to wrap or convert.
        if (attributes.Length == 0)
            return;
        if (attributes.Length > 0)
            attributes = "[" + attributes + "]";

        // instanceof in attribute arguments becomes "is" without registering pattern variables,
        // since no context is given.
        ConvertInstanceOf(ref attributes, null);
    }
}
