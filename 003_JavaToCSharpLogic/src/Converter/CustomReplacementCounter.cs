/*
 * Applies the user's find-and-replace options from ConversionOptions.CustomReplacements to source
 * text, before or after conversion according to each option's flag. Options run in list order, and
 * each one sees the output of those before it. An option whose find text spans lines, after escape
 * sequences are expanded, runs over the whole text; the others run one line at a time. In both the
 * pre- and post-conversion paths, the multi-line pass is meant to run first. Each option uses one
 * mode in this precedence: regex, then string-literal-aware, then whole-word, then plain
 * substring.
 */
global using CustomReplacer = CustomReplacements;
using System;
using System.Text;
using System.Text.RegularExpressions;

public static class CustomReplacements
{
	/// <summary>
	/// Applies each active, non-empty pre-conversion option whose find text contains neither a real
	/// newline nor the typed sequence \n. Those options are left to
	/// ApplyPreConversionMultilineReplacements. The result tells whether the text ends up different
	/// from its input.
	/// </summary>
	internal static bool ApplyPreConversionReplacements(ref string convertedSourceCode)
	{
		// The copy is taken before the loop, so the returned flag covers all options together
		// rather than only the last one.
		string copyOfInput = convertedSourceCode;
		for (int i = 0; i < ConversionOptions.CustomReplacements.Count; i++)
		{
			CustomReplacementOption customReplacementOption = ConversionOptions.CustomReplacements[i];
			if (customReplacementOption._active && customReplacementOption._find.Length > 0 && !customReplacementOption._postConversion
				&& customReplacementOption._find.IndexOfOrdinal("\\n") == -1 && customReplacementOption._find.IndexOf('\n') == -1)
			{
				// The find text is used as typed, while the replacement has its \n, \r and \t
				// escapes turned into control characters.
				string find = customReplacementOption._find;
				string replace = Unescape(customReplacementOption._replace);
				// When CommonUtilities.IsComment reports a comment at position 0, the option is
				// skipped unless it allows matching in comments.
				if (!CommonUtilities.IsComment(convertedSourceCode, 0, CommentStyle.CStyle, true, true) || customReplacementOption._matchInComments)
				{
					if (customReplacementOption._regex)
					{
						// An invalid pattern makes Regex.Replace throw. The exception is
						// swallowed, so that option leaves the text as it was and later options
						// still run.
						try
						{
							// matchCase false maps to IgnoreCase. The whole-word and
							// string-literal flags have no effect in regex mode.
							convertedSourceCode = Regex.Replace(convertedSourceCode, find, replace, customReplacementOption._matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
						}
						catch { }
					}
					else if (customReplacementOption._matchInStringLiterals)
						convertedSourceCode = ReplaceString(convertedSourceCode, find, replace, replaceAll: true, matchInsideWords: !customReplacementOption._matchWholeWord, customReplacementOption._matchCase);
					else if (customReplacementOption._matchWholeWord)
						convertedSourceCode = CommonUtilities.ReplaceWholeWords(convertedSourceCode, find, replace, replaceAll: true, customReplacementOption._matchCase);
					else
						convertedSourceCode = CommonUtilities.ReplaceAllStrings(convertedSourceCode, find, replace, replaceAll: true, customReplacementOption._matchCase);
				}
			}
		}
		return copyOfInput != convertedSourceCode;
	}

	private static string ReplaceString(string str, string @string, string replacement, bool replaceAll, bool matchInsideWords, bool matchCase)
	{
		int locationOfString = CommonUtilities.IndexOfString(str, @string, 0, matchInsideWords, matchCase);

		if (locationOfString > -1)
		{
			if (replaceAll)
			{
				do
				{
					str = str.Remove(locationOfString, @string.Length).Insert(locationOfString, replacement);
					// The search resumes after the inserted text, so a replacement that contains
					// the find text is not matched again and the loop ends. For "x.x" with "x"
					// replaced by "xy", the first pass gives "xy.x", the search from 2 hits 3 and
					// gives "xy.xy", and the search from 5 finds nothing.
					locationOfString = CommonUtilities.IndexOfString(str, @string, locationOfString + replacement.Length, matchInsideWords, matchCase);
				} while (locationOfString > -1);

				return str;
			}
			else
				return str.Remove(locationOfString, @string.Length).Insert(locationOfString, replacement);
		}
		else
			return str;
	}

	/// <summary>
	/// Turns the typed two-character sequences \n, \r and \t into newline, carriage return and tab,
	/// replacing every occurrence case-sensitively. A typed "a\r\nb" becomes a, CR, LF, b.
	/// </summary>
	private static string Unescape(string s)
	{
		s = CommonUtilities.ReplaceAllStrings(s, "\\n", "\n", true, true);
		s = CommonUtilities.ReplaceAllStrings(s, "\\r", "\r", true, true);
		s = CommonUtilities.ReplaceAllStrings(s, "\\t", "\t", true, true);
		return s;
	}

	/// <summary>
	/// Handles the pre-conversion options whose unescaped find text contains a newline, and runs
	/// each one over the whole source rather than a single line.
	/// </summary>
	public static void ApplyPreConversionMultilineReplacements(ref string convertedSourceCode)
	{
		if (ConversionOptions.CustomReplacements.Count == 0)
			return;

		// This happens once before the loop, even if no option turns out to be multi-line.
		// Whenever the option list is non-empty, the source comes back with \n line endings only.
		convertedSourceCode = convertedSourceCode.Replace("\r\n", "\n");

		for (int i = 0; i < ConversionOptions.CustomReplacements.Count; i++)
		{
			CustomReplacementOption customReplacementOption = ConversionOptions.CustomReplacements[i];
			if (customReplacementOption._active && customReplacementOption._find.Length > 0 && !customReplacementOption._postConversion)
			{
				string find = Unescape(customReplacementOption._find);
				string replace = Unescape(customReplacementOption._replace);
				// Finds without a newline are skipped here, because ApplyPreConversionReplacements
				// handles them line by line.
				if (find.Contains('\n', StringComparison.Ordinal))
				{
					// The find's \r\n is normalized to match the normalized source, so a find
					// typed as \r\n still matches. The replacement keeps whatever line breaks it
					// has.
					find = find.Replace("\r\n", "\n");
					if (customReplacementOption._regex)
					{
						try
						{
							convertedSourceCode = Regex.Replace(convertedSourceCode, find, replace, customReplacementOption._matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
						}
						catch { }
					}
					else if (customReplacementOption._matchInStringLiterals)
						convertedSourceCode = ReplaceString(convertedSourceCode, find, replace, replaceAll: true, matchInsideWords: !customReplacementOption._matchWholeWord, customReplacementOption._matchCase);
					else if (customReplacementOption._matchWholeWord)
						convertedSourceCode = CommonUtilities.ReplaceWholeWords(convertedSourceCode, find, replace, replaceAll: true, customReplacementOption._matchCase);
					else
						convertedSourceCode = CommonUtilities.ReplaceAllStrings(convertedSourceCode, find, replace, replaceAll: true, customReplacementOption._matchCase);
				}
			}
		}
	}

	/// <summary>
	/// Multi-line options run over the whole text first, then the single-line ones run line by
	/// line. When the option list is empty, nothing changes, line endings included.
	/// </summary>
	internal static void ApplyPostConversionReplacements(ref string convertedSourceCode)
	{
		if (ConversionOptions.CustomReplacements.Count == 0)
			return;

		ApplyPostConversionMultilineReplacements(ref convertedSourceCode);
		ApplyPostConversionLineReplacements(ref convertedSourceCode);
	}

	/// <summary>
	/// Splits the text with CommonUtilities.SplitLines and applies the single-line post options to
	/// each non-empty line. It then rejoins the lines with \r\n, so the result uses \r\n between
	/// lines and no trailing break is added.
	/// </summary>
	private static void ApplyPostConversionLineReplacements(ref string convertedSourceCode)
	{
		var statements = CommonUtilities.SplitLines(convertedSourceCode);
		var convertedSourceCodeSb = new StringBuilder();
		for (int i = 0; i < statements.Count; i++)
		{
			string statement = statements[i];
			if (statement.Length > 0)
			{
				// The comment text passed along is empty, so only the line itself is changed.
				string s = "";
				ApplyPostConversionReplacementsToLine(ref statement, ref s);
			}
			if (convertedSourceCodeSb.Length == 0)
				convertedSourceCodeSb.Append(statement);
			else
				convertedSourceCodeSb.Append("\r\n" + statement);
		}
		convertedSourceCode = convertedSourceCodeSb.ToString();
	}

	/// <summary>
	/// Uses the same selection, precedence and order as the pre-conversion per-line method, but for
	/// post-conversion options. When a comment text is supplied and the option allows comments, the
	/// same replacement is applied to that text as well, without the string-literal mode. Returns
	/// whether the line changed.
	/// </summary>
	private static bool ApplyPostConversionReplacementsToLine(ref string convertedSourceCode, ref string convertedSourceCodeInComments)
	{
		string copyOfInput = convertedSourceCode;
		for (int i = 0; i < ConversionOptions.CustomReplacements.Count; i++)
		{
			CustomReplacementOption customReplacementOption = ConversionOptions.CustomReplacements[i];
			if (customReplacementOption._active && customReplacementOption._find.Length > 0 && customReplacementOption._postConversion
				&& customReplacementOption._find.IndexOfOrdinal("\\n") == -1 && customReplacementOption._find.IndexOf('\n') == -1)
			{
				string find = customReplacementOption._find;
				string replace = Unescape(customReplacementOption._replace);
				if (!CommonUtilities.IsComment(convertedSourceCode, 0, CommentStyle.CStyle, true, true) || customReplacementOption._matchInComments)
				{
					if (customReplacementOption._regex)
					{
						try
						{
							convertedSourceCode = Regex.Replace(convertedSourceCode, find, replace, customReplacementOption._matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
						}
						catch { }
					}
					else if (customReplacementOption._matchInStringLiterals)
						convertedSourceCode = ReplaceString(convertedSourceCode, find, replace, replaceAll: true, matchInsideWords: !customReplacementOption._matchWholeWord, customReplacementOption._matchCase);
					else if (customReplacementOption._matchWholeWord)
						convertedSourceCode = CommonUtilities.ReplaceWholeWords(convertedSourceCode, find, replace, replaceAll: true, customReplacementOption._matchCase);
					else
						convertedSourceCode = CommonUtilities.ReplaceAllStrings(convertedSourceCode, find, replace, replaceAll: true, customReplacementOption._matchCase);

					if (customReplacementOption._matchInComments && convertedSourceCodeInComments.Length > 0)
					{
						if (customReplacementOption._regex)
						{
							try
							{
								convertedSourceCodeInComments = Regex.Replace(convertedSourceCodeInComments, find, replace, customReplacementOption._matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
							}
							catch { }
						}
						else if (customReplacementOption._matchWholeWord)
							convertedSourceCodeInComments = CommonUtilities.ReplaceWholeWords(convertedSourceCodeInComments, find, replace, replaceAll: true, customReplacementOption._matchCase);
						else
							convertedSourceCodeInComments = CommonUtilities.ReplaceAllStrings(convertedSourceCodeInComments, find, replace, replaceAll: true, customReplacementOption._matchCase);
					}
				}
			}
		}
		return copyOfInput != convertedSourceCode;
	}

	/// <summary>
	/// This is the post-conversion counterpart of the multi-line pass, and it runs over the whole
	/// converted text before that text is split into lines.
	/// </summary>
	private static void ApplyPostConversionMultilineReplacements(ref string convertedSourceCode)
	{
		for (int i = 0; i < ConversionOptions.CustomReplacements.Count; i++)
		{
			CustomReplacementOption customReplacementOption = ConversionOptions.CustomReplacements[i];
			if (customReplacementOption._active && customReplacementOption._find.Length > 0 && customReplacementOption._postConversion)
			{
				string find = Unescape(customReplacementOption._find);
				string replace = Unescape(customReplacementOption._replace);
				if (find.Contains('\n', StringComparison.Ordinal))
				{
					if (customReplacementOption._regex)
					{
						try
						{
							convertedSourceCode = Regex.Replace(convertedSourceCode, find, replace, customReplacementOption._matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
						}
						catch { }
					}
					else if (customReplacementOption._matchInStringLiterals)
						convertedSourceCode = ReplaceString(convertedSourceCode, find, replace, replaceAll: true, matchInsideWords: !customReplacementOption._matchWholeWord, customReplacementOption._matchCase);
					else if (customReplacementOption._matchWholeWord)
						convertedSourceCode = CommonUtilities.ReplaceWholeWords(convertedSourceCode, find, replace, replaceAll: true, customReplacementOption._matchCase);
					else
						convertedSourceCode = CommonUtilities.ReplaceAllStrings(convertedSourceCode, find, replace, replaceAll: true, customReplacementOption._matchCase);
				}
			}
		}
	}

	/// <summary>
	/// Help shown to users about the options. It states rules the methods here follow, such as list
	/// order and regex taking precedence over the whole-word and string-literal flags.
	/// </summary>
	public static string HelpText => "The converter allows you to specify your own custom replacements in the converted code. This can be useful for cases where you wish to specify a replacement for a library data type that isn't handled by the converter.\n" +
		"\nFor each replacement string you can specify the regex option, when to perform the replacement (pre or post conversion), whether or not to match case, whether to match whole words only, and whether comments or string literals should be modified." +
		" The whole words and string literals options do not apply if the regex option is selected.\n" +
		"\nTo span mulitple lines, either paste directly into the 'Find' and 'Replacement' textboxes, or use the escaped characters: \\r\\n\\t.\n" +
		"\nThe 'Active' checkbox can be unchecked if you wish to temporarily bypass the replacement.\n" +
		"\nReplacements are made in the order that they appear on the options dialog. For example, the second replacement is made to each line of code after the first replacement has already been made. To change the order of replacements, use the 'Up' and 'Down' buttons.\n" +
		"\nFor an example of the regex option, you could do a custom replacement of \"Foo(x)\" with \"Bar(x)\", where \"x\" is any argument, by specifying the 'Find' field as \"Foo(([\\sa-zA-Z_$]*))\" and the 'Replace' field as \"Bar$1\". Note that there are differences in various regex engines - the regex engine used by the converter is .NET System.Text.RegularExpressions.Regex.";

	// CustomReplacer: the pre-conversion replacements, multi-line ones on the whole source, the others line by line
	internal static void PrepareSource(ref string source) => ApplyPreConversionMultilineReplacements(ref source);
	/// <summary>
	/// Returns whether the line changed. Finds that span lines are skipped here because
	/// PrepareSource has already handled them.
	/// </summary>
	internal static bool ApplyToLine(ref string line) => ApplyPreConversionReplacements(ref line);
}
