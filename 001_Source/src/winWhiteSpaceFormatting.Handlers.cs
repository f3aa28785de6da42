/*
 * Event handlers for a whitespace-formatting options window, where check boxes, radio buttons and
 * numeric fields control how control structures, method declarations, method calls and string
 * concatenations are broken across lines. Each master "break" check box enables or disables its
 * group of dependent controls through an Enable...Options method, applies some defaults when
 * turned on, and then refreshes that group's preview. Every other control in a group only triggers
 * the group's Display...Example method. That method reads the current control values and passes
 * them to an Options.Examples generator, whose output becomes the preview text.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;

namespace Dorbevo
{
	internal partial class winWhiteSpaceFormatting : Window
	{
		/// <summary>
		/// Passes six control values to the generator in a fixed order: break flag, first item on
		/// new line, closing parenthesis on new line, indent closing parenthesis, minimum items,
		/// and maximum argument characters per line. IsChecked is a nullable bool, so .Value throws
		/// if a box is in the indeterminate state. The (int) casts drop any fractional part of the
		/// numeric values.
		/// </summary>
		private void DisplayMethodCallsExample()
		{
			// While the options are being loaded, each control that is filled in would fire its
			// handler, so the preview is not rebuilt until loading clears this flag.
			if (_loadingMethodCallsOptions) {
				return;
			}

			string input = Options.Examples.GenerateSourceWithMethodArguments(chkBreakMethodCalls.IsChecked.Value, chkMethodCallsFirstItemOnNewLine.IsChecked.Value, chkMethodCallsClosingParenthesisOnNewLine.IsChecked.Value, chkMethodCallsIndentClosingParenthesis.IsChecked.Value, (int)numMethodCallsMinimumItems.Value, (int)numMaximumNumberOfArgumentCharactersPerLine.Value);
			txtMethodCallsExample.Text = input;
		}

		/// <summary>
		/// Only the "lines start with operator" radio button is read, so a false value here means
		/// the lines end with the operator instead.
		/// </summary>
		private void DisplayStringConcatenationExample()
		{
			if (_loadingStringConcatenationOptions) {
				return;
			}

			string input = Options.Examples.GenerateSourceWithStringConcatenation(chkBreakStringLiteralConcatenation.IsChecked.Value, optLinesStartWithConcatenationOperator.IsChecked.Value, (int)numStringConcatenationMinimumLineLength.Value);
			txtStringConcatenationExample.Text = input;
		}

		/// <summary>
		/// Switches the whole control-structure group at once, and sets the labels to Light weight
		/// when disabled and Regular when enabled so they look dimmed. The
		/// indent-closing-parenthesis box is enabled here along with the rest, so a caller that
		/// wants it off must disable it after this call.
		/// </summary>
		private void EnableBreakControlStucturesOptions(bool p0)
		{
			optLinesEndWithLogicalOps.IsEnabled = p0;
			optLinesStartWithLogicalOps.IsEnabled = p0;
			chkControlStructuresFirstConditionOnNewLine.IsEnabled = p0;
			chkControlStructuresClosingParenthesisOnNewLine.IsEnabled = p0;
			chkControlStructuresIndentClosingParenthesis.IsEnabled = p0;
			lblControlStructuresMinimumConditions.IsEnabled = p0;
			if (p0) {
				lblControlStructuresMinimumConditions.FontWeight = Avalonia.Media.FontWeight.Regular;
			}
			else {
				lblControlStructuresMinimumConditions.FontWeight = Avalonia.Media.FontWeight.Light;
			}

			numControlStructuresMinimumConditions.IsEnabled = p0;
			lblControlStructuresMinimumLineLength.IsEnabled = p0;
			if (p0) {
				lblControlStructuresMinimumLineLength.FontWeight = Avalonia.Media.FontWeight.Regular;
			}
			else {
				lblControlStructuresMinimumLineLength.FontWeight = Avalonia.Media.FontWeight.Light;
			}

			numControlStructuresMinimumLineLength.IsEnabled = p0;
			optControlStructuresBothConditions.IsEnabled = p0;
			optControlStructuresEitherCondition.IsEnabled = p0;
		}

		/// <summary>
		/// Same pattern as the control-structure group: dependent boxes, labels dimmed through font
		/// weight, and numeric fields all follow p0.
		/// </summary>
		private void EnableBreakMethodDeclarationsOptions(bool p0)
		{
			chkMethodDeclarationsFirstItemOnNewLine.IsEnabled = p0;
			chkMethodDeclarationsClosingParenthesisOnNewLine.IsEnabled = p0;
			chkMethodDeclarationsIndentClosingParenthesis.IsEnabled = p0;
			lblMaximumParameterCharacters.IsEnabled = p0;
			if (p0) {
				lblMaximumParameterCharacters.FontWeight = Avalonia.Media.FontWeight.Regular;
			}
			else {
				lblMaximumParameterCharacters.FontWeight = Avalonia.Media.FontWeight.Light;
			}

			numMaximumNumberOfParameterCharactersPerLine.IsEnabled = p0;
			lblMethodDeclarationsMinimumItems.IsEnabled = p0;
			if (p0) {
				lblMethodDeclarationsMinimumItems.FontWeight = Avalonia.Media.FontWeight.Regular;
			}
			else {
				lblMethodDeclarationsMinimumItems.FontWeight = Avalonia.Media.FontWeight.Light;
			}

			numMethodDeclarationsMinimumItems.IsEnabled = p0;
		}

		/// <summary>
		/// Mirrors the method-declaration group for the method-call controls, including the dimmed
		/// labels.
		/// </summary>
		private void EnableBreakMethodCallsOptions(bool p0)
		{
			chkMethodCallsFirstItemOnNewLine.IsEnabled = p0;
			chkMethodCallsClosingParenthesisOnNewLine.IsEnabled = p0;
			chkMethodCallsIndentClosingParenthesis.IsEnabled = p0;
			lblMaximumArgumentCharacters.IsEnabled = p0;
			if (p0) {
				lblMaximumArgumentCharacters.FontWeight = Avalonia.Media.FontWeight.Regular;
			}
			else {
				lblMaximumArgumentCharacters.FontWeight = Avalonia.Media.FontWeight.Light;
			}

			numMaximumNumberOfArgumentCharactersPerLine.IsEnabled = p0;
			lblMethodCallsMinimumItems.IsEnabled = p0;
			if (p0) {
				lblMethodCallsMinimumItems.FontWeight = Avalonia.Media.FontWeight.Regular;
			}
			else {
				lblMethodCallsMinimumItems.FontWeight = Avalonia.Media.FontWeight.Light;
			}

			numMethodCallsMinimumItems.IsEnabled = p0;
		}

		/// <summary>
		/// The two operator-placement radio buttons and the minimum-line-length field follow p0,
		/// and the label is dimmed when disabled.
		/// </summary>
		private void EnableBreakStringLiteralConcatenationOptions(bool p0)
		{
			optLinesStartWithConcatenationOperator.IsEnabled = p0;
			optLinesEndWithConcatenationOperator.IsEnabled = p0;

			lblStringConcatenationMinimumLineLength.IsEnabled = p0;
			if (p0) {
				lblStringConcatenationMinimumLineLength.FontWeight = Avalonia.Media.FontWeight.Regular;
			}
			else {
				lblStringConcatenationMinimumLineLength.FontWeight = Avalonia.Media.FontWeight.Light;
			}

			numStringConcatenationMinimumLineLength.IsEnabled = p0;
		}

		/// <summary>
		/// The group is enabled first and the defaults are applied after, because the order
		/// matters: the reverse order would let the enable call switch the indent box back on. The
		/// preview is refreshed whether the box was checked or cleared.
		/// </summary>
		private void chkBreakControlStatements_CheckedChanged(object p0, RoutedEventArgs e)
		{
			EnableBreakControlStucturesOptions(chkBreakControlStatements.IsChecked.Value);
			if (chkBreakControlStatements.IsChecked.Value) {
				// IsChecked is true so set the 
				// default style for break control statements
				optLinesStartWithLogicalOps.IsChecked = true;
				// Indenting the closing parenthesis depends on the closing-parenthesis-on-new-line
				// box, which re-enables it in its own handler. This line disables it without
				// checking that box's current state.
				chkControlStructuresIndentClosingParenthesis.IsEnabled = false;
				optControlStructuresBothConditions.IsChecked = true;
			}

			DisplayControlStructuresExample();
		}

		private void chkControlStructuresFirstConditionOnNewLine_CheckedChanged(object p0, RoutedEventArgs e)
		{
			DisplayControlStructuresExample();
		}

		private void chkControlStructuresClosingParenthesisOnNewLine_CheckedChanged(object p0, RoutedEventArgs e)
		{
			// The indent option is usable only while the closing parenthesis goes on its own line.
			// Its checked state is kept when it is disabled.
			chkControlStructuresIndentClosingParenthesis.IsEnabled = chkControlStructuresClosingParenthesisOnNewLine.IsChecked.Value;
			DisplayControlStructuresExample();
		}

		/// <summary>
		/// Shared by both logical-operator radio buttons, and senders that are not radio buttons
		/// are ignored. The preview is rebuilt only when the sender reports unchecked. When the
		/// selection moves between the two buttons, this limits the refresh to the button being
		/// cleared instead of running it for both.
		/// </summary>
		private void LogicalOperatorPlacementChanged(object p0, RoutedEventArgs e)
		{
			RadioButton rb = p0 as RadioButton;
			if (rb != null) {
				RadioButton radio = rb;
				if (!radio.IsChecked.Value) {
					DisplayControlStructuresExample();
				}
			}
		}

		private void chkControlStructuresIndentClosingParenthesis_CheckedChanged(object p0, RoutedEventArgs e)
		{
			DisplayControlStructuresExample();
		}

		/// <summary>
		/// Each numeric or dependent-option change here only refreshes the control-structure
		/// preview. Enabling is left to the master box.
		/// </summary>
		private void numControlStructuresMinimumConditions_ValueChanged(object p0, NumericUpDownValueChangedEventArgs e)
		{
			DisplayControlStructuresExample();
		}

		private void numControlStructuresMinimumLineLength_ValueChanged(object p0, NumericUpDownValueChangedEventArgs e)
		{
			DisplayControlStructuresExample();
		}

		/// <summary>
		/// Unlike the control-structure toggle, no option is pre-selected when this is checked.
		/// Only the indent box is forced off after the group is enabled.
		/// </summary>
		private void chkBreakMethodDeclarations_CheckedChanged(object p0, RoutedEventArgs e)
		{
			EnableBreakMethodDeclarationsOptions(chkBreakMethodDeclarations.IsChecked.Value);
			if (chkBreakMethodDeclarations.IsChecked.Value) {
				// IsChecked is true so set the 
				// default style for break method declarations
				chkMethodDeclarationsIndentClosingParenthesis.IsEnabled = false;
			}

			DisplayMethodDeclarationsExample();
		}

		private void chkMethodDeclarationsFirstItemOnNewLine_CheckedChanged(object p0, RoutedEventArgs e)
		{
			DisplayMethodDeclarationsExample();
		}

		/// <summary>
		/// Same dependency as for control structures: indenting is offered only while the closing
		/// parenthesis is on a new line.
		/// </summary>
		private void chkMethodDeclarationsClosingParenthesisOnNewLine_CheckedChanged(object p0, RoutedEventArgs e)
		{
			chkMethodDeclarationsIndentClosingParenthesis.IsEnabled = chkMethodDeclarationsClosingParenthesisOnNewLine.IsChecked.Value;
			DisplayMethodDeclarationsExample();
		}

		private void chkMethodDeclarationsIndentClosingParenthesis_CheckedChanged(object p0, RoutedEventArgs e)
		{
			DisplayMethodDeclarationsExample();
		}

		private void numMaximumNumberOfParameterCharactersPerLine_ValueChanged(object p0, NumericUpDownValueChangedEventArgs e)
		{
			DisplayMethodDeclarationsExample();
		}

		private void numMethodDeclarationsMinimumItems_ValueChanged(object p0, NumericUpDownValueChangedEventArgs e)
		{
			DisplayMethodDeclarationsExample();
		}

		/// <summary>
		/// Enables the method-call group, then forces the indent box off, since it is re-enabled
		/// only by its closing-parenthesis box.
		/// </summary>
		private void chkBreakMethodCalls_CheckedChanged(object p0, RoutedEventArgs e)
		{
			EnableBreakMethodCallsOptions(chkBreakMethodCalls.IsChecked.Value);
			if (chkBreakMethodCalls.IsChecked.Value) {
				// IsChecked is true so set the 
				// default style for break method calls
				chkMethodCallsIndentClosingParenthesis.IsEnabled = false;
			}

			DisplayMethodCallsExample();
		}

		private void chkMethodCallsFirstItemOnNewLine_CheckedChanged(object p0, RoutedEventArgs e)
		{
			DisplayMethodCallsExample();
		}

		/// <summary>
		/// The indent box follows the closing-parenthesis box, and its value is kept while it is
		/// disabled.
		/// </summary>
		private void chkMethodCallsClosingParenthesisOnNewLine_CheckedChanged(object p0, RoutedEventArgs e)
		{
			chkMethodCallsIndentClosingParenthesis.IsEnabled = chkMethodCallsClosingParenthesisOnNewLine.IsChecked.Value;
			DisplayMethodCallsExample();
		}

		private void chkMethodCallsIndentClosingParenthesis_CheckedChanged(object p0, RoutedEventArgs e)
		{
			DisplayMethodCallsExample();
		}

		private void numMaximumNumberOfArgumentCharactersPerLine_ValueChanged(object p0, NumericUpDownValueChangedEventArgs e)
		{
			DisplayMethodCallsExample();
		}

		private void numMethodCallsMinimumItems_ValueChanged(object p0, NumericUpDownValueChangedEventArgs e)
		{
			DisplayMethodCallsExample();
		}

		/// <summary>
		/// Turning the break on selects "lines start with operator" as the default placement before
		/// the preview is rebuilt.
		/// </summary>
		private void chkBreakStringLiteralConcatenation_CheckedChanged(object p0, RoutedEventArgs e)
		{
			EnableBreakStringLiteralConcatenationOptions(chkBreakStringLiteralConcatenation.IsChecked.Value);
			if (chkBreakStringLiteralConcatenation.IsChecked.Value) {
				// IsChecked is true so set the 
				// default style for break string concatenation
				optLinesStartWithConcatenationOperator.IsChecked = true;
			}

			DisplayStringConcatenationExample();
		}

		/// <summary>
		/// Uses the same unchecked-sender rule as the logical-operator handler, so that switching
		/// placement refreshes the string preview once.
		/// </summary>
		private void ConcatenationOperatorPlacementChanged(object p0, RoutedEventArgs e)
		{
			RadioButton rb = p0 as RadioButton;
			if (rb != null) {
				RadioButton radio = rb;
				if (!radio.IsChecked.Value) {
					DisplayStringConcatenationExample();
				}
			}
		}

		/// <summary>
		/// The minimum line length is read as an int by the string preview when it is rebuilt.
		/// </summary>
		private void numStringConcatenationMinimumLineLength_ValueChanged(object p0, NumericUpDownValueChangedEventArgs e)
		{
			DisplayStringConcatenationExample();
		}
	}

}
