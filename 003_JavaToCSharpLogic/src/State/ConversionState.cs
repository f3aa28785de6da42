using System;
using System.Collections.Generic;

// The state of the conversion in progress: the file being converted and the type whose code is being converted.
// The files reach it as ConversionState.Current, CS_ConversionState.Current, ConversionSession.Instance/Current,
// CurrentFile.Instance, TypeData.Current and ProgramInformation.Instance.
internal sealed partial class ConversionState
{
	/// <summary>
	/// Current and Instance both return this one object.
	/// </summary>
	private static readonly ConversionState s_current = new();

	public static ConversionState Current => s_current;
	public static ConversionState Instance => s_current;

	// the original (Java) text of the line being converted
	public static string CurrentLine => global::CurrentLine.Original;

	// the path of the file being converted, null between files
	public static string CurrentFile { get; set; }
	public static bool IsConverting { get; set; }
	public static bool IsConvertingSnippet { get; set; }
	public static bool LicenseRequired { get; set; } = true; // until LicenseInfo.LoadRegistration finds a valid registration

	// ---- the file being converted
	public string PackageName { get; set; } = "";
	public List<string> Imports { get; } = new();
	// package of the "import pkg.*;" line, "" when none
	public string ImportedPackage { get; set; } = "";
	public string NestedPackage { get; set; } = "";
	public List<string> AccessibleClassNames { get; } = new();
	// names declared in the file (types, members and locals) so far
	public List<string> DeclaredNames { get; } = new();
	// the type whose declarations are being converted (the current type of member look-ups)
	public string Declarations => GetEnclosingTypeName();

	// ---- the type being converted
	public string CurrentClassName { get; set; } = "";
	public string CurrentClassFullName { get; set; } = "";
	public int CurrentClassGenericParameterCount { get; set; }
	public TypeCategory Kind => ElvaLin_g2331._g2332.TargetProgBaseClassType == _g160.InterfaceType ? TypeCategory.InterfaceType : TypeCategory.ClassType; // the kind of the type being converted
	public string OuterClassName { get; set; } = "";
	public string OuterClassFullName { get; set; } = "";
	public string OuterTypeName => OuterClassName;
	public string SuperClassFullName { get; set; } = "";
	public string BaseClassName { get; set; } = "";
	// number of qualifiers ("a.b.Base" -> 2) of the base class name as written
	public int BaseClassQualifierCount => BaseClassName.Length == 0 ? 0 : BaseClassName.Split('.').Length - 1;
	public List<string> BaseTypeNames { get; } = new();
	public bool IsInFinalClass { get; set; }
	public bool VirtualNotAllowed { get; set; }
	public bool SuppressLookupCache { get; set; }
	public List<string> CurrentTypeParameters { get; } = new();
	// the types declared in the converted code (ConversionOutput.Current.Types)
	public List<TypeDeclaration> Types { get; } = new();

	// ---- the enclosing type and method of the code being converted
	public string EnclosingTypeName { get; set; } = "";
	public string OriginalEnclosingTypeName { get; set; } = "";
	public string OriginalMethodName { get; set; } = "";

	/// <summary>
	/// Falls back to the current class's full name when no enclosing type is set.
	/// </summary>
	public string GetEnclosingTypeName() => EnclosingTypeName.Length > 0 ? EnclosingTypeName : CurrentClassFullName;

	public bool ContainsName(string name) => DeclaredNames.Contains(name);

	// a method of that name is declared in the converted code
	public bool DeclaresMethod(string name) => JavaToCSharpLogic.TypeMemberData.Current.DeclaresMethod(name);

	// forget the file and types of the last conversion
	public void Reset()
	{
		// Static state (CurrentFile, IsConverting, IsConvertingSnippet, LicenseRequired) is not
		// touched here.
		PackageName = ImportedPackage = NestedPackage = "";
		Imports.Clear();
		AccessibleClassNames.Clear();
		DeclaredNames.Clear();
		Types.Clear();
		CurrentClassName = CurrentClassFullName = OuterClassName = OuterClassFullName = SuperClassFullName = BaseClassName = "";
		EnclosingTypeName = OriginalEnclosingTypeName = OriginalMethodName = "";
		CurrentClassGenericParameterCount = 0;
		BaseTypeNames.Clear();
		IsInFinalClass = VirtualNotAllowed = SuppressLookupCache = false;
		CurrentTypeParameters.Clear();
		// Clears BaseClassMethods and ExternalMethodReplacements.
		ResetMethodData();
	}

	partial void ResetMethodData();

	public void AddTypeParameter(string typeParameter)
	{
		if (!CurrentTypeParameters.Contains(typeParameter))
			CurrentTypeParameters.Add(typeParameter);
	}

	// the same type when the names are equal or one is the other qualified by the file's package or an import
	public bool IsSameType(string typeName, string otherTypeName)
	{
		if (typeName == otherTypeName)
			return true;
		// LastIndexOf returns -1 when there is no dot, so the whole name is used.
		string shortName = typeName.Substring(typeName.LastIndexOf('.') + 1);
		string otherShortName = otherTypeName.Substring(otherTypeName.LastIndexOf('.') + 1);
		if (shortName != otherShortName)
			return false;
		// An unqualified name takes the file's package as its qualifier, so "Foo" and "pkg.Foo"
		// match when PackageName is "pkg".
		string qualifier = typeName.Length > shortName.Length ? typeName.Substring(0, typeName.Length - shortName.Length - 1) : PackageName;
		string otherQualifier = otherTypeName.Length > otherShortName.Length ? otherTypeName.Substring(0, otherTypeName.Length - otherShortName.Length - 1) : PackageName;
		// Otherwise the qualified one of the two must be imported: "List" and "java.util.List"
		// match when "java.util.List" is in Imports.
		return qualifier == otherQualifier || Imports.Contains(shortName.Length == typeName.Length ? otherTypeName : typeName);
	}

	// the run of constant declarations ("static final") in the block that follows startDelimiter
	public bool IndexOfStartOfConstants(string fileContent, string startDelimiter, out int firstConstantIndex, out int lastConstantIndex)
	{
		firstConstantIndex = -1;
		lastConstantIndex = -1;
		if (!FindBlock(fileContent, startDelimiter, out int blockStart, out int blockEnd))
			return false;
		// Scanning starts after the '{', and lines of nested blocks inside it are scanned too.
		int lineStart = blockStart + 1;
		while (lineStart < blockEnd)
		{
			int lineEnd = fileContent.IndexOf('\n', lineStart);
			// The last line is cut at the block's closing brace.
			if (lineEnd == -1 || lineEnd > blockEnd)
				lineEnd = blockEnd;
			string line = fileContent.Substring(lineStart, lineEnd - lineStart).Trim();
			// Both modifier orders count.
			bool isConstant = line.Contains("static final ") || line.Contains("final static ");
			if (isConstant)
			{
				if (firstConstantIndex == -1)
					firstConstantIndex = lineStart;
				// lastConstantIndex is the end of the line (its '\n' or the brace), not its last
				// character.
				lastConstantIndex = lineEnd;
			}
			else if (firstConstantIndex > -1 && line.Length > 0)
				break;
			lineStart = lineEnd + 1;
		}
		return firstConstantIndex > -1;
	}

	// the members of the block that follows startDelimiter: from after its '{' to before its '}'
	public bool IndexOfEntireMembers(string fileContent, string startDelimiter, out int firstMemberIndex, out int lastMemberIndex)
	{
		firstMemberIndex = -1;
		lastMemberIndex = -1;
		// An empty block "{}" (end minus start of 1) gives false.
		if (!FindBlock(fileContent, startDelimiter, out int blockStart, out int blockEnd) || blockEnd - blockStart < 2)
			return false;
		firstMemberIndex = blockStart + 1;
		// Both indexes are inclusive: just after '{' and just before '}'.
		lastMemberIndex = blockEnd - 1;
		return true;
	}

	private static bool FindBlock(string text, string startDelimiter, out int blockStart, out int blockEnd)
	{
		blockEnd = -1;
		// An empty delimiter means the first '{' in the text.
		int delimiterIndex = startDelimiter.Length == 0 ? 0 : text.IndexOf(startDelimiter, StringComparison.Ordinal);
		blockStart = delimiterIndex == -1 ? -1 : text.IndexOf('{', delimiterIndex);
		if (blockStart == -1)
			return false;
		// Braces are counted character by character, so braces inside literals and comments count
		// as well.
		int depth = 0;
		for (int i = blockStart; i < text.Length; i++)
		{
			if (text[i] == '{')
				depth++;
			else if (text[i] == '}' && --depth == 0)
			{
				blockEnd = i;
				return true;
			}
		}
		// An unbalanced block gives false, with blockStart already set.
		return false;
	}
}

// The line being converted: its original and converted text, and during the first pass the full input line and
// the line without its comment (gCurrentInputLine).
internal static class CurrentLine
{
	public static string Original { get; set; } = "";
	public static string Converted { get; set; } = "";
	public static string FullLine { get; set; } = "";
	public static string ExcludingComments { get; set; } = "";
}
