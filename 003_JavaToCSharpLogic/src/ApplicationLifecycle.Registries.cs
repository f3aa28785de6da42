using System.Runtime.CompilerServices;
using JavaToCSharpLogic;

// The tables and caches that ApplicationLifecycle sets up and resets, under the names it uses.

/// <summary>The Java library type mappings.</summary>
internal sealed class TypeMappings
{
	public static TypeMappings Instance { get; } = new TypeMappings();

	/// <summary>
	/// RunClassConstructor runs the static constructor now rather than at first use. It runs at
	/// most once per process, so later calls rebuild nothing.
	/// </summary>
	public static void Initialize() => RuntimeHelpers.RunClassConstructor(typeof(JavaLibraryConversion).TypeHandle);

	// the C# type for a Java library type, "" when it is not mapped
	public string GetMappedType(string javaTypeName) => JavaLibraryConversion.GetMappedTypeName(javaTypeName);
}

internal static class MethodMappings
{
	/// <summary>
	/// This one resets the replacements on every call.
	/// </summary>
	public static void Initialize() => JavaMethodsAndProperties.ResetReplacements();
}

internal static class KeywordMappings
{
	public static void Initialize() => RuntimeHelpers.RunClassConstructor(typeof(Keywords).TypeHandle);
}

internal static class ImportMappings
{
	public static void Initialize() => ImportedTypes.ClearImportedPackages();
}

internal static class GenericsHandler
{
	public static void Initialize() => RuntimeHelpers.RunClassConstructor(typeof(JavaGenericLogic).TypeHandle);
}

/// <summary>The declared types and their members (the declaration registry).</summary>
internal static class MemberRegistry
{
	/// <summary>
	/// Initialize and Reset make the same call.
	/// </summary>
	public static void Initialize() => Reset();

	public static void Reset() => Source.Convert.DeclarationRegistry._g2332.Copyright_LorriVik_g26();
}

internal static class LocalRegistry
{
	public static void Reset() => Rectangular_Array_Methods.Clear();
}

internal static class ConversionCache
{
	public static void ClearCaches() => DataTypeHelperClass.ClearCache();
}

internal static class NameCache
{
	public static void ClearCaches() => ImportedTypes.ClearKnownNames();
}
