/*
 * Dialog that collects a search term and match options, then hands them to the supplied
 * SnippetSearch and closes once that search finishes; the Find button stays disabled while the
 * term is empty.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using System;

namespace Dorbevo
{
    internal partial class winFind : Window
    {
        private readonly SnippetSearch _snippetSearchInstance;

        public winFind()
        {
            InitializeComponent();
        }

        public winFind(string title, string findTerm, bool matchCase, bool matchWholeWord, bool useRegex, SnippetSearch snippetSearch) : this()
        {
            _snippetSearchInstance = snippetSearch;
            Title = title;
            txtFindTerm.Text = findTerm;
            cmdFind.IsEnabled = findTerm.Length > 0;
            chkMatchCase.IsChecked = matchCase;
            chkRegex.IsChecked = useRegex;
            // With regex on, the whole-word box is disabled and the passed matchWholeWord value is
            // not applied.
            if (useRegex) chkMatchWholeWord.IsEnabled = false;
            else chkMatchWholeWord.IsChecked = matchWholeWord;
        }

        protected override void OnOpened(EventArgs e)
        {
            base.OnOpened(e);
            txtFindTerm.Focus();
        }

        public void cmdClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void chkRegex_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // Disabling keeps the box's checked state, so it is still read when Find runs.
            chkMatchWholeWord.IsEnabled = !chkRegex.IsChecked!.Value;
        }

        private async void cmdFind_Click(object sender, RoutedEventArgs e)
        {
            // Options are read from the controls at click time, and Close waits for the search to
            // complete.
            await _snippetSearchInstance.DoTheSearch(txtFindTerm.Text, chkMatchCase.IsChecked!.Value, chkMatchWholeWord.IsChecked!.Value, chkRegex.IsChecked!.Value);
            Close();
        }

        private void txtFindTerm_TextChanged(object sender, TextChangedEventArgs e)
        {
            cmdFind.IsEnabled = txtFindTerm.Text.Length > 0;
        }

        private void txtFindTerm_GotFocus(object sender, RoutedEventArgs e)
        {
            // Selecting the whole term on focus lets typing replace it.
            txtFindTerm.SelectionStart = 0;
            txtFindTerm.SelectionEnd = txtFindTerm.Text.Length;
        }
    }
}
