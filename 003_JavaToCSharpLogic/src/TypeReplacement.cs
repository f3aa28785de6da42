/*
 * Maps types and describes member replacements for conversion. CleanType looks a type up in
 * DorbevoOptions.TypeReplacements2 and returns the mapped type, or the input when there is no
 * entry. CleanTypes exposes the same dictionary's keys, and CleanupType trims a type pair in
 * place. Member holds one member mapping as get-only properties, and CopyMemberLink clones it.
 */
using System.Collections.Generic;

public static class TypeReplacement
{
	// the types replaced by the options (original type -> replacement type), kept by DorbevoOptions
	public static IEnumerable<string> CleanTypes => DorbevoOptions.TypeReplacements2.Keys;

	/// <summary>
	/// Both strings are passed by ref, so the caller's own variables get the trimmed text; a null
	/// string throws NullReferenceException from Trim.
	/// </summary>
	public static void CleanupType(ref string originalType, ref string replacementType)
	{
		originalType = originalType.Trim();
		replacementType = replacementType.Trim();
	}

	/// <summary>
	/// Example: if the dictionary maps "Foo" to "Bar", CleanType("Foo") returns "Bar", while
	/// CleanType("Baz") finds no entry and returns "Baz" unchanged.
	/// </summary>
	public static string CleanType(string originalType)
	{
		return DorbevoOptions.TypeReplacements2.TryGetValue(originalType, out string replacementType) ? replacementType : originalType;
	}

	/// <summary>
	/// Every property is get-only and set once in the constructor, so a Member never changes after
	/// it is built.
	/// </summary>
	public sealed class Member
	{
		public string OriginalName { get; }
		public bool OriginalInstance { get; }
		public bool OriginalMethod { get; }
		public bool OriginalConstructor { get; }
		public int OriginalArgumentCount { get; }
		public string ReplacementName { get; }
		public bool ReplacementInstance { get; }
		public bool ReplacementMethod { get; }
		public bool ReplacementConstructor { get; }
		public string ReplacementClass { get; }
		public int ArgumentBecomingInstanceMethod { get; }
		public bool IncludeCommentedOriginalStatement { get; }
		public string ReplacementArgumentList { get; }

		public Member(string originalName, bool originalInstance, bool originalMethod, bool originalConstructor, int originalArgumentCount,
			string replacementName, bool replacementInstance, bool replacementMethod, bool replacementConstructor,
			string replacementClass, int argumentBecomingInstanceMethod, bool includeCommentedOriginalStatement, string replacementArgumentList)
		{
			OriginalName = originalName;
			OriginalInstance = originalInstance;
			OriginalMethod = originalMethod;
			OriginalConstructor = originalConstructor;
			OriginalArgumentCount = originalArgumentCount;
			ReplacementName = replacementName;
			ReplacementInstance = replacementInstance;
			ReplacementMethod = replacementMethod;
			ReplacementConstructor = replacementConstructor;
			ReplacementClass = replacementClass;
			ArgumentBecomingInstanceMethod = argumentBecomingInstanceMethod;
			IncludeCommentedOriginalStatement = includeCommentedOriginalStatement;
			ReplacementArgumentList = replacementArgumentList;
		}

		/// <summary>
		/// Each access builds a new Member with all thirteen values copied, so the copy equals the
		/// source in content but is a distinct object.
		/// </summary>
		public Member CopyMemberLink => new Member(OriginalName, OriginalInstance, OriginalMethod, OriginalConstructor, OriginalArgumentCount,
			ReplacementName, ReplacementInstance, ReplacementMethod, ReplacementConstructor,
			ReplacementClass, ArgumentBecomingInstanceMethod, IncludeCommentedOriginalStatement, ReplacementArgumentList);
	}
}
