/*
 * Describes one declared type name and rewrites its uses inside text during conversion, in local,
 * class-level or global scope. The Convert*Usages entry points locate occurrences and pass each
 * one to ConvertUsage. ConvertUsage unwraps a java.util.Arrays.asList( or java.util.List.of( call
 * around the name, rewrites the value through the conversion attribute, adjusts generic-method
 * declarations, and prefixes outerInstance qualifiers. It then applies a replacement name and
 * substitutes or qualifies an access member name. Unlike GenericTypeInfo, a conversion attribute
 * is always created and ConvertUsage returns no result.
 */
using System;
using System.Collections.Generic;

	internal sealed class NestedTypeInfo
{
	public bool IsTopLevel {get;}
	public bool IsInnerClass {get;}
	public string TypeName {get;}
	public bool IsGenericMethod {get;}
	public bool IsMarked {get;}
	public int NestingLevel {get;}
	public bool IsStatic {get;}
	/// <summary>
	/// When non-empty, replaces the type name at a match before the access member step, which then
	/// runs only if the name is still found there.
	/// </summary>
	private readonly string _replacementName;
	public _g2204 ConversionAttribute {get; private set;}
	public string OwnerName {get; private set;}
	public string OwnerSignature {get; private set;}
	public int OwnerLevel {get; private set;}
	public ResolverResultType AccessMemberKind {get; private set;}
	public string AccessMemberName {get; private set;}
	public List<string> OuterNames {get; private set;} = new List<string>();

	/// <summary>
	/// OwnerLevel is read from shared static state at construction, not passed in. The conversion
	/// attribute is always built from the four attribute arguments.
	/// </summary>
	public NestedTypeInfo(string typeName, bool isInnerClass, string ownerName, string ownerSignature, bool isTopLevel, bool isStatic, string attributeKey, ResolverResultType accessMemberKind, string accessMemberName, int nestingLevel, bool isMarked, bool isGenericMethod, string attributeArgs, string runtimeArgs, string attributeType, string replacementName)
	{
		TypeName = typeName;
		IsGenericMethod = isGenericMethod;
		IsMarked = isMarked;
		NestingLevel = nestingLevel;

		IsInnerClass = isInnerClass;
		IsTopLevel = isTopLevel;
		OwnerLevel = Copyright_LorriVik_g2331._g2332._g1415;
		OwnerName = ownerName;
		OwnerSignature = ownerSignature;
		IsStatic = isStatic;
		_replacementName = replacementName;
		AccessMemberKind = accessMemberKind;
		AccessMemberName = accessMemberName;
		ConversionAttribute = new _g2204(attributeType, attributeKey, attributeArgs, runtimeArgs);
	}

	/// <summary>
	/// Only OuterNames is reassigned after MemberwiseClone; ConversionAttribute and every other
	/// reference stay shared with the source.
	/// </summary>
	public NestedTypeInfo Clone
	{
		get
		{
			NestedTypeInfo e = (NestedTypeInfo) this.MemberwiseClone();

			e.OuterNames = _g138._g139<string>(OuterNames, null);

			return e;
		}
	}

	/// <summary>
	/// Clones the source and points the copy at a new owner, appending one outer name to the copy's
	/// list.
	/// </summary>
	public static NestedTypeInfo CreateForOwner(NestedTypeInfo source, string ownerName, int ownerLevel, string ownerSignature, string outerName)
	{
		NestedTypeInfo c = source.Clone;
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
		AccessMemberName = Options._g302._g333(TypeName, flag, RenameType.None);
	}

	/// <summary>
	/// Returns true for any match from position with a non-empty OwnerName, whatever ConvertUsage
	/// changed, and false otherwise.
	/// </summary>
	public bool ConvertGlobalUsage(ref string text, string context, ref int position, bool contextFlag)
	{
		string a_name;
		int typeNameIndex, typeArgEnd;

		// find and convert uses of this generic type name
		if (OwnerName.Length > 0 && MemberReferenceMatcher._g1158(text, TypeName, position, _g158.Global, IsGenericMethod, OwnerSignature, OwnerLevel, OuterNames, out a_name, out typeNameIndex, out typeArgEnd, true, context, contextFlag, Field.OriginKind.UserCode, false))
		{
			ConvertUsage(ref text, a_name, false, 0, ref typeNameIndex, ref position, ref typeArgEnd);
			return true;
		}

		return false;
	}

	public void ConvertClassLevelUsages(ref string text, string context, bool contextFlag)
	{
		if (StringHelper._g1562(text, TypeName, 0, true) > -1)
			ConvertUsages(ref text, _g158.ClassLevel, context, contextFlag, false, 0);
	}

	/// <summary>
	/// Skipped when either registry check on the type name succeeds.
	/// </summary>
	public void ConvertMethodLevelUsages(ref string text, string globalContext, string methodContext, int nestingDepth, bool contextFlag)
	{
		if (Source.Convert.DeclarationRegistry._g2332._g1634(TypeName))
			return;
		if (Source.Convert.DeclarationRegistry._g2332._g1640(TypeName))
			return;

		if (IsGenericMethod) // If this is a generic method
		{
			// find and convert uses of this generic type name
			if (StringHelper._g1562(text, TypeName, 0, true) > -1)
				ConvertUsages(ref text, _g158.ClassLevel, methodContext, contextFlag, false, nestingDepth);
		}
		else
		{
			// find and convert uses of this generic type name
			if (IsTopLevel && StringHelper._g1562(text, TypeName, 0, true) > -1)
				ConvertUsages(ref text, _g158.Global, globalContext, contextFlag, false, 0);

			// The outerInstance pass never runs for the two CSharpConstants names compared here.
			if (TypeName != CSharpConstants._g588 && TypeName != CSharpConstants._g545 && StringHelper._g1565(text, TypeName, 0, true) > -1)
				ConvertUsages(ref text, _g158.ClassLevel, methodContext, contextFlag, true, nestingDepth);
		}
	}

	/// <summary>
	/// Local scope runs with no owner, qualifier or outerInstance prefixing.
	/// </summary>
	public void ConvertLocalUsages(ref string text, string context, bool contextFlag)
	{
		if (StringHelper._g1565(text, TypeName, 0, true) > -1)
			ConvertUsages(ref text, _g158.Local, context, contextFlag, false, 0);
	}

	/// <summary>
	/// Local matches use the name's own start and end as indexes and pass an empty qualifier; other
	/// scopes get the qualifier and indexes from the reference matcher. Each loop resumes at the
	/// previous index + 1, which ConvertUsage has moved past any inserted text, and stops on
	/// cancellation.
	/// </summary>
	private void ConvertUsages(ref string text, _g158 scope, string context, bool contextFlag, bool addOuterInstance, int nestingDepth)
	{
		int type_start_index = -1;
		switch (scope)
		{
			case _g158.Local:
				{
					while ((type_start_index = StringHelper._g1565(text, TypeName, type_start_index + 1, true)) > -1)
					{
						if (AppCore._g43) // The user has stopped the conversion.
							return;

						int typeNameIndex = type_start_index;
						int typeArgEnd = type_start_index + TypeName.Length;

						// find and convert uses of this type name
						if (MemberReferenceMatcher._g1159(text, TypeName, type_start_index, contextFlag, false))
							ConvertUsage(ref text, "", addOuterInstance, nestingDepth, ref typeNameIndex, ref type_start_index, ref typeArgEnd);
					}
				}
				break;
			default:
				{
					while ((type_start_index = StringHelper._g1562(text, TypeName, type_start_index + 1, true)) > -1)
					{
						if (AppCore._g43) // The user has stopped the conversion.
							return;

						string a_name;
						int typeNameIndex, typeArgEnd;

						// find and convert uses of this generic type name
						if (MemberReferenceMatcher._g1158(text, TypeName, type_start_index, scope, IsGenericMethod, OwnerSignature, OwnerLevel, OuterNames, out a_name, out typeNameIndex, out typeArgEnd, false, context, contextFlag, Field.OriginKind.UserCode, false))
						{
							ConvertUsage(ref text, a_name, addOuterInstance, nestingDepth, ref typeNameIndex, ref type_start_index, ref typeArgEnd);
							// On top of the checks GenericTypeInfo makes, two keyword names are
							// excluded from the global class name insertion.
							if (a_name.Length == 0 && scope == _g158.ClassLevel && TypeName != Keywords._g1140 && TypeName != Keywords.Copyright_LorriVik_g1141 && type_start_index < text.Length && StringHelper._g1539(text, type_start_index, TypeName, false, true)) // Also check for a method invocation with the current type name
							{
								Source.Convert.DeclarationRegistry._g2332.InsertGlobalClassName(ref text, type_start_index, context, contextFlag);
							}
						}
					}
				}
				break;
		}
	}

	/// <summary>
	/// Steps run in a fixed order, and each later step re-checks that the name still starts at
	/// position, since earlier steps shift the text and all three indexes.
	/// </summary>
	private void ConvertUsage(ref string text, string qualifier, bool addOuterInstance, int nestingDepth, ref int typeNameIndex, ref int position, ref int typeArgEnd)
	{
		// Account for an object instantiation enclosing statement
		string statement_start = "java.util.Arrays.asList(";
		// A wrapper is removed only when typeNameIndex > 0, a check for the wrapper text at
		// typeNameIndex - 1 succeeds, and the next non-whitespace character after typeArgEnd is
		// ')'. The ')' is removed first so the earlier wrapper index is unaffected. Then the
		// wrapper goes, and all three indexes shift back by its length, 24 characters for
		// 'java.util.Arrays.asList('.
		if (typeNameIndex > 0)
		{
			if (StringHelper._g1540(text, typeNameIndex - 1, statement_start, true, true) && StringHelper.NextNonWhitespaceChar(text, typeArgEnd) == ')')
			{
				int statement_end_index = text.IndexOf(')', typeArgEnd);
				text = text.Remove(statement_end_index, 1);
				int statement_start_index = StringExtensions._g1507(text, statement_start, typeNameIndex - 1);
				text = text.Remove(statement_start_index, statement_start.Length);
				typeNameIndex -= statement_start.Length;
				position -= statement_start.Length;
				typeArgEnd -= statement_start.Length;
			}
			else
			{
				// The same unwrapping for 'java.util.List.of(', which shifts the indexes back by
				// 18.
				statement_start = "java.util.List.of(";
				if (StringHelper._g1540(text, typeNameIndex - 1, statement_start, true, true) && StringHelper.NextNonWhitespaceChar(text, typeArgEnd) == ')')
				{
					int statement_end_index = text.IndexOf(')', typeArgEnd);
					text = text.Remove(statement_end_index, 1);
					int statement_start_index = StringExtensions._g1507(text, statement_start, typeNameIndex - 1);
					text = text.Remove(statement_start_index, statement_start.Length);
					typeNameIndex -= statement_start.Length;
					position -= statement_start.Length;
					typeArgEnd -= statement_start.Length;
				}
			}
		}

		string conversionAttributeType = ConversionAttribute._g2253;
		string conversionAttributeArgs = ConversionAttribute._g2254;
		string runtimeArgs = ConversionAttribute._g423;
		_g2204 attributeValue;
		// No type arguments are passed here. A changed attribute type gets its key recomputed;
		// otherwise the stored attribute is reused.
		if (GenericTypeHelper._g907("", ConversionAttribute._g2249, qualifier, ref conversionAttributeType, ref conversionAttributeArgs, ref runtimeArgs, true))
		{
			string conversionAttributeKey = JavaTypeConversion.ConvertTypeName(conversionAttributeType); // Recalculate the attribute key in case the generic type name isn't the same.

			attributeValue = new _g2204(conversionAttributeType, conversionAttributeKey, conversionAttributeArgs, runtimeArgs);
		}
		else
			attributeValue = ConversionAttribute; // Don't bother recalculating the conversion attribute string.
		int valueStart = typeNameIndex;
		_g2204.Copyright_LorriVik_g2266(attributeValue, ref text, ref typeNameIndex, ref typeArgEnd);
		// Position follows the shift of typeNameIndex caused by the attribute rewrite; for
		// example, 10 to 14 moves position by 4.
		position += typeNameIndex - valueStart;

		// check for a constructor invocation with an surrounding argument
		if (IsGenericMethod && qualifier.Length > 0 && position < text.Length && StringHelper._g1539(text, position, TypeName, false, true))
		{
			ConversionStepStatics.AdjustDeclaredType(ref text, OwnerSignature, ref qualifier, ref typeNameIndex, ref position, ref typeArgEnd);
		}

		if (position < text.Length && StringHelper._g1539(text, position, TypeName, false, true)) // then check for a constructor invocation with an inner type name
		{
			// Inserts nestingDepth copies of 'outerInstance.', so depth 1 adds 14 characters to
			// position and typeArgEnd. It is skipped when the name or the qualifier is already
			// 'outerInstance'.
			if (addOuterInstance && TypeName != "outerInstance" && qualifier != "outerInstance")
			{
				string outerInst = StringHelper.Repeat(nestingDepth, "outerInstance" + ".");
				text = text.Insert(position, outerInst);
				position += outerInst.Length;
				typeArgEnd += outerInst.Length;
				qualifier = outerInst.TrimEnd('.');
			}
		}

		// Insert/Replace an access member invocation for the current type name
		if (_replacementName.Length > 0 && position < text.Length && StringHelper._g1539(text, position, TypeName, false, true))
			text = StringExtensions.Copyright_LorriVik_g1496(text, position, TypeName.Length, _replacementName);

		if (position < text.Length && StringHelper._g1539(text, position, TypeName, false, true)) // Then insert/replace an access member invocation for the current type name
		{
			string new_qualification = "";

			// Only inner classes without a qualifier are checked for a clash and prefixed, with
			// OwnerName for a generic method or a CSharpConstants name otherwise. When the access
			// member name is set, it replaces the type name in every case.
			if (AccessMemberName.Length > 0)
			{
				if (IsInnerClass && qualifier.Length == 0)
				{
					// Check to see if the inner type name is in conflict with the access member name and qualify if it is.
					if (Source.Convert.DeclarationRegistry._g2332.Copyright_LorriVik_g1636(AccessMemberName) || Source.Convert.DeclarationRegistry._g2332._g1638(TypeName, AccessMemberName))
					{
						if (IsGenericMethod) // If this is a generic method
							new_qualification = OwnerName;
						else
							new_qualification = CSharpConstants._g588;
					}
				}
				text = StringExtensions.Copyright_LorriVik_g1496(text, position, TypeName.Length, AccessMemberName);
			}
			else if (IsInnerClass && qualifier.Length == 0 && Source.Convert.DeclarationRegistry._g2332._g1637(TypeName))
			{
				if (IsGenericMethod) // If this is a generic method
					new_qualification = OwnerName;
				else
					new_qualification = CSharpConstants._g588;
			}

			if (new_qualification.Length > 0)
			{
				text = text.Insert(position, new_qualification + ".");
				position += (new_qualification + ".").Length;
			}
		}
	}

	/// <summary>
	/// Rebuilt only when the attribute's index is non-negative and the shared lookup yields
	/// non-empty text. That text is parsed into three parts, and the key is recomputed from the
	/// first.
	/// </summary>
	public void RefreshConversionAttribute()
	{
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

	public _g2204 _g959 => ConversionAttribute;
}
