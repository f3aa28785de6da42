/*
 * Holds fixed keyword and preprocessor-directive tables for VB, C#, C++, Java and Python, answers
 * membership questions against them, and uses those tables to strip or rewrite '@'-escaped
 * identifiers in converted text. The static constructor fills every table once, at first use of
 * the class. It first calls InitializeKeywords, whose contents depend on the Settings
 * source-language flags at that moment, so those flags must be set before anything touches this
 * class. The Is... predicates and the set-returning properties all read the same shared instances.
 * ConvertEscapedKeywords hands off to TranslationKeywords.ConvertEscapedKeywords as its last step.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static partial class Keywords
{
	private static readonly HashSet<string> vbKeywordsLowerCase = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
	/// <summary>
	/// Uses the default comparer, so matching is exact-case: "Dim" is found here, but "dim" is not.
	/// </summary>
	private static readonly HashSet<string> vbKeywords = new HashSet<string>();
	private static readonly List<string> vbPreprocessorDirectives = new List<string>();
	private static readonly HashSet<string> vbQueryKeywords = new HashSet<string>();
	/// <summary>
	/// Reserved C# words, compared case-sensitively; RemoveNeedlessIdentifierEscapes keeps an '@'
	/// only in front of one of these.
	/// </summary>
	private static readonly HashSet<string> csharpKeywords = new HashSet<string>();
	/// <summary>
	/// Besides its own entries, the constructor copies every C# query keyword into this set, so
	/// "from" or "select" count as contextual too.
	/// </summary>
	private static readonly HashSet<string> csharpContextualKeywords = new HashSet<string>();
	private static readonly List<string> csharpPreprocessorDirectives = new List<string>();
	private static readonly HashSet<string> csharpQueryKeywords = new HashSet<string>();
	private static readonly HashSet<string> cppKeywords = new HashSet<string>();
	private static readonly List<string> cppPreprocessorDirectives = new List<string>();
	private static readonly HashSet<string> javaKeywords = new HashSet<string>();
	private static readonly HashSet<string> pythonKeywords = new HashSet<string>();
	/// <summary>
	/// Filled only by InitializeKeywords according to the source-language flags; it stays empty
	/// when none of the three flags is set.
	/// </summary>
	private static readonly HashSet<string> functionLikeKeywords = new HashSet<string>();

	static Keywords()
	{
		// Runs before the other tables are filled and reads Settings only this once, because a
		// static constructor runs a single time; changing the source language afterwards does not
		// update functionLikeKeywords.
		InitializeKeywords();

		// Directives keep their leading '#' and are held in a list, so
		// CSharpPreprocessorDirectives exposes them in this insertion order.
		csharpPreprocessorDirectives.Add("#if");
		csharpPreprocessorDirectives.Add("#else");
		csharpPreprocessorDirectives.Add("#elif");
		csharpPreprocessorDirectives.Add("#endif");
		csharpPreprocessorDirectives.Add("#define");
		csharpPreprocessorDirectives.Add("#line");
		csharpPreprocessorDirectives.Add("#undef");
		csharpPreprocessorDirectives.Add("#error");
		csharpPreprocessorDirectives.Add("#warning");
		csharpPreprocessorDirectives.Add("#region");
		csharpPreprocessorDirectives.Add("#endregion");

		// Some VB entries contain a space ("#End If", "#End Region"), so a caller that compares
		// single tokens will not match them whole.
		vbPreprocessorDirectives.Add("#If");
		vbPreprocessorDirectives.Add("#Else");
		vbPreprocessorDirectives.Add("#ElseIf");
		vbPreprocessorDirectives.Add("#End If");
		vbPreprocessorDirectives.Add("#Const");
		vbPreprocessorDirectives.Add("#Region");
		vbPreprocessorDirectives.Add("#End Region");

		cppPreprocessorDirectives.Add("#if");
		cppPreprocessorDirectives.Add("#ifdef");
		cppPreprocessorDirectives.Add("#ifndef");
		cppPreprocessorDirectives.Add("#else");
		cppPreprocessorDirectives.Add("#elif");
		cppPreprocessorDirectives.Add("#elifdef");
		cppPreprocessorDirectives.Add("#elifndef");
		cppPreprocessorDirectives.Add("#endif");
		cppPreprocessorDirectives.Add("#include");
		cppPreprocessorDirectives.Add("#define");
		cppPreprocessorDirectives.Add("#undef");
		cppPreprocessorDirectives.Add("#pragma once");
		cppPreprocessorDirectives.Add("#pragma region");
		cppPreprocessorDirectives.Add("#pragma endregion");

		// These must be added before the loop below that copies csharpQueryKeywords into
		// csharpContextualKeywords; added later, they would be missing from the contextual set.
		csharpQueryKeywords.Add("ascending");
		csharpQueryKeywords.Add("by");
		csharpQueryKeywords.Add("descending");
		csharpQueryKeywords.Add("equals");
		csharpQueryKeywords.Add("from");
		csharpQueryKeywords.Add("group");
		csharpQueryKeywords.Add("in");
		csharpQueryKeywords.Add("into");
		csharpQueryKeywords.Add("join");
		csharpQueryKeywords.Add("let");
		csharpQueryKeywords.Add("on");
		csharpQueryKeywords.Add("orderby");
		csharpQueryKeywords.Add("select");
		csharpQueryKeywords.Add("where");

		// Stored in VB casing and checked case-sensitively by IsVBQueryKeyword, so "From" matches
		// but "from" does not.
		vbQueryKeywords.Add("Aggregate");
		vbQueryKeywords.Add("Ascending");
		vbQueryKeywords.Add("Average");
		vbQueryKeywords.Add("By");
		vbQueryKeywords.Add("Count");
		vbQueryKeywords.Add("Descending");
		vbQueryKeywords.Add("Distinct");
		vbQueryKeywords.Add("Equals");
		vbQueryKeywords.Add("From");
		vbQueryKeywords.Add("Group");
		vbQueryKeywords.Add("In");
		vbQueryKeywords.Add("Into");
		vbQueryKeywords.Add("Join");
		vbQueryKeywords.Add("Let");
		vbQueryKeywords.Add("Max");
		vbQueryKeywords.Add("Min");
		vbQueryKeywords.Add("On");
		vbQueryKeywords.Add("Order");
		vbQueryKeywords.Add("Select");
		vbQueryKeywords.Add("Skip");
		vbQueryKeywords.Add("Sum");
		vbQueryKeywords.Add("Take");
		vbQueryKeywords.Add("Where");
		vbQueryKeywords.Add("While");

		// Besides IsJavaKeyword, this set is the list of words whose '@' escape
		// ConvertEscapedKeywords removes for Java and Python targets.
		javaKeywords.Add("abstract");
		javaKeywords.Add("assert");
		javaKeywords.Add("boolean");
		javaKeywords.Add("break");
		javaKeywords.Add("byte");
		javaKeywords.Add("case");
		javaKeywords.Add("catch");
		javaKeywords.Add("char");
		javaKeywords.Add("class");
		javaKeywords.Add("const");
		javaKeywords.Add("continue");
		javaKeywords.Add("default");
		javaKeywords.Add("do");
		javaKeywords.Add("double");
		javaKeywords.Add("else");
		javaKeywords.Add("enum");
		javaKeywords.Add("exports");
		javaKeywords.Add("extends");
		javaKeywords.Add("false");
		javaKeywords.Add("final");
		javaKeywords.Add("finally");
		javaKeywords.Add("float");
		javaKeywords.Add("for");
		javaKeywords.Add("goto");
		javaKeywords.Add("if");
		javaKeywords.Add("implements");
		javaKeywords.Add("import");
		javaKeywords.Add("instanceof");
		javaKeywords.Add("int");
		javaKeywords.Add("interface");
		javaKeywords.Add("long");
		javaKeywords.Add("module");
		javaKeywords.Add("native");
		javaKeywords.Add("new");
		javaKeywords.Add("null");
		javaKeywords.Add("package");
		javaKeywords.Add("private");
		javaKeywords.Add("protected");
		javaKeywords.Add("public");
		javaKeywords.Add("requires");
		javaKeywords.Add("return");
		javaKeywords.Add("short");
		javaKeywords.Add("static");
		javaKeywords.Add("strictfp");
		javaKeywords.Add("super");
		javaKeywords.Add("switch");
		javaKeywords.Add("synchronized");
		javaKeywords.Add("this");
		javaKeywords.Add("throw");
		javaKeywords.Add("throws");
		javaKeywords.Add("true");
		javaKeywords.Add("transient");
		javaKeywords.Add("try");
		javaKeywords.Add("var");
		javaKeywords.Add("void");
		javaKeywords.Add("volatile");
		javaKeywords.Add("while");

		// "False", "None" and "True" keep Python's capitalisation; because lookups are
		// case-sensitive, "true" is not reported as a Python keyword.
		pythonKeywords.Add("and");
		pythonKeywords.Add("as");
		pythonKeywords.Add("assert");
		pythonKeywords.Add("async");
		pythonKeywords.Add("await");
		pythonKeywords.Add("break");
		pythonKeywords.Add("case");
		pythonKeywords.Add("class");
		pythonKeywords.Add("continue");
		pythonKeywords.Add("def");
		pythonKeywords.Add("del");
		pythonKeywords.Add("elif");
		pythonKeywords.Add("else");
		pythonKeywords.Add("except");
		pythonKeywords.Add("False");
		pythonKeywords.Add("finally");
		pythonKeywords.Add("for");
		pythonKeywords.Add("from");
		pythonKeywords.Add("global");
		pythonKeywords.Add("if");
		pythonKeywords.Add("import");
		pythonKeywords.Add("in");
		pythonKeywords.Add("is");
		pythonKeywords.Add("lambda");
		pythonKeywords.Add("match");
		pythonKeywords.Add("None");
		pythonKeywords.Add("nonlocal");
		pythonKeywords.Add("not");
		pythonKeywords.Add("or");
		pythonKeywords.Add("pass");
		pythonKeywords.Add("raise");
		pythonKeywords.Add("return");
		pythonKeywords.Add("True");
		pythonKeywords.Add("try");
		pythonKeywords.Add("while");
		pythonKeywords.Add("with");
		pythonKeywords.Add("yield");

		// Includes the dotted "System.Nullable", so a lookup of that whole qualified name matches
		// as one entry.
		csharpContextualKeywords.Add("Nullable");
		csharpContextualKeywords.Add("System.Nullable");
		csharpContextualKeywords.Add("add");
		csharpContextualKeywords.Add("alias");
		csharpContextualKeywords.Add("and");
		csharpContextualKeywords.Add("args");
		csharpContextualKeywords.Add("async");
		csharpContextualKeywords.Add("await");
		csharpContextualKeywords.Add("dynamic");
		csharpContextualKeywords.Add("get");
		csharpContextualKeywords.Add("global");
		csharpContextualKeywords.Add("init");
		csharpContextualKeywords.Add("nameof");
		csharpContextualKeywords.Add("nint");
		csharpContextualKeywords.Add("not");
		csharpContextualKeywords.Add("notnull");
		csharpContextualKeywords.Add("nuint");
		csharpContextualKeywords.Add("or");
		csharpContextualKeywords.Add("partial");
		csharpContextualKeywords.Add("record");
		csharpContextualKeywords.Add("remove");
		csharpContextualKeywords.Add("set");
		csharpContextualKeywords.Add("value");
		csharpContextualKeywords.Add("var");
		csharpContextualKeywords.Add("when");
		csharpContextualKeywords.Add("with");
		csharpContextualKeywords.Add("yield");

		// "in" is also added to csharpKeywords below; HashSet.Add simply returns false on a
		// duplicate, so overlaps between the sets are harmless.
		foreach (string queryKeyword in csharpQueryKeywords)
		{
			csharpContextualKeywords.Add(queryKeyword);
		}

		// Reserved words checked by IsReservedCSharpKeyword and IsCSharpOrJavaKeyword, and used as
		// the strip list in the second pass of ConvertEscapedKeywords.
		csharpKeywords.Add("abstract");
		csharpKeywords.Add("as");
		csharpKeywords.Add("base");
		csharpKeywords.Add("bool");
		csharpKeywords.Add("break");
		csharpKeywords.Add("byte");
		csharpKeywords.Add("case");
		csharpKeywords.Add("catch");
		csharpKeywords.Add("char");
		csharpKeywords.Add("checked");
		csharpKeywords.Add("class");
		csharpKeywords.Add("const");
		csharpKeywords.Add("continue");
		csharpKeywords.Add("decimal");
		csharpKeywords.Add("default");
		csharpKeywords.Add("delegate");
		csharpKeywords.Add("do");
		csharpKeywords.Add("double");
		csharpKeywords.Add("else");
		csharpKeywords.Add("enum");
		csharpKeywords.Add("event");
		csharpKeywords.Add("explicit");
		csharpKeywords.Add("extern");
		csharpKeywords.Add("false");
		csharpKeywords.Add("finally");
		csharpKeywords.Add("fixed");
		csharpKeywords.Add("float");
		csharpKeywords.Add("for");
		csharpKeywords.Add("foreach");
		csharpKeywords.Add("goto");
		csharpKeywords.Add("if");
		csharpKeywords.Add("implicit");
		csharpKeywords.Add("in");
		csharpKeywords.Add("int");
		csharpKeywords.Add("interface");
		csharpKeywords.Add("internal");
		csharpKeywords.Add("is");
		csharpKeywords.Add("lock");
		csharpKeywords.Add("long");
		csharpKeywords.Add("namespace");
		csharpKeywords.Add("new");
		csharpKeywords.Add("null");
		csharpKeywords.Add("object");
		csharpKeywords.Add("operator");
		csharpKeywords.Add("out");
		csharpKeywords.Add("override");
		csharpKeywords.Add("params");
		csharpKeywords.Add("private");
		csharpKeywords.Add("protected");
		csharpKeywords.Add("public");
		csharpKeywords.Add("readonly");
		csharpKeywords.Add("ref");
		csharpKeywords.Add("return");
		csharpKeywords.Add("sbyte");
		csharpKeywords.Add("sealed");
		csharpKeywords.Add("short");
		csharpKeywords.Add("sizeof");
		csharpKeywords.Add("stackalloc");
		csharpKeywords.Add("static");
		csharpKeywords.Add("string");
		csharpKeywords.Add("struct");
		csharpKeywords.Add("switch");
		csharpKeywords.Add("this");
		csharpKeywords.Add("throw");
		csharpKeywords.Add("true");
		csharpKeywords.Add("try");
		csharpKeywords.Add("typeof");
		csharpKeywords.Add("uint");
		csharpKeywords.Add("ulong");
		csharpKeywords.Add("unchecked");
		csharpKeywords.Add("unsafe");
		csharpKeywords.Add("ushort");
		csharpKeywords.Add("using");
		csharpKeywords.Add("var");
		csharpKeywords.Add("virtual");
		csharpKeywords.Add("void");
		csharpKeywords.Add("volatile");
		csharpKeywords.Add("while");

		// Each VB keyword goes through AddVBnetKeyword so that it lands in both the
		// case-insensitive set and the exact-case set.
		AddVBnetKeyword("AddHandler");
		AddVBnetKeyword("AddressOf");
		AddVBnetKeyword("Alias");
		AddVBnetKeyword("And");
		AddVBnetKeyword("AndAlso");
		AddVBnetKeyword("As");
		AddVBnetKeyword("Boolean");
		AddVBnetKeyword("ByRef");
		AddVBnetKeyword("Byte");
		AddVBnetKeyword("ByVal");
		AddVBnetKeyword("Call");
		AddVBnetKeyword("Case");
		AddVBnetKeyword("Catch");
		AddVBnetKeyword("CBool");
		AddVBnetKeyword("CByte");
		AddVBnetKeyword("CChar");
		AddVBnetKeyword("CDate");
		AddVBnetKeyword("CDec");
		AddVBnetKeyword("CDbl");
		AddVBnetKeyword("Char");
		AddVBnetKeyword("CInt");
		AddVBnetKeyword("Class");
		AddVBnetKeyword("CLng");
		AddVBnetKeyword("CObj");
		AddVBnetKeyword("Const");
		AddVBnetKeyword("Continue");
		AddVBnetKeyword("CSByte");
		AddVBnetKeyword("CShort");
		AddVBnetKeyword("CSng");
		AddVBnetKeyword("CStr");
		AddVBnetKeyword("CType");
		AddVBnetKeyword("CUInt");
		AddVBnetKeyword("CULng");
		AddVBnetKeyword("CUShort");
		AddVBnetKeyword("Date");
		AddVBnetKeyword("Decimal");
		AddVBnetKeyword("Declare");
		AddVBnetKeyword("Default");
		AddVBnetKeyword("Delegate");
		AddVBnetKeyword("Dim");
		AddVBnetKeyword("DirectCast");
		AddVBnetKeyword("Do");
		AddVBnetKeyword("Double");
		AddVBnetKeyword("Each");
		AddVBnetKeyword("Else");
		AddVBnetKeyword("ElseIf");
		AddVBnetKeyword("End");
		AddVBnetKeyword("EndIf");
		AddVBnetKeyword("Enum");
		AddVBnetKeyword("Erase");
		AddVBnetKeyword("Error");
		AddVBnetKeyword("Event");
		AddVBnetKeyword("Exit");
		AddVBnetKeyword("False");
		AddVBnetKeyword("Finally");
		AddVBnetKeyword("For");
		AddVBnetKeyword("Friend");
		AddVBnetKeyword("Function");
		AddVBnetKeyword("Get");
		AddVBnetKeyword("GetType");
		AddVBnetKeyword("Global");
		AddVBnetKeyword("GoSub");
		AddVBnetKeyword("GoTo");
		AddVBnetKeyword("Handles");
		AddVBnetKeyword("If");
		AddVBnetKeyword("Implements");
		AddVBnetKeyword("Imports");
		AddVBnetKeyword("In");
		AddVBnetKeyword("Inherits");
		AddVBnetKeyword("Integer");
		AddVBnetKeyword("Interface");
		AddVBnetKeyword("Is");
		AddVBnetKeyword("IsNot");
		AddVBnetKeyword("Let");
		AddVBnetKeyword("Lib");
		AddVBnetKeyword("Like");
		AddVBnetKeyword("Long");
		AddVBnetKeyword("Loop");
		AddVBnetKeyword("Me");
		AddVBnetKeyword("Mod");
		AddVBnetKeyword("Module");
		AddVBnetKeyword("MustInherit");
		AddVBnetKeyword("MustOverride");
		AddVBnetKeyword("MyBase");
		AddVBnetKeyword("MyClass");
		AddVBnetKeyword("NameOf");
		AddVBnetKeyword("Namespace");
		AddVBnetKeyword("Narrowing");
		AddVBnetKeyword("New");
		AddVBnetKeyword("Next");
		AddVBnetKeyword("Not");
		AddVBnetKeyword("Nothing");
		AddVBnetKeyword("NotInheritable");
		AddVBnetKeyword("NotOverridable");
		AddVBnetKeyword("Object");
		AddVBnetKeyword("Of");
		AddVBnetKeyword("On");
		AddVBnetKeyword("Operator");
		AddVBnetKeyword("Option");
		AddVBnetKeyword("Optional");
		AddVBnetKeyword("Or");
		AddVBnetKeyword("OrElse");
		AddVBnetKeyword("Out");
		AddVBnetKeyword("Overloads");
		AddVBnetKeyword("Overridable");
		AddVBnetKeyword("Overrides");
		AddVBnetKeyword("ParamArray");
		AddVBnetKeyword("Partial");
		AddVBnetKeyword("Private");
		AddVBnetKeyword("Property");
		AddVBnetKeyword("Protected");
		AddVBnetKeyword("Public");
		AddVBnetKeyword("RaiseEvent");
		AddVBnetKeyword("ReadOnly");
		AddVBnetKeyword("ReDim");
		AddVBnetKeyword("REM");
		AddVBnetKeyword("RemoveHandler");
		AddVBnetKeyword("Resume");
		AddVBnetKeyword("Return");
		AddVBnetKeyword("SByte");
		AddVBnetKeyword("Select");
		AddVBnetKeyword("Set");
		AddVBnetKeyword("Shadows");
		AddVBnetKeyword("Shared");
		AddVBnetKeyword("Short");
		AddVBnetKeyword("Single");
		AddVBnetKeyword("Static");
		AddVBnetKeyword("Step");
		AddVBnetKeyword("Stop");
		AddVBnetKeyword("String");
		AddVBnetKeyword("Structure");
		AddVBnetKeyword("Sub");
		AddVBnetKeyword("SyncLock");
		AddVBnetKeyword("Then");
		AddVBnetKeyword("Throw");
		AddVBnetKeyword("To");
		AddVBnetKeyword("True");
		AddVBnetKeyword("Try");
		AddVBnetKeyword("TryCast");
		AddVBnetKeyword("TypeOf");
		AddVBnetKeyword("UInteger");
		AddVBnetKeyword("ULong");
		AddVBnetKeyword("UShort");
		AddVBnetKeyword("Using");
		AddVBnetKeyword("Variant");
		AddVBnetKeyword("Wend");
		AddVBnetKeyword("When");
		AddVBnetKeyword("While");
		AddVBnetKeyword("Widening");
		AddVBnetKeyword("With");
		AddVBnetKeyword("WithEvents");
		AddVBnetKeyword("WriteOnly");
		AddVBnetKeyword("Xor");

		// Also lists C spellings such as "_Bool", "_Complex" and "restrict", so IsCppKeyword
		// reports them as keywords as well.
		cppKeywords.Add("alignas");
		cppKeywords.Add("alignof");
		cppKeywords.Add("and");
		cppKeywords.Add("and_eq");
		cppKeywords.Add("asm");
		cppKeywords.Add("auto");
		cppKeywords.Add("bitand");
		cppKeywords.Add("bitor");
		cppKeywords.Add("bool");
		cppKeywords.Add("_Bool");
		cppKeywords.Add("break");
		cppKeywords.Add("case");
		cppKeywords.Add("catch");
		cppKeywords.Add("char");
		cppKeywords.Add("char8_t");
		cppKeywords.Add("char16_t");
		cppKeywords.Add("char32_t");
		cppKeywords.Add("class");
		cppKeywords.Add("compl");
		cppKeywords.Add("_Complex");
		cppKeywords.Add("concept");
		cppKeywords.Add("const");
		cppKeywords.Add("const_cast");
		cppKeywords.Add("consteval");
		cppKeywords.Add("constexpr");
		cppKeywords.Add("constinit");
		cppKeywords.Add("continue");
		cppKeywords.Add("co_await");
		cppKeywords.Add("co_return");
		cppKeywords.Add("co_yield");
		cppKeywords.Add("decltype");
		cppKeywords.Add("default");
		cppKeywords.Add("delete");
		cppKeywords.Add("do");
		cppKeywords.Add("double");
		cppKeywords.Add("dynamic_cast");
		cppKeywords.Add("else");
		cppKeywords.Add("enum");
		cppKeywords.Add("explicit");
		cppKeywords.Add("export");
		cppKeywords.Add("extern");
		cppKeywords.Add("false");
		cppKeywords.Add("final");
		cppKeywords.Add("float");
		cppKeywords.Add("for");
		cppKeywords.Add("friend");
		cppKeywords.Add("goto");
		cppKeywords.Add("if");
		cppKeywords.Add("_Imaginary");
		cppKeywords.Add("inline");
		cppKeywords.Add("int");
		cppKeywords.Add("long");
		cppKeywords.Add("mutable");
		cppKeywords.Add("namespace");
		cppKeywords.Add("new");
		cppKeywords.Add("noexcept");
		cppKeywords.Add("not");
		cppKeywords.Add("not_eq");
		cppKeywords.Add("nullptr");
		cppKeywords.Add("operator");
		cppKeywords.Add("or_eq");
		cppKeywords.Add("override");
		cppKeywords.Add("private");
		cppKeywords.Add("protected");
		cppKeywords.Add("public");
		cppKeywords.Add("register");
		cppKeywords.Add("reinterpret_cast");
		cppKeywords.Add("requires");
		cppKeywords.Add("restrict");
		cppKeywords.Add("return");
		cppKeywords.Add("short");
		cppKeywords.Add("signed");
		cppKeywords.Add("sizeof");
		cppKeywords.Add("static");
		cppKeywords.Add("static_assert");
		cppKeywords.Add("static_cast");
		cppKeywords.Add("struct");
		cppKeywords.Add("switch");
		cppKeywords.Add("template");
		cppKeywords.Add("this");
		cppKeywords.Add("thread_local");
		cppKeywords.Add("throw");
		cppKeywords.Add("true");
		cppKeywords.Add("try");
		cppKeywords.Add("typedef");
		cppKeywords.Add("typeid");
		cppKeywords.Add("typename");
		cppKeywords.Add("union");
		cppKeywords.Add("unsigned");
		cppKeywords.Add("using");
		cppKeywords.Add("virtual");
		cppKeywords.Add("void");
		cppKeywords.Add("volatile");
		cppKeywords.Add("wchar_t");
		cppKeywords.Add("while");
		cppKeywords.Add("xor");
		cppKeywords.Add("xor_eq");
	}

	/// <summary>
	/// The three flags are checked independently, so if more than one is set the entries merge;
	/// "sizeof" requested for both C++ and C# is stored once.
	/// </summary>
	private static void InitializeKeywords()
	{
		if (Settings.SourceIsCpp)
		{
			functionLikeKeywords.Add("sizeof");
		}
		if (Settings.SourceIsCSharp)
		{
			functionLikeKeywords.Add("typeof");
			functionLikeKeywords.Add("sizeof");
		}
		if (Settings.SourceIsVB)
		{
			functionLikeKeywords.Add("GetType");
			functionLikeKeywords.Add("CType");
			functionLikeKeywords.Add("CTypeDynamic");
			functionLikeKeywords.Add("DirectCast");
			functionLikeKeywords.Add("TryCast");
			functionLikeKeywords.Add("CBool");
			functionLikeKeywords.Add("CByte");
			functionLikeKeywords.Add("CChar");
			functionLikeKeywords.Add("CDate");
			functionLikeKeywords.Add("CDec");
			functionLikeKeywords.Add("CDbl");
			functionLikeKeywords.Add("CInt");
			functionLikeKeywords.Add("CLng");
			functionLikeKeywords.Add("CObj");
			functionLikeKeywords.Add("CSByte");
			functionLikeKeywords.Add("CShort");
			functionLikeKeywords.Add("CSng");
			functionLikeKeywords.Add("CStr");
			functionLikeKeywords.Add("CUInt");
			functionLikeKeywords.Add("CULng");
			functionLikeKeywords.Add("CUShort");
		}
	}

	/// <summary>
	/// Adds both forms, e.g. "AddHandler" becomes "addhandler" in the lowercase set and stays
	/// "AddHandler" in the exact-case set.
	/// </summary>
	private static void AddVBnetKeyword(string keyword)
	{
		vbKeywordsLowerCase.Add(keyword.ToLower());
		vbKeywords.Add(keyword);
	}

	internal static bool IsJavaKeyword(string input) =>
		javaKeywords.Contains(input);

	internal static bool IsPythonKeyword(string input) =>
		pythonKeywords.Contains(input);

	/// <summary>
	/// Case-insensitive through the set's comparer: "dim", "Dim" and "DIM" all return true.
	/// </summary>
	internal static bool IsVBnetKeyword(string input) =>
		vbKeywordsLowerCase.Contains(input);

	/// <summary>
	/// Exact-case lookup: "Dim" returns true, "dim" returns false.
	/// </summary>
	internal static bool IsCaseSensitiveVBnetKeyword(string input) =>
		vbKeywords.Contains(input);

	internal static bool IsVBQueryKeyword(string input) =>
		vbQueryKeywords.Contains(input);

	internal static bool IsCSharpKeyword(string input) =>
		csharpKeywords.Contains(input);

	internal static bool IsCSharpContextualKeyword(string input) =>
		csharpContextualKeywords.Contains(input);

	/// <summary>
	/// Checks only the C# query set, case-sensitively; VB query words use IsVBQueryKeyword.
	/// </summary>
	internal static bool IsQueryKeyword(string input) =>
		csharpQueryKeywords.Contains(input);

	internal static bool IsCppKeyword(string input) =>
		cppKeywords.Contains(input);

	internal static bool IsFunctionLikeKeyword(string input) =>
		functionLikeKeywords.Contains(input);

	/// <summary>
	/// Returns the shared set instance itself, so anything a caller adds or removes changes every
	/// later lookup through this class.
	/// </summary>
	internal static HashSet<string> VBnetKeywordsLowerCase => vbKeywordsLowerCase;

	public static HashSet<string> CSharpKeywords => csharpKeywords;

	public static HashSet<string> JavaKeywords => javaKeywords;

	/// <summary>
	/// Checks the C# set first, then the Java set: "foreach" is found only in C# and "boolean" only
	/// in Java, and both return true.
	/// </summary>
	public static bool IsCSharpOrJavaKeyword(string keyword)
	{
		if (CSharpKeywords.Contains(keyword))
		{
			return true;
		}
		if (JavaKeywords.Contains(keyword))
		{
			return true;
		}

		return false;
	}

	public static bool IsReservedCSharpKeyword(string keyword)
	{
		return CSharpKeywords.Contains(keyword);
	}

	public static bool IsReservedJavaKeyword(string keyword)
	{
		return JavaKeywords.Contains(keyword);
	}

	internal static HashSet<string> VBnetKeywords => vbKeywords;

	public static System.Collections.Generic.IReadOnlyList<string> CSharpPreprocessorDirectives => csharpPreprocessorDirectives;

	/// <summary>
	/// Yields null rather than an empty list, so callers must check for null before enumerating.
	/// </summary>
	public static System.Collections.Generic.IReadOnlyList<string> AdditionalPreprocessorDirectives => null;

	internal static void RemoveNeedlessIdentifierEscapes(ref string input)
	{
		int i = -1;

		// After a removal the identifier's first character shifts into position i, so resuming at
		// i + 1 skips only that character, which is not an '@'.
		while ((i = StringHelper.IndexOf(input, '@', i + 1)) > -1)
		{
			// On cancellation the method returns at once, leaving input with only the escapes
			// before this point removed.
			if (AppCore.IsCanceled)
			{
				return;
			}

			// The i + 1 < Length test stops a trailing '@' from indexing past the end of the
			// string.
			if (i + 1 < input.Length && CharacterHelper.IsIdentifierStart(input[i + 1]) && !IsReservedCSharpKeyword(CharacterHelper.GetIdentifierAt(input, i + 1)))
			{
				input = input.Remove(i, 1);
			}
		}
	}

	internal static void ConvertEscapedKeywords(ref string input)
	{
		// When the text has no '@' at all, the target-specific passes are skipped, but the
		// TranslationKeywords call at the end still runs.
		if (input.IndexOf('@') > -1)
		{
			if (Settings.TargetIsVB)
			{
				// VB target: each lowercase VB keyword is searched as "@keyword", and each hit is
				// rewritten by KeywordEscaper.
				foreach (string keyword in vbKeywordsLowerCase)
				{
					// Each search restarts at index + 1, so the same start position is not found
					// again. The replaced span is 1 + keyword.Length, which covers the '@' and the
					// keyword.
					for (int index = -1; (index = StringHelper.IndexOf(input, "@" + keyword, index + 1, false)) > -1;)
					{
						// Takes the keyword text as it stands in the input right after the '@', so
						// the replacement keeps the source spelling rather than the lowercase
						// table entry.
						string originalKeyword = input.Substring(index + 1, keyword.Length);
						input = KeywordEscaper.ReplaceWithEscapedKeyword(input, index, 1 + keyword.Length, originalKeyword);
					}
				}
			}
			else if (Settings.TargetIsJava || Settings.TargetIsPython)
			{
				// Java and Python targets: ReplaceToken turns "@keyword" into the bare keyword for
				// each Java keyword.
				foreach (string keyword in JavaKeywords)
				{
					input = StringHelper.ReplaceToken(input, "@" + keyword, keyword, true, true);
				}
			}

			// The second pass runs only if an '@' is still left after the first pass.
			if (input.IndexOf('@') > -1)
			{
				if (Settings.TargetIsVB)
				{
					// VB target again: the C# reserved words get the same KeywordEscaper treatment
					// as the VB keywords above.
					foreach (string keyword in CSharpKeywords)
					{
						for (int index = -1; (index = StringHelper.IndexOf(input, "@" + keyword, index + 1, false)) > -1;)
						{
							string originalKeyword = input.Substring(index + 1, keyword.Length);
							input = KeywordEscaper.ReplaceWithEscapedKeyword(input, index, 1 + keyword.Length, originalKeyword);
						}
					}
				}
				else if (Settings.TargetIsCpp)
				{
					// C++ target: '@' is stripped in front of every word in the lowercase VB
					// keyword set.
					foreach (string keyword in VBnetKeywordsLowerCase)
					{
						input = StringHelper.ReplaceToken(input, "@" + keyword, keyword, true, true);
					}
				}
				else
				{
					// All other targets, including Java and Python, have '@' stripped in front of
					// each C# reserved word.
					foreach (string keyword in CSharpKeywords)
					{
						input = StringHelper.ReplaceToken(input, "@" + keyword, keyword, true, true);
					}
				}

				if (Settings.TargetIsPython)
				{
					// For Python, any "@@" left after the keyword stripping is collapsed to a
					// single "@".
					input = StringHelper.ReplaceText(input, "@@", "@", true, true);
				}
			}
		}

		// Runs on every call, whether or not any '@' was found or replaced above.
		TranslationKeywords.ConvertEscapedKeywords(ref input);
	}

	/// <summary>
	/// These properties return fixed lowercase spellings, e.g. "new" and "null", which are the same
	/// in C# and Java.
	/// </summary>
	internal static string NewKeyword => "new";

	internal static string ReturnKeyword => "return";

	internal static string ThisKeyword => "this";

	internal static string BaseKeyword => "base";

	internal static string TrueKeyword => "true";

	internal static string FalseKeyword => "false";

	internal static string NullKeyword => "null";
}
