/*
 * Exposes each conversion setting as a static property that reads and writes a named entry through
 * GeneralOptions, so the class holds no state of its own. Each property pairs with a private
 * constant key: the getter hands GeneralOptions that key together with a literal value, and the
 * setter stores the new value under the same key. Only AddUsingStatementsAtTop does more, because
 * its getter moves a value found under an older key onto its current key.
 */
namespace OptionDeclarations;

public static class CSHOptions
{
	/// <summary>
	/// Key text shared by the getter and setter below; editing it means values already stored under
	/// the old text are no longer read.
	/// </summary>
	private const string UseUnsignedShiftName = "use_csharp_unsigned_shift";

	public static bool UseUnsignedShift
	{
		get
		{
			// Passes true with the key. Eight of the twenty boolean settings here pass true and
			// twelve pass false, so check this literal when adding or copying a setting.
			return GeneralOptions.GetGeneralValue(UseUnsignedShiftName, true);
		}
		set
		{
			GeneralOptions.SetGeneralValue(UseUnsignedShiftName, value);
		}
	}

	private const string ApplyNamingConventionsToExternalMethodsName = "apply_naming_conventions_to_external_methods";

	public static bool ApplyNamingConventionsToExternalMethods
	{
		get
		{
			return GeneralOptions.GetGeneralValue(ApplyNamingConventionsToExternalMethodsName, false);
		}
		set
		{
			GeneralOptions.SetGeneralValue(ApplyNamingConventionsToExternalMethodsName, value);
		}
	}

	private const string AddUsingStatementsAtTopName = "place_using_statements_at_top";

	public static bool AddUsingStatementsAtTop
	{
		get
		{
			// A value still stored under the older key wins over the current key. It is copied to
			// the current key and the older entry is then removed, so the first read that finds it
			// also writes to GeneralOptions.
			if (GeneralOptions.HasGeneralValue("place_existing_using_statements_at_top"))
			{
				bool value = GeneralOptions.GetGeneralValue("place_existing_using_statements_at_top", false);
				// The copy happens before the removal, so between calls the value is never missing
				// from both keys.
				GeneralOptions.SetGeneralValue(AddUsingStatementsAtTopName, value);
				GeneralOptions.RemoveGeneralValue("place_existing_using_statements_at_top");
				// Later reads find no older key and fall through to the current key.
				return value;
			}
			return GeneralOptions.GetGeneralValue(AddUsingStatementsAtTopName, false);
		}
		set
		{
			GeneralOptions.SetGeneralValue(AddUsingStatementsAtTopName, value);
		}
	}

	private const string UseVerbatimStringsName = "use_verbatim_strings_instead_of_escaped_chars";

	public static bool UseVerbatimStrings
	{
		get
		{
			return GeneralOptions.GetGeneralValue(UseVerbatimStringsName, false);
		}
		set
		{
			GeneralOptions.SetGeneralValue(UseVerbatimStringsName, value);
		}
	}

	private const string PromoteTypesToPublicName = "promote_types_to_public";

	public static bool PromoteTypesToPublic
	{
		get
		{
			return GeneralOptions.GetGeneralValue(PromoteTypesToPublicName, false);
		}
		set
		{
			GeneralOptions.SetGeneralValue(PromoteTypesToPublicName, value);
		}
	}

	private const string PromoteNonPrivateInstanceMethodsToPublicName = "promote_non_private_instance_methods_to_public";

	public static bool PromoteNonPrivateInstanceMethodsToPublic
	{
		get
		{
			return GeneralOptions.GetGeneralValue(PromoteNonPrivateInstanceMethodsToPublicName, false);
		}
		set
		{
			GeneralOptions.SetGeneralValue(PromoteNonPrivateInstanceMethodsToPublicName, value);
		}
	}

	private const string DefaultNamespaceIfPackageMissingName = "default_namespace_if_package_missing";

	public static string DefaultNamespaceIfPackageMissing
	{
		get
		{
			// The only string-valued setting; it passes an empty string with its key in place of a
			// boolean.
			return GeneralOptions.GetGeneralValue(DefaultNamespaceIfPackageMissingName, "");
		}
		set
		{
			GeneralOptions.SetGeneralValue(DefaultNamespaceIfPackageMissingName, value);
		}
	}

	private const string FunctionalInterfacesToDelegatesName = "functional_interfaces_to_delegates";

	public static bool FunctionalInterfacesToDelegates
	{
		get
		{
			return GeneralOptions.GetGeneralValue(FunctionalInterfacesToDelegatesName, true);
		}
		set
		{
			GeneralOptions.SetGeneralValue(FunctionalInterfacesToDelegatesName, value);
		}
	}

	private const string AddUsingStatementsToLimitDotsName = "add_using_statements_to_minimize_namespace_references";

	public static bool AddUsingStatementsToLimitDots
	{
		get
		{
			return GeneralOptions.GetGeneralValue(AddUsingStatementsToLimitDotsName, true);
		}
		set
		{
			GeneralOptions.SetGeneralValue(AddUsingStatementsToLimitDotsName, value);
		}
	}

	private const string PromoteNestedClassPrivateMembersToInternalName = "promote_nested_class_private_members_to_internal";

	public static bool PromoteNestedClassPrivateMembersToInternal
	{
		get
		{
			return GeneralOptions.GetGeneralValue(PromoteNestedClassPrivateMembersToInternalName, true);
		}
		set
		{
			GeneralOptions.SetGeneralValue(PromoteNestedClassPrivateMembersToInternalName, value);
		}
	}

	private const string UseStringComparisonOrdinalName = "use_stringcomparison.ordinal_for_string_methods";

	public static bool UseStringComparisonOrdinal
	{
		get
		{
			return GeneralOptions.GetGeneralValue(UseStringComparisonOrdinalName, true);
		}
		set
		{
			GeneralOptions.SetGeneralValue(UseStringComparisonOrdinalName, value);
		}
	}

	private const string StrictHashMapGetLogicName = "convert_hashmap_get_to_strict_equivalent";

	public static bool StrictHashMapGetLogic
	{
		get
		{
			return GeneralOptions.GetGeneralValue(StrictHashMapGetLogicName, false);
		}
		set
		{
			GeneralOptions.SetGeneralValue(StrictHashMapGetLogicName, value);
		}
	}

	private const string MethodsToPropertiesName = "methods_to_properties";

	public static bool MethodsToProperties
	{
		get
		{
			return GeneralOptions.GetGeneralValue(MethodsToPropertiesName, true);
		}
		set
		{
			GeneralOptions.SetGeneralValue(MethodsToPropertiesName, value);
		}
	}

	/// <summary>
	/// The key text says include_is while the property says ExceptIs; stored values are found only
	/// through this key text, never through the property name.
	/// </summary>
	private const string MethodsToPropertiesExceptIsName = "methods_to_properties_include_is";

	public static bool MethodsToPropertiesExceptIs
	{
		get
		{
			return GeneralOptions.GetGeneralValue(MethodsToPropertiesExceptIsName, true);
		}
		set
		{
			GeneralOptions.SetGeneralValue(MethodsToPropertiesExceptIsName, value);
		}
	}

	private const string ConvertToAutoPropertiesName = "convert_to_auto_properties_if_possible";

	public static bool ConvertToAutoProperties
	{
		get
		{
			return GeneralOptions.GetGeneralValue(ConvertToAutoPropertiesName, false);
		}
		set
		{
			GeneralOptions.SetGeneralValue(ConvertToAutoPropertiesName, value);
		}
	}

	private const string ConvertComplexEnumsToClassesName = "convert_complex_enums_to_classes";

	public static bool ConvertComplexEnumsToClasses
	{
		get
		{
			return GeneralOptions.GetGeneralValue(ConvertComplexEnumsToClassesName, true);
		}
		set
		{
			GeneralOptions.SetGeneralValue(ConvertComplexEnumsToClassesName, value);
		}
	}

	private const string EnumTypesToNullableTypesName = "enum_types_to_nullable_types";

	public static bool EnumTypesToNullableTypes
	{
		get
		{
			return GeneralOptions.GetGeneralValue(EnumTypesToNullableTypesName, false);
		}
		set
		{
			GeneralOptions.SetGeneralValue(EnumTypesToNullableTypesName, value);
		}
	}

	/// <summary>
	/// This and the three settings after it each pass false and use separate keys, so each can be
	/// switched on independently.
	/// </summary>
	private const string UseNullableDecimalName = "use_nullable_decimal";

	public static bool UseNullableDecimal
	{
		get
		{
			return GeneralOptions.GetGeneralValue(UseNullableDecimalName, false);
		}
		set
		{
			GeneralOptions.SetGeneralValue(UseNullableDecimalName, value);
		}
	}

	private const string UseNullableDateTimeName = "use_nullable_datetime";

	public static bool UseNullableDateTime
	{
		get
		{
			return GeneralOptions.GetGeneralValue(UseNullableDateTimeName, false);
		}
		set
		{
			GeneralOptions.SetGeneralValue(UseNullableDateTimeName, value);
		}
	}

	private const string UseNullableBigIntegerName = "use_nullable_biginteger";

	public static bool UseNullableBigInteger
	{
		get
		{
			return GeneralOptions.GetGeneralValue(UseNullableBigIntegerName, false);
		}
		set
		{
			GeneralOptions.SetGeneralValue(UseNullableBigIntegerName, value);
		}
	}

	private const string UseNullableGuidName = "use_nullable_guid";

	public static bool UseNullableGuid
	{
		get
		{
			return GeneralOptions.GetGeneralValue(UseNullableGuidName, false);
		}
		set
		{
			GeneralOptions.SetGeneralValue(UseNullableGuidName, value);
		}
	}
}
