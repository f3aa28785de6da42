using System.Collections.Generic;

// The helper classes that converted code may call (they are written out with the converted files when used).
internal enum HelperClassKind
{
	StringHelper,
	MathHelper,
	ListHelper,
	CollectionHelper,
	HashMapHelper,
	ByteBufferSimulation,
	Rectangular_Array_Methods,
	ArrayHelper,
	DateTimeHelper
}

// The names of the helper classes and their methods, and which helper classes the converted code needs.
// The files reach it as HelperClasses, HelperClassUsage, HelperMethodsGenerator, HelperClassConverter,
// LanguageConversion, HelperTracker and CSharpOutputHelper.
internal static class HelperClasses
{
	/// <summary>
	/// Each constant is the emitted class or method name, so changing one changes the generated
	/// code. The array helper is emitted as "Arrays", not under its enum member's name.
	/// </summary>
	public const string StringHelperClassName = "StringHelper";
	public const string MathHelperClassName = "MathHelper";
	public const string ArrayHelperClassName = "Arrays";
	public const string DateTimeHelperClassName = "DateTimeHelper";

	public const string MathRandomNextDoubleMethodName = "NextDouble";
	public const string MathExpm1MethodName = "Expm1";
	public const string MathLog1pMethodName = "Log1p";
	public const string CurrentUnixTimeMillisMethodName = "CurrentUnixTimeMillis";
	public const string ListRemoveAndReturnHelperMethodName = "RemoveAndReturn";
	public const string CollectionRetainAllHelperMethodName = "RetainAll";
	public const string CollectionRemoveAllHelperMethodName = "RemoveAll";
	public const string CollectionContainsAllHelperMethodName = "ContainsAll";
	public const string HashMapPutAllHelperMethodName = "PutAll";
	public const string HashMapEntrySetHelperMethodName = "SetOfKeyValuePairs";
	public const string HashMapGetOrDefaultHelperMethodName = "GetValueOrDefault";

	/// <summary>
	/// Shorthand so callers can write HelperClasses.StringHelper instead of going through the enum.
	/// </summary>
	public const HelperClassKind StringHelper = HelperClassKind.StringHelper;

	/// <summary>
	/// A set, so requesting the same helper class many times still records it once.
	/// </summary>
	private static readonly HashSet<HelperClassKind> s_required = new();

	/// <summary>
	/// Exposes the live set rather than a copy, so readers see helper classes added after they took
	/// the reference.
	/// </summary>
	public static IReadOnlyCollection<HelperClassKind> Required => s_required;

	// a custom member replacement calls into a helper class supplied with the replacement
	public static bool ReplacementHelperRequired { get; private set; }

	/// <summary>
	/// All these entry points do the same thing: add the helper class to one shared set. They are
	/// interchangeable, and duplicates are ignored.
	/// </summary>
	public static void Require(HelperClassKind helperClass) => s_required.Add(helperClass);
	public static void MarkAsUsed(HelperClassKind helperClass) => s_required.Add(helperClass);
	public static void AddHelperClass(HelperClassKind helperClass) => s_required.Add(helperClass);
	public static void ContainsReference(HelperClassKind helperClass) => s_required.Add(helperClass);
	public static void AddImportForHelperClass(HelperClassKind helperClass) => s_required.Add(helperClass);
	public static void _g2092(HelperClassKind helperClass) => s_required.Add(helperClass);
	public static void SetHelperClassToBeUsed(HelperClassKind helperClass) => s_required.Add(helperClass);
	public static void MarkRequired() => ReplacementHelperRequired = true;

	public static bool IsRequired(HelperClassKind helperClass) => s_required.Contains(helperClass);

	/// <summary>
	/// The state is static and outlives a single conversion until this clears both the helper set
	/// and the replacement flag.
	/// </summary>
	public static void Reset()
	{
		s_required.Clear();
		ReplacementHelperRequired = false;
	}
}
