/*
 * A modal wait window shows an indeterminate progress bar with a message and an optional
 * sub-message. Once it has loaded, it runs the supplied async task and then closes itself. A
 * cancel button, hidden when cancelling isn't allowed, asks the view model to cancel the
 * conversion.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using System;
using System.CodeDom.Compiler;
using System.Threading.Tasks;
namespace Dorbevo;

internal partial class winWait : Window
{
    /// <summary>
    /// The task run once on load; only the message constructor sets it.
    /// </summary>
    private readonly Func<Task> _taskFunc;

    public winWait()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Each hidden control shrinks the window: 30 for the cancel button and 20 for an empty
    /// sub-message, so hiding both takes 50 off the height.
    /// </summary>
    public winWait(string message, string subMessage, bool allowCancel, Func<Task> taskFunc) : this()
    {
        prgWait.IsIndeterminate = true;
        _taskFunc = taskFunc;

        if (!allowCancel)
        {
            cmdCancel.IsVisible = false;
            Height -= 30;
        }

        lblWait.FontSize = 16;
        lblWait.Content = message;
        lblWait.HorizontalContentAlignment = Avalonia.Layout.HorizontalAlignment.Center;
        lblWait.FontWeight = Avalonia.Media.FontWeight.SemiBold;

        if (subMessage.Length > 0)
        {
            lblWait2.IsVisible = true;
            lblWait2.Content = subMessage;
            lblWait2.HorizontalContentAlignment = Avalonia.Layout.HorizontalAlignment.Center;
        }
        else
            Height -= 20;
    }

    protected override async void OnLoaded(RoutedEventArgs e)
    {
        base.OnLoaded(e);

        // Wait for UI to render modal window before starting conversion
        await Task.Delay(100);

        await _taskFunc();

        // The window closes only after the awaited task completes.
        Close();
    }

    private async void cmdCancel_Click(object sender, RoutedEventArgs e)
    {
        await VM.ViewModel.Instance.CancelConversion();
    }
}
