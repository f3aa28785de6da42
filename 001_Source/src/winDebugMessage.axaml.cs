/*
 * Shows a prior and a current conversion result side by side for a file, sample or test location,
 * using the diff editor font and placing a one-character selection in each box. Each text box has
 * its own find helper. The focus handlers record which box was focused last, so Find and Find
 * Again search that box. Find Again runs only while the shared FindAllResults holds results.
 */
using System;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Markup.Xaml;

namespace Dorbevo;

internal partial class winDebugMessage : Window
{
	/// <summary>
	/// Only the parameterized constructor sets these, after the controls exist.
	/// </summary>
	private readonly FindReplaceTextBox _priorConversionSearch, _currentConversionSearch;
	/// <summary>
	/// Starts false, so searches target the current conversion until the prior box gains focus.
	/// </summary>
	private bool _lastFocusWasPriorConversion;

	public winDebugMessage()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Chaining to this() runs InitializeComponent first, so the named controls exist before they
	/// are filled.
	/// </summary>
	public winDebugMessage(int selectionStart, int selectionLength, DebugResultLocation resultLocation, string locationOfResult, string priorConversion, string currentConversion) : this()
	{
		_priorConversionSearch = new(txtPriorConversion, this);
		_currentConversionSearch = new(txtCurrentConversion, this);
	
		if (resultLocation == DebugResultLocation.FileLocation)
			lblLocationType.Content = "File: ";
		else if (resultLocation == DebugResultLocation.SampleLocation)
			lblLocationType.Content = "Sample: ";
		else if (resultLocation == DebugResultLocation.TestLocation)
			lblLocationType.Content = "Test: ";

		Title = AppCore.CurrentProductName + " - Changed Conversion Results";
		txtLocationOfResult.Text = locationOfResult;
	
		// When the prior text is empty, the box shows placeholder text chosen by location kind. A
		// location value outside the three listed cases leaves the box and the label unchanged.
		if (priorConversion.Length > 0)
		{
			txtPriorConversion.Text = priorConversion;
			txtPriorConversion.CaretIndex = selectionLength;
			txtPriorConversion.SelectionStart = selectionLength;
			txtPriorConversion.SelectionEnd = selectionLength + 1;
		}
		else if (resultLocation == DebugResultLocation.FileLocation)
			txtPriorConversion.Text = "No previous target file found";
		else if (resultLocation == DebugResultLocation.SampleLocation)
			txtPriorConversion.Text = "No target code entered - enter target code in 'Samples' file";
		else if (resultLocation == DebugResultLocation.TestLocation)
			txtPriorConversion.Text = "No target code entered - enter target code in 'Tests' file";

		txtCurrentConversion.Text = currentConversion;

		ExplorerViewModel.GetDiffEditorFont(out var fontFamily, out var fontSize);
		txtPriorConversion.FontFamily = new(fontFamily);
		txtPriorConversion.FontSize = fontSize;
		txtCurrentConversion.FontFamily = new(fontFamily);
		txtCurrentConversion.FontSize = fontSize;

		// A value of -1 skips the selection. For example, 12 places the caret at 12 and selects
		// the character from 12 to 13.
		if (selectionStart > -1)
		{
			txtCurrentConversion.CaretIndex = selectionStart;
			txtCurrentConversion.SelectionStart = selectionStart;
			txtCurrentConversion.SelectionEnd = selectionStart + 1;
		}
	}

	private void cmdClose_Click(object? sender, Avalonia.Interactivity.RoutedEventArgs e) => Close();

	private void cmdNextChangeFromSelectionEnd_Click(object? sender, Avalonia.Interactivity.RoutedEventArgs e)
	{
	}

	private async void mnuFind_Click(object? sender, Avalonia.Interactivity.RoutedEventArgs e)
	{
		if (!mnuFind.IsEnabled)
			return;

		if (_lastFocusWasPriorConversion)
			await _priorConversionSearch.FindAll(DropDownFlags.OriginalCode);
		else
			await _currentConversionSearch.FindAll(DropDownFlags.ConvertedCode);
		
		// Find Again stays disabled until a search leaves results.
		mnuFindAgain.IsEnabled = FindAllResults.HasResults;
	}

	private async void mnuFindAgain_Click(object? sender, Avalonia.Interactivity.RoutedEventArgs e)
	{
		if (FindAllResults.HasResults)
		{
			if (_lastFocusWasPriorConversion)
				await _priorConversionSearch.FindAgain();
			else
				await _currentConversionSearch.FindAgain();
		}
	}

	private void txtPriorConversion_GotFocus(object? sender, GotFocusEventArgs e) => _lastFocusWasPriorConversion = true;

	private void txtCurrentConversion_GotFocus(object? sender, GotFocusEventArgs e) => _lastFocusWasPriorConversion = false;
}
