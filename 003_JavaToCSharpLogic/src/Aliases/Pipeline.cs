global using ProcessLog = CSTranslatorLog;
// the snippet conversion's names for the passes (SnippetConversionLogic)
global using CSharpCleanupPart = PassConverter;
global using CodeCommon = PassConverter;
global using PostProcessing = PassConverter;

using System.Text.RegularExpressions;

/// <summary>The six information passes, in the order they run (types before base classes, scopes, members, then interface members and initializers).</summary>
public enum ConversionPass
{
	/// <summary>
	/// RunPass casts a pass back to SourcePassNumber, so each member must keep the value of the
	/// source pass it names. The names below are second names for the same six values.
	/// </summary>
	First = (int)SourcePassNumber.TypesAndStaticMembers,
	Second = (int)SourcePassNumber.BaseClasses,
	Third = (int)SourcePassNumber.ScopeNames,
	Fourth = (int)SourcePassNumber.Members,
	Fifth = (int)SourcePassNumber.BaseInterfaceMembers,
	Sixth = (int)SourcePassNumber.FieldInitializers,
	NullableValueTypes = First,
	Attributes = Second,
	Validations = Third,
	Normalizations = Fourth,
	Unknowns = Fifth,
	Cleanup = Sixth
}

/// <summary>The conversion passes in order, under the names the console and the desktop call them by.</summary>
public static partial class PassConverter
{
	private static readonly Regex methodDeclaration = new Regex(@"^((public|protected|private|abstract|final|static|synchronized)\s+)*(<[^()]*>\s*)?(?!(new|return|else|throw|case)\b)[\w.$<>\[\], ?]+\s+(?!(if|while|for|switch|catch|synchronized)\b)\w+\s*\(");
	private static readonly Regex typeDeclaration = new Regex(@"^((public|protected|private|abstract|final|static|sealed|non-sealed|strictfp)\s+)*(class|interface|enum|record|@@?interface)\b");

	/// <summary>Converts Java source to C#: first pass, the six information passes, main pass, final pass, post-conversion replacements; "" when cancelled.</summary>
	public static string Convert(string source, bool isSnippet, string fileName)
	{
		// The registries are cleared first because the information passes fill them and the main
		// pass reads them.
		ApplicationLifecycle.Reset(); // a new conversion starts with empty type, member and local registries
		string code = Convert(source, out _, true, isSnippet, fileName, false);
		// This is decided on the first step's output, not on the raw source.
		bool hasTopLevelStatements = HasTopLevelStatements(code);
		// The loop steps the underlying number, so every value from First to Sixth is run once.
		// The six values therefore have to be consecutive. RunPass returns nothing, so the code is
		// the same text for all six passes.
		for (ConversionPass pass = ConversionPass.First; pass <= ConversionPass.Sixth && !AppCore._g43 && code.Length > 0; pass++)
			RunPass(code, pass, hasTopLevelStatements, fileName);
		// AppCore._g43 is checked after each step. Once it is set, or the first step gave empty
		// text, the remaining steps are skipped and "" is returned.
		if (AppCore._g43 || code.Length == 0)
			return "";
		code = RemoveWrongToken(code, false, false, hasTopLevelStatements, fileName);
		if (AppCore._g43)
			return "";
		// Leading line breaks and trailing white space are trimmed before the custom replacements
		// run.
		code = GeneratedComments(code, fileName, isSnippet).TrimStart('\n', '\r').TrimEnd();
		if (AppCore._g43)
			return "";
		Apply(ref code);
		return code;
	}

	/// <summary>True when the code starts with statements rather than a package, import or type declaration.</summary>
	public static bool HasTopLevelStatements(string code)
	{
		// Only the first line that is not skipped decides the result. Empty code, or code made
		// only of skipped lines, counts as having no top-level statements.
		foreach (string line in code.Split('\n'))
		{
			string trimmed = line.Trim();
			if (trimmed.Length == 0 || trimmed.StartsWith("//") || trimmed.StartsWith("/*") || trimmed.StartsWith('*') || trimmed.StartsWith("package ") || trimmed.StartsWith("import ")
				|| (trimmed.StartsWith('@') && !trimmed.StartsWith("@interface") && !trimmed.StartsWith("@@interface")))
				continue;
			// A line that matches a method header but ends with ';' is taken as a statement.
			return !typeDeclaration.IsMatch(trimmed) && !(methodDeclaration.IsMatch(trimmed) && !trimmed.EndsWith(';')); // a method's header: members, not statements
		}
		return false;
	}

	public static string Convert(string source, out int convertedLineCount, bool stopAtEnd, bool isSnippet, string fileName, bool skipKeywordEscaping) => JavaToCSharp.CleanupPass.Process(source, out convertedLineCount, stopAtEnd, isSnippet, fileName, skipKeywordEscaping);
	public static void RunPass(string code, ConversionPass pass, bool hasTopLevelStatements, string fileName) => SourceInfoAcquirer.AcquireSourceInfoPass(code, (SourcePassNumber)pass, hasTopLevelStatements, fileName);
	public static string RemoveWrongToken(string code, bool isFragment, bool isNested, bool hasTopLevelStatements, string fileName) => MainPass.Execute(code, isFragment, isNested, hasTopLevelStatements, fileName);
	public static string GeneratedComments(string code, string fileName, bool suppressPartialOutput) => _g2079._g2(code, fileName, suppressPartialOutput);
	public static void Apply(ref string code) => CustomReplacements.ApplyPostConversionReplacements(ref code);

	// the desktop's names for the same steps
	public static string PerformConversion(string source, out int convertedLineCount, bool stopAtEnd, bool isSnippet, string fileName, bool skipKeywordEscaping) => Convert(source, out convertedLineCount, stopAtEnd, isSnippet, fileName, skipKeywordEscaping);
	public static bool IsCodeSnippet(string code) => HasTopLevelStatements(code);
	public static void DoPerFileConversions(string code, ConversionPass pass, bool hasTopLevelStatements, string fileName) => RunPass(code, pass, hasTopLevelStatements, fileName);
	/// <summary>
	/// This overload differs from the one above only by its parameters. It runs the main pass and
	/// returns the new code.
	/// </summary>
	public static string DoPerFileConversions(string code, bool isFragment, bool isNested, bool hasTopLevelStatements, string fileName) => RemoveWrongToken(code, isFragment, isNested, hasTopLevelStatements, fileName);
	public static string ProcessComments(string code, string fileName, bool suppressPartialOutput) => GeneratedComments(code, fileName, suppressPartialOutput);
	public static void AppendComments(ref string code) => Apply(ref code);
}
