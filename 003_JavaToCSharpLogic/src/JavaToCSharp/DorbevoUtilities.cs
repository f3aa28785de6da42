/*
 * Static helpers used across the conversion: tag extraction, name normalization, line numbering,
 * indentation, temporary names, Unicode cleanup, pass labels, list comparison, key-format checks
 * and command-line help text. Many results depend on shared settings read at call time:
 * Options.Current for the indent size, the Product flags for source and target language, and
 * ConversionState.Current for names already taken. Two static fields carry state between calls.
 * The indent string is cached on first read until SetIndent replaces it, and the temp-name counter
 * only goes back to zero through ResetUniqueTempVariableCounter. The global alias lets every file
 * in the project reach the class as Formatting.
 */
global using Formatting = JavaToCSharp.ConversionUtilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace JavaToCSharp {
using System.Linq;

public static class ConversionUtilities
{
	/// <summary>
	/// IsValidKeyFormat requires this exact length before it looks at any position, since it
	/// indexes positions 0 through 14.
	/// </summary>
	private const int KeyLength = 15;
	public const string IgnoreMarker = "ignore";
	public const string TempFlagPrefix = "DorbevoTempFlag_";
	public const string GlobalScopeName = "DorbevoGlobalScope";
	public const int MaxCount = 100;
	public const string DoubleSpace = "  ";
	/// <summary>
	/// Cached indent text; it stays null until Indent is first read or SetIndent runs.
	/// </summary>
	private static string _indent;
	/// <summary>
	/// Shared by every UniqueTempVariableName call and only rises between resets, so a suffix is
	/// not handed out twice in that span.
	/// </summary>
	private static int _uniqueIdCounter = 0;

	/// <summary>
	/// <para>Returns the text between the opening and closing tag of the given name,
	/// provided the opening tag is found before the limit; otherwise an empty string.</para>
	/// </summary>
	public static string GetTagContent(string text, string tagName, int startIndex, int limit)
	{
		int i = StringFunctions.IndexOfOrdinal(text, "<" + tagName + ">", startIndex);

		// The limit bounds only where the opening tag may start; the content itself may run past
		// it.
		if (i > -1 && i < limit)
		{
			// The closing tag is searched from the opening tag's position, so the first closing
			// tag after it ends the content.
			int j = StringFunctions.IndexOfOrdinal(text, "</" + tagName + ">", i);
			if (j == -1)
			{
				return "";
			}

			// Example: text "<a>xy</a>", tag "a", startIndex 0, limit 1 gives i = 0, j = 5, start
			// = 3 and returns "xy".
			int start = i + ("<" + tagName + ">").Length;
			return text.Substring(start, j - start);
		}
		else
		{
			return "";
		}
	}

	/// <summary>
	/// <para>Converts to lower case, converts space and dash (hyphen) to underscore,</para>
	/// <para>plus and hash to words, removes apostrophes and converts double colon to a single period.</para>
	/// </summary>
	public static string NormalizeName(string name)
	{
		// Lower-casing runs first and "::" is replaced last. Example: "C++ Name::X-y" becomes "c++
		// name::x-y", then "c++_name::x_y", then "cplusplus_name::x_y", then "cplusplus_name.x_y".
		return name.ToLower().Replace(' ', '_').Replace('-', '_').Replace("+", "plus").Replace("#", "sharp").Replace("'", "").Replace("::", ".");
	}

	public static bool IsStoreApp
	{
		get
		{
				// True when the running executable lies under the Windows store app folder.
				// String.Contains(string) is ordinal, so the match is case-sensitive.
				return System.Environment.ProcessPath.Contains(@"Program Files\WindowsApps\");
		}
	}

	public static string AddLineNumbers(string text)
	{
		System.Text.StringBuilder newFileOutput = new System.Text.StringBuilder(text.Length);
		List<string> fileLines = TextFunctions.SplitLines(text);

		int lineNumberPadding = 3 + (int)Math.Floor(Math.Log10(fileLines.Count) + 1);

		for (int i = 0; i < fileLines.Count; i++)
		{
			// Cancelling discards the partial output and returns the input unchanged.
			if (AppCore.CancelRequested)
			{
				return text;
			}

			newFileOutput.Append((i + 1).ToString().PadRight(lineNumberPadding));
			newFileOutput.Append(fileLines[i]);

			// make sure the line ends with a carriage return
			if (!fileLines[i].EndsWith('\r'))
			{
				// Output lines are separated by '\r' alone. A line that already ends in '\r' does
				// not get a second one.
				newFileOutput.Append('\r');
			}
		}

		return newFileOutput.ToString();
	}

	public static bool ContainsIgnoreCase(List<string> values, string value)
	{
		// A linear scan; an empty list gives false.
		foreach (var item in values)
		{
			if (StringFunctions.EqualsIgnoreCase(item, value))
			{
				return true;
			}
		}

		return false;
	}

	public static string GetQualifier(string expression)
	{
		string withoutAssignment;
		// Everything after the returned assignment operator is treated as the right-hand side.
		int indexOfLastEqualsSign = StringFunctions.IndexOfAssignmentOperator(expression, -1);
		if (indexOfLastEqualsSign > -1)
		{
			// Only a found right-hand side is trimmed; without an assignment, the expression is
			// used as it stands.
			withoutAssignment = expression[(indexOfLastEqualsSign + 1)..].Trim();
		}
		else
		{
			withoutAssignment = expression;
		}

		int indexOfLastPeriod = withoutAssignment.LastIndexOf('.');
		if (indexOfLastPeriod > -1)
		{
			// Cuts at the last period. Example: "x = a.b.c" gives "a.b.c" and then "a.b"; text
			// with no period comes back whole.
			return withoutAssignment[..indexOfLastPeriod];
		}

		return withoutAssignment;
	}

	public static string Indent
	{
		get
		{
			// Built once from Options.Current.IndentSize. Later changes to that option are not
			// seen until SetIndent replaces the cache.
			if (_indent == null)
			{
				_indent = Spaces(Options.Current.IndentSize);
			}

			return _indent;
		}
		private set
		{
			_indent = value;
		}
	}

	internal static void SetIndent(int numberOfSpaces)
	{
		// Replaces the cache, so every later read of Indent returns this width.
		Indent = Spaces(numberOfSpaces);
	}

	private static string Spaces(int numberOfSpaces)
	{
		// Pads an empty string to the requested width. A negative count makes PadLeft throw
		// ArgumentOutOfRangeException.
		return "".PadLeft(numberOfSpaces, ' ');
	}

	public static string InitializeInstanceFieldsName
	{
		get
		{
			// Python targets get the snake_case name; every other target gets the PascalCase one.
			if (Product.IsPythonTarget)
			{
				return "_initialize_instance_fields";
			}
			else
			{
				return "InitializeInstanceFields";
			}
		}
	}

	/// <summary>
	/// <para>Maps 'o' to 1, 'b' to 2, '.' to 5 and every other character to 0.</para>
	/// </summary>
	[DebuggerHidden]
	public static string DecodeDigits(string encoded)
	{
		// Appends one digit per input character, so the output has the input's length. Example:
		// "ob.x" gives "1250".
		string result = "";
		char[] chars = encoded.ToCharArray(0, encoded.Length);

		for (int i = 0; i < chars.Length; ++i)
		{
			if (chars[i] == 'o')
			{
				result += "1";
			}
			else if (chars[i] == 'b')
			{
				result += "2";
			}
			else if (chars[i] == '.')
			{
				result += "5";
			}
			else
			{
				result += "0";
			}
		}

		return result;
	}

	/// <summary>
	/// <para>Reverses the order of the characters in the passed in string</para>
	/// </summary>
	[DebuggerHidden]
	private static string Reverse(string text)
	{
		 // Example: "abc" gives "cba", and an empty string gives "".
		 char[] chars = text.ToCharArray(0, text.Length);
		string result = "";
		Array.Reverse(chars);
		for (int i = 0; i < chars.Length; ++i)
		{
			result += chars[i];
		}
		return result;
	}

	/// <summary>
	/// <para>Strips the markers at the start and end of the passed in string,
	/// takes every other character and reverses the result</para>
	/// </summary>
	[DebuggerHidden]
	public static string DecodeMarkedString(string text)
	{
		int length = EncodingMarkers.GetMarker().Length;
		// The marker length is cut from both ends, so the text must be at least twice that long or
		// Substring throws. With a 2-character marker, "##aXbYcZ##" becomes "aXbYcZ", then "abc",
		// then "cba".
		return Reverse(EveryOtherCharacter(text.Substring(length, (text.Length - (length + length)))));
	}

	/// <summary>
	/// <para>Returns every other character of the passed in string</para>
	/// </summary>
	[DebuggerHidden]
	public static string EveryOtherCharacter(string text)
	{
		string result = "";
		bool character = false;
		for (int i = 0; i < text.Length; ++i)
		{
			// The flag flips before the test, so indices 0, 2, 4 and so on are kept: "abcde" gives
			// "ace".
			character = !character;
			if (character)
			{
				result += text[i];
			}
		}
		return result;
	}

	/// <summary>
	/// <para>Evaluates whether the arg that is passed in is a prime number.</para>
	/// </summary>
	[DebuggerHidden]
	public static bool IsPrime(int number)
	{
		double rootNum = Math.Sqrt(number);
		// Trial division up to the square root; a divisor shows as a quotient with no fractional
		// part. For 91 the bound is about 9.54 and 91/7 = 13 returns false. For 0 through 3 the
		// loop never runs, so they return true.
		for (int i = 2; i <= rootNum; ++i)
		{
			var fractionResult = number / (double)i;
			if (Math.Floor(fractionResult) == fractionResult)
			{
				return false;
			}
		}

		return true;
	}

	 public static string TempVariableBaseName
	 {
		 get
		 {
			 string attributeTarget;

			 // Ruby and Python targets use the snake_case base; the rest use camelCase.
			 if (Product.IsRubyTarget || Product.IsPythonTarget)
			 {
				 attributeTarget = "temp_var";
			 }
			 else
			 {
				 attributeTarget = "tempVar";
			 }

			// A replacement registered for the chosen base name takes precedence over it.
			if (ReservedNames.TryGetReplacement(attributeTarget, out string attribute))
			{
				return attribute;
			}

			 return attributeTarget;
		 }
	 }

	 /// <summary>
	 /// <para>Returns the temporary variable base name followed by an integer (none for the first).</para>
	 /// <para>The integer is increased until the resulting name is not already in use.</para>
	 /// </summary>
	 public static string UniqueTempVariableName
	 {
		 get
		 {
			 // The first call after a reset raises the counter to 1, which gives the bare base
			 // name with no suffix.
			 _uniqueIdCounter++;

			 string result;
			 // Suffixes appear only above 1, and names that ConversionState.Current reports as
			 // taken are skipped. Example: counter 0 with "tempVar" taken goes to 2 and returns
			 // "tempVar2" if that is free.
			 while (ConversionState.Current.ContainsName(result = TempVariableBaseName + (_uniqueIdCounter > 1 ? _uniqueIdCounter.ToString() : "")))
			 {
				 _uniqueIdCounter++;
			 }

			 return result;
		 }
	 }

	 /// <summary>
	 /// <para>Resets the integer that UniqueTempVariableName appends to the returned name.</para>
	 /// </summary>
	 public static void ResetUniqueTempVariableCounter()
	 {
		 _uniqueIdCounter = 0;
	 }

	/// <summary>
	/// <para>Replaces trickly Unicode characters (space, single quote, double quote, semicolon) with the correct ascii character.</para>
	/// </summary>
	public static void ReplaceTrickyUnicodeCharacters(ref string code)
	{
		// The empty catch ends the cleanup quietly and leaves code with whatever replacements were
		// already assigned through the ref parameter.
		try
		{
			// These two code points are overwritten in place by an ASCII space. Each search
			// resumes one past the last hit.
			foreach (int trickyUnicode in new int[] { 8194, 8195 })
			{
				int index = -1;

				while ((index = TextFunctions.IndexOfChar(code, (char)trickyUnicode, index + 1)) > -1)
				{
					code = StringFunctions.ReplaceAt(code, index, ' ');
				}
			}

			int[] remainingUnicodesToHandle = new int[] { 8220, 8221 };
			// VB source gets a plain Replace to ASCII double quotes and keeps the single-quote
			// pair below untouched.
			if (Product.IsVBSource)
			{
				foreach (int unicodeDoubleQuote in remainingUnicodesToHandle)
				{
					code = code.Replace(((char)unicodeDoubleQuote).ToString(), "\"");
				}
			}
			else
			{
				foreach (int unicodeDoubleQuote in remainingUnicodesToHandle)
				{
					int originalLength = code.Length;
					// Searching backwards from the end keeps positions still to be searched ahead
					// of each placeholder written in, so the longer text does not shift them.
					while ((originalLength = TextFunctions.LastIndexOfChar(code, (char)unicodeDoubleQuote, originalLength - 1)) > -1)
					{
						code = StringFunctions.ReplaceAt(code, originalLength, "Dorbevo_temp_double_quote");
					}
				}

				// Once every position is marked, all placeholders become ASCII double quotes in
				// one pass.
				code = code.Replace("Dorbevo_temp_double_quote", "\"");
			}

			if (!Product.IsVBSource)
			{
				// Non-VB source only: this pair becomes an ASCII apostrophe, again scanning from
				// the end.
				remainingUnicodesToHandle = new int[] { 8216, 8217 };
				foreach (int unicode in remainingUnicodesToHandle)
				{
					int originalLength = code.Length;
					while ((originalLength = TextFunctions.LastIndexOfChar(code, (char)unicode, originalLength - 1)) > -1)
					{
						code = StringFunctions.ReplaceAt(code, originalLength, "'");
					}
				}
			}

			// Runs for every source language and turns the character passed as the first text
			// argument into an ASCII semicolon.
			code = TextFunctions.ReplaceAll(code, ';'.ToString(), ";", true, true);
		}
		catch
		{
		}
	}

	public static string GetPassName(int i)
	{
		// Only 1 to 15 have labels; 0, negatives and anything above 15 give an empty string.
		switch (i)
		{
			case 1: return "First pass";
			case 2: return "Second pass";
			case 3: return "Third pass";
			case 4: return "Fourth pass";
			case 5: return "Fifth pass";
			case 6: return "Sixth pass";
			case 7: return "Seventh pass";
			case 8: return "Eighth pass";
			case 9: return "Ninth pass";
			case 10: return "Tenth pass";
			case 11: return "Eleventh pass";
			case 12: return "Twelfth pass";
			case 13: return "Thirteenth pass";
			case 14: return "Fourteenth pass";
			case 15: return "Fifteenth pass";
			default: break;
		}

		return "";
	}

	/// <summary>
	/// <para>Returns true only if these objects contain the same values.</para>
	/// </summary>
	public static bool ListsAreEqual<T>(IReadOnlyList<T> first, IReadOnlyList<T> second)
	{
		// Null counts as equal to null or to an empty list: null against [] is true, while [1]
		// against null is false.
		if (first == null && second == null)
		{
			return true;
		}

		if (first == null && second.Count == 0)
		{
			return true;
		}

		if (second == null && first.Count == 0)
		{
			return true;
		}

		if (first == null || second == null)
		{
			return false;
		}

		// Lengths must match, then elements are compared in order with Equals: [1, 2] against [1,
		// 2] is true, and [1, 2] against [2, 1] is false.
		if (first.Count == second.Count)
		{
			for (int i = 0; i < first.Count; ++i)
			{
				if (!first[i].Equals(second[i]))
				{
					return false;
				}
			}

			return true;
		}

		return false;
	}

	public static string ClassNameMarker
	{
		get
		{
			return "<class name>";
		}
	}

	/// <summary>
	/// <para>Returns true only if the passed in string has the format of a valid key.</para>
	/// </summary>
	[DebuggerHidden]
	public static bool IsValidKeyFormat(string key)
	{
		// The && chain stops at the first failing rule. Positions 0 to 2 are digits in strictly
		// decreasing order, and 3 to 4 form a prime. Positions 5 and 6 are dashes per
		// CharacterTests.IsDash, and 7 to 8 form a prime. Position 9 parses to an even value, and
		// 10 to 12 are dashes. The value at 13 is below the value at 14, and characters 0 and 14
		// read together form a prime.
		if (key.Length == KeyLength && char.IsDigit(key[0]) && char.IsDigit(key[1]) && char.IsDigit(key[2])
			&& NumberParser.ParseInt(key[0].ToString()) > NumberParser.ParseInt(key[1].ToString())
			&& NumberParser.ParseInt(key[1].ToString()) > NumberParser.ParseInt(key[2].ToString()) && char.IsDigit(key[3]) && char.IsDigit(key[4])
			&& IsPrime(NumberParser.ParseInt(key.Substring(3, 2))) && CharacterTests.IsDash(key[5]) && CharacterTests.IsDash(key[6]) && char.IsDigit(key[7])
			&& char.IsDigit(key[8]) && IsPrime(NumberParser.ParseInt(key.Substring(7, 2))) && NumberParser.ParseInt(key[9].ToString()) % 2 == 0
			&& CharacterTests.IsDash(key[10]) && CharacterTests.IsDash(key[11]) && CharacterTests.IsDash(key[12])
			&& NumberParser.ParseInt(key[13].ToString()) < NumberParser.ParseInt(key[14].ToString())
			&& IsPrime(NumberParser.ParseInt($"{key[0]}{key[14]}")))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// <para>Returns example command lines for running this converter.</para>
	/// </summary>
	public static string CommandLineExamples
	{
		get
		{
			string exeName = ProductNames.GetConsoleExeName(AppCore._currentProductEnum);
			if (StringFunctions.EndsWithIgnoreCase(exeName, ".exe"))
			{
				// The ".exe" suffix is matched case-insensitively and removed: "Tool.EXE" becomes
				// "Tool".
				exeName = exeName[..^".exe".Length];
			}

			// Slashes in the product name become spaces: a name "A/B" gives "A B.opt".
			string optionFileName = AppCore.CurrentProductName.Replace('/', ' ') + ".opt";

			// Flags are tested in this order and the first true one picks the text; with none set
			// the result is empty.
			if (Product.IsJavaToPython)
			{
				return "e.g. (folder conversion):\n<console exe path>\\" + exeName + " \"C:\\Java Source\" \"C:\\Python Target\"\n\ne.g. (file conversion):\n<console exe path>\\" + exeName + " \"C:\\Java Source\\testfile.java\" \"C:\\Python Target\\testfile.py\"\n\ne.g. (folder conversion with an explicit options file):\n<console exe path>\\" + exeName + " \"C:\\Java Source\" \"C:\\Python Target\" \"C:\\Options\\" + optionFileName + "\"";
			}

			if (Product.IsJavaToCSharp)
			{
				return "e.g. (folder conversion):\n<console exe path>\\" + exeName + " \"C:\\Java Source\" \"C:\\C# Target\"\n\ne.g. (file conversion):\n<console exe path>\\" + exeName + " \"C:\\Java Source\\testfile.java\" \"C:\\C# Target\\testfile.cs\"\n\ne.g. (folder conversion with an explicit options file):\n<console exe path>\\" + exeName + " \"C:\\Java Source\" \"C:\\C# Target\" \"C:\\Options\\" + optionFileName + "\"";
			}

			if (Product.IsJavaToCPlusPlus)
			{
				return "e.g. (folder conversion):\n<console exe path>\\" + exeName + " \"C:\\Java Source\" \"C:\\C++ Target\"\n\ne.g. (file conversion):\n<console exe path>\\" + exeName + " \"C:\\Java Source\\testfile.java\" \"C:\\C++ Target\\testfile.h\"\n\ne.g. (folder conversion with an explicit options file):\n<console exe path>\\" + exeName + " \"C:\\Java Source\" \"C:\\C++ Target\" \"C:\\Options\\" + optionFileName + "\"";
			}

			if (Product.IsCPlusPlusToCSharp)
			{
				return "e.g. (folder conversion):\n<console exe path>\\" + exeName + " \"C:\\C++ Source\" \"C:\\C# Target\"\n\ne.g. (file conversion):\n<console exe path>\\" + exeName + " \"C:\\C++ Source\\testfile.cpp\" \"C:\\C# Target\\testfile.cs\"\n\ne.g. (folder conversion with an explicit options file):\n<console exe path>\\" + exeName + " \"C:\\C++ Source\" \"C:\\C# Target\" \"C:\\Options\\" + optionFileName + "\"";
			}

			if (Product.IsCPlusPlusToJava)
			{
				return "e.g. (folder conversion):\n<console exe path>\\" + exeName + " \"C:\\C++ Source\" \"C:\\Java Target\"\n\ne.g. (file conversion):\n<console exe path>\\" + exeName + " \"C:\\C++ Source\\testfile.cpp\" \"C:\\Java Target\\testfile.java\"\n\ne.g. (folder conversion with an explicit options file):\n<console exe path>\\" + exeName + " \"C:\\C++ Source\" \"C:\\Java Target\" \"C:\\Options\\" + optionFileName + "\"";
			}

			if (Product.IsCPlusPlusToPython)
			{
				return "e.g. (folder conversion):\n<console exe path>\\" + exeName + " \"C:\\C++ Source\" \"C:\\Python Target\"\n\ne.g. (file conversion):\n<console exe path>\\" + exeName + " \"C:\\C++ Source\\testfile.cpp\" \"C:\\Python Target\\testfile.py\"\n\ne.g. (folder conversion with an explicit options file):\n<console exe path>\\" + exeName + " \"C:\\C++ Source\" \"C:\\Python Target\" \"C:\\Options\\" + optionFileName + "\"";
			}

			// C# and VB sources also show project-group and single-project forms, and most add a
			// solution form.
			if (Product.IsCSharpToVB)
			{
				return "e.g. (project group conversion):\n<console exe path>\\" + exeName + " MyProjectGroup\n\ne.g. (single project conversion):\n<console exe path>\\" + exeName + " \"C:\\C# Source\\Sample Project.csproj\" \"C:\\VB Target\"\n\ne.g. (solution conversion):\n<console exe path>\\" + exeName + " \"C:\\C# Source\\Sample Solution.sln\" \"C:\\VB Target\"\n\ne.g. (folder conversion):\n<console exe path>\\" + exeName + " \"C:\\C# Source\" \"C:\\VB Target\"\n\ne.g. (file conversion):\n<console exe path>\\" + exeName + " \"C:\\C# Source\\testfile.cs\" \"C:\\VB Target\\testfile.vb\"\n\ne.g. (folder conversion with an explicit options file):\n<console exe path>\\" + exeName + " \"C:\\C# Source\" \"C:\\VB Target\" \"C:\\Options\\" + optionFileName + "\"";
			}

			if (Product.IsVBToCSharp)
			{
				return "e.g. (project group conversion):\n<console exe path>\\" + exeName + " MyProjectGroup\n\ne.g. (single project conversion):\n<console exe path>\\" + exeName + " \"C:\\VB Source\\Sample Project.vbproj\" \"C:\\C# Target\"\n\ne.g. (solution conversion):\n<console exe path>\\" + exeName + " \"C:\\VB Source\\Sample Solution.sln\" \"C:\\C# Target\"\n\ne.g. (folder conversion):\n<console exe path>\\" + exeName + " \"C:\\VB Source\" \"C:\\C# Target\"\n\ne.g. (file conversion):\n<console exe path>\\" + exeName + " \"C:\\VB Source\\testfile.vb\" \"C:\\C# Target\\testfile.cs\"\n\ne.g. (folder conversion with an explicit options file):\n<console exe path>\\" + exeName + " \"C:\\VB Source\" \"C:\\C# Target\" \"C:\\Options\\" + optionFileName + "\"";
			}

			if (Product.IsCSharpToJava)
			{
				// This one swaps the solution form for a list-of-files form that takes one path
				// per line.
				return "e.g. (project group conversion):\n<console exe path>\\" + exeName + " MyProjectGroup\n\ne.g. (single project conversion):\n<console exe path>\\" + exeName + " \"C:\\C# Source\\Sample Project.csproj\" \"C:\\Java Target\"\n\ne.g. (folder conversion):\n<console exe path>\\" + exeName + " \"C:\\C# Source\" \"C:\\Java Target\"\n\ne.g. (single file conversion):\n<console exe path>\\" + exeName + " \"C:\\C# Source\\testfile.cs\" \"C:\\Java Target\\testfile.java\"\n\ne.g. (conversion of a list of files - one file per line):\n<console exe path>\\" + exeName + " \"C:\\C# Source\\list-of-files.txt\" \"C:\\Java Target\"\n\ne.g. (folder conversion with an explicit options file):\n<console exe path>\\" + exeName + " \"C:\\C# Source\" \"C:\\Java Target\" \"C:\\Options\\" + optionFileName + "\"";
			}

			if (Product.IsCSharpToCPlusPlus)
			{
				return "e.g. (project group conversion):\n<console exe path>\\" + exeName + " MyProjectGroup\n\ne.g. (single project conversion):\n<console exe path>\\" + exeName + " \"C:\\C# Source\\Sample Project.csproj\" \"C:\\C++ Target\"\n\ne.g. (folder conversion):\n<console exe path>\\" + exeName + " \"C:\\C# Source\" \"C:\\C++ Target\"\n\ne.g. (file conversion):\n<console exe path>\\" + exeName + " \"C:\\C# Source\\testfile.cs\" \"C:\\C++ Target\\testfile.h\"\n\ne.g. (folder conversion with an explicit options file):\n<console exe path>\\" + exeName + " \"C:\\C# Source\" \"C:\\C++ Target\" \"C:\\Options\\" + optionFileName + "\"";
			}

			if (Product.IsCSharpToPython)
			{
				return "e.g. (project group conversion):\n<console exe path>\\" + exeName + " MyProjectGroup\n\ne.g. (single project conversion):\n<console exe path>\\" + exeName + " \"C:\\C# Source\\Sample Project.csproj\" \"C:\\Python Target\"\n\ne.g. (folder conversion):\n<console exe path>\\" + exeName + " \"C:\\C# Source\" \"C:\\Python Target\"\n\ne.g. (file conversion):\n<console exe path>\\" + exeName + " \"C:\\C# Source\\testfile.cs\" \"C:\\Python Target\\testfile.py\"\n\ne.g. (folder conversion with an explicit options file):\n<console exe path>\\" + exeName + " \"C:\\C# Source\" \"C:\\Python Target\" \"C:\\Options\\" + optionFileName + "\"";
			}

			return "";
		}
	}

	/// <summary>
	/// Because of Conditional("DEBUG"), calls to these overloads and the evaluation of their
	/// arguments are left out of builds without DEBUG.
	/// </summary>
	[Conditional("DEBUG")]
	[DebuggerHidden]
	public static void DebugOutput(IReadOnlyList<string> list)
	{
	}

	[Conditional("DEBUG")]
	[DebuggerHidden]
	public static void DebugOutput(string text)
	{
	}

	// The names the console (002) calls these members by.
	public static string CommandLineHelp => CommandLineExamples;
	public static string PassDescription(int pass) => GetPassName(pass);
	/// <summary>
	/// Checks only the format rules of IsValidKeyFormat.
	/// </summary>
	public static bool IsValidCustomer(string key) => IsValidKeyFormat(key);
	public static string ExtractXmlString(string xml, string tagName, int startIndex, int limit) => GetTagContent(xml, tagName, startIndex, limit);
	public static string ToSnakeCase(string name) => NormalizeName(name);
	/// <summary>
	/// The ref passes through, so the caller's variable receives the cleaned text.
	/// </summary>
	public static void CleanLine(ref string line) => ReplaceTrickyUnicodeCharacters(ref line);

}
}
