/*
 * Shows the license agreement text in a window, either for a choice between accepting and
 * declining or, in review mode, read-only with the choice hidden and the text box enlarged.
 * Closing stores the choice outside review mode, and callers read it through Accepted.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using System.ComponentModel;

using static Dorbevo._g53;

namespace Dorbevo;

internal partial class winEUA : Window
{
    private readonly bool _reviewMode;
    private bool _accepted;

    public winEUA()
    {
        InitializeComponent();
    }

    public winEUA(bool reviewMode)
        : this()
    {
        _reviewMode = reviewMode;
        if (reviewMode)
        {
            optAcceptAgreement.IsVisible = false;
            optDeclineAgreement.IsVisible = false;
            // The text box grows by 70% of the hidden options' heights, truncated; option heights
            // of 20 and 20 add 28.
            txtEUA.Height = txtEUA.Height + (int)((optAcceptAgreement.Height + optDeclineAgreement.Height) * 0.7);
        }
        else
        {
            // Decline starts selected, so closing without choosing leaves Accepted false.
            optDeclineAgreement.IsChecked = true;
        }

        LoadTextBoxWithEULA(txtEUA, _g80, Copyright_LorriVik_g81);
    }

    private static void LoadTextBoxWithEULA(TextBox textBox, string licenseArg1, string licenseArg2)
    {
        string licenseText = EUAText.LicenseText(licenseArg1, licenseArg2).Replace("\r\n", "\r");
        textBox.Text = licenseText;
    }

    public bool Accepted
    {
        get => _accepted;
    }

    public void cmdClose_Click(object sender, RoutedEventArgs e)
    {
        if (!_reviewMode)
        {
            // In review mode _accepted is never set and stays false.
            _accepted = (bool)optAcceptAgreement.IsChecked;
        }

        Close();
    }

    private void ctxSelectAll_Click(object sender, RoutedEventArgs e)
    {
        txtEUA.Focus();
        txtEUA.SelectAll();
    }

    private void ctxCopy_Click(object sender, RoutedEventArgs e)
    {
        txtEUA.Copy();
    }

    private void ctxRightClick_Opening(object sender, CancelEventArgs e)
    {
        // Select All is disabled once the whole text is already selected.
        ctxSelectAll.IsEnabled = !(txtEUA.SelectedText.Length == txtEUA.Text.Length);
        ctxCopy.IsEnabled = txtEUA.SelectedText.Length > 0;
    }
}
