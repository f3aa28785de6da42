/*
 * Shows a dialog for the converter's white space and line-breaking preferences, shaped to the
 * current source and target languages. The constructor removes tabs that don't apply to the
 * target, copies each stored value from Options.Formatting and Options.CStyleFormatting into its
 * control, and then renders a preview text for each group. Each group has a loading flag that is
 * set while its controls are filled, so change handlers that regenerate a preview return early
 * until the group is complete; one Display call then draws it. Previews are built from the live
 * control states, and nothing is written back to Options until OK is clicked.
 */
namespace Dorbevo;

using Avalonia;
using Avalonia.Interactivity;
using Avalonia.Controls;
using Avalonia.Media;
using Avalonia.Threading;
using System;
using System.Collections.Generic;
using System.Linq;

using System.Text.RegularExpressions;

internal partial class winWhiteSpaceFormatting : global::Avalonia.Controls.Window, IDialogResultWindow
{
	/// <summary>
	/// Chains to the parameterless constructor first, because every named control used below must
	/// exist before it is touched. selectedTabIndex picks the tab to show, or -1 to keep the
	/// default; since inapplicable tabs are removed before the index is applied, it counts only the
	/// tabs left for the current target.
	/// </summary>
	public winWhiteSpaceFormatting(int selectedTabIndex) : this()
	{

		this.Title = "White Space Formatting Options";

		// this form is used by all converters, so not all features are relevant to all target languages
		if (!global::ConverterKind.TargetIsCPlusPlus)
		{
		// only C++ supports pointers
			tabMain.Items.Remove(tabPointers);
		}
		// The LINQ tab stays only for the two converter directions between VB and C#; every other
		// converter kind loses it.
		if (!global::ConverterKind.VBToCSharp && !global::ConverterKind.CSharpToVB)
		{
		// only VB and C# support LINQ
			tabMain.Items.Remove(tabLINQ);
		}
		if (global::ConverterKind.TargetIsVB || global::ConverterKind.TargetIsPython)
		{
		// VB and Python don't have braces (these won't be displayed, but still accessed in code)
			tabMain.Items.Remove(tabBraces);
			tabMain.Items.Remove(tabCStyleTargetSpacing);
		}
		if (!global::ConverterKind.TargetIsVB)
		{
		// VB has its own space options
			tabMain.Items.Remove(tabVBTargetSpacing);
		}
		if (!global::ConverterKind.TargetIsPython)
		{
		// Python has its own space options
			tabMain.Items.Remove(tabPythonTargetSpacing);
		}

		// The tabs/spaces radio pair is set from the single stored UseTabs flag, so exactly one of
		// the two starts checked.
		this.numTabSize.Value = Options.Formatting.TabSize;
		if (Options.Formatting.UseTabs)
		{
			this.optTabs.IsChecked = true;
		}
		else
		{
			this.optSpaces.IsChecked = true;
		}

		// This label text survives for Python because SetIndentTabProperties returns before it
		// would change Content for a Python target.
		if (global::ConverterKind.TargetIsPython)
		{
		// Python
			this.lblIndentLength.Content = "Number of spaces";
		}

		// Runs after both the radio pair and the label are set, since it reads optTabs and
		// optSpaces to choose the label text or, for Python, whether the length box is enabled.
		this.SetIndentTabProperties();

		if (Options.Formatting.UseUnixLineEndings)
		{
			this.optSlashN.IsChecked = true;
		}
		else
		{
			this.optSlashRSlashN.IsChecked = true;
		}

		// Handlers are attached before the values below are assigned, so each assignment raises
		// its handler; _loadingBraceOptions makes those calls return early from
		// DisplayBracesExample instead of rendering a half-loaded preview several times.
		this.chkRegardCommentsAsStatements.IsCheckedChanged += this.chkRegardCommentsAsStatements_CheckedChanged;
		this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.IsCheckedChanged += this.chkPlaceElseAndCatchOnSameLineAsClosingBrace_CheckedChanged;
		this.chkIndentBraces.IsCheckedChanged += this.chkIndentBraces_CheckedChanged;
		this.optOpeningBracesOnNextLine.IsCheckedChanged += this.OpeningBracesChanged;
		this.optOpeningBracesOnSameLine.IsCheckedChanged += this.OpeningBracesChanged;
		this.chkRemoveBracesForSingleStatementBlocks.IsCheckedChanged += this.chkRemoveBracesForSingleStatementBlocks_CheckedChanged;
		_loadingBraceOptions = true;
		// Both radio buttons are set explicitly from one stored boolean, so the pair always starts
		// with exactly one checked.
		this.optOpeningBracesOnSameLine.IsChecked = Options.CStyleFormatting.OpeningBracesOnSameLine;
		this.optOpeningBracesOnNextLine.IsChecked = !Options.CStyleFormatting.OpeningBracesOnSameLine;
		this.chkIndentBraces.IsChecked = Options.CStyleFormatting.IndentBraces;
		this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.IsChecked = Options.CStyleFormatting.ElseAndCatchOnSameLineAsClosingBrace;
		this.chkPlaceWhileOnSameLineAsClosingBrace.IsChecked = Options.CStyleFormatting.WhileOnSameLineAsClosingBrace;
		this.chkRemoveBracesForSingleStatementBlocks.IsChecked = Options.CStyleFormatting.RemoveBracesForSingleStatementBlocks;

		// Comments-as-statements only matters while single-statement braces are removed; otherwise
		// its box keeps its initial state and is disabled, which matches cmdOK saving false for it
		// in that case.
		if (Options.CStyleFormatting.RemoveBracesForSingleStatementBlocks)
		{
			this.chkRegardCommentsAsStatements.IsChecked = Options.CStyleFormatting.RegardCommentsAsStatements;
		}
		else
		{
			this.chkRegardCommentsAsStatements.IsEnabled = false;
		}
		// The flag is cleared before the single preview render, otherwise DisplayBracesExample
		// would return without drawing anything.
		_loadingBraceOptions = false;
		this.DisplayBracesExample();

		// Same pattern for the spacing group: the flag holds off DisplayCStyleSpacingExample while
		// all seven checkboxes are filled, then one render follows.
		_loadingSpacingOptions = true;
		this.chkPadParenthesisContents.IsChecked = Options.CStyleFormatting.PadParenthesisContents;
		this.chkPadBraceContents.IsChecked = Options.CStyleFormatting.PadBraceContents;
		this.chkPadBracketContents.IsChecked = Options.CStyleFormatting.PadBracketContents;
		this.chkUseSpacesAroundUnaryOperators.IsChecked = Options.CStyleFormatting.SpacesAroundUnaryOperators;
		this.chkUseSpaceAfterKeywordsInControlFlow.IsChecked = Options.CStyleFormatting.SpaceAfterKeywordsInControlFlow;
		this.chkCStyleTargetEnforceSpaceAfterCommentToken.IsChecked = Options.CStyleFormatting.EnforceSpaceAfterCommentToken;
		this.chkCStyleTargetEnforceSpacesAroundBinaryOperators.IsChecked = Options.CStyleFormatting.EnforceSpacesAroundBinaryOperators;
		_loadingSpacingOptions = false;
		this.DisplayCStyleSpacingExample();

		_loadingControlStructureOptions = true;
		// When breaking is off, the sub-options are not loaded and the group is passed to
		// EnableBreakControlStucturesOptions(false); the two numeric thresholds after this block
		// are loaded either way.
		if (Options.Formatting.BreakControlStatements)
		{
			this.chkBreakControlStatements.IsChecked = true;
			if (Options.Formatting.ControlStatementsLinesStartWithLogicalOperators)
			{
				this.optLinesStartWithLogicalOps.IsChecked = true;
			}
			else
			{
				this.optLinesEndWithLogicalOps.IsChecked = true;
			}
			// The first-condition and closing-parenthesis boxes are loaded only for non-VB
			// targets, and cmdOK saves them only for non-VB targets, so a VB target leaves those
			// stored values untouched.
			if (!global::ConverterKind.TargetIsVB)
			{
			// not VB
				this.chkControlStructuresFirstConditionOnNewLine.IsChecked = Options.Formatting.ControlStatementsFirstConditionOnNewLine;
				// Indenting the closing parenthesis depends on it being on its own line, so the
				// indent box is loaded only in that case and disabled otherwise; the method
				// declaration and method call groups follow the same rule.
				if (Options.Formatting.ControlStatementsClosingParenthesisOnNewLine)
				{
					this.chkControlStructuresClosingParenthesisOnNewLine.IsChecked = true;
					this.chkControlStructuresIndentClosingParenthesis.IsChecked = Options.Formatting.ControlStatementsIndentClosingParenthesis;
				}
				else
				{
					this.chkControlStructuresIndentClosingParenthesis.IsEnabled = false;
				}
			}
			if (Options.Formatting.ControlStatementsRequireBothConditions)
			{
				this.optControlStructuresBothConditions.IsChecked = true;
			}
			else
			{
				this.optControlStructuresEitherCondition.IsChecked = true;
			}
		}
		else
		{
			this.EnableBreakControlStucturesOptions(false);
		}
		this.numControlStructuresMinimumConditions.Value = Options.Formatting.ControlStatementsMinimumConditions;
		this.numControlStructuresMinimumLineLength.Value = Options.Formatting.ControlStatementsMinimumLineLength;
		_loadingControlStructureOptions = false;
		this.DisplayControlStructuresExample();

		_loadingMethodDeclarationsOptions = true;
		// Mirrors the control statements group: sub-options are loaded only when breaking is on,
		// while the character limit and minimum item count are loaded regardless.
		if (Options.Formatting.BreakMethodDeclarations)
		{
			this.chkBreakMethodDeclarations.IsChecked = true;
			this.chkMethodDeclarationsFirstItemOnNewLine.IsChecked = Options.Formatting.MethodDeclarationsFirstItemOnNewLine;
			if (Options.Formatting.MethodDeclarationsClosingParenthesisOnNewLine)
			{
				this.chkMethodDeclarationsClosingParenthesisOnNewLine.IsChecked = true;
				this.chkMethodDeclarationsIndentClosingParenthesis.IsChecked = Options.Formatting.MethodDeclarationsIndentClosingParenthesis;
			}
			else
			{
				this.chkMethodDeclarationsIndentClosingParenthesis.IsEnabled = false;
			}
		}
		else
		{
			this.EnableBreakMethodDeclarationsOptions(false);
		}
		this.numMaximumNumberOfParameterCharactersPerLine.Value = Options.Formatting.MaximumParameterCharactersPerLine;
		this.numMethodDeclarationsMinimumItems.Value = Options.Formatting.MethodDeclarationsMinimumItems;
		_loadingMethodDeclarationsOptions = false;
		this.DisplayMethodDeclarationsExample();

		_loadingMethodCallsOptions = true;
		if (Options.Formatting.BreakMethodCalls)
		{
			this.chkBreakMethodCalls.IsChecked = true;
			this.chkMethodCallsFirstItemOnNewLine.IsChecked = Options.Formatting.MethodCallsFirstItemOnNewLine;
			if (Options.Formatting.MethodCallsClosingParenthesisOnNewLine)
			{
				this.chkMethodCallsClosingParenthesisOnNewLine.IsChecked = true;
				this.chkMethodCallsIndentClosingParenthesis.IsChecked = Options.Formatting.MethodCallsIndentClosingParenthesis;
			}
			else
			{
				this.chkMethodCallsIndentClosingParenthesis.IsEnabled = false;
			}
		}
		else
		{
			this.EnableBreakMethodCallsOptions(false);
		}
		this.numMaximumNumberOfArgumentCharactersPerLine.Value = Options.Formatting.MaximumArgumentCharactersPerLine;
		this.numMethodCallsMinimumItems.Value = Options.Formatting.MethodCallsMinimumItems;
		_loadingMethodCallsOptions = false;
		this.DisplayMethodCallsExample();

		_loadingStringConcatenationOptions = true;
		// Concatenation direction is a radio pair; when breaking is off, neither button is set
		// here.
		if (Options.Formatting.BreakStringLiteralConcatenation)
		{
			this.chkBreakStringLiteralConcatenation.IsChecked = true;
			if (Options.Formatting.ConcatenationLinesStartWithOperator)
			{
				this.optLinesStartWithConcatenationOperator.IsChecked = true;
			}
			else
			{
				this.optLinesEndWithConcatenationOperator.IsChecked = true;
			}
		}
		else
		{
			this.EnableBreakStringLiteralConcatenationOptions(false);
		}
		this.numStringConcatenationMinimumLineLength.Value = Options.Formatting.StringConcatenationMinimumLineLength;
		_loadingStringConcatenationOptions = false;
		this.DisplayStringConcatenationExample();

		// Any negative value leaves the selection alone; other values go straight to SelectedIndex
		// over the tabs that remain after removal.
		if (selectedTabIndex > -1)
		{
			tabMain.SelectedIndex = selectedTabIndex;
		}

	}

	/// <summary>
	/// Renders the brace preview from the live checkbox states rather than from Options, so unsaved
	/// choices are visible. Each IsChecked.Value read needs a definite true or false, since reading
	/// Value of a null nullable bool throws InvalidOperationException.
	/// </summary>
	private void DisplayBracesExample()
	{
		if (_loadingBraceOptions)
		{
			return;
		}
		// The while-placement checkbox is not among the five arguments, so toggling it leaves this
		// preview as it is.
		txtBracesExample.Text = Options.CStyleFormatting.GetBracesExample(this.chkIndentBraces.IsChecked.Value, this.optOpeningBracesOnSameLine.IsChecked.Value, this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.IsChecked.Value, this.chkRemoveBracesForSingleStatementBlocks.IsChecked.Value, this.chkRegardCommentsAsStatements.IsChecked.Value);
	}
	/// <summary>
	/// The argument order passes binary operators before keyword spacing and the comment token
	/// last, which differs from the order the constructor loads these boxes, so positions must be
	/// matched against GetSpacingExample's parameters.
	/// </summary>
	private void DisplayCStyleSpacingExample()
	{
		if (_loadingSpacingOptions)
		{
			return;
		}
		txtSpacingExample.Text = Options.CStyleFormatting.GetSpacingExample(this.chkPadParenthesisContents.IsChecked.Value, this.chkPadBraceContents.IsChecked.Value, this.chkPadBracketContents.IsChecked.Value, this.chkUseSpacesAroundUnaryOperators.IsChecked.Value, this.chkCStyleTargetEnforceSpacesAroundBinaryOperators.IsChecked.Value, this.chkUseSpaceAfterKeywordsInControlFlow.IsChecked.Value, this.chkCStyleTargetEnforceSpaceAfterCommentToken.IsChecked.Value);
	}
	/// <summary>
	/// Commits every control to Options, including controls on tabs removed for this target, then
	/// sets DialogResult to OK before closing so the caller can tell a confirmed close from a
	/// cancel.
	/// </summary>
	public void cmdOK_Click(object sender, RoutedEventArgs e)
	{
		Options.Formatting.TabSize = (int)this.numTabSize.Value;
		Options.Formatting.UseTabs = this.optTabs.IsChecked.Value;

		Options.Formatting.UseUnixLineEndings = this.optSlashN.IsChecked.Value;

		Options.CStyleFormatting.OpeningBracesOnSameLine = this.optOpeningBracesOnSameLine.IsChecked.Value;
		Options.CStyleFormatting.IndentBraces = this.chkIndentBraces.IsChecked.Value;

		Options.CStyleFormatting.ElseAndCatchOnSameLineAsClosingBrace = this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.IsChecked.Value;
		Options.CStyleFormatting.WhileOnSameLineAsClosingBrace = this.chkPlaceWhileOnSameLineAsClosingBrace.IsChecked.Value;

		Options.CStyleFormatting.RemoveBracesForSingleStatementBlocks = this.chkRemoveBracesForSingleStatementBlocks.IsChecked.Value;

		// Comments-as-statements is saved from its box only while single-statement braces are
		// removed; otherwise it is stored as false whatever the disabled box shows.
		if (Options.CStyleFormatting.RemoveBracesForSingleStatementBlocks)
		{
			Options.CStyleFormatting.RegardCommentsAsStatements = this.chkRegardCommentsAsStatements.IsChecked.Value;
		}
		else
		{
			Options.CStyleFormatting.RegardCommentsAsStatements = false;
		}

		Options.CStyleFormatting.PadParenthesisContents = this.chkPadParenthesisContents.IsChecked.Value;
		Options.CStyleFormatting.PadBraceContents = this.chkPadBraceContents.IsChecked.Value;
		Options.CStyleFormatting.PadBracketContents = this.chkPadBracketContents.IsChecked.Value;
		Options.CStyleFormatting.SpacesAroundUnaryOperators = this.chkUseSpacesAroundUnaryOperators.IsChecked.Value;
		Options.CStyleFormatting.SpaceAfterKeywordsInControlFlow = this.chkUseSpaceAfterKeywordsInControlFlow.IsChecked.Value;
		Options.CStyleFormatting.EnforceSpaceAfterCommentToken = this.chkCStyleTargetEnforceSpaceAfterCommentToken.IsChecked.Value;
		Options.CStyleFormatting.EnforceSpacesAroundBinaryOperators = this.chkCStyleTargetEnforceSpacesAroundBinaryOperators.IsChecked.Value;

		Options.Formatting.BreakControlStatements = this.chkBreakControlStatements.IsChecked.Value;
		// The line-start choice is saved from its radio button even when breaking is off, so an
		// unchecked button stores false.
		Options.Formatting.ControlStatementsLinesStartWithLogicalOperators = this.optLinesStartWithLogicalOps.IsChecked.Value;
		if (!global::ConverterKind.TargetIsVB)
		{
		// not VB
			Options.Formatting.ControlStatementsFirstConditionOnNewLine = this.chkControlStructuresFirstConditionOnNewLine.IsChecked.Value;
			Options.Formatting.ControlStatementsClosingParenthesisOnNewLine = this.chkControlStructuresClosingParenthesisOnNewLine.IsChecked.Value;
			Options.Formatting.ControlStatementsIndentClosingParenthesis = this.chkControlStructuresIndentClosingParenthesis.IsChecked.Value;
		}
		// Both thresholds are saved whether or not breaking is enabled, matching how the
		// constructor loads them outside the enabled branch.
		Options.Formatting.ControlStatementsMinimumConditions = (int)this.numControlStructuresMinimumConditions.Value;
		Options.Formatting.ControlStatementsMinimumLineLength = (int)this.numControlStructuresMinimumLineLength.Value;
		Options.Formatting.ControlStatementsRequireBothConditions = this.optControlStructuresBothConditions.IsChecked.Value;

		Options.Formatting.BreakMethodDeclarations = this.chkBreakMethodDeclarations.IsChecked.Value;
		Options.Formatting.MethodDeclarationsFirstItemOnNewLine = this.chkMethodDeclarationsFirstItemOnNewLine.IsChecked.Value;
		Options.Formatting.MethodDeclarationsClosingParenthesisOnNewLine = this.chkMethodDeclarationsClosingParenthesisOnNewLine.IsChecked.Value;
		Options.Formatting.MethodDeclarationsIndentClosingParenthesis = this.chkMethodDeclarationsIndentClosingParenthesis.IsChecked.Value;
		Options.Formatting.MaximumParameterCharactersPerLine = (int)this.numMaximumNumberOfParameterCharactersPerLine.Value;
		Options.Formatting.MethodDeclarationsMinimumItems = (int)this.numMethodDeclarationsMinimumItems.Value;

		Options.Formatting.BreakMethodCalls = this.chkBreakMethodCalls.IsChecked.Value;
		Options.Formatting.MethodCallsFirstItemOnNewLine = this.chkMethodCallsFirstItemOnNewLine.IsChecked.Value;
		Options.Formatting.MethodCallsClosingParenthesisOnNewLine = this.chkMethodCallsClosingParenthesisOnNewLine.IsChecked.Value;
		Options.Formatting.MethodCallsIndentClosingParenthesis = this.chkMethodCallsIndentClosingParenthesis.IsChecked.Value;
		Options.Formatting.MaximumArgumentCharactersPerLine = (int)this.numMaximumNumberOfArgumentCharactersPerLine.Value;
		Options.Formatting.MethodCallsMinimumItems = (int)this.numMethodCallsMinimumItems.Value;

		Options.Formatting.BreakStringLiteralConcatenation = this.chkBreakStringLiteralConcatenation.IsChecked.Value;
		Options.Formatting.ConcatenationLinesStartWithOperator = this.optLinesStartWithConcatenationOperator.IsChecked.Value;
		Options.Formatting.StringConcatenationMinimumLineLength = (int)this.numStringConcatenationMinimumLineLength.Value;

		this.DialogResult = global::DialogResult.OK;
		this.Close();
	}
	/// <summary>
	/// Closes without touching Options or DialogResult, so every edit made in the dialog is
	/// discarded.
	/// </summary>
	public void cmdCancel_Click(object sender, RoutedEventArgs e)
	{
		this.Close();
	}
	/// <summary>
	/// Declared async void because it is a UI event handler. The help text is assembled section by
	/// section according to the converter kind, so which paragraphs appear follows the same kind
	/// checks that decide which tabs the constructor keeps.
	/// </summary>
	public async void cmdHelp_Click(object sender, RoutedEventArgs e)
	{
		string text = "";
		if (global::ConverterKind.TargetIsCSharp || global::ConverterKind.TargetIsCPlusPlus || global::ConverterKind.TargetIsJava)
		{
			text += "• Braces: You can choose whether to place opening braces on the next line after the construct header (default) or at the end of the same line. You can choose whether to have braces vertically aligned with the construct (default) or indented. Loops and 'if' or 'else' blocks with a single statement are converted by default with enclosing braces. If you prefer to exclude braces for these cases then check the preference to remove braces for single statement loops and if/else blocks.";
			text += "\n\n";
		}
		text += "• Indentation: You can choose whether the converted code uses tabs or spaces for the leading white space.";
		if (global::ConverterKind.TargetIsPython)
		{
		// Python
			text += " The default is four spaces.";
		}
		else
		{
			text += " If you choose tabs for leading white space, then leading spaces in the original code of the length that you specify are replaced by tabs. If you choose spaces for leading white space, then tabs in the original code are replaced by spaces of the length that you specify.";
		}
		// Three spacing descriptions: one for Python targets, one for C# to VB, and one for all
		// other kinds, which covers the C-style spacing options.
		if (global::ConverterKind.TargetIsPython)
		{
			text += "\n\n• Spacing:\n\n\t\t◦ Enforce space after comment token: By default, the converter only changes the comment symbol, but if you select this option the converter will ensure that the comment begins with the space character.\n\n\t\t◦ Enforce spacing around binary operators: By default, the converter ensures that there is spacing around binary operators.";
		}
		else if (global::ConverterKind.CSharpToVB)
		{
			text += "\n\n• Spacing:\n\n\t\t◦ Enforce space after comment token: By default, the converter only changes the comment symbol, but if you select this option the converter will ensure that the comment begins with the space character.\n\n\t\t◦ Use generous line spacing: Selecting this option causes the converter to add blank lines at the beginning and end of all control structures and block declarations (wherever a brace may have appeared in the original C# code).";
		}
		else
		{
			text += "\n\n• Spacing: You can choose the degree to which the converter inserts spaces in the converted code. By default, the converter ensures that there is spacing around binary operators and control structures have a space inserted after the keyword, but you can switch off this behavior or insert spaces in other situations.";
		}
		text += "\n\n• Line Endings: By default, the converter separates lines of code in the output by the Windows line ending \\r\\n. If you want the non-Windows line ending \\n, then you can choose this option.";
		if (global::ConverterKind.TargetIsCPlusPlus)
		{
			text += "\n\n• Pointers: You can select to place the pointer symbol either \"immediately before name\" or \"immediately after type\".";
		}
		text += "\n\n• Control Statements: If you select this option, the converter will break apart control structure statements ('if' and 'while' statements) by the main conditions. See the output in the textbox to see the effect of this option.";
		text += "\n\n• Method Declarations: If you select this option, the converter will break apart method declarations by the method parameters. See the output in the textbox to see the effect of this option.";
		text += "\n\n• Method Calls: If you select this option, the converter will break apart method calls by the method call arguments. See the output in the textbox to see the effect of this option.";
		text += "\n\n• String Literal Concatenation: If you select this option, the converter will break apart multiple string literal concatenations to separate lines. See the output in the textbox to see the effect of this option.";
		// The two LINQ texts follow each target language's query keywords and casing; other
		// converter kinds get no LINQ section.
		if (global::ConverterKind.VBToCSharp)
		{
			text += "\n\n• LINQ:\n\n\t\t◦ Start LINQ queries on a new line: Selecting this option causes the converter to format LINQ queries so that the starting from appears on a new line.\n\n\t\t◦ Break LINQ queries on keywords: Selecting this option causes the converter to format LINQ queries so that the keywords where/from/select/group/join/orderby begin new lines.";
		}
		else if (global::ConverterKind.CSharpToVB)
		{
			text += "\n\n• LINQ:\n\n\t\t◦ Start LINQ queries on a new line: Selecting this option causes the converter to format LINQ queries so that the starting From appears on a new line.\n\n\t\t◦ Break LINQ queries on keywords: Selecting this option causes the converter to format LINQ queries so that the keywords Where/From/Select/Group/Join/Order By/Let/Skip/Take begin new lines.";
		}

		// The dialog's Title is reused as the help window caption, and the await suspends this
		// handler until the modal help window owned by this one closes.
		await new winHelp(this.Title, text).ShowDialog(this);
	}
	/// <summary>
	/// Keeps the indentation label and length box consistent with the tabs/spaces choice. For
	/// Python the length applies only to spaces, so choosing tabs disables the box and dims the
	/// label with a light font weight, leaving the label text as the constructor set it. For other
	/// targets the label states the direction, e.g. tabs chosen with a size of 4 means four leading
	/// spaces become one tab.
	/// </summary>
	private void SetIndentTabProperties()
	{
		if (global::ConverterKind.TargetIsPython)
		{
		// Python
			this.lblIndentLength.IsEnabled = this.optSpaces.IsChecked.Value;
			if (this.optSpaces.IsChecked.Value)
			{
				this.lblIndentLength.FontWeight = FontWeight.Normal;
			}
			else
			{
				this.lblIndentLength.FontWeight = FontWeight.Light;
			}
			this.numTabSize.IsEnabled = this.optSpaces.IsChecked.Value;
			return;
		}
		if (this.optTabs.IsChecked.Value)
		{
			this.lblIndentLength.Content = "Replace this many spaces with a tab";
		}
		else
		{
			this.lblIndentLength.Content = "Replace a tab with this many spaces";
		}
	}
	/// <summary>
	/// Non-RadioButton senders are ignored. Acting only on the button that became unchecked gives
	/// one update per switch instead of two, and SetIndentTabProperties reads optTabs and optSpaces
	/// itself, so which button sent the event does not matter beyond that filter.
	/// </summary>
	private void SpacesVsTabsChanged(object sender, RoutedEventArgs e)
	{
		if (sender is not RadioButton optTab)
			return;

		if (!optTab.IsChecked.Value)
		{
		// checked changes occur for both get checked and get unchecked
			this.SetIndentTabProperties();
		}

	}
	/// <summary>
	/// Attached to both brace-placement radio buttons in the constructor; the same unchecked-only
	/// filter yields one preview render per switch.
	/// </summary>
	private void OpeningBracesChanged(object sender, RoutedEventArgs e)
	{
		if (sender is not RadioButton optOpen)
			return;

		if (!optOpen.IsChecked.Value)
		{
		// checked changes occur for both get checked and get unchecked
			this.DisplayBracesExample();
		}

	}
	private void chkIndentBraces_CheckedChanged(Object sender, RoutedEventArgs e)
	{
		this.DisplayBracesExample();
	}
	/// <summary>
	/// Besides refreshing the preview, enables the comments-as-statements box only while braces are
	/// being removed, the same rule the constructor and cmdOK apply.
	/// </summary>
	private void chkRemoveBracesForSingleStatementBlocks_CheckedChanged(object sender, RoutedEventArgs e)
	{
		this.DisplayBracesExample();
		this.chkRegardCommentsAsStatements.IsEnabled = this.chkRemoveBracesForSingleStatementBlocks.IsChecked.Value;
	}
	private void chkPlaceElseAndCatchOnSameLineAsClosingBrace_CheckedChanged(Object sender, RoutedEventArgs e)
	{
		this.DisplayBracesExample();
	}
	private void chkRegardCommentsAsStatements_CheckedChanged(object sender, RoutedEventArgs e)
	{
		this.DisplayBracesExample();
	}
	/// <summary>
	/// Each spacing checkbox handler only re-renders the spacing preview, which ignores the call
	/// while the spacing group is loading.
	/// </summary>
	private void chkPadParenthesisContents_CheckedChanged(object sender, RoutedEventArgs e)
	{
		this.DisplayCStyleSpacingExample();
	}
	private void chkPadBraceContents_CheckedChanged(object sender, RoutedEventArgs e)
	{
		this.DisplayCStyleSpacingExample();
	}
	private void chkPadBracketContents_CheckedChanged(object sender, RoutedEventArgs e)
	{
		this.DisplayCStyleSpacingExample();
	}
	private void chkUseSpacesAroundUnaryOperators_CheckedChanged(object sender, RoutedEventArgs e)
	{
		this.DisplayCStyleSpacingExample();
	}
	private void chkEnforceSpacesAroundBinaryOperators_CheckedChanged(object sender, RoutedEventArgs e)
	{
		this.DisplayCStyleSpacingExample();
	}
	private void chkUseSpaceAfterKeywordsInControlFlow_CheckedChanged(object sender, RoutedEventArgs e)
	{
		this.DisplayCStyleSpacingExample();
	}
	private void chkSpaceAfterCommentToken_CheckedChanged(object sender, RoutedEventArgs e)
	{
		this.DisplayCStyleSpacingExample();
	}
	/// <summary>
	/// Builds the control statement preview from seven live values, casting both spinner values to
	/// int as cmdOK does; it returns early while _loadingControlStructureOptions is set.
	/// </summary>
	private void DisplayControlStructuresExample()
	{
		if (_loadingControlStructureOptions)
		{
			return;
		}
		txtControlHeadersExample.Text = Options.Formatting.GetControlStatementsExample(this.chkBreakControlStatements.IsChecked.Value, this.optLinesStartWithLogicalOps.IsChecked.Value, this.chkControlStructuresFirstConditionOnNewLine.IsChecked.Value, this.chkControlStructuresClosingParenthesisOnNewLine.IsChecked.Value, this.chkControlStructuresIndentClosingParenthesis.IsChecked.Value, (int)this.numControlStructuresMinimumConditions.Value, (int)this.numControlStructuresMinimumLineLength.Value);
	}
	/// <summary>
	/// The minimum item count is passed before the maximum parameter characters per line, the
	/// reverse of the order the constructor loads them, so positions must match
	/// GetMethodDeclarationsExample's parameters.
	/// </summary>
	private void DisplayMethodDeclarationsExample()
	{
		if (_loadingMethodDeclarationsOptions)
		{
			return;
		}
		txtMethodDeclarationsExample.Text = Options.Formatting.GetMethodDeclarationsExample(this.chkBreakMethodDeclarations.IsChecked.Value, this.chkMethodDeclarationsFirstItemOnNewLine.IsChecked.Value, this.chkMethodDeclarationsClosingParenthesisOnNewLine.IsChecked.Value, this.chkMethodDeclarationsIndentClosingParenthesis.IsChecked.Value, (int)this.numMethodDeclarationsMinimumItems.Value, (int)this.numMaximumNumberOfParameterCharactersPerLine.Value);
	}
}
