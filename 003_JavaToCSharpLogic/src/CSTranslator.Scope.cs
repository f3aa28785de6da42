/// <summary>
/// ConflictResolver stores a member index range and a constant index range, with -1 meaning unset;
/// its string constructor asks ProgramInformation for a constants range first and falls back to a
/// whole-members range. CSTranslatorScope decides what to do when a name collides with the
/// enclosing type, one of its nested types, a mapped field, method or class, or a program method.
/// Each resolver either returns a ResolverResultType for the caller, sets useMemberName, or changes
/// the shared ProgramTypes records through SetConflict or MarkForRename. A non-empty separator is
/// itself looked up as the qualifier, and an empty one makes the resolver look up the name itself.
/// Results depend on ProgramInformation.Instance naming the enclosing type and method currently
/// being translated.
/// </summary>
internal sealed class ConflictResolver
{
    public int FirstMemberIndex { get; private set; } = -1;
    public int LastMemberIndex { get; private set; } = -1;
    public int FirstConstantIndex { get; private set; } = -1;
    public int LastConstantIndex { get; private set; } = -1;

    public ConflictResolver()
    {
    }

    /// <summary>
    /// Constants take priority: when a constants range is found, the member indices stay -1 even if
    /// members exist; when neither is found, all four stay -1.
    /// </summary>
    public ConflictResolver(string fileContent, string startDelimiter)
    {
        if (ProgramInformation.Instance.IndexOfStartOfConstants(fileContent, startDelimiter, out int firstConstantIndex, out int lastConstantIndex))
        {
            FirstConstantIndex = firstConstantIndex;
            LastConstantIndex = lastConstantIndex;
        }
        else if (ProgramInformation.Instance.IndexOfEntireMembers(fileContent, startDelimiter, out int firstMemberIndex, out int lastMemberIndex))
        {
            FirstMemberIndex = firstMemberIndex;
            LastMemberIndex = lastMemberIndex;
        }
    }

    public ConflictResolver(int firstConstantIndex, int lastConstantIndex)
    {
        FirstConstantIndex = firstConstantIndex;
        LastConstantIndex = lastConstantIndex;
    }

    public ConflictResolver(int firstMemberIndex, int lastMemberIndex, int firstConstantIndex, int lastConstantIndex)
    {
        FirstMemberIndex = firstMemberIndex;
        LastMemberIndex = lastMemberIndex;
        FirstConstantIndex = firstConstantIndex;
        LastConstantIndex = lastConstantIndex;
    }

    /// <summary>
    /// The properties are plain ints, so the shallow copy is fully independent.
    /// </summary>
    public ConflictResolver Clone => (ConflictResolver)this.MemberwiseClone();

    /// <summary>
    /// Only the first index is reset, so HasConstantIndex stays true while LastConstantIndex is
    /// above -1.
    /// </summary>
    public void ResetFirstConstantIndex()
    {
        FirstConstantIndex = -1;
    }

    /// <summary>
    /// Either end being set counts as having a range.
    /// </summary>
    public bool HasMemberIndex => FirstMemberIndex > -1 || LastMemberIndex > -1;
    public bool HasConstantIndex => FirstConstantIndex > -1 || LastConstantIndex > -1;
}

internal static class CSTranslatorScope
{
    private static bool IsEnclosingTypeOrNestedType(string name)
    {
        string className = ProgramInformation.Instance.GetEnclosingTypeName();
        if (className.Length == 0)
            return false;

        TypeNameParser.ExtractTypeNames(className, out string innerTypeName);
        if (innerTypeName.Length > 0)
        {
            if (name.TrimStart('@') == innerTypeName.TrimStart('@'))
                return true;
        }
        else
        {
            if (name.TrimStart('@') == className.TrimStart('@'))
                return true;
        }

        ClassInfo nestedClassList = ProgramTypes.Instance.EnclosingTypeNestedClassList;
        // Nested classes are checked only when the list exists and GetStrings succeeds.
        if (nestedClassList != null && nestedClassList.GetStrings(out System.Collections.Generic.List<string> list))
        {
            foreach (string nestedClassName in list)
            {
                TypeNameParser.ExtractTypeNames(nestedClassName, out string innerTypeName2);
                if (innerTypeName2.Length > 0)
                {
                    if (name.TrimStart('@') == innerTypeName2.TrimStart('@'))
                        return true;
                }
                else
                {
                    if (name.TrimStart('@') == nestedClassName.TrimStart('@'))
                        return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true at once when hasInterface is set. Otherwise it looks for a used method whose
    /// DeclaringClass.Name equals name, first among the methods declared in the original enclosing
    /// class, then among the Java methods matching each name collected for the current enclosing
    /// type and original method.
    /// </summary>
    public static bool IsTypeUsed(string name, System.Collections.Generic.IReadOnlyList<MethodReference> usedMethods, bool hasInterface)
    {
        if (hasInterface)
            return true;

        if (ProgramInformation.Instance.OriginalEnclosingTypeName.Length > 0)
        {
            ClassInfo userClassInfo = ProgramTypes.Instance.FindClass(ProgramInformation.Instance.OriginalEnclosingTypeName);
            if (userClassInfo != null)
            {
                System.Collections.Generic.IReadOnlyList<MethodInfo> methodInfoList = ProgramTypes.Instance.FindAllMethodsDeclaredInClassNamed(userClassInfo.ClassName);
                if (methodInfoList != null)
                {
                    foreach (MethodInfo mi in methodInfoList)
                    {
                        if (mi.DeclaringClass.Name == name && ProgramTypes.Instance.IsCurrentMethodUsed(usedMethods, mi.OverloadIndex))
                            return true;
                    }
                }
            }
        }

        // The set removes repeated called methods, so each is looked up once.
        System.Collections.Generic.HashSet<CalledMethod> usedMethodNameSet = new System.Collections.Generic.HashSet<CalledMethod>();
        ProgramTypes.Instance.GetAllCalledMethodNamesInClass(ProgramInformation.Instance.EnclosingTypeName, ProgramInformation.Instance.OriginalMethodName, usedMethodNameSet);

        foreach (CalledMethod usedMethodName in usedMethodNameSet)
        {
            System.Collections.Generic.IReadOnlyList<MethodInfo> methodInfoList = ProgramTypes.Instance.LookupAllMethodsDeclaredInJavaClassMatchingName(usedMethodName.MethodName);
            if (methodInfoList != null)
            {
                foreach (MethodInfo mi in methodInfoList)
                {
                    if (mi.DeclaringClass.Name == name && ProgramTypes.Instance.IsCurrentMethodUsed(usedMethods, mi.OverloadIndex))
                        return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// resultType always stays None; useMemberName becomes true only for a non-empty separator that
    /// any of the four lookups recognises, so their order does not change the result.
    /// </summary>
    public static void ResolveTypeNameConflict(string name, string separator, out ResolverResultType resultType, out bool useMemberName)
    {
        useMemberName = false;
        resultType = ResolverResultType.None;
        if (separator.Length > 0)
        {
            if (ProgramTypes.Instance.IsSystemType(separator))
            {
                useMemberName = true;
            }
            else if (ProgramTypes.Instance.IsQualifiedMember(name, separator))
            {
                useMemberName = true;
            }
            else if (ProgramTypes.Instance.FindMappedField(separator))
            {
                useMemberName = true;
            }
            else if (ProgramTypes.Instance.FindMappedClass(separator))
            {
                useMemberName = true;
            }
        }
    }

    /// <summary>
    /// Ignored names return the defaults. For a qualified name, the first matching lookup decides
    /// the outcome and later lookups are skipped, even when that match leads to no change.
    /// </summary>
    public static void ResolveMethodNameConflict(string name, string separator, bool isStatic, bool isConstructor, bool isGetter, bool isSetter, bool isIgnored, string typeName, System.Collections.Generic.IReadOnlyList<MethodReference> usedMethods, out ResolverResultType resultType, out bool useMemberName)
    {
        resultType = ResolverResultType.None;
        useMemberName = false;

        if (isIgnored)
            return;

        if (separator.Length > 0)
        {
            if (IsEnclosingTypeOrNestedType(separator))
            {
                useMemberName = true;
                return;
            }

            // A mapped method that is found but unused stops the chain, so fields, classes and
            // program methods are not checked.
            if (ProgramTypes.Instance.FindMappedMethod(separator, typeName, out MethodInfo mappedMethodInfo))
            {
                if (ProgramTypes.Instance.IsCurrentMethodUsed(usedMethods, mappedMethodInfo.OverloadIndex))
                {
                    if (isStatic)
                    {
                        useMemberName = true;
                    }
                    else if (isConstructor || isGetter || isSetter)
                    {
                        // isStatic is always false in this branch, and override, implementation or
                        // virtual methods are left without a conflict.
                        if (!mappedMethodInfo.IsOverride && !mappedMethodInfo.IsImplementation && !mappedMethodInfo.IsVirtual)
                            mappedMethodInfo.SetConflict(ResolverResultType.MethodSameNameAsChangedMethodName, isStatic);
                    }
                    else
                    {
                        useMemberName = true;
                    }
                }
            }
            else if (ProgramTypes.Instance.FindMappedField(separator, typeName, out MappedMemberInfo mappedFieldInfo))
            {
                if (isStatic)
                {
                    useMemberName = true;
                    return;
                }
                else if (isConstructor || isGetter || isSetter)
                {
                    mappedFieldInfo.SetConflict(ResolverResultType.FieldSameNameAsClassMethod, isStatic);
                    return;
                }
                else
                {
                    useMemberName = true;
                    return;
                }
            }
            else if (ProgramTypes.Instance.FindMappedClass(separator, out MappedMemberInfo mappedClassInfo))
            {
                // A static, non-private use keeps the member name; any other use marks the mapped
                // class for renaming.
                if (isStatic && !mappedClassInfo.IsPrivate)
                {
                    useMemberName = true;
                }
                else
                {
                    mappedClassInfo.MarkForRename();
                }
            }
            else if (ProgramTypes.Instance.FindMethod(separator, out MethodInfo methodInfo))
            {
                // Skipped when name equals the declaring class of the found method, or when that
                // overload is unused.
                if (name != methodInfo.DeclaringClass.Name && ProgramTypes.Instance.IsCurrentMethodUsed(usedMethods, methodInfo.OverloadIndex))
                {
                    if (isStatic)
                    {
                        useMemberName = true;
                    }
                    else if (isConstructor || isGetter || isSetter)
                    {
                        if (!methodInfo.IsOverride && !methodInfo.IsImplementation && !methodInfo.IsVirtual)
                            methodInfo.MarkForRename();
                    }
                    else
                    {
                        useMemberName = true;
                    }
                }
            }
        }
        else
        {
            // Without a qualifier useMemberName stays false, and the outcome is either a result
            // type or a rename.
            if (IsEnclosingTypeOrNestedType(name))
            {
                resultType = ResolverResultType.MemberSameNameAsEnclosingType;
            }
            else if (ProgramTypes.Instance.FindMappedField(name, typeName, out MappedMemberInfo mappedFieldInfo))
            {
                mappedFieldInfo.SetConflict(ResolverResultType.FieldSameNameAsClassMethod, isStatic);
            }
            else if (ProgramTypes.Instance.FindMappedClass(name, out MappedMemberInfo mappedClassInfo))
            {
                mappedClassInfo.MarkForRename();
            }
            else if (ProgramTypes.Instance.FindMethod(name, out MethodInfo methodInfo) && ProgramTypes.Instance.IsCurrentMethodUsed(usedMethods, methodInfo.OverloadIndex))
            {
                // Private methods are always renamed. For constructors, getters and setters,
                // override, implementation or virtual methods are left as they are.
                if (methodInfo.IsPrivate)
                {
                    methodInfo.MarkForRename();
                }
                else if (isConstructor || isGetter || isSetter)
                {
                    if (!methodInfo.IsOverride && !methodInfo.IsImplementation && !methodInfo.IsVirtual)
                        methodInfo.MarkForRename();
                }
                else
                {
                    // An override, implementation or virtual method is not renamed; the caller
                    // gets MethodSameNameAsChangedMethodName instead.
                    if (methodInfo.IsOverride || methodInfo.IsImplementation || methodInfo.IsVirtual)
                        resultType = ResolverResultType.MethodSameNameAsChangedMethodName;
                    else
                        methodInfo.MarkForRename();
                }
            }
        }
    }

    /// <summary>
    /// Same structure as the method resolver, except no overload usage check is made here, and a
    /// mapped method counts as a conflict for a field.
    /// </summary>
    public static void ResolveFieldNameConflict(string name, string separator, bool isStatic, string typeName, out ResolverResultType resultType, out bool useMemberName)
    {
        resultType = ResolverResultType.None;
        useMemberName = false;

        if (separator.Length > 0)
        {
            if (IsEnclosingTypeOrNestedType(separator))
            {
                useMemberName = true;
                return;
            }

            // A qualifier naming a mapped field or a mapped method keeps the member name at once.
            if (ProgramTypes.Instance.FindMappedField(separator, typeName))
            {
                useMemberName = true;
                return;
            }
            else if (ProgramTypes.Instance.FindMappedMethod(separator, typeName))
            {
                useMemberName = true;
                return;
            }

            if (ProgramTypes.Instance.FindMappedClass(separator, out MappedMemberInfo mappedClassInfo))
            {
                // A non-static use with a private class renames the class; for example a static
                // use of a private class keeps the member name instead.
                if (!isStatic && mappedClassInfo.IsPrivate)
                    mappedClassInfo.MarkForRename();
                else
                    useMemberName = true;

                return;
            }
            else if (ProgramTypes.Instance.FindMethod(separator))
            {
                useMemberName = true;
                return;
            }
        }
        else
        {
            if (IsEnclosingTypeOrNestedType(name))
            {
                resultType = ResolverResultType.MemberSameNameAsEnclosingType;
                return;
            }

            // An unqualified field that matches a mapped method is reported rather than renamed.
            if (ProgramTypes.Instance.FindMappedMethod(name, typeName))
            {
                resultType = ResolverResultType.FieldSameNameAsClassMethod;
                return;
            }

            if (ProgramTypes.Instance.FindMappedClass(name, out MappedMemberInfo mappedClassInfo))
            {
                mappedClassInfo.MarkForRename();
                return;
            }

            if (ProgramTypes.Instance.FindMethod(name, out MethodInfo methodInfo))
            {
                // Override, implementation or virtual methods keep their names and the field
                // conflict is reported; any other method is marked for renaming.
                if (methodInfo.IsOverride || methodInfo.IsImplementation || methodInfo.IsVirtual)
                    resultType = ResolverResultType.FieldSameNameAsClassMethod;
                else
                    methodInfo.MarkForRename();
            }
        }
    }
}
