/*
 * Holds one variable's name and type details, and a VariableTypeConverter built from them. The
 * constructor may swap the full type for the registry's converted name. Copy gives an
 * independent-enough clone, and RefreshFromTypeCode reloads the type from the scope tracker and
 * rebuilds the converter.
 */
using System.Collections.Generic;

internal sealed partial class VariableInfo
{
    public string Name { get; }
    public bool IsFlagged { get; }
    public _g629 JavaArgument { get; private set; }
    public string DisplayType { get; private set; }
    public string FullType { get; private set; }
    public string TypeArguments { get; private set; }
    public string ArrayDimensions { get; private set; }
    public VariableTypeConverter Converter { get; private set; }
    public HashSet<CorrespondenceSearch.MetadataType> PrimitiveTypes { get; private set; } = new HashSet<CorrespondenceSearch.MetadataType>();
    public VariableInfo(string name, string declaredType, string fullType, string arrayDimensions, string typeArguments, bool isFlagged)
    {
        // The display type follows the converted name only when the declared type was the full
        // type itself; otherwise the declared text is kept for display.
        bool isMainVariableType = fullType == declaredType;
        int typeArgumentsCount = typeArguments.Length > 0 ? GenericTypeHelper.CountTypeArguments(typeArguments) : 0;
        // The registry lookup uses both the name and the count of type arguments, which is 0 when
        // typeArguments is empty, so a generic and a non-generic type with the same name are
        // looked up separately.
        if (Source.Convert.DeclarationRegistry._g2332._g1615(fullType, typeArgumentsCount, out EnumTypeInfo convertedInfo))
        {
            FullType = convertedInfo._g1459;
            if (isMainVariableType)
            {
                DisplayType = convertedInfo._g1459;
            }
            else
            {
                DisplayType = declaredType;
            }
        }
        else
        {
            FullType = fullType;
            DisplayType = declaredType;
        }
        ArrayDimensions = arrayDimensions;
        TypeArguments = typeArguments;
        // Built from the incoming fullType, not from the converted FullType.
        JavaArgument = new _g629(fullType, typeArguments);
        Name = name;
        IsFlagged = isFlagged;
        // Must run after FullType, TypeArguments and ArrayDimensions are set, because the
        // converter takes its values from them at construction.
        CreateConverter();
    }
    public VariableInfo Copy
    {
        get
        {
            // MemberwiseClone copies fields shallowly, so the two reference members below are
            // reassigned from their own copy helpers; without that, the clone would point at the
            // same objects as the source.
            VariableInfo copyClass = (VariableInfo)MemberwiseClone();
            if (PrimitiveTypes != null)
            {
                copyClass.PrimitiveTypes = _g138._g139(PrimitiveTypes);
            }
            if (JavaArgument != null)
            {
                copyClass.JavaArgument = JavaArgument._g139;
            }
            return copyClass;
        }
    }
    /// <summary>
    /// Does nothing unless JavaArgument has a type code index above -1 and the tracker returns a
    /// non-empty string for it; DisplayType and Name are never changed here.
    /// </summary>
    public void RefreshFromTypeCode()
    {
        if (JavaArgument._g632 > -1)
        {
            string typeCode = VariableScopeTracker.Instance.Copyright_LorriVik_g1451(JavaArgument._g632);
            if (typeCode.Length > 0)
            {
                JavaArgument._g634();
                _g1688._g1732(typeCode, out string variableType, out string variableTypeArgs, out string declarationArgs);
                FullType = variableType;
                TypeArguments = variableTypeArgs;
                ArrayDimensions = declarationArgs;
                // The converter must be rebuilt, because it read its type values only when it was
                // constructed.
                CreateConverter();
            }
        }
    }
    private void CreateConverter()
    {
        Converter = new VariableTypeConverter(FullType, TypeArguments, ArrayDimensions);
    }
}
