/*
 * Decides whether lists of signature type strings fit a declared parameter list, and splits type
 * names into name, qualifier and array-rank parts. CompareMethodOverloads and
 * CompareConstructorOverloads pair a declaration with same-named overloads stored under a file
 * key. Where parameter types differ at a position, they add each side's resolved kind to the
 * other's OverloadKinds set and invalidate both signatures. IsSignatureMismatch checks the
 * argument count and then calls IsParameterMatch for each position, and its widening rules read
 * those OverloadKinds sets, so the overload comparison only affects matching if it runs first.
 * TypeNameResolver separately derives name, qualifier and array rank from a TypeDescriptor and a
 * full name, and parses type argument text.
 */
using System;
using System.Collections.Generic;

namespace DependencyConverter
{
    /// <summary>
    /// Static helpers with no fields of their own; the only state they change is the OverloadKinds
    /// sets and signatures held by the declarations passed in.
    /// </summary>
    internal static class ParameterMatcher
    {
        /// <summary>
        /// Compares one method with every declaration listed under the file key that has the same
        /// signature name and an overlapping parameter-count range, parameter by parameter over the
        /// shorter list. For example, method (int, String) against a declaration (long): the ranges
        /// overlap, position 0 differs in TypeName and kind, so each parameter records the other's
        /// kind, the loop stops at i = 1, and both signatures are invalidated. If the method itself
        /// is in the list, every position compares equal and nothing changes.
        /// </summary>
        public static void CompareMethodOverloads(MethodDeclaration method, IReadOnlyDictionary<string, List<MethodDeclaration>> declarationsByFile, string filePath = "")
        {
            // A method with no parameters has nothing to compare, so null and empty lists both
            // return without touching any declaration.
            if (method.Parameters != null && method.Parameters.Count > 0)
            {
                string doubleQuotedSubjectFilePath;

                // The optional path defaults to empty, and an empty path falls back to the
                // configured subject file, so callers without a path compare against that file's
                // declarations.
                if (filePath.Length == 0)
                    doubleQuotedSubjectFilePath = ConversionSettings.Instance.SubjectFilePath;
                else
                    doubleQuotedSubjectFilePath = filePath;

                // An unknown file key is not an error; the method simply does nothing.
                if (declarationsByFile.TryGetValue(doubleQuotedSubjectFilePath, out List<MethodDeclaration> sourceMethodDeclarations))
                {
                    foreach (var sourceMethodDeclaration in sourceMethodDeclarations)
                    {
                        // Both sides need parameters, equal names and overlapping [Min, Max] count
                        // ranges. For example 2..3 and 1..2 overlap at 2 and are compared, while
                        // 3..4 and 1..2 do not overlap and are skipped.
                        if (sourceMethodDeclaration.Parameters != null && sourceMethodDeclaration.Parameters.Count > 0 && sourceMethodDeclaration.Signature.MaxParameterCount >= method.Signature.MinParameterCount && sourceMethodDeclaration.Signature.MinParameterCount <= method.Signature.MaxParameterCount && sourceMethodDeclaration.Signature.Name == method.Signature.Name)
                        {
                            bool hasChanges = false;
                            for (int i = 0; i < method.Parameters.Count; i++)
                            {
                                // Stops at the end of the other declaration's list, so only
                                // positions both declarations share are compared and indexing
                                // stays in range.
                                if (i == sourceMethodDeclaration.Parameters.Count)
                                    break;

                                // A differing array rank marks the pair as changed but records no
                                // kind, because kinds are only exchanged when the type names
                                // differ.
                                if (method.Parameters[i].ArrayRank != sourceMethodDeclaration.Parameters[i].ArrayRank)
                                    hasChanges = true;

                                if (method.Parameters[i].TypeName != sourceMethodDeclaration.Parameters[i].TypeName)
                                {
                                    hasChanges = true;

                                    // Different type names that resolve to the same kind still
                                    // invalidate the signatures but add nothing to OverloadKinds,
                                    // so the widening rules are not affected by them.
                                    if (method.Parameters[i].ResolvedType.Kind != sourceMethodDeclaration.Parameters[i].ResolvedType.Kind)
                                    {
                                        // The exchange is symmetric: each parameter learns the
                                        // kind of its competitor at the same position.
                                        // OverloadKinds is a set, so meeting the same competing
                                        // kind again adds nothing.
                                        method.Parameters[i].OverloadKinds.Add(sourceMethodDeclaration.Parameters[i].ResolvedType.Kind);
                                        sourceMethodDeclaration.Parameters[i].OverloadKinds.Add(method.Parameters[i].ResolvedType.Kind);
                                    }
                                }
                            }

                            if (hasChanges)
                            {
                                // Both sides are invalidated because either one may have gained
                                // kinds or differs from the other at some position.
                                method.InvalidateSignature();
                                sourceMethodDeclaration.InvalidateSignature();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The same pairing and kind exchange as CompareMethodOverloads, applied to constructors.
        /// There is no path parameter, so the lookup always uses the configured subject file path.
        /// </summary>
        public static void CompareConstructorOverloads(ConstructorDeclaration constructor, IReadOnlyDictionary<string, List<ConstructorDeclaration>> declarationsByFile)
        {
            if (constructor.Parameters != null && constructor.Parameters.Count > 0)
            {
                string doubleQuotedSubjectFilePath = ConversionSettings.Instance.SubjectFilePath;

                if (declarationsByFile.TryGetValue(doubleQuotedSubjectFilePath, out List<ConstructorDeclaration> sourceMethodDeclarations))
                {
                    foreach (var sourceMethodDeclaration in sourceMethodDeclarations)
                    {
                        if (sourceMethodDeclaration.Parameters != null && sourceMethodDeclaration.Parameters.Count > 0 && sourceMethodDeclaration.Signature.MaxParameterCount >= constructor.Signature.MinParameterCount && sourceMethodDeclaration.Signature.MinParameterCount <= constructor.Signature.MaxParameterCount && sourceMethodDeclaration.Signature.Name == constructor.Signature.Name)
                        {
                            bool hasChanges = false;
                            for (int i = 0; i < constructor.Parameters.Count; i++)
                            {
                                if (i == sourceMethodDeclaration.Parameters.Count)
                                    break;

                                if (constructor.Parameters[i].ArrayRank != sourceMethodDeclaration.Parameters[i].ArrayRank)
                                    hasChanges = true;

                                if (constructor.Parameters[i].TypeName != sourceMethodDeclaration.Parameters[i].TypeName)
                                {
                                    hasChanges = true;

                                    if (constructor.Parameters[i].ResolvedType.Kind != sourceMethodDeclaration.Parameters[i].ResolvedType.Kind)
                                    {
                                        constructor.Parameters[i].OverloadKinds.Add(sourceMethodDeclaration.Parameters[i].ResolvedType.Kind);
                                        sourceMethodDeclaration.Parameters[i].OverloadKinds.Add(constructor.Parameters[i].ResolvedType.Kind);
                                    }
                                }
                            }

                            if (hasChanges)
                            {
                                constructor.InvalidateSignature();
                                sourceMethodDeclaration.InvalidateSignature();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether one signature type string fits one declared parameter, checking in
        /// order: the wildcard type, an empty name part, agreement on array-ness, agreement on
        /// qualification, built-in kinds with widening, and finally names and the type catalog.
        /// Empty text on either side never matches.
        /// </summary>
        private static bool IsParameterMatch(string signatureType, ParameterDeclaration parameter)
        {
            if (signatureType.Length == 0 || parameter.TypeName.Length == 0)
                return false;

            // The wildcard matches every parameter except a plain one (no qualifier, no array
            // rank) whose resolved kind is Boolean, Char, IntPtr, UIntPtr, Date or a built-in
            // value type. Qualified, array and unresolved (None) parameters always match it.
            if (signatureType == KnownTypeNames.AnyType)
            {
                if (parameter.Qualifier.Length == 0 && parameter.ArrayRank.Length == 0 && parameter.ResolvedType.Kind != CorrespondenceSearch.MetadataType.None)
                {
                    if (parameter.ResolvedType.Kind == CorrespondenceSearch.MetadataType.Boolean)
                        return false;
                    else if (parameter.ResolvedType.Kind == CorrespondenceSearch.MetadataType.Char)
                        return false;
                    else if (parameter.ResolvedType.Kind == CorrespondenceSearch.MetadataType.IntPtr)
                        return false;
                    else if (parameter.ResolvedType.Kind == CorrespondenceSearch.MetadataType.UIntPtr)
                        return false;
                    else if (parameter.ResolvedType.Kind == CorrespondenceSearch.MetadataType.Date)
                        return false;
                    else if (TypeHelper.IsBuiltInValueType(parameter.ResolvedType.Kind))
                        return false;
                }

                return true;
            }

            // The three outputs are the name, the namespace part and the array part of the
            // signature type; the third is what the following checks compare against the
            // parameter's ArrayRank.
            TypeHelper.ParseTypeName(signatureType, out string unrelatedName, out string relatedNamespace, out string relatedDeclaringTypes, false, false);

            // A signature type with no name part can only stand for Object, so it matches only
            // parameters whose resolved kind is Object.
            if (unrelatedName.Length == 0)
            {
                if (parameter.ResolvedType.Kind == CorrespondenceSearch.MetadataType.Object)
                    return true;
                else
                    return false;
            }

            // without '[]' in the signature type, a parameter with '[]' only matches as variable arguments
            if (relatedDeclaringTypes.Length == 0 && parameter.ArrayRank.Length > 0 && !parameter.IsVarArgs)
                return false;

            // Together with the previous check, array-ness must agree on both sides. The only
            // exception is a variable-argument parameter, which also accepts its element type. The
            // ranks themselves are not compared here.
            if (relatedDeclaringTypes.Length > 0 && parameter.ArrayRank.Length == 0)
                return false;

            // When only the parameter is qualified, it matches if its TypeName is unqualified and
            // the first part of its qualifier equals the signature name. The next block is the
            // same test with the two sides swapped.
            if (relatedNamespace.Length == 0 && parameter.Qualifier.Length > 0)
            {
                if (TypeHelper.IsUnqualifiedName(parameter.TypeName) && CorrespondenceSearch.NamingHelper.GetNamePart(parameter.Qualifier, 0) == unrelatedName)
                    return true;
                return false;
            }
            if (relatedNamespace.Length > 0 && parameter.Qualifier.Length == 0)
            {
                if (TypeHelper.IsUnqualifiedName(unrelatedName) && CorrespondenceSearch.NamingHelper.GetNamePart(relatedNamespace, 0) == parameter.TypeName)
                    return true;
                return false;
            }

            // Despite the names, typeEnum holds the parameter's resolved kind and
            // parameterTypeEnum holds the kind derived from the signature name.
            CorrespondenceSearch.MetadataType typeEnum = parameter.ResolvedType.Kind;
            CorrespondenceSearch.MetadataType parameterTypeEnum;

            // A signature type with a namespace or array part never gets a built-in kind, so it
            // always goes on to the name and catalog comparison below.
            if (relatedDeclaringTypes.Length > 0 || relatedNamespace.Length > 0)
                parameterTypeEnum = CorrespondenceSearch.MetadataType.None;
            else
                parameterTypeEnum = TypeHelper.GetMetadataType(unrelatedName);

            // With both kinds known, equal kinds match. Otherwise the signature kind is checked
            // for widening to the parameter kind, and any widening is refused when OverloadKinds
            // shows a competing overload that would be reached first.
            if (parameterTypeEnum != CorrespondenceSearch.MetadataType.None && typeEnum != CorrespondenceSearch.MetadataType.None)
            {
                if (parameterTypeEnum == typeEnum)
                    return true;

                if (TypeHelper.IsIntegralType(typeEnum))
                {
                    if (TypeHelper.IsIntegralType(parameterTypeEnum))
                    {
                        // For example, a signature kind Short with a Long parameter whose
                        // OverloadKinds holds Int: if TypeHelper reports that Short widens to Int
                        // and Long is the wider of Int and Long, the Int overload sits in between,
                        // so this parameter is rejected.
                        if (CanWidenWithoutCloserOverload(parameterTypeEnum, typeEnum, parameter.OverloadKinds))
                            return true;
                    }
                    else if (parameterTypeEnum == CorrespondenceSearch.MetadataType.Char && !ContainsKind(CorrespondenceSearch.MetadataType.Char, parameter.OverloadKinds))
                    {
                        // A Char signature widens to integral parameters as if it were
                        // UnsignedShort, but only when no overload records Char itself.
                        if (CanWidenWithoutCloserOverload(CorrespondenceSearch.MetadataType.UnsignedShort, typeEnum, parameter.OverloadKinds))
                            return true;
                    }
                }
                else if (typeEnum == CorrespondenceSearch.MetadataType.Float)
                {
                    if (TypeHelper.IsIntegralType(parameterTypeEnum))
                    {
                        // Integral kinds convert to Float unless some recorded integral overload
                        // is reachable from the signature kind. Char is accepted only when no Char
                        // or wide integral overload is recorded.
                        if (!HasCloserIntegralOverload(parameterTypeEnum, parameter.OverloadKinds))
                            return true;
                    }
                    else if (parameterTypeEnum == CorrespondenceSearch.MetadataType.Char && !ContainsKind(CorrespondenceSearch.MetadataType.Char, parameter.OverloadKinds) && !ContainsWideIntegralKind(parameter.OverloadKinds))
                    {
                        return true;
                    }
                }
                else if (typeEnum == CorrespondenceSearch.MetadataType.Double)
                {
                    if (TypeHelper.IsIntegralType(parameterTypeEnum))
                    {
                        // Double is one step further than Float, so a recorded Float overload also
                        // blocks integral, Float and Char signature kinds from matching Double.
                        if (!HasCloserIntegralOverload(parameterTypeEnum, parameter.OverloadKinds) && !ContainsKind(CorrespondenceSearch.MetadataType.Float, parameter.OverloadKinds))
                            return true;
                    }
                    else if (parameterTypeEnum == CorrespondenceSearch.MetadataType.Float)
                    {
                        if (!ContainsKind(CorrespondenceSearch.MetadataType.Float, parameter.OverloadKinds))
                            return true;
                    }
                    else if (parameterTypeEnum == CorrespondenceSearch.MetadataType.Char && !ContainsKind(CorrespondenceSearch.MetadataType.Char, parameter.OverloadKinds) && !ContainsWideIntegralKind(parameter.OverloadKinds) && !ContainsKind(CorrespondenceSearch.MetadataType.Float, parameter.OverloadKinds))
                    {
                        return true;
                    }
                }
                else if (typeEnum == CorrespondenceSearch.MetadataType.Object)
                {
                    if (TypeHelper.IsIntegralType(parameterTypeEnum))
                    {
                        // Object comes last, so any recorded Float or Double overload also blocks
                        // integral, Float and Char kinds. Any other known kind matches Object
                        // unless an overload of exactly that kind is recorded.
                        if (!HasCloserIntegralOverload(parameterTypeEnum, parameter.OverloadKinds) && !ContainsKind(CorrespondenceSearch.MetadataType.Float, parameter.OverloadKinds) && !ContainsKind(CorrespondenceSearch.MetadataType.Double, parameter.OverloadKinds))
                            return true;
                    }
                    else
                    {
                        if (parameterTypeEnum == CorrespondenceSearch.MetadataType.Float)
                        {
                            if (!ContainsKind(CorrespondenceSearch.MetadataType.Float, parameter.OverloadKinds) && !ContainsKind(CorrespondenceSearch.MetadataType.Double, parameter.OverloadKinds))
                                return true;
                        }
                        else if (parameterTypeEnum == CorrespondenceSearch.MetadataType.Double)
                        {
                            if (!ContainsKind(CorrespondenceSearch.MetadataType.Double, parameter.OverloadKinds))
                                return true;
                        }
                        else if (parameterTypeEnum == CorrespondenceSearch.MetadataType.Char)
                        {
                            if (!ContainsKind(CorrespondenceSearch.MetadataType.Char, parameter.OverloadKinds) && !ContainsWideIntegralKind(parameter.OverloadKinds) && !ContainsKind(CorrespondenceSearch.MetadataType.Float, parameter.OverloadKinds) && !ContainsKind(CorrespondenceSearch.MetadataType.Double, parameter.OverloadKinds))
                                return true;
                        }
                        else if (!ContainsKind(parameterTypeEnum, parameter.OverloadKinds))
                            return true;
                    }
                }
            }
            else if (parameterTypeEnum == CorrespondenceSearch.MetadataType.None)
            {
                // With no built-in kind for the signature, an Object parameter accepts anything,
                // while other resolved kinds fall through to false.
                if (typeEnum == CorrespondenceSearch.MetadataType.Object)
                    return true;

                if (typeEnum == CorrespondenceSearch.MetadataType.None)
                {
                    // Names of equal length must be identical. Otherwise the shorter name must be
                    // a name suffix of the longer one, or equal to the longer one's outer type
                    // name, which needs a '.' in the longer name.
                    if (unrelatedName.Length == parameter.TypeName.Length)
                    {
                        if (unrelatedName == parameter.TypeName)
                            return true;
                    }
                    else if (unrelatedName.Length < parameter.TypeName.Length)
                    {
                        if (TypeHelper.IsNameSuffix(unrelatedName, parameter.TypeName))
                            return true;

                        if (parameter.TypeName.IndexOf('.') > -1 && CorrespondenceSearch.TypeNameParser.GetOuterTypeName(parameter.TypeName) == unrelatedName)
                            return true;
                    }
                    else if (unrelatedName.Length > parameter.TypeName.Length)
                    {
                        if (TypeHelper.IsNameSuffix(parameter.TypeName, unrelatedName))
                            return true;

                        if (unrelatedName.IndexOf('.') > -1 && CorrespondenceSearch.TypeNameParser.GetOuterTypeName(unrelatedName) == parameter.TypeName)
                            return true;
                    }

                    // Qualifier part counts are passed to the catalog lookups; an empty namespace
                    // or qualifier counts as zero.
                    int typeCount = relatedNamespace.Length > 0 ? CorrespondenceSearch.NamingHelper.CountNameParts(relatedNamespace) : 0;
                    int parameterTypeCount = parameter.Qualifier.Length > 0 ? CorrespondenceSearch.NamingHelper.CountNameParts(parameter.Qualifier) : 0;

                    // If either type is missing from the catalog, control falls to the final
                    // false. If both are found, they match on equal full names, on the signature
                    // type's direct base type, on the interfaces of that base type, or on the
                    // signature type's own interfaces; deeper ancestors are not searched.
                    CorrespondenceSearch.TypeEntry? nullableTypeInfo = CorrespondenceSearch.TypeCatalog.Instance.FindType(unrelatedName, typeCount);
                    if (nullableTypeInfo != null)
                    {
                        CorrespondenceSearch.TypeEntry? nullableParameterTypeInfo = CorrespondenceSearch.TypeCatalog.Instance.FindType(parameter.TypeName, parameterTypeCount);
                        if (nullableParameterTypeInfo != null)
                        {
                            if (nullableTypeInfo.FullName == nullableParameterTypeInfo.FullName)
                                return true;

                            if (nullableTypeInfo.BaseType != null)
                            {
                                if (nullableTypeInfo.BaseType.Name == nullableParameterTypeInfo.FullName)
                                    return true;

                                CorrespondenceSearch.TypeEntry? nullableTypeArgumentsInfo = CorrespondenceSearch.TypeCatalog.Instance.FindType(nullableTypeInfo.BaseType.Name, nullableTypeInfo.BaseType.QualifierDepth);
                                if (nullableTypeArgumentsInfo != null)
                                {
                                    foreach (var interfaceReference in nullableTypeArgumentsInfo.Interfaces)
                                        if (interfaceReference.Name == nullableParameterTypeInfo.FullName)
                                            return true;
                                }
                            }

                            if (nullableTypeInfo.Interfaces != null)
                            {
                                foreach (var interfaceReference in nullableTypeInfo.Interfaces)
                                    if (interfaceReference.Name == nullableParameterTypeInfo.FullName)
                                        return true;
                            }

                            // Both types are known at this point, so none of the relations held
                            // and the result is a definite mismatch.
                            return false;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Linear scan over the recorded overload kinds; a null set counts as empty and gives
        /// false.
        /// </summary>
        private static bool ContainsKind(CorrespondenceSearch.MetadataType kind, System.Collections.Generic.HashSet<CorrespondenceSearch.MetadataType> overloadKinds)
        {
            if (overloadKinds != null)
            {
                foreach (CorrespondenceSearch.MetadataType sourceType in overloadKinds)
                    if (sourceType == kind)
                        return true;
            }

            return false;
        }

        /// <summary>
        /// The wide integral kinds are UnsignedShort, Int, UnsignedInt, Long and UnsignedLong.
        /// Recording any of them keeps a Char signature type from matching a Float, Double or
        /// Object parameter.
        /// </summary>
        private static bool ContainsWideIntegralKind(System.Collections.Generic.HashSet<CorrespondenceSearch.MetadataType> overloadKinds)
        {
            if (overloadKinds != null)
            {
                foreach (CorrespondenceSearch.MetadataType sourceType in overloadKinds)
                    if (sourceType == CorrespondenceSearch.MetadataType.UnsignedShort || sourceType == CorrespondenceSearch.MetadataType.Int || sourceType == CorrespondenceSearch.MetadataType.UnsignedInt || sourceType == CorrespondenceSearch.MetadataType.Long || sourceType == CorrespondenceSearch.MetadataType.UnsignedLong)
                        return true;
            }

            return false;
        }

        /// <summary>
        /// True when any recorded integral overload kind is one that the given kind can widen to,
        /// according to TypeHelper.CanWidenImplicitly.
        /// </summary>
        private static bool HasCloserIntegralOverload(CorrespondenceSearch.MetadataType kind, System.Collections.Generic.HashSet<CorrespondenceSearch.MetadataType> overloadKinds)
        {
            if (overloadKinds != null)
            {
                foreach (CorrespondenceSearch.MetadataType sourceType in overloadKinds)
                    if (TypeHelper.IsIntegralType(sourceType) && TypeHelper.CanWidenImplicitly(kind, sourceType))
                        return true;
            }

            return false;
        }

        /// <summary>
        /// False when fromKind cannot widen to toKind at all. Otherwise it is false only when a
        /// recorded integral kind lies in between: fromKind widens to it, and it is no wider than
        /// toKind because GetWiderType returns toKind.
        /// </summary>
        private static bool CanWidenWithoutCloserOverload(CorrespondenceSearch.MetadataType fromKind, CorrespondenceSearch.MetadataType toKind, System.Collections.Generic.HashSet<CorrespondenceSearch.MetadataType> overloadKinds)
        {
            if (TypeHelper.CanWidenImplicitly(fromKind, toKind))
            {
                if (overloadKinds != null)
                {
                    foreach (CorrespondenceSearch.MetadataType sourceType in overloadKinds)
                        if (TypeHelper.IsIntegralType(sourceType) && TypeHelper.GetWiderType(sourceType, toKind) == toKind && TypeHelper.CanWidenImplicitly(fromKind, sourceType))
                            return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true when the signature type strings cannot describe a call to these parameters.
        /// Without variadics the count must lie within [Min, Max]; for example, with Min 1 and Max
        /// 2, three types are a mismatch. With variadics only the minimum is enforced.
        /// </summary>
        public static bool IsSignatureMismatch(List<string> signatureTypes, SignatureInfo signature, IReadOnlyList<ParameterDeclaration> parameters)
        {
            int signatureCount = signatureTypes.Count;

            if (signature.IsVariadic)
            {
                if (signatureCount < signature.MinParameterCount)
                    return true;
            }
            else
            {
                if (signatureCount > signature.MaxParameterCount)
                    return true;

                if (signatureCount < signature.MinParameterCount)
                    return true;
            }

            for (int i = 0; i < signatureCount; i++)
            {
                // For variadic signatures, types at or beyond MaxParameterCount are not checked.
                // For the positions that are checked, parameters must hold an entry at each index.
                if (signature.IsVariadic && i >= signature.MaxParameterCount)
                    break;

                // Trimming lets padded entries compare cleanly. An entry that is blank after
                // trimming acts as a wildcard and is never checked against its parameter.
                string declaringTypes = signatureTypes[i].Trim();

                if (declaringTypes.Length > 0 && !IsParameterMatch(declaringTypes, parameters[i]))
                    return true;
            }

            return false;
        }
    }
}

namespace CorrespondenceSearch
{
    /// <summary>
    /// Static helpers that derive a name, qualifier and array rank from a TypeDescriptor together
    /// with a full type name. The optional flag chooses between the target-side fields and the
    /// source-side fields.
    /// </summary>
    internal static class TypeNameResolver
    {
        /// <summary>
        /// Does nothing unless the descriptor's NameCase applies to the name or to the qualifier.
        /// It takes either the namespace part of the full name (qualifier case with a dot present)
        /// or the last name part, then starts from the descriptor's target or source names and lets
        /// NamingHelper.ChangeNameCase rewrite them. The outputs are filled only when that call
        /// succeeds; otherwise all three are empty and the result is false.
        /// </summary>
        public static bool TryApplyNameCase(TypeDescriptor descriptor, string fullName, out string name, out string qualifier, out string arrayRank, bool useTargetNames = false)
        {
            if (descriptor.NameCase.AppliesToName || descriptor.NameCase.AppliesToQualifier)
            {
                string typeName = "";
                string relatedDeclaringTypes = "";

                // When only the qualifier case applies and the full name has no dot, both
                // extracted parts stay empty before ChangeNameCase is called.
                if (descriptor.NameCase.AppliesToQualifier && fullName.IndexOf('.') > -1)
                    relatedDeclaringTypes = TypeNameParser.GetNamespacePart(fullName);
                else if (descriptor.NameCase.AppliesToName)
                    typeName = NamingHelper.GetLastNamePart(fullName);

                string unrelatedName;
                string expectedNamespace;
                string expectedDeclaringTypes;
                if (useTargetNames)
                {
                    unrelatedName = descriptor.TargetName;
                    expectedNamespace = descriptor.TargetQualifier;
                    expectedDeclaringTypes = descriptor.ArrayRank;
                }
                else
                {
                    unrelatedName = descriptor.TypeName;
                    expectedNamespace = descriptor.Qualifier;
                    expectedDeclaringTypes = descriptor.ArrayRank;
                }

                if (NamingHelper.ChangeNameCase(typeName, descriptor.NameCase, relatedDeclaringTypes, ref unrelatedName, ref expectedNamespace, ref expectedDeclaringTypes, useTargetNames))
                {
                    name = unrelatedName;
                    qualifier = expectedNamespace;
                    arrayRank = expectedDeclaringTypes;
                    return true;
                }
            }

            name = "";
            qualifier = "";
            arrayRank = "";
            return false;
        }

        /// <summary>
        /// Works out how many array levels the full name has and compares that with the
        /// descriptor's own array depth. A deeper full name is stripped and handed to the
        /// descriptor's ElementType; a qualifier used as a type is split instead. Outputs are empty
        /// and the result false only when neither branch applies or the qualifier yields no type
        /// name.
        /// </summary>
        public static bool TryGetTypeParts(TypeDescriptor descriptor, string fullName, bool isElementType, out string name, out string qualifier, out string arrayRank, bool useTargetNames = false)
        {
            int uppackageTypeDepth = 1;

            if (fullName.EndsWith(']'))
            {
                // The depth is 1 plus the number of "][" pairs in the trailing rank text. For
                // example, if "int[][]" gives the rank text "[][]", that holds one "][", so the
                // depth is 2. A name without a trailing ']' keeps depth 1.
                int arrayPosition = ArrayNotation.GetArrayRankPosition(fullName, fullName.Length - 1);

                if (arrayPosition > -1)
                {
                    string arrayRankText = fullName.Substring(arrayPosition);
                    uppackageTypeDepth = 1 + Calculation.CountInstances(arrayRankText, "][");
                }
            }

            if (descriptor.ArrayRank.Length > 0)
            {
                int signatureParameterTypeDepth = 1 + Calculation.CountInstances(descriptor.ArrayRank, "][");
                // When the full name has more levels than the descriptor, that many trailing array
                // segments are removed. For example, a descriptor "[]" with "a.B[][]" strips one
                // segment to "a.B[]" and recurses into ElementType.
                if (uppackageTypeDepth > signatureParameterTypeDepth)
                {
                    string recursedPackageType = fullName;
                    bool array = false;
                    for (int d = 1; d <= signatureParameterTypeDepth; d++)
                    {
                        int lastPosition = recursedPackageType.Length - 1;
                        int arrayPosition = ArrayNotation.GetArrayPosition(recursedPackageType, lastPosition);
                        if (arrayPosition == -1)
                        {
                            // Despite its name, this flag records that a segment could not be
                            // located; it stops the stripping and skips the recursion.
                            array = true;
                            break;
                        }

                        recursedPackageType = recursedPackageType.Substring(0, arrayPosition).TrimEnd();
                    }

                    if (!array)
                    {
                        if (TryGetTypeParts(descriptor.ElementType, recursedPackageType, true, out name, out qualifier, out arrayRank, useTargetNames))
                            return true;
                    }
                }

                // When the recursion does not succeed, the descriptor's own names are returned
                // with an empty array rank, so this branch always reports success.
                if (useTargetNames)
                {
                    name = descriptor.TargetName;
                    qualifier = descriptor.TargetQualifier;
                    arrayRank = "";
                }
                else
                {
                    name = descriptor.TypeName;
                    qualifier = descriptor.Qualifier;
                    arrayRank = "";
                }
                return true;
            }
            else if (descriptor.IsQualifiedByType && descriptor.Qualifier.Length > 0)
            {
                string packageType;

                if (useTargetNames)
                    packageType = NamingHelper.ToTypeName(descriptor.TargetQualifier);
                else
                    packageType = NamingHelper.ToTypeName(descriptor.Qualifier);

                if (packageType.Length > 0)
                {
                    try
                    {
                        if (uppackageTypeDepth == 1)
                        {
                            TypeNameParser.Split(packageType, out name, out qualifier, out arrayRank);
                        }
                        else
                        {
                            name = "";
                            qualifier = "";
                            arrayRank = "";
                            string recursedPackageType = packageType;
                            // One split per array level. Each step descends into name plus
                            // qualifier when a rank was split off, or into the qualifier alone,
                            // and stops early when neither is left; the outputs keep the last
                            // split.
                            for (int d = 1; d <= uppackageTypeDepth; d++)
                            {
                                TypeNameParser.Split(recursedPackageType, out name, out qualifier, out arrayRank);

                                if (d < uppackageTypeDepth)
                                {
                                    if (arrayRank.Length > 0)
                                        recursedPackageType = name + qualifier;
                                    else if (qualifier.Length > 0)
                                        recursedPackageType = NamingHelper.ToTypeName(qualifier);
                                    else
                                        break;
                                }
                            }
                        }

                        return true;
                    }
                    catch
                    {
                        // If splitting throws, the whole qualifier type name is used as the name
                        // and the call still succeeds.
                        name = packageType;
                        qualifier = "";
                        arrayRank = "";
                        return true;
                    }
                }
            }

            name = "";
            qualifier = "";
            arrayRank = "";
            return false;
        }

        /// <summary>
        /// Parses type argument text either directly or, depending on a setting, piece by piece
        /// from GetDataWithinEnclosures. When there are no pieces, it falls back to the direct
        /// parse.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<TypeArgument> GetTypeArguments(string typeName, string typeArgumentsText, TypeReference context)
        {
            if (ConversionSettings.Instance.ParseTypeArgumentsDirectly)
            {
                return TypeArgumentParser.ParseTypeArguments(typeName, typeArgumentsText, context);
            }
            else
            {
                var conversionStrings = StringHandling.GetDataWithinEnclosures(typeName, typeArgumentsText);
                if (conversionStrings.Count > 0)
                {
                    System.Collections.Generic.IReadOnlyList<TypeArgument>? typeArguments = null;
                    foreach (string conversionString in conversionStrings)
                    {
                        // A piece ending in '>' is split at its first '<' into a base name and the
                        // "<...>" text, and a piece ending in '>' without any '<' is skipped. Any
                        // other piece is parsed whole with empty argument text.
                        if (conversionString.EndsWith('>'))
                        {
                            int preEnclosurePosition = conversionString.IndexOf('<');
                            if (preEnclosurePosition > -1)
                            {
                                string localTypeName = conversionString.Substring(0, preEnclosurePosition).TrimEnd();

                                string typeArgumentsString = conversionString.Substring(preEnclosurePosition);
                                typeArguments = TypeArgumentParser.ParseTypeArguments(localTypeName, typeArgumentsString, context);
                            }
                        }
                        else
                        {
                            typeArguments = TypeArgumentParser.ParseTypeArguments(conversionString, "", context);
                        }
                    }
                    // Each parsed piece replaces the previous result, so the value returned comes
                    // from the last piece that was parsed.
                    return typeArguments!;
                }
                else
                {
                    return TypeArgumentParser.ParseTypeArguments(typeName, typeArgumentsText, context);
                }
            }
        }
    }
}
