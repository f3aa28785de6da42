
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DaldeLio;

/// <summary>The main pass's per-line dispatch: decides which converter each Java line goes to.</summary>
internal sealed partial class _g2119
{
	private static readonly Regex packageDeclaration = new Regex(@"^package\s+(?<name>[\w.]+)\s*;$");
	private static readonly Regex typeHeader = new Regex(@"^(?<modifiers>((public|protected|private|abstract|final|static|sealed|non-sealed|strictfp)\s+)*)(?<kind>class|interface|enum|record)\s+(?<name>\w+)(?<rest>.*)$");
	private static readonly Regex memberHeader = new Regex(@"^(?<modifiers>((public|protected|private|abstract|final|static|synchronized|native|default|strictfp|internal|virtual|override|sealed)\s+)*)(?<typeParameters><[^()]*?>\s*)?(?<type>[\w.$]+\s*(<.*>)?(\s*\[\s*\])*\s+)?(?<name>\w+)\s*\((?<parameters>.*)\)\s*(?<throws>throws\s+[^;{]+?)?\s*(?<semicolon>;)?$");
	private static readonly Regex forEachHeader = new Regex(@"^for\s*\((?<variable>.+?)\s*:\s*(?<collection>.+)\)$");
	private static readonly Regex caseTypePattern = new Regex(@"^(?<case>\s*(case\s+)?)System\.Nullable(?<arguments><\w+>)(?<variable>\s+\w+\s*(:|=>))");
	private static readonly Regex enumLabel = new Regex(@"(?<case>\bcase\s+)(?<labels>\w+)(?=\s*:)|^(?<case>\s*)(?<labels>(?!_\s)\w+(\s+or\s+\w+)*)(?=\s*=>)");
	private static readonly Regex varArgsParameter = new Regex(@"(?<type>[\w.$<>\[\]?]+)\s*\.\.\.\s*(?<name>\w+)\s*$");
	private static readonly HashSet<string> statementKeywords = new HashSet<string> {"if", "while", "for", "switch", "catch", "synchronized", "return", "new", "else", "try", "do", "throw"};
	private const string ChainedConstructorCallNote = "Dorbevo note: chained constructor call";

	private readonly JavaEnumConverter enumConverter = new JavaEnumConverter();
	private readonly List<ImportReplacement> importReplacements = new List<ImportReplacement>();
	private readonly ComponentNames importedNames = new ComponentNames();
	/// <summary>
	/// For each open declaration, the brace depth of its opening brace. Its closing brace must come
	/// back to the same depth.
	/// </summary>
	private readonly Dictionary<CodeBlock, int> blockDepths = new Dictionary<CodeBlock, int>();
	private readonly HashSet<CodeBlock> staticBlocks = new HashSet<CodeBlock>();
	private readonly ConverterCommenter methodContext = new ConverterCommenter();
	private readonly HashSet<string> finalTypes = new HashSet<string>(); // qualified names of the final classes (no virtual methods)
	private CodeBlock enumBlock;
	private int braceDepth;
	private bool fileStarted;
	private bool inBlockComment;
	/// <summary>
	/// Set by an annotation line and cleared by the next header or field line, so it only reaches
	/// the member that follows.
	/// </summary>
	private bool pendingOverride;
	private bool atNamespaceStart;
	private string pendingAttributes = "";

	/// <summary>Converts one Java line of the main pass and appends the C# to the output (or lets a converter do it).</summary>
	public void ElvaLin_g2146(ref string line, List<string> lines, ref int lineIndex, bool isFragment, bool isNested, StringBuilder output, string fileName, bool packageAdded)
	{
		if (!isFragment && !fileStarted)
		{ // first line of a file: converters start afresh (Javadoc comments were converted by the first pass)
			fileStarted = true;
			AnonymousInnerClassConverter.Reset();
			LambdaBlockConverter.Reset();
			line = lines[lineIndex];
			if (line == "ignore")
				return;
		}

		Sharp_Conversion_Logic.Messages.Reset_line_conversion_messages();
		_g5._g8 = line;
		string indent = StringHelper.GetLeadingWhitespace(line);
		string code = line.Trim();

		if (code.Length == 0 && atNamespaceStart)
			return; // no blank lines between the namespace's brace and its first line
		// With &=, the flag survives consecutive import lines (blank lines are skipped above) and
		// is cleared for good at the first other code line.
		atNamespaceStart &= code.StartsWith("import "); // imports mapped to .NET types write nothing

		if (inBlockComment || code.StartsWith("/*"))
		{
			inBlockComment = code.IndexOf("*/", code.StartsWith("/*") ? 2 : 0, StringComparison.Ordinal) == -1;
			output.Append("\r\n" + line);
			return;
		}
		if (code.Length == 0 || code.StartsWith(CommentConstants._g142))
		{
			output.Append("\r\n" + line);
			return;
		}

		// The trailing comment is split off before matching. The header regexes end in $ and would
		// fail on it. It is re-attached by Write.
		CommentConstants._g149(ref line, out string trailingComment);
		code = line.Trim();
		_g5._g7 = code;

		Match package = packageDeclaration.Match(code);
		if (package.Success)
		{
			if (!isFragment)
			{
				ElvaLin_g2331._g2332._g1430 = package.Groups["name"].Value;
				_g2142 = true;
				_g2143 = indent;
				Write(indent + "namespace " + package.Groups["name"].Value, trailingComment, output, indent);
				output.Append("\r\n" + indent + "{");
				// Every later non-blank line is indented one level in advance, because the
				// namespace's braces wrap the rest of the file.
				for (int index = lineIndex + 1; index < lines.Count; index++)
					if (lines[index].Trim().Length > 0 && lines[index] != "ignore")
						lines[index] = _g1932._g1947 + lines[index]; // the namespace's contents are indented
				atNamespaceStart = true;
			}
			// In a fragment the package line is dropped and no namespace is opened.
			return;
		}

		if (code.StartsWith("import ") && code.EndsWith(';'))
		{
			ConvertImport(line, trailingComment, output, indent);
			return;
		}

		if (code == "{")
		{
			braceDepth++;
			// Only the first brace after a declaration is bound to it. The depth recorded here is
			// what CloseBlock compares against.
			if (_g2135.Count > 0 && !blockDepths.ContainsKey(_g2135.Peek()))
			{ // the opening brace of the declaration just converted
				_g2135.Peek().WaitForClosingBrace();
				blockDepths[_g2135.Peek()] = braceDepth;
			}
			Write(line, trailingComment, output, indent);
			return;
		}

		if (code.StartsWith('}'))
		{
			// False means pending classes were inserted and the line index stepped back. Nothing
			// is written and the depth is kept, so this brace is handled again later.
			if (!CloseBlock(line, lines, ref lineIndex, output))
				return;
			braceDepth--;
			// Only text starting with a letter continues as a statement. "})" or "};" are written
			// as they are.
			if (code.Length > 1 && char.IsLetter(code.TrimStart('}').TrimStart().FirstOrDefault()))
				ConvertCode(ref line, lines, lineIndex, output, SourceTools.HeaderKind.MethodLogic); // "} catch (...)", "} while (...);"
			Write(line, trailingComment, output, indent);
			return;
		}

		bool inTypeBody = _g2135.Count > 0 ? _g2135.Peek().BlockType == _g2035.ClassBlock || _g2135.Peek().BlockType == _g2035.EnumBlock : isFragment && !_g2146IsFragment; // a fragment converted as class-level code (no statements)

		if (inTypeBody && code == CSharpConstants._g413 && JavaConstructConversion.ConvertStaticInitializer(ref line, lines, lineIndex))
		{
			PushBlock(_g2035.StaticInitializer, true);
			Write(line, trailingComment, output, indent);
			return;
		}

		if (enumBlock != null && _g2135.Count > 0 && _g2135.Peek() == enumBlock)
		{
			// FindOpeningBracket returning -1 means the final brace has no opening brace on this
			// line, so it closes the enum rather than a constant's body.
			if (code.Length > 1 && code.EndsWith('}') && PatternMatchingHelperMethods.FindOpeningBracket(code, code.Length - 1) == -1)
			{ // "RED, GREEN }": the enum's closing brace goes on a line of its own
				lines.Insert(lineIndex + 1, StringHelper.GetLeadingWhitespace(lines[Math.Max(0, lines.FindLastIndex(lineIndex, text => text.Trim() == "{"))]) + "}");
				line = line.Substring(0, line.LastIndexOf('}')).TrimEnd();
			}
			ConvertEnumBodyLine(ref line, lines, ref lineIndex, output, ref trailingComment, indent);
			return;
		}

		if (line.Contains("@@"))
		{ // annotations become attributes; @Override is kept for the method header that follows
			JavaConstructConversion.ConvertAnnotations(ref line, false, false, out string attributes, out bool isOverride, out _, out _);
			// |= lets an @Override on a line of its own reach the header on a later line.
			pendingOverride |= isOverride;
			if (attributes.Length > 0)
				Write(indent + attributes, "", output, indent);
			code = line.Trim();
			// A line that held only annotations writes nothing more.
			if (code.Length == 0)
				return;
		}

		Match type = typeHeader.Match(code);
		if (type.Success)
		{
			if (ElvaLin_g2141)
			{ // a class declared inside a method
				Sharp_Conversion_Logic.Messages._g1242(Message.LocalClass);
				JavaConstructConversion.CommentOutBlock(lines, lineIndex);
				Write(lines[lineIndex], "", output, indent);
				return;
			}
			if (type.Groups["kind"].Value == "enum")
			{
				SourceTools.HeaderKind lineType = SourceTools.HeaderKind.ClassHeader;
				enumConverter.ConvertEnumHeader(ref line, this, ref lineType);
				// The innermost block after ConvertEnumHeader is taken as the enum's. Lines while
				// it is innermost go to ConvertEnumBodyLine, and its closing brace clears
				// enumBlock.
				enumBlock = _g2135.Peek();
				ConversionStepStatics.ConvertTypes(ref line);
			}
			else
				ConvertTypeHeader(ref line, type);
			Write(line, trailingComment, output, indent);
			return;
		}

		Match member = memberHeader.Match(code);
		// In a type body a header counts only outside a method. Outside every type, it counts only
		// when BlockHelper._g495 accepts the line.
		if (member.Success && IsMemberHeader(member) && (inTypeBody ? !ElvaLin_g2141 : !IsInType() && LorriVik.JavaToCSharpLogic.BlockHelper._g495(line, lines, lineIndex)))
		{
			ConvertMemberHeaderLine(ref line, member, lines, lineIndex, output, ref trailingComment, indent);
			return;
		}

		if (inTypeBody)
		{
			// Any other type-body line drops a pending @Override, so it cannot attach to a later
			// method.
			pendingOverride = false;
			// The leading space lets a line that starts with "static" match.
			ConvertAnonymousInnerClass(ref line, lines, lineIndex, (" " + code).Contains(" static "));
			if (line.TrimEnd().EndsWith(';'))
			{ // field declaration
				if (ElvaLin_g2331._g2332.TargetProgBaseClassType == _g160.InterfaceType) // an interface field is implicitly public static final: a constant
					line = indent + "public static final " + Regex.Replace(line.Trim(), @"^((public|static|final)\s+)*", "");
				ConvertField(ref line);
				ConvertCode(ref line, lines, lineIndex, output, SourceTools.HeaderKind.FieldDeclaration);
			}
			else
			{
				Sharp_Conversion_Logic.Messages._g1242(Message.LineCouldNotBeConverted);
				// A type-body line that is neither a header nor a field is kept only as a comment,
				// with a note.
				line = indent + CommentConstants.GetCommentFromLine(line);
			}
			Write(line, trailingComment, output, indent);
			return;
		}

		// False means the lines were rewritten; nothing is written for this line.
		if (!ConvertStatement(ref line, lines, ref lineIndex, output))
			return;
		Write(line, trailingComment, output, indent);
	}

	/// <summary>Converts a standard method header (with a body).</summary>
	public void _g2150(ref string line, List<string> lines, int lineIndex, List<string> relatedLines, ref string trailingComment)
	{
		ConvertMemberHeader(ref line, relatedLines, SourceTools.HeaderKind.StandardMethodHeader);
		MarkPropertyCandidate(line, JMethodKindEnum.NormalMethod, ref trailingComment);
	}

	/// <summary>Converts a constructor header; a constructor that starts by calling another one is marked for the final pass.</summary>
	public void ElvaLin_g2151(ref string line, List<string> lines, int lineIndex, List<string> relatedLines, ref string trailingComment)
	{
		ConvertMemberHeader(ref line, relatedLines, SourceTools.HeaderKind.ConstructorMethodHeader);
		if (enumBlock != null && _g2135.Count > 0 && _g2135.Peek() == enumBlock && enumConverter.IsConvertingToClass)
			enumConverter.AddConstructorParameters(ref line);

		// NextCodeLine skips blank, "ignore" and comment lines, so a brace and first statement
		// several lines down are still found.
		int braceIndex = NextCodeLine(lines, lineIndex + 1);
		if (braceIndex > -1 && lines[braceIndex].Trim() == "{")
		{
			int firstStatement = NextCodeLine(lines, braceIndex + 1);
			if (firstStatement > -1 && Regex.IsMatch(lines[firstStatement].Trim(), @"^(super|this|base)\s*\("))
				trailingComment = trailingComment.Length > 0 ? trailingComment + " " + ChainedConstructorCallNote : ChainedConstructorCallNote;
		}
	}

	/// <summary>Converts a method header without a body (abstract, interface or native method).</summary>
	public void _g2159(ref string line, List<string> lines, int lineIndex, List<string> relatedLines, ref string trailingComment)
	{
		ConvertMemberHeader(ref line, relatedLines, SourceTools.HeaderKind.StandardMethodHeader);
		// An extern method is never marked as a property candidate.
		line = StringHelper._g1558(line, "native", "extern", false, true);
		if (!line.Contains("extern "))
			MarkPropertyCandidate(line, line.Contains("abstract ") ? JMethodKindEnum.AbstractMethod : JMethodKindEnum.InterfaceMethod, ref trailingComment);
	}

	private void ConvertImport(string line, string trailingComment, StringBuilder output, string indent)
	{
		// "import java.util.List;" gives "java.util.List". lastDot is 9, so the package is
		// "java.util" and the simple name "List".
		string qualifiedName = line.Trim().Substring("import ".Length).TrimEnd(';', ' ');
		int lastDot = qualifiedName.LastIndexOf('.');
		// Static imports are kept out of the file's imports.
		if (!qualifiedName.StartsWith("static "))
			ConversionState.Current.Imports.Add(qualifiedName); // the file's imports (CSharpConversion.RefersToExternallyMappedType: the library-call rules of ExternalMethodsPhase2)
		// Wildcard and static imports have no single type to map.
		if (lastDot > 0 && !qualifiedName.StartsWith("static ") && !qualifiedName.EndsWith(".*"))
		{
			string csharpType = JavaLibraryConversion.GetMappedTypeName(qualifiedName);
			if (csharpType.Length > 0)
			{ // a Java library type with a .NET equivalent: its uses are replaced, no using is needed
				importReplacements.Add(new ImportReplacement(qualifiedName.Substring(0, lastDot), qualifiedName, qualifiedName.Substring(lastDot + 1), csharpType));
				return;
			}
		}

		if (lastDot > 0 && !qualifiedName.StartsWith("static ") && !qualifiedName.EndsWith(".*"))
			KnownNamespaces.Add(qualifiedName); // the imported class (IdentifierHelper.IsImportedTypeName, Imports)
		if (qualifiedName.StartsWith("static ") && JavaLibraryConversion.StaticImports.TryRegisterStaticImport(line.Trim()))
			return; // a static import the converters read (Character.*: isDigit -> char.IsDigit), no using
		ConversionStepStatics.ConvertImport(ref line, _g2137, _g2138, importedNames, out bool skip);
		// ConvertImport may decide on its own that the line writes nothing.
		if (skip || (qualifiedName.StartsWith("java.") && qualifiedName.EndsWith(".*")))
			return; // a Java library package imported whole: its types are converted by name (KnownNamespaces), no using
		// With Options._g2284._g2289 set, using lines are collected in _g2144 instead of being
		// written here.
		if (Options._g2284._g2289 && line.TrimStart().StartsWith("using "))
			_g2144.Add(line.Trim());
		else
			Write(line, trailingComment, output, indent);
	}

	/// <summary>Handles a closing brace: ends the declaration it closes. False when pending anonymous classes were inserted before it (the line comes again).</summary>
	private bool CloseBlock(string line, List<string> lines, ref int lineIndex, StringBuilder output)
	{
		// A brace whose depth differs from the innermost declaration's recorded depth closes an
		// inner statement block, so nothing is popped.
		if (_g2135.Count == 0 || !blockDepths.TryGetValue(_g2135.Peek(), out int depth) || depth != braceDepth)
			return true;

		CodeBlock block = _g2135.Peek();
		int insertionIndex = block.BlockType == _g2035.ClassBlock ? lineIndex - 1 : lineIndex; // before a class's closing brace, after a member's
		StringHelper.SharedText = StringHelper.GetLeadingWhitespace(line) + (block.BlockType == _g2035.ClassBlock ? _g1932._g1947 : ""); // the members' indentation
		// Pending anonymous classes go in at a class's own closing brace, or at the closing brace
		// of a member that sits directly in a class (not an enum).
		if ((block.BlockType == _g2035.ClassBlock || (block.BlockType != _g2035.EnumBlock && _g2135.Count > 1 && _g2135.ToArray()[1].BlockType == _g2035.ClassBlock))
			&& AnonymousInnerClassConverter.InsertPendingClasses(lines, ref insertionIndex) && block.BlockType == _g2035.ClassBlock)
		{
			// Only a class steps back. Its brace is not consumed and its block stays open until
			// the brace comes round again.
			lineIndex--;
			return false;
		}

		if (block == enumBlock)
		{
			if (enumConverter.IsConvertingToClass)
			{
				enumConverter.FinishEnum(output, line, _g2140);
				ElvaLin_g2331._g2332._g1419();
			}
			else
				enumConverter.ResetEnumState();
			enumBlock = null;
		}
		else if (block.BlockType == _g2035.ClassBlock)
			ElvaLin_g2331._g2332._g1419();
		else if ((block.BlockType == _g2035.Constructor || block.BlockType == _g2035.StaticInitializer) && enumBlock != null && enumConverter.IsConvertingToClass && _g2135.Count > 1 && _g2135.ToArray()[1] == enumBlock)
			enumConverter.AppendEnumInitialization(line, output, this);

		// Popped only after the checks above, which need this block to be innermost. The method
		// context is then recomputed for the enclosing block.
		_g2135.Pop();
		blockDepths.Remove(block);
		staticBlocks.Remove(block);
		UpdateMethodContext();
		return true;
	}

	private void ConvertEnumBodyLine(ref string line, List<string> lines, ref int lineIndex, StringBuilder output, ref string trailingComment, string indent)
	{
		List<string> relatedLines = new List<string>();
		int nextLineIndex = lineIndex;
		bool appendedToOutput = false;
		bool skipFurtherConversion = false;
		enumConverter.ConvertEnumLine(ref line, this, lines, lineIndex, ref nextLineIndex, output, relatedLines, "", ref pendingAttributes, ref trailingComment, ref appendedToOutput, ref skipFurtherConversion, out SourceTools.HeaderKind lineType);
		// The enum converter may consume following lines. The index only moves forward.
		lineIndex = Math.Max(lineIndex, nextLineIndex);
		if (appendedToOutput)
		{
			// The converter wrote the line itself, so the pending attributes were used.
			pendingAttributes = "";
			Sharp_Conversion_Logic.Messages.Display_messages(output, indent);
			return;
		}

		foreach (string relatedLine in relatedLines)
			Write(relatedLine, "", output, indent);
		if (enumConverter.IsConvertingToClass && lineType == SourceTools.HeaderKind.FieldDeclaration)
		{ // as a class's field: modifiers, then its types and initializer
			ConvertField(ref line);
			ConvertCode(ref line, lines, lineIndex, output, SourceTools.HeaderKind.FieldDeclaration);
		}
		if (enumConverter.IsConvertingToClass && (lineType == SourceTools.HeaderKind.StandardMethodHeader || lineType == SourceTools.HeaderKind.ConstructorMethodHeader) && !line.TrimEnd().EndsWith(';'))
			PushBlock(lineType == SourceTools.HeaderKind.ConstructorMethodHeader ? _g2035.Constructor : _g2035.Method, StringHelper._g1565(line, CSharpConstants._g413, 0, true) > -1);
		Write(line, trailingComment, output, indent);
	}

	private void ConvertTypeHeader(ref string line, Match header)
	{
		string indent = StringHelper.GetLeadingWhitespace(line);
		string kind = header.Groups["kind"].Value;
		string name = header.Groups["name"].Value;
		string rest = header.Groups["rest"].Value.Trim();

		string typeParameters = "";
		// Type parameters are split off first so that a bound such as "<T extends Number> extends
		// Base" is not read as the base. rest becomes "extends Base".
		if (rest.StartsWith('<'))
		{
			int closing = PatternMatchingHelperMethods._g130(rest, 0);
			if (closing > -1)
			{
				typeParameters = rest.Substring(0, closing + 1);
				rest = rest.Substring(closing + 1).Trim();
			}
		}

		string components = "";
		if (kind == "record" && rest.StartsWith('(') && PatternMatchingHelperMethods.FindClosingBracket(rest, 0) > 0)
		{ // a record's components: its C# primary constructor
			// For "(int x, int y) implements I", components is "(int x, int y)" and rest is
			// "implements I".
			components = rest.Substring(0, PatternMatchingHelperMethods.FindClosingBracket(rest, 0) + 1);
			rest = rest.Substring(components.Length).Trim();
		}

		Match clauses = Regex.Match(rest, @"^(extends\s+(?<extends>.+?))?\s*(implements\s+(?<implements>.+?))?\s*(permits\s+.+?)?\s*$");
		string extendsList = clauses.Groups["extends"].Value.Trim();
		string bases = extendsList;
		if (clauses.Groups["implements"].Value.Trim().Length > 0)
			bases += (bases.Length > 0 ? ", " : "") + clauses.Groups["implements"].Value.Trim();

		string modifiers = " " + header.Groups["modifiers"].Value;
		// Modifiers are padded with spaces so only whole words are replaced. Java's "sealed" is
		// removed before "final" becomes "sealed", so the converted one survives.
		foreach (string javaOnly in new[] {"static", "strictfp", "non-sealed", "sealed"})
			modifiers = modifiers.Replace(" " + javaOnly + " ", " ");
		modifiers = modifiers.Replace(" final ", " sealed ").TrimStart();

		// A record becomes "record class". Without a class-header converter, the line stays as
		// built here.
		line = indent + modifiers + (kind == "record" ? "record class" : kind) + " " + name + typeParameters + components + (bases.Length > 0 ? " : " + bases : "");
		// A header with "permits" skips the class and interface header converters.
		if (kind == "class" && !rest.Contains("permits"))
		{ // the class header converter: modifiers, 'extends', 'implements' (Serializable becomes an attribute)
			string classHeader = header.Groups["modifiers"].Value + "class " + name + " " + rest; // type parameters apart: their "extends" is a bound
			List<string> implementedTypes = new List<string>();
			JavaToCSharpLogic.ClassHeaderConversion.ProcessClassHeader(ref classHeader, implementedTypes, out string convertedBase, out bool isSerializable, out _, out _);
			// The converted base comes first, then the implemented types, with empty parts
			// dropped. An empty base with ["IComparable"] gives " : IComparable".
			line = indent + (isSerializable ? "[Serializable]\r\n" + indent : "") + classHeader.TrimEnd() + typeParameters + (convertedBase.Length + implementedTypes.Count > 0 ? " : " + string.Join(", ", new[] {convertedBase}.Concat(implementedTypes).Where(part => part.Length > 0)) : "");
		}
		else if (kind == "interface" && !rest.Contains("permits"))
		{ // the interface header converter: modifiers, 'extends' (Serializable dropped)
			string interfaceHeader = header.Groups["modifiers"].Value + "interface " + name + " " + rest;
			JavaToCSharpLogic.ClassHeaderConversion.ProcessInterfaceHeader(ref interfaceHeader, out string extendedTypes);
			line = indent + interfaceHeader.TrimEnd() + typeParameters + (extendedTypes.Length > 0 ? " : " + extendedTypes : "");
		}
		else
			ConversionStepStatics._g2195(ref line, true); // package access -> internal
		if (components.Length > 0)
			JavaLibraryConversion.ConvertJavaTypeNames(ref line);
		List<string> constraints = null;
		ConversionStepStatics.ConvertGenerics(ref line, ref constraints);
		if (constraints != null)
			line += " " + string.Join(" ", constraints);
		ConversionStepStatics.ConvertTypes(ref line);
		JavaLibraryConversion.ConvertJavaTypeNames(ref line); // base types and constraints through the mapping table (Comparable -> System.IComparable)
		ApplyImportReplacements(ref line);

		PushBlock(_g2035.ClassBlock, false);
		// Empty name parts are dropped: with an empty _g1425 and "Foo", the key is "Foo".
		if ((" " + header.Groups["modifiers"].Value).Contains(" final "))
			finalTypes.Add(string.Join(".", new[] {ElvaLin_g2331._g2332._g1425, name}.Where(part => part.Length > 0)));
		// An interface, or an extends list with several names, has no single base class.
		string baseType = kind == "interface" || extendsList.Contains(',') ? "" : extendsList;
		ElvaLin_g2331._g2332._g1455(name, typeParameters, baseType, kind == "interface" ? _g160.InterfaceType : _g160.ClassType);
	}

	private void ConvertMemberHeaderLine(ref string line, Match member, List<string> lines, int lineIndex, StringBuilder output, ref string trailingComment, string indent)
	{
		bool hasBody = !member.Groups["semicolon"].Success;
		// Only a constructor lacks a return type. IsMemberHeader has already checked its name.
		bool isConstructor = member.Groups["type"].Value.Length == 0;
		bool isStatic = (" " + member.Groups["modifiers"].Value).Contains(" static ");
		List<string> relatedLines = new List<string>();
		// EnterMethod comes before GatherMethodParameters so the parameters are added as locals of
		// this method.
		TypeRegistry.Current.EnterMethod(ElvaLin_g2331._g2332._g1424(), member.Groups["name"].Value); // the locals in scope are this method's
		JavaToCSharpLogic.DataTypeHelperClass.ClearCache(); // the types found for the last method's locals
		GatherMethodParameters(line, isConstructor);
		if (!hasBody)
			_g2159(ref line, lines, lineIndex, relatedLines, ref trailingComment);
		else if (isConstructor)
			ElvaLin_g2151(ref line, lines, lineIndex, relatedLines, ref trailingComment);
		else
			_g2150(ref line, lines, lineIndex, relatedLines, ref trailingComment);
		ConversionStepStatics.ConvertTypes(ref line);

		foreach (string relatedLine in relatedLines)
			Write(relatedLine, "", output, indent);
		if (!hasBody)
		{
			Write(line, trailingComment, output, indent);
			return;
		}

		CodeBlock block = PushBlock(isConstructor ? _g2035.Constructor : _g2035.Method, isStatic);
		CustomExternalTypeReplacer.Replace(ref line); // as Write does
		_g2140.ElvaLin_g626(ref line);
		// Notes are written before the header, because the header goes through the block rather
		// than Write.
		Sharp_Conversion_Logic.Messages.Display_messages(output, indent);
		block.WriteLine(line, lines, lineIndex, output, ref trailingComment, true);
	}

	/// <summary>Modifiers, parameters and throws clause of a method or constructor header.</summary>
	private void ConvertMemberHeader(ref string line, List<string> relatedLines, SourceTools.HeaderKind lineType)
	{
		string indent = StringHelper.GetLeadingWhitespace(line);
		if (line.Contains("@@"))
		{
			JavaConstructConversion.ConvertAnnotations(ref line, false, false, out string attributes, out bool isOverride, out _, out _);
			pendingOverride |= isOverride;
			if (attributes.Length > 0)
				relatedLines.Add(indent + attributes);
		}

		// Matched again after annotations were removed from the line.
		Match header = memberHeader.Match(line.Trim());
		if (!header.Success)
			return;

		if (header.Groups["throws"].Success)
			Sharp_Conversion_Logic.Messages._g1242(Message.MethodThrowsClause);

		string parameters = header.Groups["parameters"].Value;
		if (Regex.IsMatch(parameters, @"\bfinal\s+"))
		{
			Sharp_Conversion_Logic.Messages._g1242(Message.FinalParameter);
			parameters = Regex.Replace(parameters, @"\bfinal\s+", "");
		}
		// "String... args" becomes "params String[] args". A vararg must be the last parameter.
		parameters = varArgsParameter.Replace(parameters, "params ${type}[] ${name}");

		string modifiers = " " + header.Groups["modifiers"].Value;
		if (pendingOverride && lineType == SourceTools.HeaderKind.StandardMethodHeader && (ElvaLin_g2331._g2332._g1449.Length > 0 || ElvaLin_g2331._g2332._g1424().Length == 0)) // override is for a base class's method, not an interface's (a snippet's method keeps it)
			modifiers += "override ";
		// Cleared after every header so an @Override never carries over to the next member.
		pendingOverride = false;
		if (ElvaLin_g2331._g2332.TargetProgBaseClassType != _g160.InterfaceType)
		{ // the modifier rules: package access -> internal; a method with a body is virtual unless final, static or private
			ConversionStepStatics._g2195(ref modifiers, true);
			ConversionState.Instance.VirtualNotAllowed = ElvaLin_g2331._g2332._g1424().Contains("AnonymousInnerClass");
			ConversionState.Instance.IsInFinalClass = finalTypes.Contains(ElvaLin_g2331._g2332._g1425) || (enumBlock != null && _g2135.Count > 0 && _g2135.Peek() == enumBlock); // an enum class is sealed
			CurrentLine.Original = line.Trim();
			// Only static methods without a body, or any non-standard header, skip the
			// virtual/sealed rules.
			if (lineType == SourceTools.HeaderKind.StandardMethodHeader && !header.Groups["semicolon"].Success && !(" " + modifiers + " ").Contains(" static "))
				Java_Member_Method.Convert_Method_Modifiers(ref modifiers, header.Groups["name"].Value, false);
			// Padded again so the removal loop below also matches the first and last modifier.
			modifiers = " " + modifiers.Trim() + " ";
		}
		foreach (string javaOnly in new[] {"final", "default", "strictfp", "synchronized"})
			modifiers = modifiers.Replace(" " + javaOnly + " ", " ");
		modifiers = modifiers.TrimStart();

		string returnType = header.Groups["type"].Value;
		string name = header.Groups["name"].Value;
		// "main" becomes "Main" only when it is static and returns CSharpConstants._g597.
		if (name == "main" && modifiers.Contains("static ") && returnType.Trim() == CSharpConstants._g597)
			name = "Main";

		// The type group includes its trailing whitespace, so no space is added. For a constructor
		// it is empty.
		line = indent + modifiers + returnType + name + header.Groups["typeParameters"].Value.Trim() + "(" + parameters + ")";
		List<string> constraints = null;
		ConversionStepStatics.ConvertGenerics(ref line, ref constraints);
		if (constraints != null)
			line += " " + string.Join(" ", constraints);
		// The semicolon is added after the constraints, so a where clause stays before it.
		if (header.Groups["semicolon"].Success)
			line += ";";

		JavaLibraryConversion._g209(ref line, lineType);
		JavaLibraryConversion.ConvertJavaTypeNames(ref line);
		JavaToCSharpLogic.JavaFileProcessing.ConvertOptionalTypes(ref line); // Optional of a value type -> Nullable
		ApplyImportReplacements(ref line);
	}

	/// <summary>A field declaration goes to the field converter (modifiers, const/readonly, initializers).</summary>
	private static void ConvertField(ref string line) =>
		JavaToCSharpLogic.JavaTypeMember.ProcessFieldOrPropertyNonStatic(ref line, ElvaLin_g2331._g2332._g1424(), JavaToCSharpLogic.JavaTypeMemberProcessType.Unknown, null, false, false, new List<string>(), ElvaLin_g2331._g2332._g1430, out _, null, null);

	/// <summary>A statement line: anonymous inner classes, lambda blocks, loops and switch expressions go to their converters. False when the lines were rewritten and the loop goes back.</summary>
	private bool ConvertStatement(ref string line, List<string> lines, ref int lineIndex, StringBuilder output)
	{
		string indent = StringHelper.GetLeadingWhitespace(line);

		ConvertAnonymousInnerClass(ref line, lines, lineIndex, _g2139);

		int currentIndex = lineIndex;
		LambdaBlockConverter.ExtractLambdaBlocks(ref line, lines, lineIndex, ref currentIndex, this, output);
		LambdaBlockConverter.ConvertLambdaParameters(ref line, this);

		string code = line.Trim();
		// A rewritten switch expression changes the lines, so this line is not written and the
		// loop goes back.
		if (StringHelper._g1565(code, CSharpConstants._g587, 1, true) > 0 && JavaConstructConversion.TryConvertSwitchExpression(ref line, lines, ref lineIndex, out _))
			return false;

		Match forEach = forEachHeader.Match(code);
		// A for header containing ';' is a counted loop, not a foreach. "for (String s : list)"
		// becomes "foreach (String s in list)".
		if (forEach.Success && !code.Contains(';'))
			line = indent + "foreach (" + forEach.Groups["variable"].Value.Trim() + " in " + forEach.Groups["collection"].Value.Trim() + ")";
		else if (Regex.IsMatch(code, @"^for\s*\("))
			IteratorLoopConverter.ConvertForLoop(ref line, lines, lineIndex);
		else if (Regex.IsMatch(code, @"^while\s*\("))
			IteratorLoopConverter.ConvertWhileLoop(ref line, lines, lineIndex);
		else if (Regex.IsMatch(code, @"^synchronized\s*\("))
			line = indent + "lock" + code.Substring("synchronized".Length);
		else if (Regex.IsMatch(code, @"^catch\s*\("))
			GatherMethodParameters(code, false, true);
		else if (Regex.IsMatch(code, @"^switch\s*\(") && NextCodeLineOpensBlock(lines, lineIndex + 1))
			PushBlock(_g2035.SwitchBlock, false).CheckEnumSwitch(ref line); // the enum type of the subject, for the labels
		else if (code.EndsWith(" switch") && NextCodeLineOpensBlock(lines, lineIndex + 1))
		{ // "x = subject switch": a switch expression's arms
			// The subject is the expression before " switch", wrapped like a switch statement's
			// header for CheckEnumSwitch.
			string subject = "switch (" + _g1688._g1753(code, code.Length - " switch".Length, Copyright_LorriVik_g1686.None) + ")";
			PushBlock(_g2035.SwitchBlock, false).CheckEnumSwitch(ref subject);
		}
		else if (_g2135.Count > 0 && _g2135.Peek().EnumTypeName.Length > 0)
			QualifyEnumLabels(ref line, _g2135.Peek().EnumTypeName);

		ConvertCode(ref line, lines, lineIndex, output, SourceTools.HeaderKind.MethodLogic);
		return true;
	}

	/// <summary>The enum constants of a case label or switch expression arm, qualified by the subject's type (CodeBlock.CheckEnumSwitch) as named from the current type.</summary>
	private static void QualifyEnumLabels(ref string line, string enumType)
	{
		string scope = ElvaLin_g2331._g2332._g1433.Length > 0 ? ElvaLin_g2331._g2332._g1433 + "." : "";
		// The scope is shortened one segment at a time until it prefixes the enum type. From
		// "a.b.Outer." and "a.b.Color" it becomes "a.b.", giving "Color.RED".
		while (scope.Length > 0 && !enumType.StartsWith(scope))
			scope = scope.Substring(0, scope.LastIndexOf('.', scope.Length - 2) + 1);
		// "or" is excluded, so "RED or GREEN" becomes "Color.RED or Color.GREEN". The pattern
		// skips a "_" discard arm.
		line = enumLabel.Replace(line, match => match.Groups["case"].Value + Regex.Replace(match.Groups["labels"].Value, @"\b(?!or\b)\w+\b", enumType.Substring(scope.Length) + ".$0"));
	}

	/// <summary>An anonymous inner class created on the line becomes a nested class (inserted later) and its instantiation.</summary>
	private static void ConvertAnonymousInnerClass(ref string line, List<string> lines, int lineIndex, bool isStaticContext)
	{
		if (AnonymousInnerClassConverter.IsAnonymousInnerClassCreation(line, lines, lineIndex, out string baseTypeName, out string genericArguments, out int newKeywordIndex, out int openingBraceIndex, out int closingBraceIndex)
			&& !AnonymousInnerClassConverter.ConvertAnonymousInnerClass(ref line, ElvaLin_g2331._g2332._g1415 > 0, isStaticContext, baseTypeName, genericArguments, lines, openingBraceIndex, newKeywordIndex, closingBraceIndex))
			Sharp_Conversion_Logic.Messages._g1242(Message.AnonymousInnerClassCouldNotBeConverted);
	}

	/// <summary>Expressions of a statement or field initializer: 'final' locals, array initializers, substring, instanceof, Java library calls and types.</summary>
	private void ConvertCode(ref string line, List<string> lines, int lineIndex, StringBuilder output, SourceTools.HeaderKind lineType)
	{
		int finalIndex;
		// The search restarts from the start each time because every removal shifts the indices.
		// The spaces after the keyword are removed with it.
		while ((finalIndex = StringHelper._g1565(line, CSharpConstants._g560, 0, true)) > -1)
		{ // 'final' locals and catch parameters
			int end = finalIndex + CSharpConstants._g560.Length;
			while (end < line.Length && line[end] == ' ')
				end++;
			line = line.Remove(finalIndex, end - finalIndex);
		}
		Source.Convert.DeclarationRegistry._g2332.RenameConflictingMemberUses(ref line, ElvaLin_g2331._g2332._g1424(), _g2139); // fields renamed for a name conflict
		Source.Convert.DeclarationRegistry._g2332.ConvertPropertyAccessorUses(ref line, ElvaLin_g2331._g2332._g1424()); // calls of getters and setters (now properties) on variables of a type declared in the file
		if (lineType == SourceTools.HeaderKind.MethodLogic)
			InheritedCollectionMethods.QualifyInheritedMethods(ref line, ElvaLin_g2331._g2332._g1449.Split('<')[0]); // calls of methods inherited from a Java collection base type
		if (lineType == SourceTools.HeaderKind.MethodLogic)
			AdjustParameterAssignments(ref line); // assignments to the method's parameters
		JavaConstructConversion.ConvertArrayInitializers(ref line);
		JavaConstructConversion.ConvertSubstringCalls(ref line, output, lines, lineIndex, this);
		ConversionStepStatics.ConvertInstanceOf(ref line, methodContext); // pattern variables: recorded as locals, a wrapper type unwrapped
		line = caseTypePattern.Replace(line, match => match.Groups["case"].Value + JavaConverter.ConvertGenericArgument(match.Groups["arguments"].Value) + match.Groups["variable"].Value); // a type pattern of a case label or switch expression arm, as instanceof's
		JavaLibraryConversion._g204(ref line);
		JavaLibraryConversion.ConvertCharacterMethods(ref line);
		JavaLibraryConversion._g209(ref line, lineType);
		JavaLibraryConversion._g210(ref line);
		JavaLibraryConversion._g213(ref line);
		JavaLibraryConversion._g214(ref line);
		JavaLibraryConversion.Copyright_LorriVik_g216(ref line);
		JavaLibraryConversion.ConvertStreams(ref line);
		JavaLibraryConversion.ConvertLibraryCalls(ref line, new ConsoleCandidates(JavaLibraryConversion.StaticImports.ImportsSystemAll, JavaLibraryConversion.StaticImports.ImportsSystemOut, JavaLibraryConversion.StaticImports.ImportsSystemErr, JavaLibraryConversion.StaticImports.ImportsSystemIn)); // unqualified out/err/in after their "import static"
		JavaLibraryConversion.ConvertClassLiterals(ref line);
		JavaLibraryConversion.ConvertReflectionCalls(ref line);
		JavaLibraryConversion.ConvertJavaTypeNames(ref line);
		JavaToCSharpLogic.JavaFileProcessing.ConvertOptionalTypes(ref line);
		line = StringHelper._g1558(line, "super", CSharpConstants._g545, false, true);
		MemberReplacements.ReplaceAllConstructorCalls(ref line); // the options' member replacements (ClassRegistry.Members)
		MemberReplacements.ReplaceAllStaticUsages(ref line, lines, lineIndex);
		ReplaceInstanceMembers(ref line);
		ConversionStepStatics.ConvertTypes(ref line);
		ApplyImportReplacements(ref line);
	}

	/// <summary>"variable.member": the options' replacements of the variable type's instance members (CustomExternalTypeReplacer).</summary>
	private static void ReplaceInstanceMembers(ref string line)
	{
		int dotIndex = -1;
		// The search resumes after the previous dot. With no member replacements configured, the
		// loop never runs.
		while (ClassRegistry.Members.Count > 0 && (dotIndex = StringHelper._g1562(line, '.', dotIndex + 1)) > -1)
		{
			string instance = _g1688._g1753(line, dotIndex, Copyright_LorriVik_g1686.None);
			_g422 instanceType = instance.Length == 0 ? null : MemberReferenceMatcher.ResolveQualifierType(instance, out _);
			// dotIndex has already advanced, so an unresolved qualifier is simply passed over.
			if (instanceType == null)
				continue;
			ConversionSession.Current.ExternalMethodReplacements.Clear(); // the replacements of this instance's type only
			CustomExternalTypeReplacer.ReplaceMembers(instanceType.Copyright_LorriVik_g401, instanceType._g423);
			CustomExternalTypeReplacer.ApplyMethodReplacements(ref line, ref instance, dotIndex - instance.Length, false);
		}
	}

	private void ApplyImportReplacements(ref string line)
	{
		foreach (ImportReplacement replacement in importReplacements)
			replacement.ApplyReplacement(ref line);
	}

	/// <summary>Appends a converted line: notes first, then the line with its lambda blocks and text blocks restored.</summary>
	private void Write(string line, string trailingComment, StringBuilder output, string indent)
	{
		CustomExternalTypeReplacer.Replace(ref line); // the options' type replacements
		_g2140.ElvaLin_g626(ref line);
		Sharp_Conversion_Logic.Messages.Display_messages(output, indent);
		// A line with neither lambda tokens nor text blocks is appended as it is.
		if (!LambdaBlockConverter.ExpandLambdaTokens(ref line, output, this) && !JavaToCSharp.CleanupPass.RestoreTextBlocks(line, output))
			output.Append("\r\n" + line);
		if (trailingComment.Length > 0)
			output.Append(" " + CommentConstants._g142 + trailingComment);
	}

	private CodeBlock PushBlock(_g2035 blockType, bool isStatic)
	{
		CodeBlock block = new CodeBlock(blockType, this);
		_g2135.Push(block);
		// A static initializer is always a static context, whatever isStatic says.
		if (isStatic || blockType == _g2035.StaticInitializer)
			staticBlocks.Add(block);
		UpdateMethodContext();
		return block;
	}

	/// <summary>Whether the innermost declaration is a method body (_g2141) and whether it is static (_g2139).</summary>
	private void UpdateMethodContext()
	{
		ElvaLin_g2141 = false;
		_g2139 = false;
		foreach (CodeBlock block in _g2135)
		{
			// If a type block is met before any method-like block (a class nested in a method),
			// both flags stay false.
			if (block.BlockType == _g2035.ClassBlock || block.BlockType == _g2035.EnumBlock)
				return;
			if (block.BlockType == _g2035.Method || block.BlockType == _g2035.Constructor || block.BlockType == _g2035.StaticInitializer)
			{
				ElvaLin_g2141 = true;
				_g2139 = staticBlocks.Contains(block);
				return;
			}
		}
	}

	private bool IsInType()
	{
		foreach (CodeBlock block in _g2135)
		{
			if (block.BlockType == _g2035.ClassBlock || block.BlockType == _g2035.EnumBlock)
				return true;
		}
		return false;
	}

	/// <summary>A method header has a return type and is no statement keyword; a constructor is named after its type.</summary>
	private static bool IsMemberHeader(Match member)
	{
		string name = member.Groups["name"].Value;
		// "return foo(x);" reads as type "return" and "if (x)" as name "if". Both are rejected.
		if (statementKeywords.Contains(name) || statementKeywords.Contains(member.Groups["type"].Value.Trim()))
			return false;
		// Without a return type, only a name equal to ElvaLin_g2331._g2332._g1424() counts, so a
		// plain call "foo(x);" is not taken as a constructor.
		return member.Groups["type"].Value.Length > 0 || name == ElvaLin_g2331._g2332._g1424();
	}

	// the next code line is the "{" of a block
	private static bool NextCodeLineOpensBlock(List<string> lines, int startIndex) => NextCodeLine(lines, startIndex) is int index && index > -1 && lines[index].Trim() == "{";

	private static int NextCodeLine(List<string> lines, int startIndex)
	{
		for (int index = startIndex; index < lines.Count; index++)
		{
			string text = lines[index].Trim();
			if (text.Length > 0 && text != "ignore" && !text.StartsWith(CommentConstants._g142))
				return index;
		}
		return -1;
	}
}

internal sealed partial class _g619
{
	private readonly CSTranslator translator = new CSTranslator();

	/// <summary>With the option to add using statements, the known .NET types in a generated line lose their namespace (CSTranslator), which is recorded for a using.</summary>
	public void ElvaLin_g626(ref string line)
	{
		// With the option off, lines keep their qualified names and no namespaces are recorded.
		if (!Options._g2284.ElvaLin_g2301)
			return;
		translator.UpdateNamespaceInfo(ref line);
		foreach (string namespaceName in translator.NamespaceImports)
			_g628.Add(namespaceName);
	}
}

public static partial class MainPass
{
}
