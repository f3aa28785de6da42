using System.Collections.Generic;

// Facts about the conversion being done, asked by the library mappings.
public static class ConversionData
{
	// to .NET (C# or VB)
	public static bool IsDesktopConversion => ProductInfo.TargetIsCSharp || ProductInfo.TargetIsVB;
	public static bool IsCPlusPlusConversion => ProductInfo.TargetIsCPlus;

	// "java.lang.String" -> "java.lang"
	public static string GetPackageName(string qualifiedTypeName)
	{
		int lastDot = qualifiedTypeName.LastIndexOf('.');
		// A name without a dot gives "".
		return lastDot > -1 ? qualifiedTypeName.Substring(0, lastDot) : "";
	}

	// the parameter list of the declaration being converted
	public static string GetParameterList() => DeclarationUtils.GetParameterList(ConversionState.CurrentLine);

	// clear the data of the last conversion: the type, member and local registries (as the console's folder conversion does) and the state
	public static void Reset()
	{
		ApplicationLifecycle.Reset();
		ConversionState.Current.Reset();
	}
}

// Settings of the conversion being done.
internal sealed partial class ConversionSettings
{
	/// <summary>
	/// A single shared instance.
	/// </summary>
	public static ConversionSettings Instance { get; } = new();

	public static bool IsJavaSource => ProductInfo.SourceIsJava;

	// the file being converted, in double quotes for messages
	public string SubjectFilePath => "\"" + (ConversionState.CurrentFile ?? "") + "\"";

	// type arguments are parsed as written rather than looked up in the conversion strings
	public bool ParseTypeArgumentsDirectly { get; set; }
}

// Words written into converted code.

// Java's implicit members of a type.
internal static class SpecialMembers
{
	public const string This = "this";
	public const string Base = "super";
}

// Questions about the types of the converted project.
internal static class ProjectTypes
{
	internal static class TypeChecks
	{
		public static bool IsValidIdentifier(string name) => IdentifierHelper.IsValidIdentifier(name);

		// an enum declared in the converted code
		public static bool IsLikelyEnumType(string name) => ScopeTypeNames.IsEnum(name.Substring(name.LastIndexOf('.') + 1));
	}
}

// The type names declared in the source files, by package, and the packages imported.
internal static class ScopeTypeNames
{
	private static readonly Dictionary<string, HashSet<string>> s_typeNames = new();
	private static readonly HashSet<string> s_enumNames = new();
	private static readonly HashSet<string> s_packages = new();

	public static void Register(string packageName, string typeName)
	{
		// A package's set is created on its first registration. Duplicate names are ignored by the
		// set.
		if (!s_typeNames.TryGetValue(packageName, out HashSet<string> names))
			s_typeNames[packageName] = names = new HashSet<string>();
		names.Add(typeName);
	}

	public static void RegisterEnum(string enumName) => s_enumNames.Add(enumName);

	public static bool IsEnum(string typeName) => s_enumNames.Contains(typeName);

	public static void AddPackage(string packageName) => s_packages.Add(packageName);

	/// <summary>
	/// The type names, enum names and packages stay across conversions until this is called.
	/// </summary>
	public static void Reset()
	{
		s_typeNames.Clear();
		s_enumNames.Clear();
		s_packages.Clear();
	}
}
