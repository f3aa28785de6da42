using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Documents;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.VisualTree;
using Avalonia.Media.Immutable;

namespace Dorbevo
{
  partial class winCompareSynced : Avalonia.Controls.Window
  {
    #region shared variables

    /// <summary>
    /// These strings are the keys under which the options are stored; renaming one loses the saved
    /// value.
    /// </summary>
    private const string SYNC_COMPARE_CODE_SCROLLING = "synchronize_compare_code_scrolling",
                         INCLUDE_LINE_NUMBERS_COMPARE_CODE = "include_line_numbers_compare_code";

    // Contain files of the same type.
    private readonly List<string> _originalFiles = new List<string>();

    // Used in searching.
    private readonly SearchTextBox _originalSearch;
    private readonly SearchTextBox _convertedSearch;
    #endregion

    // Variables declared in this block can be accessed only by this type.
    #region private variables
    
    // Contain files of the same type.
    private readonly List<string> _convertedFiles = new List<string>();

    // Required to implement synchronous scrolling.
    private ScrollViewer _originalScrollViewer;
    private ScrollViewer _convertedScrollViewer;
    private bool _lastFocusWasOriginal,
                 _originalScrollEventActive,
                 _convertedScrollEventActive;

    #endregion

    #region unspoken interface

    public winCompareSynced()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Chaining to this() runs InitializeComponent first, so txtOriginal and txtConverted exist
    /// before the search helpers wrap them. The parameterless constructor leaves both search
    /// helpers null.
    /// </summary>
    public winCompareSynced(List<string> originalFiles, List<string> convertedFiles) : this()
    {
      // Initialize each text box to support searching.
      _originalSearch = new SearchTextBox(txtOriginal, this);
      _convertedSearch = new SearchTextBox(txtConverted, this);


      // Store lists of files.
      _originalFiles = originalFiles;
      // Both lists are held by reference and are read by the same combobox index, so
      // convertedFiles needs at least as many entries as originalFiles, in matching order.
      _convertedFiles = convertedFiles;

      // Display previous UI options' settings.
      chkLineNumbers.IsChecked = PreferenceHandler.Load(INCLUDE_LINE_NUMBERS_COMPARE_CODE, false);
      // Setting these before any item exists means IsCheckedChanged fires while SelectedIndex is
      // still -1, so no file is read yet.
      chkSyncScrolling.IsChecked = PreferenceHandler.Load(SYNC_COMPARE_CODE_SCROLLING, false);

      // Add list of files to the combobox control.  Doing this after setting the UI option settings to avoid unnecessary refreshing.
      var numberOfFiles = originalFiles.Count;

      for (var i = 0; i < numberOfFiles; i++)
        cboFiles.Items.Add(originalFiles[i]);

      // Disable the search menu items until two files are selected for comparison.
      mnuFind.IsEnabled = mnuFindAgain.IsEnabled = false;
    }

    // Preferences functions (e.g. OnClosing(), OnLoaded(), OnUnloaded(), OnPropertyChanged()).

    protected override void OnClosing(WindowClosingEventArgs e)
    {
      base.OnClosing(e);

      // Save UI options' settings across application executions.
      PreferenceHandler.Store(INCLUDE_LINE_NUMBERS_COMPARE_CODE, chkLineNumbers.IsChecked!.Value);
      PreferenceHandler.Store(SYNC_COMPARE_CODE_SCROLLING, chkSyncScrolling.IsChecked!.Value);

      // Automatically remember this form's position and size.
      WindowPreserver.SetPreferences(this);
    }

    protected override void OnOpened(EventArgs e)
    {
      base.OnOpened(e);

      // Loading Avalonia IDE's XAML Previewer throws exceptions when attempting to set these control properties, so skip them when designing.
      if (Avalonia.Controls.Design.IsDesignMode) return;

      // Automatically restore the previous window position and size.
      WindowPreserver.GetPreferences(this);

      // Set text boxes' fonts.
      FontHandler.GetOriginalFont(out var fontFamily, out var fontSize);
      txtOriginal.FontFamily = new FontFamily(fontFamily);
      txtOriginal.FontSize = fontSize;
      FontHandler.GetConvertedFont(out fontFamily, out fontSize);
      txtConverted.FontFamily = new FontFamily(fontFamily);
      txtConverted.FontSize = fontSize;
    }

    protected override void OnLoaded(RoutedEventArgs e)
    {
      base.OnLoaded(e);

      // Required to implement synchronous scrolling.
      _originalScrollViewer = txtOriginal.GetVisualDescendants().OfType<ScrollViewer>().FirstOrDefault();

      if (_originalScrollViewer != null)
        _originalScrollViewer.ScrollChanged += txtOriginal_OnScrollChanged;

      _convertedScrollViewer = txtConverted.GetVisualDescendants().OfType<ScrollViewer>().FirstOrDefault();

      if (_convertedScrollViewer != null)
        _convertedScrollViewer.ScrollChanged += txtConverted_OnScrollChanged;
    }
    #endregion

    // Methods in this block constitute event handlers meant to be accessed internally.
    #region event handlers

    private void txtOriginal_OnScrollChanged(object notDescribed, ScrollChangedEventArgs e)
    {
      // Prevent the skewed auto-scroll after refreshing the text box.
      if (_convertedScrollEventActive)
        _convertedScrollEventActive = false;

      else if (chkSyncScrolling.IsChecked!.Value)
        // Prevent horizontal scrolling from triggering vertical scrolling.
        if (e.OffsetDelta.Y != 0)
        {
          // The flag makes the converted box's handler ignore the one ScrollChanged that this
          // programmatic scroll raises, so the two viewers don't keep scrolling each other back
          // and forth.
          _originalScrollEventActive = true;  // Prevent the skewed auto-scroll after refreshing the text box.
          ScrollSynchronizer.ScrollTextBoxes(_originalScrollViewer, _convertedScrollViewer);
        }
    }

    private void txtConverted_OnScrollChanged(object notDescribed, ScrollChangedEventArgs e)
    {
      // Prevent the skewed auto-scroll after refreshing the text box.
      if (_originalScrollEventActive)
        _originalScrollEventActive = false;

      else if (chkSyncScrolling.IsChecked!.Value)
        // Prevent horizontal scrolling from triggering vertical scrolling.
        if (e.OffsetDelta.Y != 0)
        {
          // Mirror of the original handler: the original box's next ScrollChanged is taken as the
          // echo of this call and only clears the flag.
          _convertedScrollEventActive = true;  // Prevent the skewed auto-scroll after refreshing the text box.
          ScrollSynchronizer.ScrollTextBoxes(_convertedScrollViewer, _originalScrollViewer);
        }
    }

    // End of methods internally accessed by this type

    private async void chkLineNumbers_IsCheckedChanged(object? notDescribed, RoutedEventArgs e)
    {
      // With nothing selected, SelectedIndex is -1 and would be an invalid list index in
      // DisplaySelectedFiles.
      if (cboFiles.SelectedIndex > -1)
        await DisplaySelectedFiles();
    }

    // End of event handlers internally accessed by this type
    #endregion

    // Methods in this block constitute private type functionality.
    #region private functions
    private async void cboFiles_SelectionChanged(object? notDescribed, SelectionChangedEventArgs e)
    {
      await DisplaySelectedFiles();
    }

    private async Task DisplaySelectedFiles()
    {
      // Display selected file's code in textbox.

      FileUtils.ReadFileToEnd(_originalFiles[cboFiles.SelectedIndex], out var code);

      // When the box is unchecked, the file is simply read again from disk, so no transformation
      // is applied.
      if (chkLineNumbers.IsChecked!.Value)
        code = LineNumber.AddOrRemoveLineNumbers(code);

      txtOriginal.Text = code;

      // Only the converted path is checked for existence. When it is missing, txtConverted keeps
      // the text of the previously displayed file.
      if (File.Exists(_convertedFiles[cboFiles.SelectedIndex]))
      {
        FileUtils.ReadFileToEnd(_convertedFiles[cboFiles.SelectedIndex], out code);

        if (chkLineNumbers.IsChecked!.Value)
          code = LineNumber.AddOrRemoveLineNumbers(code);

        txtConverted.Text = code;
      }
      else
        await DialogHandler.ShowAsync(this, "The file " + _convertedFiles[cboFiles.SelectedIndex] + " was not found.");

      // Allow the user to use the search functionality.
      mnuFind.IsEnabled = true;
      // CanFindAgain is read from shared search settings, so an earlier search can enable this
      // item right away.
      mnuFindAgain.IsEnabled = SearchSettings.CanFindAgain;
    }

    private void cmdClose_Click(object? notDescribed, RoutedEventArgs e)
    {
      // Close this form.
      Close();
    }

    private async void mnuFind_Click(object? notDescribed, RoutedEventArgs e)
    {
      if (!mnuFind.IsEnabled) return;  // Protect against in-built keyboard shortcuts (i.e. Ctrl+F) bypassing the disabled state of the control.

      // The flag starts false, so until the original box gets focus, Find searches the converted
      // code.
      if (_lastFocusWasOriginal)
        await _originalSearch.FindText(SearchTarget.OriginalCode);
      else
        await _convertedSearch.FindText(SearchTarget.ConvertedCode);

      mnuFindAgain.IsEnabled = SearchSettings.CanFindAgain;
    }

    private async void mnuFindAgain_Click(object? notDescribed, RoutedEventArgs e)
    {
      if (SearchSettings.CanFindAgain)
        if (_lastFocusWasOriginal)
          await _originalSearch.FindAgainText();
        else
          await _convertedSearch.FindAgainText();
    }

    private void txtOriginal_GotFocus(object? notDescribed, GotFocusEventArgs e)
    {
      _lastFocusWasOriginal = true;
    }

    private void txtConverted_GotFocus(object? notDescribed, GotFocusEventArgs e)
    {
      _lastFocusWasOriginal = false;
    }

    private async void mnuOriginalFont_Click(object? notDescribed, RoutedEventArgs e)
    {
      // The cast truncates fractional sizes, for example 10.5 is passed as 10.
      var inst = new winFontDialog("Original Font", txtOriginal.FontFamily.Name, (int)txtOriginal.FontSize);
      await inst.ShowDialog(this);

      // An empty name leaves the current font and its stored preference unchanged.
      if (inst._selectedFontName.Length > 0)
      {
        txtOriginal.FontFamily = new FontFamily(inst._selectedFontName);
        txtOriginal.FontSize = inst._selectedFontSize;
        FontHandler.SetOriginalFont(inst._selectedFontName, inst._selectedFontSize);
      }
    }

    private async void mnuConvertedFont_Click(object? notDescribed, RoutedEventArgs e)
    {
      var inst = new winFontDialog("Converted Font", txtConverted.FontFamily.Name, (int)txtConverted.FontSize);
      await inst.ShowDialog(this);

      if (inst._selectedFontName.Length > 0)
      {
        txtConverted.FontFamily = new FontFamily(inst._selectedFontName);
        txtConverted.FontSize = inst._selectedFontSize;
        FontHandler.SetConvertedFont(inst._selectedFontName, inst._selectedFontSize);
      }
    }
    #endregion
  }
}
