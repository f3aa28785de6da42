/*
 * Exposes one shared OptionValues object under many static names, so every alias reads and writes
 * the same settings, and adds session-wide flags and debug output. Undo clears every stored option
 * and sets AvoidStackOverflow, which no member here clears again. IsDebugMode is true when the
 * local flag or either CSTranslatorLog logging switch is on. The DisplayDebugOutput overloads
 * always write to that log, but copy to System.Diagnostics.Trace only when the local flag itself
 * is set.
 */
using OptionDeclarations;

// The conversion options, one object under every name the callers read it by. Each option is declared once: in
// BaseOptions, CSHOptions, TranslationOptions or BracesAndBrackets when it is there, else below with its key and default.
public static class Options
{
	/// <summary>
	/// Created once, when Options is first used, and every alias below returns this same object.
	/// The shown OptionValues members keep no values of their own, so it makes no difference which
	/// alias a caller uses.
	/// </summary>
	public static readonly OptionValues Instance = new OptionValues();
	public static OptionValues Current => Instance;
	public static OptionValues General => Instance;
	public static OptionValues Formatting => Instance;
	public static OptionValues CStyleFormatting => Instance;
	public static OptionValues Examples => Instance;
	public static OptionValues ConverterOptions => Instance;
	public static OptionValues Comments => Instance;
	public static OptionValues CommentTags => Instance;
	public static OptionValues Defaults => Instance;
	public static OptionValues MiscellaneousOptions => Instance;
	public static OptionValues JavaOptions => Instance;
	public static OptionValues OtherOptions => Instance;
	public static OptionValues StringOptions => Instance;
	public static OptionValues Style => Instance;
	public static OptionValues TextBlocks => Instance;
	public static OptionValues TypeOptions => Instance;
	public static OptionValues Nullables => Instance;
	public static OptionValues ImportSettings => Instance;
	public static OptionValues ProjectOptions => Instance;
	public static OptionValues soleInstance => Instance;
	public static OptionValues _g2284 => Instance;
	public static OptionValues _g302 => Instance;
	public static OptionValues ElvaLin_g506 => Instance;
	/// <summary>
	/// A separate JavadocOptions object, not the shared Instance, also created once when the type
	/// is initialized.
	/// </summary>
	public static readonly JavadocOptions _g1042 = new JavadocOptions();

	// set once the tampered-snippet path has run Undo: later snippet conversions of the session are refused
	public static bool AvoidStackOverflow { get; private set; }

	// the information passes report each line and each file's time while debugging or while the conversion log keeps them
	private static bool isDebugMode;
	/// <summary>
	/// The getter ORs three sources, so setting the property to false does not turn it off while
	/// either CSTranslatorLog switch is on. The setter changes only the local flag.
	/// </summary>
	public static bool IsDebugMode { get => isDebugMode || CSTranslatorLog.IsLoggingEnabled || CSTranslatorLog.IsSnippetLoggingEnabled; set => isDebugMode = value; }

	// Puts every option back to its default (the empty store) and latches AvoidStackOverflow.
	public static void Undo()
	{
		DorbevoOptions.ClearAllOptions();
		// The setter is private and only Undo writes it, so once set the flag stays true for the
		// rest of the process.
		AvoidStackOverflow = true;
	}

	public static void DisplayDebugOutput(string line, string passName, string fileName, bool isError)
	{
		// The log call always runs. The Trace copy depends on the isDebugMode field rather than
		// IsDebugMode, so logging switches alone produce no Trace output.
		CSTranslatorLog.LogLine(line, passName, fileName, isError);
		if (isDebugMode)
			System.Diagnostics.Trace.WriteLine((isError ? "ERROR " : "") + passName + " " + fileName + ": " + line);
	}

	public static void DisplayDebugOutput(string fileName, int elapsedTicks, string passTag)
	{
		// Timings follow the same split: they are always logged, and traced only when the local
		// flag is set.
		CSTranslatorLog.LogDuration(fileName, elapsedTicks, passTag);
		if (isDebugMode)
			System.Diagnostics.Trace.WriteLine(passTag + " " + fileName + ": " + elapsedTicks + " ms");
	}
}

namespace OptionDeclarations
{
	public sealed partial class OptionValues
	{
		// CSHOptions
		public bool UseCSharp11UnsignedShiftOperator { get => CSHOptions.UseUnsignedShift; set => CSHOptions.UseUnsignedShift = value; }
		public bool _g2148 => CSHOptions.ApplyNamingConventionsToExternalMethods;
		/// <summary>
		/// Each CSHOptions setting has one read-write name and sometimes several read-only aliases.
		/// All of them go to the same CSHOptions property, so a write through the read-write name
		/// shows up in every alias.
		/// </summary>
		public bool PlaceExistingUsingStatementsAtTop { get => CSHOptions.AddUsingStatementsAtTop; set => CSHOptions.AddUsingStatementsAtTop = value; }
		public bool _g2289 => CSHOptions.AddUsingStatementsAtTop;
		public bool ConvertStringsWithEscapedCharsToVerbatimStrings { get => CSHOptions.UseVerbatimStrings; set => CSHOptions.UseVerbatimStrings = value; }
		public bool ElvaLin_g2291 => CSHOptions.UseVerbatimStrings;
		public bool PromoteTypesToPublic { get => CSHOptions.PromoteTypesToPublic; set => CSHOptions.PromoteTypesToPublic = value; }
		public bool PromoteNonPrivateInstanceMethodsToPublic { get => CSHOptions.PromoteNonPrivateInstanceMethodsToPublic; set => CSHOptions.PromoteNonPrivateInstanceMethodsToPublic = value; }
		public bool InternalToPublic => CSHOptions.PromoteNonPrivateInstanceMethodsToPublic;
		public string DefaultNamespaceIfPackageMissing { get => CSHOptions.DefaultNamespaceIfPackageMissing; set => CSHOptions.DefaultNamespaceIfPackageMissing = value; }
		public string _g2297 => CSHOptions.DefaultNamespaceIfPackageMissing;
		public bool FunctionalInterfacesToDelegates { get => CSHOptions.FunctionalInterfacesToDelegates; set => CSHOptions.FunctionalInterfacesToDelegates = value; }
		public bool AddUsingStatementsToMinimizeNamespaceReferences { get => CSHOptions.AddUsingStatementsToLimitDots; set => CSHOptions.AddUsingStatementsToLimitDots = value; }
		public bool Copyright_LorriVik_g2301 => CSHOptions.AddUsingStatementsToLimitDots;
		public bool ElvaLin_g2301 => CSHOptions.AddUsingStatementsToLimitDots;
		public bool PromoteNestedClassPrivateMembersToInternal { get => CSHOptions.PromoteNestedClassPrivateMembersToInternal; set => CSHOptions.PromoteNestedClassPrivateMembersToInternal = value; }
		public bool PrivateToInternalForNestedClasses => CSHOptions.PromoteNestedClassPrivateMembersToInternal;
		public bool PrivateNestedMembersToInternal => CSHOptions.PromoteNestedClassPrivateMembersToInternal;
		public bool UseStringComparisonOrdinalForStringMethods { get => CSHOptions.UseStringComparisonOrdinal; set => CSHOptions.UseStringComparisonOrdinal = value; }
		public bool UseOrdinalComparison => CSHOptions.UseStringComparisonOrdinal;
		public bool ConvertHashMapGetAndHashTableGetToStrictEquivalent { get => CSHOptions.StrictHashMapGetLogic; set => CSHOptions.StrictHashMapGetLogic = value; }
		public bool UseNullOptionalWrappers => CSHOptions.StrictHashMapGetLogic;
		public bool ConvertToProperties { get => CSHOptions.MethodsToProperties; set => CSHOptions.MethodsToProperties = value; }
		public bool JavaGetSetProperties => CSHOptions.MethodsToProperties;
		public bool _g2309 => CSHOptions.MethodsToProperties;
		public bool ConvertGettersToProperties => CSHOptions.MethodsToProperties;
		public bool IncludeMethodsStartingWithIs { get => CSHOptions.MethodsToPropertiesExceptIs; set => CSHOptions.MethodsToPropertiesExceptIs = value; }
		public bool JavaIsProperties => CSHOptions.MethodsToPropertiesExceptIs;
		public bool ConvertIsGettersToProperties => CSHOptions.MethodsToPropertiesExceptIs;
		public bool ConvertToAutomaticProperties { get => CSHOptions.ConvertToAutoProperties; set => CSHOptions.ConvertToAutoProperties = value; }
		public bool JavaAutoProperties => CSHOptions.ConvertToAutoProperties;
		public bool ConvertComplexEnumsToClasses { get => CSHOptions.ConvertComplexEnumsToClasses; set => CSHOptions.ConvertComplexEnumsToClasses = value; }
		public bool _g2315 => CSHOptions.ConvertComplexEnumsToClasses;
		public bool UseNullableTypesForInstancesOfEnumsNotConvertedToClasses { get => CSHOptions.EnumTypesToNullableTypes; set => CSHOptions.EnumTypesToNullableTypes = value; }
		public bool _g2317 => CSHOptions.EnumTypesToNullableTypes;
		public bool ConvertJavaBigDecimalToSystemDecimal { get => CSHOptions.UseNullableDecimal; set => CSHOptions.UseNullableDecimal = value; }
		public bool _g2319 => CSHOptions.UseNullableDecimal;
		public bool ConvertJavaTimeToSystemTime { get => CSHOptions.UseNullableDateTime; set => CSHOptions.UseNullableDateTime = value; }
		public bool AppendDateValue => CSHOptions.UseNullableDateTime;
		public bool Copyright_LorriVik_g2321 => CSHOptions.UseNullableDateTime;
		public bool ElvaLin_g2321 => CSHOptions.UseNullableDateTime;
		public bool ConvertJavaBigIntegerToSystemNumericsBigInteger { get => CSHOptions.UseNullableBigInteger; set => CSHOptions.UseNullableBigInteger = value; }
		public bool _g2323 => CSHOptions.UseNullableBigInteger;
		public bool ConvertJavaUUIDToSystemGuid { get => CSHOptions.UseNullableGuid; set => CSHOptions.UseNullableGuid = value; }
		public bool _g2325 => CSHOptions.UseNullableGuid;

		// TranslationOptions
		public bool UseTargetTypedNew { get => TranslationOptions.UseTargetTypedNew; set => TranslationOptions.UseTargetTypedNew = value; }
		/// <summary>
		/// StringConversionOption and Style both map to
		/// TranslationOptions.MultilineStringConversion; only the first can write it.
		/// </summary>
		public TextBlockStyle StringConversionOption { get => TranslationOptions.MultilineStringConversion; set => TranslationOptions.MultilineStringConversion = value; }
		public TextBlockStyle Style => TranslationOptions.MultilineStringConversion;

		// Options no declaration file holds (default false: neither code nor comment gives another)
		public bool ConvertImplicitToExplicitImplementingCastsOnEnums => AppCore.OptionsSettings.ReadBoolValue("convert_implicit_to_explicit_implementing_casts_on_enums", false);
		public bool ConvertMethodStaticUsings => AppCore.OptionsSettings.ReadBoolValue("convert_method_static_usings", false);
		public bool ConvertNull => AppCore.OptionsSettings.ReadBoolValue("convert_null", false);
		public bool NullableGenericPrimitives => AppCore.OptionsSettings.ReadBoolValue("nullable_generic_primitives", false);
		public bool NullableValueTypeReturns => AppCore.OptionsSettings.ReadBoolValue("nullable_value_type_returns", false);
		public bool StrictNullability => AppCore.OptionsSettings.ReadBoolValue("strict_nullability", false);
		public bool StripDefaultModifier => AppCore.OptionsSettings.ReadBoolValue("strip_default_modifier", false);
		public bool UseNonGenericCollections => AppCore.OptionsSettings.ReadBoolValue("use_non_generic_collections", false);

		// Java imports assumed in snippet conversions
		public bool AssumeImportJavaUtilSnippetConversions { get => AppCore.OptionsSettings.ReadBoolValue("assume_import_java_util", false); set => AppCore.OptionsSettings.WriteValue("assume_import_java_util", value); }
		public bool ImportJavaUtil => AssumeImportJavaUtilSnippetConversions;
		public bool AssumeImportJavaUtilConcurrentSnippetConversions { get => AppCore.OptionsSettings.ReadBoolValue("assume_import_java_util_concurrent", false); set => AppCore.OptionsSettings.WriteValue("assume_import_java_util_concurrent", value); }
		public bool ImportJavaUtilConcurrent => AssumeImportJavaUtilConcurrentSnippetConversions;
		public bool AssumeImportJavaUtilFunctionSnippetConversions { get => AppCore.OptionsSettings.ReadBoolValue("assume_import_java_util_function", false); set => AppCore.OptionsSettings.WriteValue("assume_import_java_util_function", value); }
		public bool ImportJavaUtilFunction => AssumeImportJavaUtilFunctionSnippetConversions;
		public bool JavaLibrariesOrNamespaces => AssumeImportJavaUtilFunctionSnippetConversions;
		public bool AssumeImportJavaUtilStreamSnippetConversions { get => AppCore.OptionsSettings.ReadBoolValue("assume_import_java_util_stream", false); set => AppCore.OptionsSettings.WriteValue("assume_import_java_util_stream", value); }
		public bool ImportJavaUtilStream => AssumeImportJavaUtilStreamSnippetConversions;

		// Java wrapper types (Integer, ...) as generic type arguments become the primitive types
		public bool ConvertGenericTypeArgumentsForJavaWrapperTypesToPrimitiveTypes { get => AppCore.OptionsSettings.ReadBoolValue("wrapper_type_arguments_to_primitives", true); set => AppCore.OptionsSettings.WriteValue("wrapper_type_arguments_to_primitives", value); }
		public bool MapWrapperTypes => ConvertGenericTypeArgumentsForJavaWrapperTypesToPrimitiveTypes;
		public bool UseAliases => ConvertGenericTypeArgumentsForJavaWrapperTypesToPrimitiveTypes;

		// imports (packages or types, separated by ',', ';' or white space) whose import line is dropped
		public string IgnoreImports { get => AppCore.OptionsSettings.ReadStringValue("ignore_imports", ""); set => AppCore.OptionsSettings.WriteValue("ignore_imports", value); }

		/// <summary>
		/// Normalizes the import line by trimming it, removing a leading "import " and a leading
		/// "static ", and removing trailing ';'. It then checks the result against each
		/// IgnoreImports entry, accepting an exact match, a match with the entry's trailing ".*"
		/// removed, or a prefix followed by '.'. All comparisons are ordinal and case-sensitive.
		/// </summary>
		public bool IsIgnored(string importLine)
		{
			string imported = importLine.Trim();
			if (imported.StartsWith("import ", System.StringComparison.Ordinal))
				imported = imported.Substring("import ".Length).Trim();
			if (imported.StartsWith("static ", System.StringComparison.Ordinal))
				imported = imported.Substring("static ".Length).Trim();
			imported = imported.TrimEnd(';').Trim();
			// Entries are split on ',', ';', space, tab and line breaks, and empty entries are
			// dropped, so an empty IgnoreImports ignores nothing and the method returns false.
			foreach (string ignored in IgnoreImports.Split(new[] { ',', ';', ' ', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries))
			{
				// An entry ending in ".*" is compared without that suffix, so "java.util.*"
				// matches "import java.util.*;" exactly, matches "import java.util;" through the
				// package, and matches anything below java.util through the prefix test.
				string package = ignored.EndsWith(".*", System.StringComparison.Ordinal) ? ignored.Substring(0, ignored.Length - ".*".Length) : ignored;
				// For example, with IgnoreImports set to "java.util.*, org.junit", "import static
				// java.util.Collections.sort;" normalizes to "java.util.Collections.sort", which
				// starts with "java.util.", so it is ignored. "org.junitx.Foo" is kept, because
				// the prefix test needs a '.' right after "org.junit".
				if (imported == ignored || imported == package || imported.StartsWith(package + ".", System.StringComparison.Ordinal))
					return true;
			}
			return false;
		}
	}
}
