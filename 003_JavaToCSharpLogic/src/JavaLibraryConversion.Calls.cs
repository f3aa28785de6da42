/// <summary>Hands the Java library calls of a statement to their converters: the static calls (System, Objects, Arrays, Optional, Math, Thread, enums ...) and each "variable.method(...)" to the converter of the variable's type.</summary>
internal static partial class JavaLibraryConversion
{
	private static readonly string[] staticClassNames = { "java.util.Objects", "java.util.Optional", "java.lang.Math", "java.lang.Thread" }; // java.util.Arrays: its rules (ExternalMethodsPhase2) read the qualified name

	private static readonly string[] ruleQualifiedNames = { "java.util.Arrays", "java.util.List.of", "java.util.Base64" }; // what ExternalMethodsPhase2 qualifies for its rules to read

	/// <summary>
	/// The order matters. Qualified static class names are shortened first because the converters
	/// match simple names. The qualified rule names are shortened only at the end because
	/// ExternalMethodsPhase2 reads them in qualified form.
	/// </summary>
	public static void ConvertLibraryCalls(ref string line, ConsoleCandidates consoleCandidates)
	{
		foreach (string qualifiedName in staticClassNames) // the converters match the static classes by their imported (simple) names
			line = StringHelper.ReplaceNonMemberWord(line, qualifiedName, qualifiedName.Substring(qualifiedName.LastIndexOf('.') + 1), true, true);
		ExternalMethodsPhase2.TryConvertOtherExpressions(ref line, consoleCandidates, false);
		ConvertVariableMemberCalls(ref line);
		ConversionAndIOExtractedMembers.ConvertStaticClassMethods(ref line, new TokenContext(false, false, StaticImports.ImportsThreadAll));
		foreach (string qualifiedName in ruleQualifiedNames) // a call that no rule converted keeps its written name
			line = StringHelper.ReplaceNonMemberWord(line, qualifiedName, qualifiedName.Substring("java.util.".Length), true, true);
	}

	/// <summary>Each "name." whose name is a field or local variable of a known type: the member call after it goes to the converter of that type.</summary>
	private static void ConvertVariableMemberCalls(ref string line)
	{
		for (int pos = 0; pos < line.Length; pos++)
		{
			char c = line[pos];
			// A backslash skips the next character, so an escaped quote does not end the literal.
			// An unterminated literal runs to the end of the line and ends the scan.
			if (c == '"' || c == '\'')
			{ // skip the literal
				int end = pos + 1;
				while (end < line.Length && line[end] != c)
					end += line[end] == '\\' ? 2 : 1;
				// The loop's increment then steps past the closing quote.
				pos = end;
				continue;
			}
			// Only the start of an identifier counts. A name after another identifier character or
			// after a dot belongs to something else, except "this.name", which is a field of the
			// current type.
			if (!(char.IsLetter(c) || c == '_' || c == '$') || (pos > 0 && (char.IsLetterOrDigit(line[pos - 1]) || line[pos - 1] == '_' || line[pos - 1] == '$' || (line[pos - 1] == '.' && !IsThisQualified(line, pos)))))
				continue;
			int endPos = pos;
			while (endPos < line.Length && (char.IsLetterOrDigit(line[endPos]) || line[endPos] == '_' || line[endPos] == '$'))
				endPos++;
			string name = line.Substring(pos, endPos - pos);
			// A name at the very end of the line has nothing after it to convert, so the type
			// lookup is skipped.
			if (endPos < line.Length && JavaToCSharpLogic.DataTypeHelperClass._g1630(name, out string typeName, out string typeArguments, out string arrayDimensions))
			{
				// For an array the member may follow index expressions, as in "grid[i][j].length".
				if (line[endPos] == '.' || (arrayDimensions.Length > 0 && IsElementMemberAccess(line, endPos)))
				{
					// Arguments are converted first. ConvertCallArguments edits only text after
					// the dot, so endPos still points at the dot.
					ConvertCallArguments(ref line, endPos);
					ConvertMemberCall(ref line, name, typeName, typeArguments, arrayDimensions, ref pos, ref endPos);
				}
				else if (pos > 0 && line[pos - 1] == '(' && StringSearch.MatchesEndingAt(line, line.LastIndexOf('.', pos - 1), "Collections.", false)) // Collections.sort/reverse/max/min(variable): the rule is with the variable's type
					ConvertMemberCall(ref line, name, typeName, typeArguments, arrayDimensions, ref pos, ref endPos);
				else // a value assigned to the variable is adjusted to its declared type (diamond, collection initialization ...)
					new VariableTypeConverter(typeName, typeArguments, arrayDimensions).AdjustAssignment(ref line, ref pos, ref endPos);
			}
			// The converters move pos and endPos past what they rewrote, and with the increment
			// the scan resumes at endPos.
			pos = endPos - 1;
		}
	}

	/// <summary>"[...][...].member" after an array's name: a member of its element (or of a row).</summary>
	private static bool IsElementMemberAccess(string line, int pos)
	{
		// FindClosingBracket gives -1 when no bracket closes. That makes pos 0, which ends the
		// loop and returns false.
		while (pos > 0 && pos < line.Length && line[pos] == '[')
			pos = PatternMatchingHelperMethods.FindClosingBracket(line, pos) + 1;
		// "arr[i].length" and "arr[i][j].x" give true, while "arr[i] = x" gives false.
		return pos > 0 && pos < line.Length && line[pos] == '.';
	}

	/// <summary>"this.name": a field of the current type.</summary>
	private static bool IsThisQualified(string line, int pos) => pos >= 5 && string.CompareOrdinal(line, pos - 5, "this.", 0, 5) == 0 && (pos == 5 || !char.IsLetterOrDigit(line[pos - 6]));

	/// <summary>The calls inside the arguments of ".method(...)" at the dot are converted first, so the method's converter sees (and parenthesizes) converted arguments.</summary>
	private static void ConvertCallArguments(ref string line, int dotIndex)
	{
		int open = dotIndex + 1;
		while (open < line.Length && (char.IsLetterOrDigit(line[open]) || line[open] == '_' || line[open] == '$'))
			open++;
		// Without a '(' after the name this is a field access, not a call, so there is nothing to
		// convert.
		int close = open < line.Length && line[open] == '(' ? PatternMatchingHelperMethods.FindClosingBracket(line, open) : -1;
		if (close == -1)
			return;
		string arguments = line.Substring(open + 1, close - open - 1);
		ConvertVariableMemberCalls(ref arguments);
		// The converted arguments may change length, but only text after the '(' changes, so
		// indexes up to it stay valid.
		line = line.Substring(0, open + 1) + arguments + line.Substring(close);
	}

	private static void ConvertMemberCall(ref string line, string name, string typeName, string typeArguments, string arrayDimensions, ref int pos, ref int endPos)
	{
		// An array is not switched on its element type; its length, indexes and clone() go to the
		// array rules.
		if (arrayDimensions.Length > 0)
		{
			if (!StringsAndArraysMethodIfChain(ref line, name, typeName + arrayDimensions, ref pos, ref endPos))
				VariableDetails_3.FixReference(new VariableDetails_3(typeName, typeName, typeArguments, arrayDimensions), ref line, ref pos, ref endPos); // an element's length and members, clone()
			endPos = pos + name.Length; // the index expressions after the name are read next
			return;
		}
		string fullType = typeName + typeArguments;
		// Each fallback converter runs only while the line is still unchanged, so within a case
		// the first converter that rewrites the call is the last one tried.
		string before = line;
		// Only the simple type name after the last dot is matched, so "java.util.List" and "List"
		// take the same case. Both the Java and the C# names are listed.
		switch (typeName.Substring(typeName.LastIndexOf('.') + 1))
		{
			case "string":
			case "String":
				StringMethodIfChain(ref line, name, ref pos, ref endPos);
				if (line == before)
					StringsAndArraysMethodIfChain(ref line, name, fullType, ref pos, ref endPos);
				break;
			case "StringBuilder":
			case "StringBuffer":
				_g267(ref line, name, pos, endPos);
				break;
			case "List":
			case "IList":
			case "ArrayList":
			case "Vector":
				JavaCollectionMethodsHandler.ConvertListMethods(ref line, name, ref pos, ref endPos, typeArguments, false);
				if (line == before)
					JavaToCSharpLogic.JavaFileProcessing.ConvertListMethodCall(ref line, name, fullType.Replace("System.Nullable<", "Nullable<"), ref pos, ref endPos); // its remove(int) check expects "<Nullable<int>>"
				if (line == before)
					_g219(ref line, name, fullType, pos, endPos);
				if (line == before)
					ArrayListMethodIfChain(ref line, name, fullType, ref pos, ref endPos);
				break;
			case "LinkedList":
			case "Queue":
			case "Deque":
			case "ArrayDeque":
				LinkedListMethodIfChain(ref line, name, ref pos, ref endPos, fullType);
				break;
			case "Stack":
			case "PriorityQueue":
				JavaCollectionMethodsHandler.ConvertStackAndQueueMethods(ref line, name, typeArguments, ref pos, ref endPos);
				break;
			case "Dictionary":
			case "IDictionary":
			case "SortedDictionary":
			case "ConcurrentDictionary":
			case "Map":
			case "HashMap":
			case "TreeMap":
				// The last argument is true only for ConcurrentDictionary.
				JavaCollectionMethodsHandler.ConvertMapMethods(ref line, name, ref pos, ref endPos, false, false, typeName.EndsWith("ConcurrentDictionary"));
				if (line == before)
					MapMethodIfChain(ref line, name, fullType, ref pos, ref endPos);
				break;
			case "ICollection":
			case "ISet":
			case "HashSet":
			case "SortedSet":
			case "Collection":
			case "Set":
				if (!JavaCollectionMethodsHandler.ConvertCollectionAndPriorityQueueMethods(ref line, name, ref pos, ref endPos))
					JavaToCSharpLogic.JavaFileProcessing.ConvertCollectionMethods(ref line, name, ref pos, ref endPos);
				break;
			case "Optional":
			case "OptionalInt":
			case "OptionalLong":
			case "OptionalDouble":
				JavaToCSharpLogic.JavaFileProcessing.ConvertOptionalMethods(ref line, fullType, name, ref pos, ref endPos);
				break;
			case "KeyValuePair":
				Copyright_LorriVik_g271(ref line, endPos);
				break;
			case "DateTime":
			case "Date":
				DateMethodIfChain(ref line, name, ref pos, ref endPos);
				break;
			case "LocalDateTime":
				_g273(ref line, name, pos, endPos);
				break;
			case "BigInteger":
				ConvertBigIntegerMethodCall(ref line, name, ref pos, ref endPos);
				break;
			case "decimal":
			case "BigDecimal":
				ConvertBigDecimalMethodCall(ref line, name, ref pos, ref endPos);
				break;
			case "BitArray":
			case "BitSet":
				_g270(ref line, name, ref pos, ref endPos);
				break;
			case "Type":
			case "Class":
				_g265(ref line, name, ref pos, ref endPos);
				break;
			case "ConstructorInfo":
				ExternalMethodsPhase2.TryConvertNewInstanceMethodCall(ref line, pos, endPos);
				break;
			case "Random":
				ExternalMethodsPhase2.TryConvertRandomClassExpressions(ref line, endPos);
				break;
			case "Thread":
				Copyright_LorriVik_g266(ref line, endPos);
				break;
			case "CountdownEvent":
				_g269(ref line, name, ref pos, ref endPos);
				break;
			case "Guid":
				_g268(ref line, name, ref pos, ref endPos);
				break;
			case "IComparable":
				_g223(ref line, pos, endPos);
				break;
			case "IComparer":
				_g222(ref line, pos, endPos);
				break;
			case "IDisposable":
				Copyright_LorriVik_g221(ref line, endPos);
				break;
			default:
				// Exception types are matched by suffix, so "IOException", "AssertionError" and
				// "Throwable" all take this branch.
				if (typeName.EndsWith("Exception") || typeName.EndsWith("Error") || typeName.EndsWith("Throwable"))
					ExceptionMethodIfChain(ref line, name, ref pos, ref endPos);
				else if (typeName.StartsWith("System.IO."))
				{
					VariableDetails_3.FixReference(new VariableDetails_3(typeName, typeName, typeArguments, arrayDimensions), ref line, ref pos, ref endPos); // readers and writers (isReader/isWriter from the marker type names)
					// The Java IO usage is tried only when the reader and writer rules left the
					// line as it was.
					if (line == before)
						ConversionAndIOExtractedMembers.FindAndConvertAsAppropriateJavaIOClassUsage(ref line, pos, endPos, false);
				}
				break;
		}
	}
}

internal static partial class ConversionAndIOExtractedMembers
{
	/// <summary>The Math, Thread and enum values()/valueOf calls of a statement.</summary>
	public static void ConvertStaticClassMethods(ref string line, TokenContext tokenContext)
	{
		ConvertMathClassMethods(ref line, tokenContext);
		ConvertThreadClassMethods(ref line, tokenContext);
		ConvertValueOfMethodsOnEnums(ref line, false);
	}
}
