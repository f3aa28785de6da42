/*
 * Implements find and find-next over one TextBox, reusing the search state and matching of
 * FindBase. ShowFindWindow opens a modal winFind seeded with a starting term and the current
 * options, and hands it this finder. FindNextFromDialog stores the dialog's options before
 * searching, while FindNext searches again with whatever options were last stored. A result is
 * shown by selecting the match in the TextBox.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Input;
using Avalonia.LogicalTree;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Platform;
using Avalonia.Platform.Storage;
using Avalonia.Threading;
using Avalonia.VisualTree;

namespace Dorbevo
{
internal sealed partial class TextBoxFinder : FindBase
{
	private readonly TextBox textBox;
	private readonly Window ownerWindow;
	/// <summary>
	/// Replaced on each ShowFindWindow; used as the owner of messages raised by a search started
	/// from that dialog, so they appear over it.
	/// </summary>
	private winFind findWindow;

	public TextBoxFinder(TextBox textBox, Window ownerWindow)
	{
		this.textBox = textBox;
		this.ownerWindow = ownerWindow;
	}

	// Show the Find window.
	public async Task ShowFindWindow(CodeType codeType)
	{
		if (string.IsNullOrWhiteSpace(textBox.Text))
		{
			if (codeType == CodeType.Original)
			{
				await AppWindows.ShowInfo(ownerWindow, "There is no original code to search.");
			}
			else
			{
				await AppWindows.ShowInfo(ownerWindow, "There is no converted code to search.");
			}
			textBox.Focus();
			return;
		}

		// Use the text selected in the TextBox unless searching by regex, otherwise use LastFind.
		string FindValue;
		// With regex on, the selection is not used as the term; LastFind is used instead, or an
		// empty term if there is none.
		if (textBox.SelectedText.Length > 0 && !UseRegex)
		{
			FindValue = textBox.SelectedText;
		}
		else if (LastFind.Length > 0)
		{
			FindValue = LastFind;
		}
		else
		{
			FindValue = "";
		}

		string Title;
		if (codeType == CodeType.Original)

			Title = "Find in Original Code";

		else

			Title = "Find in Converted Code";

		findWindow = new winFind(Title, FindValue, MatchCase, MatchWholeWord, UseRegex, this);

		await findWindow.ShowDialog(ownerWindow);
	}

	public async Task FindNext()
	{
		await FindNextOccurrence(false);
	}

	public async Task FindNextFromDialog(string findValue, bool matchCase, bool matchWholeWord, bool useRegex)
	{
		SetFindOptions(findValue, matchCase, matchWholeWord, useRegex);

		await FindNextOccurrence(true);
	}

	// Find the next occurrence of the search term in the TextBox.
	private async Task FindNextOccurrence(bool fromFindWindow)
	{
		string TextString = textBox.Text;

		Match regexMatch = null;
		bool RegexException = false;

		var result = -1;

		// Searching starts one past the selection start, so a match that is already selected is
		// skipped. When that position is at or past the end (for example SelectionStart 9 in 10
		// characters), the search goes straight to the wrap-around from index 0.
		if (textBox.SelectionStart + 1 < TextString.Length)
		{
			result = FindIndex(TextString, textBox.SelectionStart + 1, out regexMatch, out RegexException);
		}

		if (result == -1)
		{
			// Wrap around to beginning.
			result = FindIndex(TextString, 0, out regexMatch, out RegexException);

			if (result == -1)
			{
				if (fromFindWindow == true)
				{
					await AppWindows.ShowInfo(findWindow, "The term \"" + LastFind + "\" was not found.");
				}
				else
				{
					await AppWindows.ShowInfo(ownerWindow, "The term \"" + LastFind + "\" was not found.");
				}
			}
		}

		if (RegexException)
		{
			if (fromFindWindow == true)
			{
				await AppWindows.ShowInfo(findWindow, "The regex specified caused an exception in the call to System.Text.RegularExpressions.Regex.Match.");
			}
			else
			{
				await AppWindows.ShowInfo(ownerWindow, "The regex specified caused an exception in the call to System.Text.RegularExpressions.Regex.Match.");
			}
		}

		if (result > -1)
		{
			textBox.CaretIndex = result;
			textBox.SelectionStart = result;

			// The selection length is the actual regex match length, which can differ from the
			// pattern's length; a plain search selects exactly LastFind's length.
			if (UseRegex)
			{
				textBox.SelectionEnd = result + regexMatch.Length;
			}
			else
			{
				textBox.SelectionEnd = result + LastFind.Length;
			}

			textBox.Focus();
		}
	}
}

} // End of namespace
