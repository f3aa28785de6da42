/*
 * Describes one declared name, either a type or a generic method, and rewrites its uses inside a
 * text string during conversion. Construction builds a declaration record and, when that
 * declaration is flagged, a conversion attribute. ConvertGlobalUsage, ConvertClassLevelUsages and
 * ConvertMethodLevelUsages find occurrences by scope and pass each match to ConvertUsage.
 * ConvertUsage may adjust a generic argument, rewrite the value through the attribute, prefix
 * outerInstance qualifiers, rewrite invocation arguments, substitute or qualify an access member
 * name, and handle property-style names. Copies for other owners come from CreateForOwner.
 */
using System;
using System.Collections.Generic;

	internal sealed class GenericTypeInfo
{
	public bool _g2397 {get;}
	public bool FlagTwo {get;}
	public bool FlagThree {get;}
	public bool IsStatic {get;}
	public string TrimmedSetting {get;}
	public bool IsTopLevel {get;}
	public _g408 Declaration {get;}
	/// <summary>
	/// When set and a property name exists, ConvertUsage rewrites 'name()' at the match to plain
	/// 'name' instead of marking a property candidate.
	/// </summary>
	private readonly bool _stripInvocationParentheses;
	public IReadOnlyList<VariableInfo> TypeArguments {get; private set;}
	/// <summary>
	/// Outer names appended by CreateForOwner and passed to the reference matcher along with the
	/// owner signature and level.
	/// </summary>
	public List<string> OuterNames {get; private set;} = new List<string>();
	public bool IsResolved {get; private set;}
	public _g2204 ConversionAttribute {get; private set;}
	public string OwnerName {get; private set;}
	public string OwnerSignature {get; private set;}
	public int OwnerLevel {get; private set;}
	public ResolverResultType AccessMemberKind {get; private set;}
	public string AccessMemberName {get; private set;}
	public bool IsRetargeted {get; private set;}
	public string PropertyName {get; private set;}
	public bool HasPropertyName {get; private set;}
	public bool HasConversionAttribute {get {return ConversionAttribute != null;}}

	/// <summary>
	/// OwnerLevel and TrimmedSetting come from shared static state at construction time, not from
	/// arguments, so the moment of construction matters. propertyName must not be null because its
	/// Length is read. The conversion attribute is built only when the new declaration is flagged,
	/// which is the same check ConvertUsage makes before using it.
	/// </summary>
	public GenericTypeInfo(string typeName, string propertyName, string ownerName, string ownerSignature, bool isTopLevel, bool isStatic, string attributeKey, string attributeArgs, string runtimeArgs, bool declarationFlagA, bool declarationFlagB, int declarationIndexA, int declarationIndexB, IReadOnlyList<VariableInfo> typeArguments, bool declarationFlagC, string attributeType, ResolverResultType accessMemberKind, string accessMemberName, bool flagOne, bool flagTwo, bool flagThree, bool stripInvocationParentheses, bool declarationFlagD)
	{
		TypeArguments = typeArguments;
		Declaration = new _g408(typeName, declarationFlagA, false, false, declarationIndexA, declarationIndexB, declarationFlagC, declarationFlagB, declarationFlagD);

		IsTopLevel = isTopLevel;
		OwnerLevel = Copyright_LorriVik_g2331._g2332._g1415;
		OwnerName = ownerName;
		OwnerSignature = ownerSignature;
		TrimmedSetting = _g5._g8.Trim();
		PropertyName = propertyName;
		HasPropertyName = PropertyName.Length > 0;
		IsStatic = isStatic;
		AccessMemberKind = accessMemberKind;
		AccessMemberName = accessMemberName;
		_g2397 = flagOne;
		FlagTwo = flagTwo;
		FlagThree = flagThree;
		_stripInvocationParentheses = stripInvocationParentheses;

		if (Declaration._g410)
			ConversionAttribute = new _g2204(attributeType, attributeKey, attributeArgs, runtimeArgs);
	}

	/// <summary>
	/// MemberwiseClone shares every reference field. TypeArguments and OuterNames are then
	/// reassigned through a helper instead of keeping the source's references, while Declaration
	/// and ConversionAttribute stay shared with the source.
	/// </summary>
	public GenericTypeInfo Clone
	{
		get
		{
			GenericTypeInfo e = (GenericTypeInfo) this.MemberwiseClone();

			e.TypeArguments = _g138._g139<VariableInfo>(TypeArguments, c => c._g139);
			e.OuterNames = _g138._g139<string>(OuterNames, null);

			return e;
		}
	}

	public void MarkResolved()
	{
		IsResolved = true;
	}

	/// <summary>
	/// Everything except the owner fields and the appended outer name carries over from the source,
	/// including IsResolved, the access member and the property name.
	/// </summary>
	public static GenericTypeInfo CreateForOwner(GenericTypeInfo source, string ownerName, int ownerLevel, string ownerSignature, string outerName)
	{
		GenericTypeInfo c = source.Clone;
		c.OuterNames.Add(outerName);
		c.OwnerName = ownerName;
		c.OwnerSignature = ownerSignature;
		c.OwnerLevel = ownerLevel;

		return c;
	}

	public void ClearAccessMember()
	{
		AccessMemberKind = ResolverResultType.None;
		AccessMemberName = "";
	}

	public void SetAccessMember(ResolverResultType accessMemberKind, bool flag)
	{
		AccessMemberKind = accessMemberKind;
		// The access member name is derived from the declaration's name through the options
		// helper; it is not passed in.
		AccessMemberName = Options._g302._g333(Declaration._g409, flag, RenameType.None);
	}

	public void ClearPropertyName()
	{
		HasPropertyName = false;
		PropertyName = "";
	}

	/// <summary>
	/// Owner name and signature are re-read from shared static state; OwnerLevel keeps its earlier
	/// value.
	/// </summary>
	public void RetargetToCurrentOwner()
	{
		IsRetargeted = true;
		OwnerName = Copyright_LorriVik_g2331._g2332._g1424();
		OwnerSignature = Copyright_LorriVik_g2331._g2332._g1433;
	}

	/// <summary>
	/// A match needs a non-empty OwnerName and is sought from position in global scope. The result
	/// is false when nothing matched or when ConvertUsage found no real invocation. Position is
	/// moved past any text that was inserted.
	/// </summary>
	public bool ConvertGlobalUsage(ref string text, string context, ref int position, bool contextFlag)
	{
		if (Declaration.ElvaLin_g411) // If we're processing the class declaration information
			return false;

		string a_name, a_args;
		int typeNameIndex, typeArgEnd;

		// find and convert uses of this generic type name
		if (OwnerName.Length > 0 && MemberReferenceMatcher._g1157(text, Declaration._g409, position, _g158.Global, OwnerSignature, OwnerLevel, OuterNames, out a_name, out typeNameIndex, out typeArgEnd, out a_args, true, context, Declaration, contextFlag, Field.OriginKind.UserCode, TypeArguments, IsResolved, false, false, false))
			if (ConvertUsage(ref text, Declaration._g409, a_name, a_args, false, 0, ref typeNameIndex, ref position, ref typeArgEnd))
				return true;

		return false;
	}

	public void ConvertClassLevelUsages(ref string text, string context, bool contextFlag)
	{
		if (Declaration.ElvaLin_g411) // If we're processing the class declaration information
			return;

		if (StringHelper._g1562(text, Declaration._g409, 0, true) > -1)
			ConvertUsages(ref text, _g158.ClassLevel, context, contextFlag, false, 0);
	}

	public void ConvertMethodLevelUsages(ref string text, string globalContext, string methodContext, int nestingDepth, bool contextFlag)
	{
		if (Declaration.ElvaLin_g411) // If we're processing the class declaration information
			return;

		// Skipped entirely when the declaration registry's check on the name succeeds.
		if (Source.Convert.DeclarationRegistry._g2332._g1652(Declaration._g409))
			return;

		if (Declaration._g413) // If this is a generic method
		{
			// find and convert uses of this generic type name
			if (StringHelper._g1562(text, Declaration._g409, 0, true) > -1)
				ConvertUsages(ref text, _g158.ClassLevel, methodContext, contextFlag, false, nestingDepth);
		}
		else
		{
			// find and convert uses of this generic type name
			if (IsTopLevel && StringHelper._g1562(text, Declaration._g409, 0, true) > -1)
				ConvertUsages(ref text, _g158.Global, globalContext, contextFlag, false, 0);

			// This pass adds outerInstance qualifiers for non-generic names, and it runs on text
			// that the global pass above may already have changed.
			if (StringHelper._g1565(text, Declaration._g409, 0, true) > -1)
				ConvertUsages(ref text, _g158.ClassLevel, methodContext, contextFlag, true, nestingDepth);
		}
	}

	/// <summary>
	/// Scans each occurrence starting from the previous index + 1 and checks for cancellation
	/// before every match. ConvertUsage advances generic_type_index past any prefix it inserts, so
	/// the next search starts beyond the occurrence just handled.
	/// </summary>
	private void ConvertUsages(ref string text, _g158 scope, string context, bool contextFlag, bool addOuterInstance, int nestingDepth)
	{
		int generic_type_index = -1;
		while ((generic_type_index = StringHelper._g1562(text, Declaration._g409, generic_type_index + 1, true)) > -1)
		{
			if (AppCore._g43) // The user has stopped the conversion.
				return;

			string a_name, a_args;
			int typeNameIndex, typeArgEnd;

			// find and convert uses of this generic type name
			if (MemberReferenceMatcher._g1157(text, Declaration._g409, generic_type_index, scope, OwnerSignature, OwnerLevel, OuterNames, out a_name, out typeNameIndex, out typeArgEnd, out a_args, false, context, Declaration, contextFlag, Field.OriginKind.UserCode, TypeArguments, IsResolved, false, false, false))
			{
				ConvertUsage(ref text, Declaration._g409, a_name, a_args, addOuterInstance, nestingDepth, ref typeNameIndex, ref generic_type_index, ref typeArgEnd);
				if (a_name.Length == 0 && scope == _g158.ClassLevel && generic_type_index < text.Length && StringHelper._g1539(text, generic_type_index, Declaration._g409, false, true)) // Also check for a method invocation with the current type name
				{
					Source.Convert.DeclarationRegistry._g2332.InsertGlobalClassName(ref text, generic_type_index, context, contextFlag);
				}
			}
		}
	}

	/// <summary>
	/// Applies its rewrites at the match in a fixed order. Each later step re-checks that typeName
	/// still starts at position, because earlier steps shift both the text and the indexes. It
	/// returns false only when type arguments exist and no invocation follows the name, and any
	/// earlier edits stay in place; otherwise it returns true, even if nothing changed.
	/// </summary>
	private bool ConvertUsage(ref string text, string typeName, string qualifier, string typeArgs, bool addOuterInstance, int nestingDepth, ref int typeNameIndex, ref int position, ref int typeArgEnd)
	{
		if (Declaration._g413 && qualifier.Length > 0) // If this is a generic method and a generic type argument follows the generic type name
		{
			ConversionStepStatics.AdjustDeclaredType(ref text, OwnerSignature, ref qualifier, ref typeNameIndex, ref position, ref typeArgEnd);
		}

		// if the type name is for a value
		if (Declaration._g410)
		{
			// With no explicit type arguments but a positive count on the declaration, the
			// arguments are obtained from the text around position and typeArgEnd together with
			// the known type arguments.
			if (typeArgs.Length == 0 && Declaration._g415 > 0)
				typeArgs = GenericTypeHelper.Copyright_LorriVik_g906(text, position, typeArgEnd, TypeArguments);

			string conversionAttributeType = ConversionAttribute._g2253;
			string conversionAttributeArgs = ConversionAttribute._g2254;
			string runtimeArgs = ConversionAttribute._g423;
			_g2204 attributeValue;
			if (GenericTypeHelper._g907(typeArgs, ConversionAttribute._g2249, qualifier, ref conversionAttributeType, ref conversionAttributeArgs, ref runtimeArgs, true))
			{
				string conversionAttributeKey = JavaTypeConversion.ConvertTypeName(conversionAttributeType); // Recalculate the attribute key in case the generic type name isn't the same.

				attributeValue = new _g2204(conversionAttributeType, conversionAttributeKey, conversionAttributeArgs, runtimeArgs);
			}
			else
				attributeValue = ConversionAttribute; // Don't bother recalculating the conversion attribute string.
			int valueStart = typeNameIndex;
			_g2204.Copyright_LorriVik_g2266(attributeValue, ref text, ref typeNameIndex, ref typeArgEnd);
			// The attribute rewrite can move typeNameIndex, and position shifts by the same
			// amount; for example, an index moved from 10 to 14 moves position by 4.
			position += typeNameIndex - valueStart;
		}

		// check for a constructor or method invocation with the current type name
		if (position < text.Length && StringHelper._g1539(text, position, typeName, false, true))
		{
			if (addOuterInstance && qualifier != "outerInstance") // Account for a nested class in the same method. If the instantiation already contains an outer instance, don't modify it.
			{
				// Inserts nestingDepth copies. Depth 2 inserts 'outerInstance.outerInstance.' (28
				// characters), so position and typeArgEnd grow by 28 and qualifier becomes
				// 'outerInstance.outerInstance'.
				string outerInst = StringHelper.Repeat(nestingDepth, "outerInstance" + ".");
				text = text.Insert(position, outerInst);
				position += outerInst.Length;
				typeArgEnd += outerInst.Length;
				qualifier = outerInst.TrimEnd('.'); // Update the variable for checking after the replacement values.
			}
		}

		if (TypeArguments != null && position < text.Length && StringHelper._g1539(text, position, typeName, false, true))
		{
			int invocationMemberOpAft = _g1688._g1730(text, position, typeName, out typeArgs);
			if (invocationMemberOpAft == -1)
				return false; // Not an actual method invocation.
			string generic_args = PatternMatchingHelperMethods._g109(text, invocationMemberOpAft);
			if (generic_args.Length > 0)
			{
				bool empty = false;
				string replacement_args = ConversionStepStatics.ConvertArguments(generic_args, Declaration, TypeArguments, qualifier, typeArgs, out empty);
				// The argument text is rewritten only when ConvertArguments reports empty. The
				// span handed over lies strictly between the bracket at invocationMemberOpAft and
				// its closing bracket.
				if (empty)
				{
					int argument_list_start = PatternMatchingHelperMethods.FindClosingBracket(text, invocationMemberOpAft);
					if (argument_list_start > -1)
						text = StringExtensions.Copyright_LorriVik_g1496(text, invocationMemberOpAft + 1, argument_list_start - invocationMemberOpAft - 1, replacement_args);
				}
			}
		}

		// Insert/Replace an access member invocation for the current type name
		if (position < text.Length && StringHelper._g1539(text, position, typeName, false, true))
		{
			string new_qualification = "";

			// A set access member name always replaces the type name. An unqualified use is also
			// prefixed when the registry reports a clash: with OwnerName for generic methods, or
			// with a CSharpConstants name otherwise. Without an access member, an unqualified use
			// is prefixed the same way when the registry reports the declaration name or the
			// property name.
			if (AccessMemberName.Length > 0)
			{
				if (qualifier.Length == 0)
				{
					// Check to see if the current name is in conflict with the access member name and qualify if it is.
					if (Source.Convert.DeclarationRegistry._g2332.Copyright_LorriVik_g1636(AccessMemberName) || Source.Convert.DeclarationRegistry._g2332._g1638(Declaration._g409, AccessMemberName))
					{
						if (Declaration._g413) // If this is a generic method
							new_qualification = OwnerName;
						else
							new_qualification = CSharpConstants._g588;
					}
				}
				text = StringExtensions.Copyright_LorriVik_g1496(text, position, typeName.Length, AccessMemberName);
			}
			else if (qualifier.Length == 0)
			{
				if (Source.Convert.DeclarationRegistry._g2332._g1634(Declaration._g409) || Source.Convert.DeclarationRegistry._g2332._g1637(Declaration._g409) || (HasPropertyName && Source.Convert.DeclarationRegistry._g2332._g1634(PropertyName) || HasPropertyName && Source.Convert.DeclarationRegistry._g2332._g1637(PropertyName)))
				{
					if (Declaration._g413) // If this is a generic method
						new_qualification = OwnerName;
					else
						new_qualification = CSharpConstants._g588;
				}
			}

			if (new_qualification.Length > 0)
			{
				text = text.Insert(position, new_qualification + ".");
				// Position moves past the inserted qualifier so it still points at the name.
				position += (new_qualification + ".").Length;
			}
		}

		// Property handling takes only one branch: it strips '()' when configured, or else marks a
		// getter, 'is' or setter candidate by the name's prefix. The setter case also receives the
		// qualifier.
		if (HasPropertyName)
		{
			if (_stripInvocationParentheses)
			{
				if (position < text.Length && StringHelper._g1539(text, position, typeName + "()", false, true))
					text = StringExtensions.Copyright_LorriVik_g1496(text, position, (typeName + "()").Length, typeName);
			}
			else if (StringExtensions._g1498(typeName, CSharpConstants._g564))
				JMethodPropertyGetterSetterHelper.CreateOrMarkGetPropertyCandidate(ref text, position);
			else if (StringExtensions._g1498(typeName, "is"))
				JMethodPropertyGetterSetterHelper.CreateOrMarkIsPropertyCandidate(ref text, position);
			else if (StringExtensions._g1498(typeName, CSharpConstants._g584))
				JMethodPropertyGetterSetterHelper.CreateOrMarkSetPropertyCandidate(ref text, position, qualifier);
		}

		return true;
	}

	public void ResetTypeArguments()
	{
		// Does nothing for a null or empty list; otherwise each argument is refreshed in place.
		if (TypeArguments == null || TypeArguments.Count == 0)
			return;

		for (int c = 0; c < TypeArguments.Count; c++)
		{
			TypeArguments[c].RefreshFromTypeCode();
		}
	}

	public void RefreshConversionAttribute()
	{
		// The attribute is rebuilt only when its index is non-negative and the shared lookup
		// returns non-empty text. That text is split into three parts, and the key is recomputed
		// from the first part.
		if (ConversionAttribute._g2249._g632 > -1)
		{
			string replacementConversionAttribute = Copyright_LorriVik_g2331._g2332.Copyright_LorriVik_g1451(ConversionAttribute._g2249._g632);
			if (replacementConversionAttribute.Length > 0)
			{
				string a_name, symbol_name, conversionAttributeArgs;
				_g1688._g1732(replacementConversionAttribute, out a_name, out symbol_name, out conversionAttributeArgs);
				string conversionAttributeKey = JavaTypeConversion.ConvertTypeName(a_name);
				ConversionAttribute = new _g2204(a_name, conversionAttributeKey, symbol_name, conversionAttributeArgs);
			}
		}
	}

	/// <summary>
	/// Aliases that expose the attribute and the declaration under other member names.
	/// </summary>
	public _g2204 _g959 => ConversionAttribute;
	public _g408 _g958 => Declaration;
}
