using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Dorbevo
{
// Which code a find searches.
internal enum CodeType
{
	Original,
	Converted,
	OriginalCode = Original,
	ConvertedCode = Converted
}

// The find state shared by every finder of the session: the last term and its options.
internal abstract class FindBase
{
	protected static string LastFind { get; private set; } = "";
	protected static bool MatchCase { get; private set; }
	protected static bool MatchWholeWord { get; private set; }
	protected static bool UseRegex { get; private set; }

	public static bool CanFindAgain => LastFind.Length > 0;
	public static bool HasResults => CanFindAgain;

	protected static void SetFindOptions(string findValue, bool matchCase, bool matchWholeWord, bool useRegex)
	{
		LastFind = findValue ?? "";
		MatchCase = matchCase;
		MatchWholeWord = matchWholeWord;
		UseRegex = useRegex;
	}

	// The index of the next match of LastFind at or after startIndex, or -1 (-2 for an invalid regex: its own message, not "not found").
	protected static int FindIndex(string text, int startIndex, out Match regexMatch, out bool regexException)
	{
		regexMatch = null;
		regexException = false;
		if (LastFind.Length == 0)
			return -1;

		if (UseRegex)
		{
			try
			{
				regexMatch = new Regex(LastFind, MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase).Match(text, startIndex);
			}
			catch (ArgumentException)
			{
				regexException = true;
				return -2;
			}
			return regexMatch.Success ? regexMatch.Index : -1;
		}

		StringComparison comparison = MatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
		for (int index = text.IndexOf(LastFind, startIndex, comparison); index > -1; index = text.IndexOf(LastFind, index + 1, comparison))
		{
			if (!MatchWholeWord || (IsWordBoundary(text, index - 1) && IsWordBoundary(text, index + LastFind.Length)))
				return index;
			if (index + 1 >= text.Length)
				break;
		}
		return -1;
	}

	private static bool IsWordBoundary(string text, int index) => index < 0 || index >= text.Length || !(char.IsLetterOrDigit(text[index]) || text[index] == '_');
}

// The finder under the names winFind, winCompareSynced and winDebugMessage call it by.
internal sealed partial class TextBoxFinder
{
	public Task DoTheSearch(string findValue, bool matchCase, bool matchWholeWord, bool useRegex) => FindNextFromDialog(findValue, matchCase, matchWholeWord, useRegex);
	public Task FindText(CodeType codeType) => ShowFindWindow(codeType);
	public Task FindAll(CodeType codeType) => ShowFindWindow(codeType);
	public Task FindAgainText() => FindNext();
	public Task FindAgain() => FindNext();
}
}
