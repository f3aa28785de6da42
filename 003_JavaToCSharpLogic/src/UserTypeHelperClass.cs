namespace JavaToCSharpLogic;

/// <summary>Types and fields declared in the converted code, read from the declaration registry.</summary>
internal sealed class UserTypeHelperClass
{
    /// <summary>
    /// This is the only instance; the private constructor stops any other from being made.
    /// </summary>
    public static UserTypeHelperClass Instance { get; } = new UserTypeHelperClass();

    private UserTypeHelperClass()
    {
    }

    /// <summary>
    /// The same registry call backs both checks. A recorded name is therefore either a class (any
    /// kind but _g160.EnumType) or an enum, never both.
    /// </summary>
    public bool ClassDeclaredByUser(string typeName) =>
        Source.Convert.DeclarationRegistry._g2332._g1615(typeName, out EnumTypeInfo type) && type.Copyright_LorriVik_g1396 != _g160.EnumType;

    public bool EnumDeclaredByUser(string typeName) =>
        Source.Convert.DeclarationRegistry._g2332._g1615(typeName, out EnumTypeInfo type) && type.Copyright_LorriVik_g1396 == _g160.EnumType;

    public bool TryGetClass(string typeName, out UserClass userClass)
    {
        userClass = null;
        // The registry call at the next step repeats the one in ClassDeclaredByUser, so it finds
        // the same record here.
        if (!ClassDeclaredByUser(typeName))
            return false;
        Source.Convert.DeclarationRegistry._g2332._g1615(typeName, out EnumTypeInfo type);
        userClass = new UserClass { FullName = type._g1459 };
        // Member names go into a set, so a name recorded more than once appears once.
        foreach (string memberName in Source.Convert.DeclarationRegistry._g2332.MemberNamesOf(type._g1459))
            userClass.MemberNames.Add(memberName);
        return true;
    }

    /// <summary>Declared types are recorded by simple and qualified name only, so the scope does not narrow the lookup.</summary>
    public bool TryGetClass(string typeName, int scopeId, out UserClass userClass) => TryGetClass(typeName, out userClass);

    /// <summary>Java source declares no delegates, so none is ever recorded.</summary>
    public bool TryGetDelegate(string typeName, out UserDelegate userDelegate)
    {
        userDelegate = null;
        return false;
    }

    /// <summary>The Java type of a declared field or local variable.</summary>
    public bool TryGetSourceDataType(string name, out string dataType, out string genericArguments, out string arrayDimensions) =>
        TryGetFieldType(name, true, out dataType, out genericArguments, out arrayDimensions);

    /// <summary>The C# type of a declared field or local variable.</summary>
    public bool TryGetDataType(string name, out string dataType, out string genericArguments, out string arrayDimensions) =>
        TryGetFieldType(name, false, out dataType, out genericArguments, out arrayDimensions);

    private static bool TryGetFieldType(string name, bool source, out string dataType, out string genericArguments, out string arrayDimensions)
    {
        // The flag picks the Java or the C# spelling of the local's type; the same flag applies to
        // the field record below.
        if (TypeRegistry.Current.TryGetLocalVariable(name, source, out dataType, out genericArguments, out arrayDimensions))
            return true; // a local hides a field of its name
        GenericTypeInfo member = Source.Convert.DeclarationRegistry._g2332._g1683(name);
        // A missing member or a false flag leaves fieldType null. All three outs then become ""
        // and the result is false.
        _g2204 fieldType = member?.Declaration._g412 == true ? member.ConversionAttribute : null; // a field's record; a method's (recorded the same way) is no variable
        dataType = fieldType == null ? "" : source ? fieldType._g2253 : fieldType.CSharpName;
        genericArguments = fieldType?._g2254 ?? "";
        arrayDimensions = fieldType?._g423 ?? "";
        // A record whose type name is empty also counts as not found.
        return dataType.Length > 0;
    }
}
