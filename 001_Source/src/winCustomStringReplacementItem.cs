using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Threading;

using System;
using System.CodeDom.Compiler;
using System.Text.RegularExpressions;

namespace Dorbevo
{
  internal partial class winCustomStringReplacementItem : Window, IDialogResultWindow
  {
    public winCustomStringReplacementItem()
    {
      InitializeComponent();
    }

    private StringReplacement _newStringReplacement = null;
    public DialogResult DialogResult { get; private set; } = DialogResult.Cancel;


    public winCustomStringReplacementItem(StringReplacement newStringReplacement) : this()
    { // The un-argumented default constructor is used by Avalonia.

      if (newStringReplacement._find.Length > 0)
        this.Title = "Edit String Replacement Item";
      else
        this.Title = "Add String Replacement Item";

      _newStringReplacement = newStringReplacement;
      txtFind.Text = newStringReplacement._find;
      txtFind.SelectionStart = 0; // Force scrolling to the left if the text is too long to fit in the textbox.
      txtReplacement.Text = newStringReplacement._replace;

      optPostConversion.IsChecked = newStringReplacement._postConversion;
      optPreConversion.IsChecked = !(newStringReplacement._postConversion);

      chkActive.IsChecked = newStringReplacement._active;
      chkRegex.IsChecked = newStringReplacement._regex;
      chkMatchCase.IsChecked = newStringReplacement._matchCase;
      chkMatchWholeWord.IsChecked = newStringReplacement._matchWholeWord;
      chkMatchWithinComments.IsChecked = newStringReplacement._matchInComments;
      chkMatchWithinStringLiterals.IsChecked = newStringReplacement._matchInStringLiterals;

    } // public winCustomStringReplacementItem(StringReplacement newStringReplacement)




    protected override void OnOpened(EventArgs e)
    {
      base.OnOpened(e);
      txtFind.Focus();
    } // protected override void OnOpened(EventArgs e)



    public StringReplacement NewStringReplacement
    {
      get { return _newStringReplacement; }
    }

    public async void cmdOK_Click(object? sender, RoutedEventArgs e)
    { // The Avalonia convention is to use async void for GUI event handlers.

      if (string.IsNullOrWhiteSpace(txtFind.Text))
      {
        await MessageDialogs.ShowMessageAsync(this, "Enter the expression to find.");
        txtFind.Focus();
        return;
      }

      if ((bool)chkRegex.IsChecked)
      {
        string pattern = txtFind.Text;
        string replacement = txtReplacement.Text;
        bool matchCase = (bool)chkMatchCase.IsChecked;

        try
        {
          Regex.Replace("abc",
                        pattern,
                        replacement,
                        matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
        } // try
        catch
        {
          await MessageDialogs.ShowMessageAsync(this, "The regex for these Original & Replacement terms caused "
                                             + "an exception in the call to "
                                             + "System.Text.RegularExpressions.Regex.Replace "
                                             + "when tested.");
          return;
        } // catch
      } // if ((bool)chkRegex.IsChecked)

      this._newStringReplacement = new StringReplacement(txtFind.Text,
                                            txtReplacement.Text,
                                            (bool)chkActive.IsChecked,
                                            (bool)optPostConversion.IsChecked,
                                            (bool)chkMatchCase.IsChecked,
                                            (bool)chkMatchWholeWord.IsChecked,
                                            (bool)chkMatchWithinComments.IsChecked,
                                            (bool)chkMatchWithinStringLiterals.IsChecked,
                                            (bool)chkRegex.IsChecked);

      this.DialogResult = DialogResult.OK;
      this.Close();

      return;
    } // public void cmdOK_Click

    public void cmdCancel_Click(object? sender, RoutedEventArgs e)
    {
      this.Close();
    } // cmdCancel_Click(object? sender, RoutedEventArgs e)

    private void chkRegex_CheckedChanged(object? sender, RoutedEventArgs e)
    { // Handles reciprocal restriction of "Regex" option, as well as "match whole word" or
      // "match within string literals", both of which only work in a simple string replacement context.
      chkMatchWholeWord.IsEnabled = !(bool)chkRegex.IsChecked;
      chkMatchWithinStringLiterals.IsEnabled = !(bool)chkRegex.IsChecked;
    } // private void chkRegex_CheckedChanged(object sender, RoutedEventArgs e)

    public async void cmdHelp_Click(object? sender, RoutedEventArgs e)
    { // cmdHelp_Click
      // The Avalonia convention is to use async void for GUI event handlers.

      await new winHelp(this.Title, HelpTopics.CustomStringReplacementItem).ShowDialog(this);

    } // public void cmdHelp_Click(object? sender, RoutedEventArgs e)
  } // internal partial class winCustomStringReplacementItem : Window
} // namespace Dorbevo
