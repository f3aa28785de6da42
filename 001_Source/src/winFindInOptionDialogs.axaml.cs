/*
 * A window that searches every options window for a term and lets the user open a match at the
 * right tab. Find builds each window named in a code list and checks its title first, then asks a
 * search helper for a matching tab. Each hit goes into the list box, with the window name as
 * Content and the tab index as Tag. Open reads those two values back and shows that window
 * modally. It records the name when the window closes with OK, and callers read the collected
 * names through SavedOptionDialogs.
 */
using Avalonia.Interactivity;
using Avalonia.Controls;
using System;
using Avalonia.Input;
using System.Collections.Generic;
using Avalonia.Markup.Xaml;
using System.Threading.Tasks;
namespace Dorbevo;

internal partial class winFindInOptionDialogs : Window
{
    /// <summary>
    /// Names of option windows closed with OK; being a set, reopening the same one adds nothing.
    /// </summary>
    private readonly HashSet<string> _savedOptionsDialogs = [];

    public winFindInOptionDialogs()
    {
        InitializeComponent();
        if (Avalonia.Controls.Design.IsDesignMode)
            return;
        // Find waits for non-blank text and Open waits for a single selected result.
        cmdFind.IsEnabled = false;
        cmdOpen.IsEnabled = false;
    }

    protected override void OnOpened(EventArgs e)
    {
        base.OnOpened(e);
        txtFindTerm.Focus();
    }

    public HashSet<string> SavedOptionDialogs => _savedOptionsDialogs;

    private async void cmdFind_Click(object? sender, RoutedEventArgs e)
    {
        lsbOptionDialogs.Items.Clear();

        IReadOnlyList<OptionsDialogNameAndTab> foundOptions = FindTermInOptions(txtFindTerm.Text);

        foreach (OptionsDialogNameAndTab foundOption in foundOptions)
            lsbOptionDialogs.Items.Add(new ListBoxItem { Content = foundOption._dialogName, Tag = foundOption._tabIndex });

        // The list was just refilled, so Open stays off until the user picks a result.
        cmdOpen.IsEnabled = false;
        if (foundOptions.Count == 0)
        {
            await AppWindows._g2458(this, "No results were found.");
        }
    }

    private sealed class OptionsDialogNameAndTab
    {
        public string _dialogName { get; }
        public int _tabIndex { get; }

        public OptionsDialogNameAndTab(string dialogName, int tabIndex)
        {
            this._dialogName = dialogName;
            this._tabIndex = tabIndex;
        }
    }

    /// <summary>
    /// A title match takes priority and stores -1, meaning no particular tab; otherwise the tab
    /// index from the helper is stored. Names whose window comes back null are skipped.
    /// </summary>
    private static IReadOnlyList<OptionsDialogNameAndTab> FindTermInOptions(string findTerm)
    {
        List<OptionsDialogNameAndTab> foundOptions = [];
        foreach (string optionsDialogName in OptionCodes._g2742)
        {
            Window? optionsDialog = AppWindows.GetConfigWindow(optionsDialogName, -1);
            if (optionsDialog != null)
            {
                if (StringExtensions._g1503(optionsDialog.Title, findTerm) > -1)
                {
                    foundOptions.Add(new OptionsDialogNameAndTab(optionsDialogName, -1));
                    continue;
                }

                if (OptionDialogSearch.Copyright_LorriVik_g2451(findTerm, optionsDialog, out int matchedTabIndex))
                    foundOptions.Add(new OptionsDialogNameAndTab(optionsDialogName, matchedTabIndex));
            }
        }
        return foundOptions;
    }

    private void lsbOptionDialogs_SelectionChanged(object? sender, SelectionChangedEventArgs e)
    {
        // Open needs exactly one selection, because it reads its values from the first selected
        // item.
        cmdOpen.IsEnabled = lsbOptionDialogs.SelectedItems.Count == 1;
    }

    private async void cmdOpen_Click(object? sender, RoutedEventArgs e)
    {
        await OpenOptionsDialog();
    }

    private async void lsbOptionDialogs_DoubleTapped(object? sender, TappedEventArgs e)
    {
        await OpenOptionsDialog();
    }

    private async Task OpenOptionsDialog()
    {
        if (lsbOptionDialogs.SelectedItems.Count == 1)
        {
            // These casts rely on cmdFind_Click having set Tag to an int and Content to the window
            // name.
            int tabIndex = (int)((ListBoxItem)lsbOptionDialogs.SelectedItems[0]!).Tag!;
            string optionsTitle = ((ListBoxItem)lsbOptionDialogs.SelectedItems[0]!).Content!.ToString()!;
            var optionDialog = AppWindows.GetConfigWindow(optionsTitle, tabIndex);
            if (optionDialog != null)
            {
                await optionDialog.ShowDialog(this);
                // The cast assumes every window returned here implements IDialogResultWindow.
                if (((IDialogResultWindow)optionDialog)._g2693 == DialogResult.OK)
                    _savedOptionsDialogs.Add(optionsTitle);
            }
        }
    }

    public void cmdClose_Click(object? sender, RoutedEventArgs e)
    {
        Close();
    }

    private void txtFindTerm_TextChanged(object? sender, TextChangedEventArgs e)
    {
        // Whitespace-only text keeps Find disabled, so a search never runs on a blank term.
        cmdFind.IsEnabled = !string.IsNullOrWhiteSpace(txtFindTerm.Text);
    }
}
