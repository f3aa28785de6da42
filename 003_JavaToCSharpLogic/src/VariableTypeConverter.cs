/*
 * Classifies one target type once, at construction, into a primitive kind, a nullable-wrapper flag
 * and list, dictionary, comparer, raw-set, numeric and byte flags. Its methods then rewrite value
 * text so it fits that type. AdjustValue tries cast handling, integer and char casts, default(T)
 * for null, .Value unwrapping, filling an empty <> and collection initializers, in that order, and
 * stops at the first change. AdjustAssignment finds the value on the right of an assignment, or
 * the returned value before a span, and splices the adjusted text back into the line.
 */
using System.Collections.Generic;

internal sealed class VariableTypeConverter
{
    private readonly string _fullType;
    private readonly string _arrayDimensions;
    private readonly string _typeArguments;
    /// <summary>
    /// Set only in the constructor; at most one of the list, dictionary, comparer and raw-set flags
    /// can be true, and the numeric and byte flags only for a non-array primitive.
    /// </summary>
    private readonly bool _isList;
    private readonly bool _isDictionary;
    private readonly bool _isComparer;
    private readonly bool _isNumeric;
    private readonly bool _isByte;
    private readonly bool _isRawGeneric;
    public bool IsNullableWrapper { get; }
    public CorrespondenceSearch.MetadataType PrimitiveType { get; }
    public VariableTypeConverter(string fullType, string typeArguments, string arrayDimensions)
    {
        _fullType = fullType;
        _typeArguments = typeArguments;
        _arrayDimensions = arrayDimensions;
        // Any array dimension, type argument, or a name ending in '>' or ']' rules out a primitive
        // kind, so only plain names are mapped.
        if (_arrayDimensions.Length > 0 || _typeArguments.Length > 0 || _fullType.EndsWith('>') || _fullType.EndsWith(']'))
        {
            PrimitiveType = CorrespondenceSearch.MetadataType.None;
        }
        else
        {
            PrimitiveType = JavaToCSharpLogic.DataTypeHelperClass.GetUnderlyingType(_fullType);
        }
        // This needs type arguments, so PrimitiveType is always None on entry here.
        if (_arrayDimensions.Length == 0 && PrimitiveType == CorrespondenceSearch.MetadataType.None && _typeArguments.Length > 0)
        {
            IsNullableWrapper = JavaToCSharpLogic.DataTypeHelperClass.IsNullableName(_fullType);
        }
        // If the wrapped type is primitive, the converter then treats the variable as that
        // primitive with no type arguments. If it is not, PrimitiveType becomes None again and the
        // wrapper name and arguments are kept.
        if (IsNullableWrapper)
        {
            string unwrappedTypeArg = GenericTypeHelper._g918(_typeArguments);
            PrimitiveType = JavaToCSharpLogic.DataTypeHelperClass.GetUnderlyingType(unwrappedTypeArg);
            if (PrimitiveType != CorrespondenceSearch.MetadataType.None)
            {
                //remove the wrapper type and work with just the primitive
                _fullType = unwrappedTypeArg;
                _typeArguments = "";
            }
        }
        // An array type gets none of the collection or numeric flags, so AdjustValue can only
        // apply its general rules to it.
        if (_arrayDimensions.Length == 0)
        {
            if (PrimitiveType == CorrespondenceSearch.MetadataType.None)
            {
                if (_typeArguments.Length > 0)
                {
                    if (_fullType == "System.Collections.Generic.IList" || _fullType == "System.Collections.Generic.List")
                    {
                        _isList = true;
                    }
                    else if (_fullType == "System.Collections.Generic.IDictionary" || _fullType == "System.Collections.Generic.Dictionary" || _fullType == "System.Collections.Generic.SortedDictionary" || _fullType == "System.Collections.Concurrent.ConcurrentDictionary")
                    {
                        _isDictionary = true;
                    }
                    else if (_fullType == "System.Collections.Generic.IComparer")
                    {
                        _isComparer = true;
                    }
                }
                else if (JavaLibraryConversion.IsSetType(fullType))
                {
                    // Reached only with no type arguments, so a set type written without arguments
                    // is marked raw and later gets <object> for an empty <>.
                    _isRawGeneric = true;
                }
            }
            else
            {
                // _isByte is true for both SByte and Byte, and it can only be set when the type is
                // numeric.
                _isNumeric = JavaToCSharpLogic.DataTypeHelperClass._g1862(PrimitiveType);
                _isByte = _isNumeric && (PrimitiveType == CorrespondenceSearch.MetadataType.SByte || PrimitiveType == CorrespondenceSearch.MetadataType.Byte);
            }
        }
    }
    /// <summary>
    /// Returns true when value was rewritten. Each branch returns at its first change, so a later
    /// rule never runs on text an earlier rule already changed, except where AdjustCastExpression
    /// calls back into this method. allowNull stops the default(T) rewrite.
    /// </summary>
    public bool AdjustValue(ref string value, bool allowNull)
    {
        if (AdjustCastExpression(ref value))
        {
            return true;
        }
        if (_isNumeric)
        {
            if (AddIntegerCast(ref value, PrimitiveType))
            {
                return true;
            }
            // A char literal assigned to either byte kind is prefixed with (sbyte).
            if (_isByte && StringHelper.IsCharLiteral(value))
            {
                value = "(sbyte)" + value;
                return true;
            }
        }
        else if (PrimitiveType == CorrespondenceSearch.MetadataType.Char && JavaToCSharpLogic.DataTypeHelperClass.IsIntegral(value))
        {
            // The cast is wrapped in parentheses when _g1765 is true for value, and the plain
            // prefix form is used otherwise.
            if (_g1688._g1765(value))
            {
                value = "(char)(" + value + ")";
            }
            else
            {
                value = "(char)" + value;
            }
            return true;
        }
        // Only a bare name with no array part and no type arguments can become default(T), and
        // only when the tracker accepts it through _g1411 or _g1409.
        if (value == "null" && _arrayDimensions.Length == 0 && _typeArguments.Length == 0)
        {
            if (VariableScopeTracker.Instance.Copyright_LorriVik_g1411(_fullType) || VariableScopeTracker.Instance._g1409(_fullType))
            {
                if (!allowNull)
                {
                    value = "default(" + _fullType + ")";
                    return true;
                }
            }
        }
        // Skipped for nullable-wrapper targets, which keep the wrapped value instead of reading
        // .Value.
        if (!IsNullableWrapper)
        {
            if (UnwrapNullableValue(ref value, PrimitiveType))
            {
                return true;
            }
        }
        if (_typeArguments.Length > 0 || _isRawGeneric)
        {
            if (value.IndexOf('<') > -1)
            {
                // A space before <> after the type name is removed first, so the search below
                // finds "Name<>" in either spelling.
                value = StringHelper._g1558(value, _fullType + " <>", _fullType + "<>", true, true);
                int idx = StringHelper._g1562(value, "<>", 0, true);
                // The empty <> is filled only when the bracket check at its position for
                // BracketType.Round fails. A raw set gets <object>, and anything else gets
                // _typeArguments. For example, "new System.Collections.Generic.List <>()" first
                // becomes "...List<>()" and then has its <> filled.
                if (idx > -1 && !PatternMatchingHelperMethods._g119(value, idx, BracketType.Round))
                {
                    if (_isRawGeneric)
                    {
                        value = StringHelper._g1558(value, "<>", "<object>", true, true);
                    }
                    else
                    {
                        value = StringHelper._g1558(value, "<>", _typeArguments, true, true);
                    }
                    _g1783.Copyright_LorriVik_g1791(ref value);
                    return true;
                }
            }
        }
        // The collection rewrites are tried only when no earlier rule changed value, and at most
        // one of the three is tried.
        if (_isList)
        {
            if (CollectionInitialization.ConvertListInitialization(ref value, _fullType, _typeArguments))
            {
                return true;
            }
        }
        else if (_isDictionary)
        {
            if (CollectionInitialization.ConvertMapInitialization(ref value, _fullType, _typeArguments))
            {
                return true;
            }
        }
        else if (_isComparer)
        {
            if (JavaLibraryConversion._g249(ref value, _fullType, _typeArguments))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns true when any cast was added. A value out of range for its type gets a prefix cast
    /// at once. Otherwise it is split on each delimiter in _g1297 and each piece is handled
    /// recursively, so every out-of-range operand in an expression gets its own cast.
    /// </summary>
    public static bool AddIntegerCast(ref string value, CorrespondenceSearch.MetadataType primitiveType)
    {
        if (JavaToCSharpLogic.NumberHelperClass.IsOutOfRange(value, primitiveType))
        {
            // Byte also maps to (sbyte), like SByte. Any other kind gives an empty text, so no
            // direct cast is added and the split below still runs.
            string convertText = primitiveType == CorrespondenceSearch.MetadataType.SByte || primitiveType == CorrespondenceSearch.MetadataType.Byte ? "(sbyte)" : primitiveType == CorrespondenceSearch.MetadataType.Short ? "(short)" : primitiveType == CorrespondenceSearch.MetadataType.Int ? "(int)" : primitiveType == CorrespondenceSearch.MetadataType.Long ? "(long)" : "";
            if (convertText.Length > 0)
            {
                value = convertText + value;
                return true;
            }
        }
        // The split works on the _g1764 form of the trimmed value, but the pieces are replaced
        // within the original value.
        string replacementValue = _g1688._g1764(value.Trim());
        bool anyVariableChange = false;
        foreach (char delimValue in JavaToCSharpLogic.NumberHelperClass._g1297)
        {
            // A delimiter at index 0 is not used for splitting, since the check needs an index
            // greater than 0.
            if (replacementValue.IndexOf(delimValue) > 0)
            {
                List<string> subCoreIdentifiersList = StringHelper._g1559(replacementValue, delimValue, false);
                if (subCoreIdentifiersList.Count > 1)
                {
                    for (int identifierIndex = 0; identifierIndex < subCoreIdentifiersList.Count; identifierIndex++)
                    {
                        string replacementSubValue = subCoreIdentifiersList[identifierIndex].Trim();
                        // When AppCore._g43 is set, the method returns false at once, even if
                        // pieces earlier in the loop were already rewritten into value.
                        if (AppCore._g43)
                        {
                            return false;
                        }
                        if (AddIntegerCast(ref replacementSubValue, primitiveType))
                        {
                            value = StringHelper.Copyright_LorriVik_g1556(value, subCoreIdentifiersList[identifierIndex].Trim(), replacementSubValue, true, true);
                            anyVariableChange = true;
                        }
                    }
                }
            }
        }
        return anyVariableChange;
    }
    /// <summary>
    /// Returns true when value was changed. When both parts are plain class names from the registry
    /// with the same _g427 but different full names, an explicit (_g427) cast is put before the
    /// variable part. Otherwise the cast part and then the variable part are each passed back
    /// through AdjustValue with null not allowed.
    /// </summary>
    private bool AdjustCastExpression(ref string value)
    {
        if (_g1688._g1727(value, out int variableStart, out string variableValue, out int castStart, out string castValue))
        {
            // This cast insertion is tried only for non-primitive targets, and only when neither
            // part starts with '('.
            if (PrimitiveType == CorrespondenceSearch.MetadataType.None && !variableValue.StartsWith('(') && !castValue.StartsWith('('))
            {
                if (JavaToCSharpLogic.DataTypeHelperClass._g1630(variableValue, out string targetFullType, out string targetType, out string targetArgs, false, false) && targetArgs.Length == 0 && targetType.Length == 0)
                {
                    _g424 variableType = Source.Convert.DeclarationRegistry._g2332.Copyright_LorriVik_g1626(targetFullType, GenericTypeHelper.CountTypeArguments(targetType));
                    if (variableType != null && JavaToCSharpLogic.DataTypeHelperClass._g1630(castValue, out string castTargetFullType, out string castTargetType, out string castTargetArgs, false, false) && castTargetArgs.Length == 0 && castTargetType.Length == 0 && targetFullType != castTargetFullType)
                    {
                        _g424 castType = Source.Convert.DeclarationRegistry._g2332.Copyright_LorriVik_g1626(castTargetFullType, GenericTypeHelper.CountTypeArguments(castTargetType));
                        if (castType != null && variableType._g427 == castType._g427)
                        {
                            value = StringExtensions.Copyright_LorriVik_g1496(value, variableStart, variableValue.Length, "(" + variableType._g427 + ")" + variableValue);
                            return true;
                        }
                    }
                }
            }
            // A part is adjusted only when _g1740 is false for it. Each rewritten part replaces
            // exactly its old length at its recorded start.
            bool castChange = false;
            if (!_g1688._g1740(castValue))
            {
                int previousCastLength = castValue.Length;
                if (AdjustValue(ref castValue, false))
                {
                    castChange = true;
                    value = StringExtensions.Copyright_LorriVik_g1496(value, castStart, previousCastLength, castValue);
                }
            }
            bool variableChange = false;
            if (!_g1688._g1740(variableValue))
            {
                int previousVariableValueLength = variableValue.Length;
                if (AdjustValue(ref variableValue, false))
                {
                    variableChange = true;
                    value = StringExtensions.Copyright_LorriVik_g1496(value, variableStart, previousVariableValueLength, variableValue);
                }
            }
            if (variableChange || castChange)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// startIndex and endIndex mark a span in line. When a returned value before the span is
    /// rewritten, both are moved by the change in length so they still cover the same text. In the
    /// assignment case the value lies after the span, so the indices stay as they are.
    /// </summary>
    public void AdjustAssignment(ref string line, ref int startIndex, ref int endIndex)
    {
        if (startIndex > 0 && StringHelper.PreviousNonWhitespaceChar(line, startIndex - 1) == ')')
        {
            return;//skip cast expressions
        }
        // The assignment case comes first. If an assignment operator follows the span, only that
        // value is considered, and the method returns whether or not it changed.
        if (endIndex < line.Length)
        {
            string assignmentEquality = _g1688.Copyright_LorriVik_g1751(line, endIndex, out bool isAddNode);
            if (assignmentEquality.Length > 0)
            {
                int equalityIndex = StringExtensions._g1502(line, assignmentEquality, endIndex) + assignmentEquality.Length;
                string value = _g1688._g1754(line, equalityIndex - 1, Copyright_LorriVik_g1686.None).Trim();
                int valueLength = value.Length;
                if (valueLength == 0)
                {
                    return;
                }
                int valueIndex = StringExtensions._g1502(line, value, equalityIndex); //this works even with multiple equal operators, ex: a = b = 1;
                // isAddNode from the operator lookup is passed as allowNull, so default(T) is only
                // produced when it is false.
                if (AdjustValue(ref value, isAddNode))
                {
                    line = StringExtensions.Copyright_LorriVik_g1496(line, valueIndex, valueLength, value);
                }
                return;
            }
        }
        if (startIndex > 0)
        {
            // Without a preceding token (startIndex 0), no returned value is looked for.
            if (endIndex < line.Length && StringHelper.NextNonWhitespaceChar(line, endIndex) == '.')
            {
                return;//do not convert cast types of function calls but do convert continuation calls
            }
            string returnToken = _g1688._g1750(line, startIndex);
            if (returnToken.Length > 0)
            {
                int returnIndex = StringExtensions._g1507(line, returnToken, startIndex - 1);
                string value = _g1688._g1753(line, returnIndex, Copyright_LorriVik_g1686.None).Trim();
                int valueLength = value.Length;
                if (valueLength == 0)
                {
                    return;
                }
                int valueIndex = StringExtensions._g1507(line, value, returnIndex);
                // Returned values allow null, so a bare null is never turned into default(T) here.
                if (AdjustValue(ref value, true))
                {
                    line = StringExtensions.Copyright_LorriVik_g1496(line, valueIndex, valueLength, value);
                    // For example, a 4-character value rewritten into 10 characters moves both
                    // indices right by 6.
                    startIndex = startIndex + (value.Length - valueLength);
                    endIndex = endIndex + (value.Length - valueLength);
                }
            }
        }
    }
    /// <summary>
    /// Appends .Value to a nullable-typed value when the target is primitive and the wrapped type
    /// fits. Leading '!' and spaces are ignored only for the type check, and the suffix is added to
    /// the full value. Parentheses wrap the value when _g1765 is true for it.
    /// </summary>
    public static bool UnwrapNullableValue(ref string value, CorrespondenceSearch.MetadataType primitiveType)
    {
        if (primitiveType != CorrespondenceSearch.MetadataType.None && JavaToCSharpLogic.DataTypeHelperClass._g1630(value.TrimStart(new char[]{'!', ' '}), out string objectValue, out string objectType, out string objectArgs, false, false))
        {
            // The value must parse to a name with a type part and no argument part, and that name
            // must be a nullable wrapper, before any unwrapping is tried.
            if (objectType.Length > 0 && objectArgs.Length == 0)
            {
                if (JavaToCSharpLogic.DataTypeHelperClass.IsNullableName(objectValue))
                {
                    string unwrappedTypeArg = GenericTypeHelper._g918(objectType);
                    CorrespondenceSearch.MetadataType wrappedType = JavaToCSharpLogic.DataTypeHelperClass.GetUnderlyingType(unwrappedTypeArg);
                    // A numeric wrapped type only needs to be assignable to the target. A
                    // non-numeric one must map to exactly the target kind.
                    if (JavaToCSharpLogic.DataTypeHelperClass._g1862(wrappedType))
                    {
                        if (JavaToCSharpLogic.DataTypeHelperClass.IsAssignable(wrappedType, primitiveType))
                        {
                            if (_g1688._g1765(value))
                            {
                                value = "(" + value + ").Value";
                            }
                            else
                            {
                                value = value + ".Value";
                            }
                            return true;
                        }
                    }
                    else if (JavaToCSharpLogic.DataTypeHelperClass.GetUnderlyingType(unwrappedTypeArg) == primitiveType)
                    {
                        if (_g1688._g1765(value))
                        {
                            value = "(" + value + ").Value";
                        }
                        else
                        {
                            value = value + ".Value";
                        }
                        return true;
                    }
                }
            }
        }
        return false;
    }
}
