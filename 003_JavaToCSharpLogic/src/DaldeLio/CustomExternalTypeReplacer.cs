/*
 * Rewrites references to external types in converted code text according to
 * ExternalTypeRegistry.CONVERSION_MAP, whose keys are original types and whose values are
 * replacement types; either side may carry a generic list, with '?' as a wildcard position.
 * Replace is the core text rewriter, and TryGetGenericTypes decides per occurrence whether the
 * generic arguments fit and what the new argument list becomes. HasReplacement runs Replace on an
 * invocation's type name and generic arguments. GetExternalReplacementTypes maps a converted type
 * back to the original keys, which ReplaceMembers uses to load member replacements into
 * ConversionSession.Current. ApplyMethodReplacements only acts once that session list has been
 * filled. BaseCodeTransformer flags choose between '<>' and '(Of ...)' generic syntax, '.' and
 * '::' separators, and the keyword checks applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
#nullable enable

namespace DaldeLio
{
    public static class CustomExternalTypeReplacer
    {
        /// <summary>
        /// Help text for the custom replacement option, rebuilt on every get; its wording changes
        /// with the BaseCodeTransformer flags, so the text matches the syntax of the current
        /// conversion direction.
        /// </summary>
        public static string OptionDescription
        {
            get
            {
                string message = "The converter allows you to specify your own custom type and member replacements in the converted code. This can be useful for cases where you wish to specify replacements " +
                    "for library member calls of a specific type that are not handled by the converter.\n\nFor each external type, you can specify an optional type replacement and multiple member replacements.";

                if (BaseCodeTransformer.ACCOUNT_FOR_TEMPLATE_TYPE_PARAMETERS)
                    message += " For types, you can specify template/generic types, which may include '?' as a wildcard type.";
                else
                    message += " For types, you can specify generic types, which may include '?' as a wildcard type.";

                message += " A wildcard in the replacement type must have a matching wildcard in the same position in the original type.\n\n" +
                           "e.g., the following will replace all references to type 'Foo' having one 'int' type parameter with 'Bar', having no type parameters:\noriginal type: Foo<int>\nreplacement type: Bar" +
                           "\n\ne.g., the following will replace all references to type 'Foo' having one type parameter of any type with 'Bar', having the same type parameter:\noriginal type: Foo<?>\nreplacement type: Bar<?>";
                message += "\n\n";

                if (BaseCodeTransformer.ACCOUNT_FOR_OPERATOR_OVERLOADS)
                    message += "For each member replacement, you specify the original member name, whether the member is static or not, and whether the member is a method or a field/property.";
                else
                    message += "For each member replacement, you specify the original member name, whether the member is static or not, and whether the member is a method or a field.";

                message += " You also specify the number of arguments you expect.";
                message += "\n\n";

                if (BaseCodeTransformer.PROPERTIES_CONVERSION)
                    message += "For the replacement member, you specify whether the replacement is static or not, and whether the replacement is a method or a field/property.";
                else
                    message += "For the replacement member, you specify whether the replacement is static or not, and whether the replacement is a method or a field.";

                message += " You also specify the new list of arguments and can add literal arguments. For replacement of static methods with instance members, you also specify the argument " +
                    "position which corresponds to the object instance for the new instance member. For replacement of instance members with static members, you specify the new class name used to call " +
                    "the static member (for static methods, you also specify the position in the argument list to insert the previous instance qualifier, using the string \"instance\" (quotes not included) at the appropriate position " +
                    "in the 'new argument list' field). For example, if you want to replace all instance calls to the 'Foo' type method 'Bar' where you want the instance qualifier to be the new first argument, you would " +
                    "specify \"instance, a1\" (quotes not included) for the 'new argument list' field, assuming that there was one argument in the original method calls.";

                return message;
            }
        }

        /// <summary>
        /// Returns true when the text has no '&lt;' anywhere; otherwise returns the negation of
        /// ParenthesesExpressionTracker.TrackForward run from start with angle brackets.
        /// </summary>
        public static bool isConvertedCodeType(string code, int start)
        {
            // The search covers the whole string, not just the part after start, so a '<' before
            // start also sends the call to TrackForward.
            int genericStart = code.IndexOf('<');
            return genericStart <= -1 || !ParenthesesExpressionTracker.TrackForward(code, start, enumExpressionStart.Angle);
        }

        /// <summary>
        /// Normalizes a user-entered type pair in place. Each dotted segment gets an '@' prefix
        /// when it passes one of the keyword checks and IdentifyToken also classes it as a keyword;
        /// segments already starting with '@' are kept as they are. The separators are then adapted
        /// to the source or target language.
        /// </summary>
        public static void FormatType(ref string externalType, ref string replacementType)
        {
            // The segments are rejoined with '.' below, so a name without dots comes back as one
            // segment.
            var parts = StringHelperClass.SplitOn(externalType, '.', false);
            externalType = "";
            for (int i = 0; i < parts.Count; i++)
            {
                if (i > 0)
                    externalType += '.';
                // An existing '@' prefix is kept so that formatting the same type twice never
                // produces '@@'.
                if (parts[i].StartsWith('@'))
                    externalType += parts[i];
                else if (CSharpVariableNameChecker.IsWordKeyword(parts[i]))
                {
                    // Passing the keyword list is not enough; the segment only gets the '@' prefix
                    // when IdentifyToken also reports it as a keyword.
                    if (IdentifierIdentifier.IdentifyToken(parts[i]) == enumVarType.Keyword)
                        externalType += '@' + parts[i];
                    else
                        externalType += parts[i];
                }
                else if (CSharpVariableNameChecker.IsNonClashingCSharpKeyword(parts[i]))
                {
                    if (IdentifierIdentifier.IdentifyToken(parts[i]) == enumVarType.Keyword)
                        externalType += '@' + parts[i];
                    else
                        externalType += parts[i];
                }
                else
                    externalType += parts[i];
            }

            // An empty replacement type is left empty; elsewhere, map entries with an empty value
            // are skipped as having no replacement.
            if (replacementType.Length > 0)
            {
                var parts2 = StringHelperClass.SplitOn(replacementType, '.', false);
                replacementType = "";
                for (int i = 0; i < parts2.Count; i++)
                {
                    if (i > 0)
                        replacementType += '.';
                    if (parts2[i].StartsWith('@'))
                        replacementType += parts2[i];
                    else if (CSharpVariableNameChecker.IsWordKeyword(parts2[i]))
                    {
                        if (IdentifierIdentifier.IdentifyToken(parts2[i]) == enumVarType.Keyword)
                            replacementType += '@' + parts2[i];
                        else
                            replacementType += parts2[i];
                    }
                    else if (CSharpVariableNameChecker.IsNonClashingCSharpKeyword(parts2[i]))
                    {
                        if (IdentifierIdentifier.IdentifyToken(parts2[i]) == enumVarType.Keyword)
                            replacementType += '@' + parts2[i];
                        else
                            replacementType += parts2[i];
                    }
                    else
                        replacementType += parts2[i];
                }
            }

            // Only one side is changed: when the target uses '::', only the replacement's dots are
            // converted. Otherwise, when the source uses '::', only the original type's dots are
            // converted, so "a.b.Foo" becomes "a::b::Foo".
            if (BaseCodeTransformer.TARGET_USES_COLON_COLON)
                replacementType = replacementType.Replace(".", "::");
            else if (BaseCodeTransformer.SOURCE_USES_COLON_COLON)
                externalType = externalType.Replace(".", "::");
        }

        /// <summary>
        /// A new list copied from the map's keys on every access, so callers can iterate it while
        /// the map changes.
        /// </summary>
        public static IReadOnlyList<string> AllExternalTypes => ExternalTypeRegistry.CONVERSION_MAP.Keys.ToList();


        /// <summary>
        /// A linear scan over the map's values that compares exact strings. It answers whether a
        /// name is a target of some replacement, not whether it has one.
        /// </summary>
        public static bool IsReplacementType(string externalType)
        {
            foreach (string currExternalType in ExternalTypeRegistry.CONVERSION_MAP.Keys)
            {
                if (ExternalTypeRegistry.CONVERSION_MAP[currExternalType] == externalType)
                    return true;
            }

            return false;
        }
        /// <summary>
        /// Returns "" when the type is not a key, the same value the map uses for types with no
        /// replacement.
        /// </summary>
        public static string ReplacementTypeForType(string externalType)
        {
            if (ExternalTypeRegistry.CONVERSION_MAP.ContainsKey(externalType))
                return ExternalTypeRegistry.CONVERSION_MAP[externalType];
            return "";
        }
        /// <summary>
        /// Replaces an invocation's type and its generic arguments separately. It returns true when
        /// either changed; newInvocationType is "" unless the type name itself was replaced, and
        /// genericTypes is "" unless a new list is to be used. A true result with an empty
        /// newInvocationType means only the arguments changed and the caller keeps the original
        /// name.
        /// </summary>
        public static bool HasReplacement(string invocationConvertedTypeName, string genericParameters, out string newInvocationType, out string genericTypes)
        {
            bool hasReplacement = false;

            // Each generic argument goes through Replace on its own, so "<Foo, int>" with Foo→Bar
            // gives "<Bar, int>". The list is rebuilt as "<a, b>" even when nothing changed.
            if (genericParameters.Length > 0)
            {
                var parts = AngleBracketExpresionsProcessor.GetParts(genericParameters);
                string newGeneric = "<";
                foreach (string currGeneric in parts)
                {
                    if (newGeneric != "<")
                        newGeneric += ", ";

                    // Replace works on a ref string, so the original is kept in a copy to detect a
                    // change.
                    string repGeneric = currGeneric;
                    CustomExternalTypeReplacer.Replace(ref repGeneric);
                    if (repGeneric != currGeneric)
                    {
                        hasReplacement = true;
                        newGeneric += repGeneric;
                    }
                    else
                        newGeneric += currGeneric;
                }
                newGeneric += ">";

                // The comparison uses normalized text, so a rebuilt list that differs only in
                // spacing or form is not reported as new generics.
                if (StringExtensions.Normalized(newGeneric) != StringExtensions.Normalized(genericParameters))
                    genericTypes = newGeneric;
                else
                    genericTypes = "";
            }
            else
                genericTypes = "";

            // First try the bare type name, which matches map keys that have no generic list.
            string newType = invocationConvertedTypeName;
            CustomExternalTypeReplacer.Replace(ref newType);
            if (newType != invocationConvertedTypeName)
            {
                // The replacement may carry its own generic list, such as "Bar<int>"; it is split
                // back into a name and a generic part.
                FullGenericParsingState.RemoveAnyGenericParameters(newType, out newInvocationType, out string newGenericTypes, out _);

                // Arguments rewritten in the loop above take priority over arguments that come
                // from the replacement type.
                if (newGenericTypes.Length > 0 && genericTypes.Length == 0)
                    genericTypes = newGenericTypes;

                hasReplacement = true;
            }
            else if (!hasReplacement)
            {
                // Second attempt with the name and arguments joined. Replace on a bare "Foo" fails
                // for a key such as "Foo<int>", because TryGetGenericTypes rejects a keyed generic
                // list when none follows the name. On "Foo<int>", with the value "Bar", the list
                // is removed and the result is "Bar".
                string qualifiedInvocationType = invocationConvertedTypeName + genericParameters;


                string newQualifiedInvocationType = qualifiedInvocationType;
                CustomExternalTypeReplacer.Replace(ref newQualifiedInvocationType);
                if (StringExtensions.Normalized(newQualifiedInvocationType) != StringExtensions.Normalized(qualifiedInvocationType))
                {
                    FullGenericParsingState.RemoveAnyGenericParameters(newQualifiedInvocationType, out newInvocationType, out genericTypes, out _);
                    hasReplacement = true;
                }
                else
                    newInvocationType = "";
            }
            else
                newInvocationType = "";

            return hasReplacement;
        }
        /// <summary>
        /// Reverse lookup that collects every original key whose replacement equals convertedType.
        /// With the mapping Foo&lt;?&gt;→Bar&lt;?&gt;, the call ("Bar", "&lt;int&gt;") returns
        /// ["Foo&lt;?&gt;"]. Only the argument counts are compared; the argument values are not.
        /// </summary>
        public static IReadOnlyList<string> GetExternalReplacementTypes(string convertedType, string genericTypeStr)
        {
            List<string> matchingExternalTypes = new List<string>();

            // Null when genericTypeStr is empty or is neither '<...>' nor '(Of ...)'; in that case
            // generic replacements cannot match.
            List<string>? convertedGenericTypes = ToGenericCollection(genericTypeStr);

            foreach (string currExternalType in ExternalTypeRegistry.CONVERSION_MAP.Keys)
            {
                string currReplacementType = ExternalTypeRegistry.CONVERSION_MAP[currExternalType];

                // Entries with an empty replacement do not replace anything and are skipped.
                if (currReplacementType.Length > 0)
                {
                    // The replacement type counts as non-generic when it lacks the generic opener
                    // of the active syntax: "(Of " in VB mode, '<' otherwise.
                    if ((BaseCodeTransformer.VB_GENERIC_SYNTAX && !currReplacementType.Contains("(Of ")) ||
                        (!BaseCodeTransformer.VB_GENERIC_SYNTAX && currReplacementType.IndexOf('<') == -1))
                    {
                        // A non-generic replacement matches only a converted type that has no
                        // generic list at all, so "Bar" does not match "Bar<int>".
                        if (convertedType == currReplacementType && genericTypeStr.Length == 0)
                            matchingExternalTypes.Add(currExternalType);
                    }
                    else if (convertedGenericTypes != null)
                    {
                        // Only the base name and the argument list of the replacement are needed
                        // here; the raw generic text is discarded.
                        SplitTypeParts(currReplacementType, out string replacementType, out _, out List<string>? replacementGenericTypes);
                        if (replacementType == convertedType)
                        {
                            bool matchingGenerics = true;
                            // Replacement Bar<?, ?> against "<int>" fails on the count, 2 versus
                            // 1.
                            if (replacementGenericTypes.Count != convertedGenericTypes.Count)
                                matchingGenerics = false;
                            if (matchingGenerics)
                                matchingExternalTypes.Add(currExternalType);
                        }
                    }
                }
            }

            return matchingExternalTypes;
        }

        /// <summary>
        /// Rewrites every occurrence of each mapped original type in code, in map order, including
        /// its generic list. For qualified keys it also rewrites the unqualified last segment when
        /// that segment counts as imported. The search is case-insensitive. A lone "{" or "}" is
        /// returned unchanged.
        /// </summary>
        public static void Replace(ref string code)
        {
            if (code.Length == 0 || code.Trim() == "{" || code.Trim() == "}")
                return;

            // Collects replacement types written during this call. A later key that is a dotted
            // prefix of one of them is skipped, so a qualified name just inserted, such as
            // "a.b.Bar", is not rewritten again by the key "a.b".
            HashSet<string> literalsAndObjectCreationDoNotProcess = new HashSet<string>();

            foreach (string currExternalType in ExternalTypeRegistry.CONVERSION_MAP.Keys)
            {
                // Keys mapped to "" mean no replacement and are skipped.
                if (ExternalTypeRegistry.CONVERSION_MAP[currExternalType].Length > 0)
                {
                    string currReplacementType = ExternalTypeRegistry.CONVERSION_MAP[currExternalType];

                    // Both sides are split so the base names can be searched and swapped, while
                    // the generic lists are compared and rebuilt by TryGetGenericTypes.
                    SplitTypeParts(currExternalType, out string currBaseExternalType, out string currExistingGenericTypeStr, out List<string>? currExistingGenericTypes);
                    SplitTypeParts(currReplacementType, out string currReplacementBaseType, out string currReplacementGenericTypeStr, out List<string>? currReplacementGenericTypes);

                    // IStartsWith compares case-insensitively, the same way the code search does.
                    bool alreadyReplaced = false;
                    foreach (string processed in literalsAndObjectCreationDoNotProcess)
                    {
                        if (processed.IStartsWith(currBaseExternalType + currExistingGenericTypeStr + "."))
                        {
                            alreadyReplaced = true;
                            break;
                        }
                    }
                    if (!alreadyReplaced)
                    {
                        int nextIndex = -1;
                        // The search resumes one character after each hit. Text just inserted at
                        // that position is scanned again, so a replacement that contains its own
                        // key would be found again on later passes.
                        while ((nextIndex = StringHelperClass.IndexOfIgnoreCase(code, currBaseExternalType, nextIndex + 1, true)) > -1)
                        {
                            // A stop request ends the call at once, and any rewrites already made
                            // stay in code.
                            if (AppCore.STOP_CONVERSION)
                                return;

                            // A hit counts only when it is not part of a longer name and the text
                            // after it passes the generic check against the key's argument list.
                            if ((!IdentifierIdentifier.IsPartOfLongerName(code, nextIndex, currBaseExternalType, false) &&
                                TryGetGenericTypes(code, nextIndex + currBaseExternalType.Length, currExistingGenericTypes, currReplacementGenericTypes, out int genericTypesStart, out int genericTypesEnd, out string newGenericTypes, out bool replacingWithNoGenerics)))
                            {
                                // The generic list is changed before the base name is replaced.
                                // genericTypesStart and genericTypesEnd were measured on the text
                                // as it was, and replacing the name first would shift them. With
                                // Foo<?>→Bar<?>, "Foo<int> x" becomes "Foo<int> x" with its list
                                // rewritten, then "Bar<int> x".
                                if (newGenericTypes.Length > 0 || (BaseCodeTransformer.USING_CLASS && replacingWithNoGenerics))
                                {
                                    // An existing list is overwritten in place; when none exists,
                                    // the new one is inserted right after the name, for example
                                    // when the key Foo maps to Bar<int>.
                                    if (genericTypesStart > -1 && genericTypesEnd > -1)
                                        code = StringExtensions.ReplaceSubstring(code, genericTypesStart, 1 + genericTypesEnd - genericTypesStart, "<" + newGenericTypes + ">");
                                    else
                                        code = code.Insert(nextIndex + currBaseExternalType.Length, "<" + newGenericTypes + ">");
                                }
                                else
                                {
                                    // No new arguments: any existing list is removed, so with
                                    // Foo<int>→Bar, "Foo<int>" becomes "Foo" and then "Bar".
                                    if (genericTypesStart > -1 && genericTypesEnd > -1)
                                        code = code.Remove(genericTypesStart, 1 + genericTypesEnd - genericTypesStart);
                                }


                                // The name still starts at nextIndex, because all generic edits
                                // happen after it.
                                int index = nextIndex + currBaseExternalType.Length;

                                // A trailing '?' on the replacement is dropped when a member
                                // access follows. With Foo→Bar?, "Foo.x" becomes "Bar.x" but "Foo
                                // y" becomes "Bar? y".
                                if (currReplacementBaseType.EndsWith('?') && index < code.Length && code[index] == '.')
                                    code = StringExtensions.ReplaceSubstring(code, nextIndex, currBaseExternalType.Length, currReplacementBaseType.TrimEnd('?'));
                                else
                                    code = StringExtensions.ReplaceSubstring(code, nextIndex, currBaseExternalType.Length, currReplacementBaseType);

                                // The HashSet already ignores duplicates; the Contains check only
                                // skips a redundant Add.
                                if (!literalsAndObjectCreationDoNotProcess.Contains(currReplacementType))
                                    literalsAndObjectCreationDoNotProcess.Add(currReplacementType);
                            }
                        }

                        // Qualified keys are also searched by their last segment, for code that
                        // refers to the type through an import.
                        if (currBaseExternalType.IndexOf('.') > -1 || (BaseCodeTransformer.SOURCE_USES_COLON_COLON && currBaseExternalType.Contains("::")))
                        {
                            string truncatedType = FullGenericParsingState.GetUnqualifiedName(currBaseExternalType);

                            // The unqualified name is rewritten only when IsImportedTypeName
                            // accepts it for this qualified type; otherwise a type from another
                            // namespace with the same short name is left alone.
                            if (IdentifierIdentifier.IsImportedTypeName(truncatedType, currBaseExternalType))
                            {
                                nextIndex = -1;
                                while ((nextIndex = StringHelperClass.IndexOfIgnoreCase(code, truncatedType, nextIndex + 1, true)) > -1)
                                {
                                    if (AppCore.STOP_CONVERSION)
                                        return;

                                    // Same matching and generic rewriting as the qualified pass.
                                    // Replacements written here are not added to the
                                    // do-not-process set.
                                    if (!IdentifierIdentifier.IsPartOfLongerName(code, nextIndex, truncatedType, false) &&
                                        TryGetGenericTypes(code, nextIndex + truncatedType.Length, currExistingGenericTypes, currReplacementGenericTypes, out int genericTypesStart, out int genericTypesEnd, out string newGenericTypes, out bool replacingWithNoGenerics))
                                    {
                                        if (newGenericTypes.Length > 0 || (BaseCodeTransformer.USING_CLASS && replacingWithNoGenerics))
                                        {
                                            if (genericTypesStart > -1 && genericTypesEnd > -1)
                                                code = StringExtensions.ReplaceSubstring(code, genericTypesStart, 1 + genericTypesEnd - genericTypesStart, "<" + newGenericTypes + ">");
                                            else
                                                code = code.Insert(nextIndex + truncatedType.Length, "<" + newGenericTypes + ">");
                                        }
                                        else
                                        {
                                            if (genericTypesStart > -1 && genericTypesEnd > -1)
                                                code = code.Remove(genericTypesStart, 1 + genericTypesEnd - genericTypesStart);
                                        }


                                        // Checked again because the generic edit above changed the
                                        // text after the name.
                                        if (!IdentifierIdentifier.IsPartOfLongerName(code, nextIndex, truncatedType, false))
                                        {
                                            bool clashingKeywordReplacementAndUsualKeyword = false;
                                            // When code contains the type-declaration keywords of
                                            // the current language mode, only the unqualified
                                            // replacement name is written. For example, with
                                            // USING_CLASS and code containing "class", "Foo"
                                            // becomes "Bar" rather than "x.y.Bar".
                                            if (BaseCodeTransformer.USING_CLASS)
                                                clashingKeywordReplacementAndUsualKeyword = StringHelperClass.IndexOfIgnoreCase(code, "class", 0, true) > -1 || StringHelperClass.IndexOfIgnoreCase(code, "interface", 0, true) > -1;
                                            else if (BaseCodeTransformer.ACCOUNT_FOR_OPERATOR_OVERLOADS)
                                                clashingKeywordReplacementAndUsualKeyword = StringHelperClass.IndexOfIgnoreCase(code, "class", 0, true) > -1 || StringHelperClass.IndexOfIgnoreCase(code, "struct", 0, true) > -1 || StringHelperClass.IndexOfIgnoreCase(code, "interface", 0, true) > -1;
                                            else if (BaseCodeTransformer.USING_STRUCTURE_AND_INTERFACE_ONLY)
                                                clashingKeywordReplacementAndUsualKeyword = StringHelperClass.IndexOfIgnoreCase(code, "Class", 0, true) > -1 || StringHelperClass.IndexOfIgnoreCase(code, "Structure", 0, true) > -1 || StringHelperClass.IndexOfIgnoreCase(code, "Interface", 0, true) > -1;
                                            else if (BaseCodeTransformer.SOURCE_USES_COLON_COLON)
                                                clashingKeywordReplacementAndUsualKeyword = StringHelperClass.IndexOfIgnoreCase(code, "class", 0, true) > -1 || StringHelperClass.IndexOfIgnoreCase(code, "struct", 0, true) > -1;

                                            // If no mode flag applies, this stays false and the
                                            // full replacement name is written.
                                            if (clashingKeywordReplacementAndUsualKeyword)
                                            {
                                                string newType = FullGenericParsingState.GetUnqualifiedName(currReplacementBaseType);
                                                code = StringExtensions.ReplaceSubstring(code, nextIndex, truncatedType.Length, newType);
                                            }
                                            else
                                            {
                                                int index = nextIndex + truncatedType.Length;

                                                if (currReplacementBaseType.EndsWith('?') && index < code.Length && code[index] == '.')
                                                    code = StringExtensions.ReplaceSubstring(code, nextIndex, truncatedType.Length, currReplacementBaseType.TrimEnd('?'));
                                                else
                                                    code = StringExtensions.ReplaceSubstring(code, nextIndex, truncatedType.Length, currReplacementBaseType);
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns "&lt;a, b&gt;" or "(Of a, b)" into its argument list. It returns null for an empty
        /// string or any other form. Unlike SplitTypeParts, the items are not trimmed here.
        /// </summary>
        public static List<string>? ToGenericCollection(string genericTypeStr)
        {
            if (genericTypeStr.Length == 0)
                return null;

            // Substring(1, Length - 2) drops the two angle brackets, so "<int, Foo>" gives the
            // text "int, Foo" before splitting.
            if (genericTypeStr.StartsWith('<') && genericTypeStr.EndsWith('>'))
                return StringHelperClass.SplitOn(genericTypeStr.Substring(1, genericTypeStr.Length - 2).Trim(), ',', false);
            // "(Of ".Length is 4. The substring skips those four characters and the closing ')',
            // so "(Of T, U)" gives "T, U".
            if (genericTypeStr.IStartsWith("(Of ") && genericTypeStr.EndsWith(')'))
                return StringHelperClass.SplitOn(genericTypeStr.Substring("(Of ".Length, genericTypeStr.Length - (1 + "(Of ".Length)).Trim(), ',', false);

            return null;
        }

        /// <summary>
        /// Splits a type into its base name, its raw generic text and its trimmed argument list.
        /// For example, "Foo&lt;int, string&gt;" gives "Foo", "&lt;int, string&gt;" and ["int",
        /// "string"]. A type with no generic part gives itself, "" and null. The '&lt;' form is
        /// checked before "(Of ".
        /// </summary>
        public static void SplitTypeParts(string type, out string baseType, out string genericSyntax, out List<string>? genericTypes)
        {
            baseType = "";
            genericSyntax = "";
            genericTypes = null;

            // Only the first '<' is used; nested lists stay inside the arguments that
            // GetExpressionString returns.
            int genericStart = type.IndexOf('<');
            if (genericStart > -1)
            {
                baseType = type.Substring(0, genericStart).TrimEnd();
                genericSyntax = type.Substring(genericStart);

                // An empty bracket content means no arguments can be read, so the whole text,
                // brackets included, is used as the base name.
                string genStr = ParenthesesExpressionTracker.GetExpressionString(type, genericStart);
                if (genStr.Length > 0)
                    genericTypes = StringHelperClass.SplitOn(genStr, ',', false);
                else
                {
                    baseType = type;
                    genericSyntax = "";
                }
            }
            else
            {
                // The VB form: "Foo(Of T)" gives "Foo", "(Of T)" and ["T"].
                genericStart = type.IIndexOf("(Of ");
                if (genericStart > -1)
                {
                    baseType = type.Substring(0, genericStart).TrimEnd();
                    genericSyntax = type.Substring(genericStart);

                    string genStr = ParenthesesExpressionTracker.GetExpressionString(type, genericStart);
                    // The expression text starts with "Of ", which is cut off before splitting.
                    genStr = genStr.Substring("Of ".Length).Trim();

                    if (genStr.Length > 0)
                        genericTypes = StringHelperClass.SplitOn(genStr, ',', false);
                    else
                    {
                        baseType = type;
                        genericSyntax = "";
                    }
                }
                else
                {
                    baseType = type;
                    genericSyntax = "";
                }
            }


            // Arguments are trimmed so that later comparisons with the '?' wildcard and with exact
            // type names ignore spacing.
            if (genericTypes != null)
            {
                for (int i = 0; i < genericTypes.Count; i++)
                    genericTypes[i] = genericTypes[i].Trim();
            }

        }

        /// <summary>
        /// Checks the generic list that follows a found type name at index against the key's
        /// arguments (expectedGenericTypes) and builds the replacement's argument text. It returns
        /// false when the presence of a list, the argument count or an argument does not match.
        /// Start and end are the positions of the list's opening and closing characters, or -1 when
        /// there is no list.
        /// </summary>
        private static bool TryGetGenericTypes(string code, int index, List<string>? expectedGenericTypes, List<string>? replacementGenericTypes, out int genericTypesStart, out int genericTypesEnd,
                                               out string newGenericTypes, out bool replacingWithNoGenerics)
        {
            genericTypesStart = -1;
            genericTypesEnd = -1;
            newGenericTypes = "";
            replacingWithNoGenerics = false;

            List<string>? genericTypes = null;

            // The '<' form is tried first; the "(Of " form is only checked when no '<' follows the
            // name.
            if (index < code.Length && StringHelperClass.SourceCharAt(code, index) == '<')
            {
                genericTypesStart = code.IndexOf('<', index);
                genericTypesEnd = ParenthesesExpressionTracker.FindClosingAngleBracket(code, genericTypesStart);

                if (genericTypesEnd > -1)
                {
                    string typeParameterList = ParenthesesExpressionTracker.GetExpressionString(code, genericTypesStart, genericTypesEnd);

                    // An empty list such as "<>" becomes a single empty argument, which the code
                    // below treats as a request with no arguments.
                    if (typeParameterList.Length > 0)
                        genericTypes = StringHelperClass.SplitOn(typeParameterList, ',', false);
                    else
                        genericTypes = new List<string>() { "" };
                }
                else
                    return false;
            }
            else
            {
                // In the VB form, Start points at the '(' and End at its matching ')', so the
                // callers' replace and remove calls cover the whole "(Of ...)" text.
                if (index < code.Length && StringHelperClass.IsMatchAt(code, index, "(Of ", true, true))
                {
                    genericTypesStart = code.IndexOf('(', index);
                    genericTypesEnd = ParenthesesExpressionTracker.FindClosingParenthesis(code, genericTypesStart);


                    if (genericTypesEnd > -1)
                        genericTypes = StringHelperClass.SplitOn(ParenthesesExpressionTracker.GetExpressionString(code, genericTypesStart, genericTypesEnd).Substring("Of ".Length).Trim(), ',', false);
                    else
                        return false;
                }
            }

            // A key without generics does not match a name that is followed by a list, so Foo→Bar
            // leaves "Foo<int>" untouched.
            if (expectedGenericTypes == null && genericTypes != null)
                return false;

            // A key with generics requires a list after the name.
            if (expectedGenericTypes != null && genericTypes == null)
                return false;

            if (expectedGenericTypes != null && genericTypes != null)
            {
                // "<>" after the name matches any generic key, regardless of its argument count.
                // It yields no new arguments and the replacingWithNoGenerics flag, which Replace
                // uses to write "<>" in USING_CLASS mode.
                if (genericTypes.Count == 1 && genericTypes[0].Length == 0)
                {
                    replacingWithNoGenerics = true;
                    newGenericTypes = "";
                    return true;
                }

                // The argument counts must be equal: Foo<?> does not match "Foo<int, int>".
                if (expectedGenericTypes.Count == genericTypes.Count)
                {
                    for (int i = 0; i < expectedGenericTypes.Count; i++)
                    {
                        string expectedGenericType = expectedGenericTypes[i].Trim();


                        string genericType;

                        // In template mode, trailing '*', '&' and spaces are stripped, so "int*"
                        // is compared as "int" and wildcards copy the stripped form.
                        if (BaseCodeTransformer.ACCOUNT_FOR_TEMPLATE_TYPE_PARAMETERS)
                            genericType = genericTypes[i].Trim().TrimEnd('*', '&', ' ');
                        else
                            genericType = genericTypes[i].Trim();


                        // A '?' key argument accepts any argument. A '?' in the same replacement
                        // position copies the actual argument, while a concrete replacement
                        // argument is written instead of it. For example, Foo<?>→Bar<string> turns
                        // "<int>" into "string".
                        if (expectedGenericType == "?")
                        {
                            // Positions beyond the replacement's argument count still match but
                            // add nothing, which drops those arguments.
                            if (replacementGenericTypes != null && i < replacementGenericTypes.Count)
                            {
                                if (i > 0 && newGenericTypes.Length > 0)
                                    newGenericTypes += ", ";

                                if (replacementGenericTypes[i] == "?")
                                    newGenericTypes += genericType;
                                else
                                    newGenericTypes += replacementGenericTypes[i];
                            }
                        }
                        else if (genericType == expectedGenericType)
                        {
                            if (replacementGenericTypes != null && i < replacementGenericTypes.Count)
                            {
                                if (i > 0 && newGenericTypes.Length > 0)
                                    newGenericTypes += ", ";

                                newGenericTypes += replacementGenericTypes[i];
                            }
                        }
                        else
                        {
                            // A non-equal argument still matches when both sides are identified as
                            // the same token kind and that kind is not a keyword; otherwise the
                            // whole match fails.
                            enumVarType genericTypeKind = IdentifierIdentifier.IdentifyToken(genericType);
                            enumVarType expectedTypeKind = IdentifierIdentifier.IdentifyToken(expectedGenericType);

                            if (genericTypeKind != enumVarType.Keyword && genericTypeKind == expectedTypeKind)
                            {
                                if (replacementGenericTypes != null && i < replacementGenericTypes.Count)
                                {
                                    if (i > 0 && newGenericTypes.Length > 0)
                                        newGenericTypes += ", ";

                                    newGenericTypes += replacementGenericTypes[i];
                                }
                            }
                            else
                                return false;
                        }
                    }
                }
                else
                    return false;
            }

            // for cases where the original type has no generic syntax but the replacement and matching types do have generic syntax
            if (replacementGenericTypes != null)
            {
                // The replacement has more arguments than the key, or the key has none, so the
                // extra replacement arguments are appended. With Foo→Bar<int>, "Foo x" gets "int";
                // with Foo<?>→Bar<?, string>, "<int>" gives "int, string".
                if (expectedGenericTypes == null || replacementGenericTypes.Count > expectedGenericTypes.Count)
                {
                    if (newGenericTypes.Length > 0)
                        newGenericTypes += ", ";

                    if (expectedGenericTypes == null)
                    {
                        for (int i = 0; i < replacementGenericTypes.Count; i++)
                        {
                            if (i > 0)
                                newGenericTypes += ", ";
                            newGenericTypes += replacementGenericTypes[i];
                        }
                    }
                    else
                    {
                        // Only the positions past the key's count are appended; the separator
                        // before the first of them was already added above.
                        for (int i = expectedGenericTypes.Count; i < replacementGenericTypes.Count; i++)
                        {
                            if (i > expectedGenericTypes.Count)
                                newGenericTypes += ", ";
                            newGenericTypes += replacementGenericTypes[i];
                        }
                    }
                }
            }

            // Reached only when no argument check failed.
            return true;
        }

        /// <summary>
        /// Adds to the current session the member replacements defined for each original type whose
        /// replacement equals this converted type. When no key maps to it, the converted name
        /// itself is looked up as an original type.
        /// </summary>
        public static void ReplaceMembers(string invocationConvertedTypeName, string genericTypes)
        {
            IReadOnlyList<string> allExternalReplacementTypes = GetExternalReplacementTypes(invocationConvertedTypeName, genericTypes);
            if (allExternalReplacementTypes.Count > 0)
            {
                foreach (string currExternalReplacementType in allExternalReplacementTypes)
                {
                    IReadOnlyList<CustomExternalMethodReplacement>? matchingReplacements = CustomMethodInvocationReplacer.GetExternalMethodReplacements(currExternalReplacementType, genericTypes);
                    if (matchingReplacements != null)
                        ConversionSession.Current.AddExternalMethodReplacements(matchingReplacements);
                }
            }
            else
            {
                IReadOnlyList<CustomExternalMethodReplacement>? matchingReplacements = CustomMethodInvocationReplacer.GetExternalMethodReplacements(invocationConvertedTypeName, genericTypes);
                if (matchingReplacements != null)
                    ConversionSession.Current.AddExternalMethodReplacements(matchingReplacements);
            }
        }

        /// <summary>
        /// Splits each name into its base and its generic text before calling ReplaceMembers, so
        /// "Foo&lt;int&gt;" is looked up as "Foo" with "&lt;int&gt;".
        /// </summary>
        public static void ReplaceMembersOfTypes(IReadOnlyList<string> typeNames)
        {
            foreach (string typeName in typeNames)
            {
                FullGenericParsingState.SeparateGenericParameters(typeName, out string baseTypeName, out string genericTypes);
                ReplaceMembers(baseTypeName, genericTypes);
            }
        }

        /// <summary>
        /// Tries the session's member replacements in list order and stops at the first whose
        /// TryReplace succeeds, so an earlier entry takes precedence over later ones for the same
        /// member. It does nothing while the session list is null.
        /// </summary>
        public static void ApplyMethodReplacements(ref string code, ref string memberExpression, int index, bool isStatic)
        {
            if (ConversionSession.Current.ExternalMethodReplacements != null)
            {
                foreach (CustomExternalMethodReplacement replacement in ConversionSession.Current.ExternalMethodReplacements)
                {
                    if (replacement.TryReplace(ref code, index, ref memberExpression, isStatic))
                        return;
                }
            }
        }
    }
}
