using System.Diagnostics;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Threading;
using Dorbevo;
using Xunit;

namespace JavaToCSharpDesktop.Tests;

// The steps the desktop tests share: open the main window, click a control, run the dispatcher, find an owned window, read a message.
internal static class Ui
{
    // winMain shown with its agreement accepted, at lastTab when given (else at the tab last used); runJobs runs the dispatcher after.
    public static winMain OpenMainWindow(int? lastTab = null, bool runJobs = false)
    {
        // Stored before the window is made, so the window opens as after an accepted agreement.
        UserSettings.SetBool("first_use_eula", true);
        if (lastTab is int tab)
            UserSettings.SetInt("last_main_tab", tab);
        var window = new winMain();
        window.Show();
        if (runJobs)
            Dispatcher.UIThread.RunJobs();
        return window;
    }

    // Raises the control's Click (a menu item's or a button's), then runs the dispatcher.
    public static void Click(Control control)
    {
        // Menu items and buttons have different click events; any other control gets Button's. No
        // pointer input is sent.
        control.RaiseEvent(new RoutedEventArgs(control is MenuItem ? MenuItem.ClickEvent : Button.ClickEvent));
        Dispatcher.UIThread.RunJobs();
    }

    /// <summary>
    /// An unknown name finds null, and Click then throws.
    /// </summary>
    public static void Click(Window window, string name) => Click(window.FindControl<Control>(name));

    // Runs the dispatcher (and the tasks it waits for) until the condition holds, at most milliseconds; then the jobs left.
    public static void RunUntil(Func<bool> condition, int milliseconds = 20000)
    {
        var watch = Stopwatch.StartNew();
        while (!condition() && watch.ElapsedMilliseconds < milliseconds)
        {
            Dispatcher.UIThread.RunJobs();
            // The pause lets background work move on between dispatcher runs.
            Thread.Sleep(10);
        }
        // Jobs are run once more whether the condition held or time ran out; on a timeout the
        // assert fails.
        Dispatcher.UIThread.RunJobs();
        Assert.True(condition());
    }

    // The window of type T open over owner, once it opens.
    public static T Owned<T>(Window owner) where T : Window
    {
        RunUntil(() => owner.OwnedWindows.OfType<T>().Any());
        // Single throws if two windows of T are open.
        return owner.OwnedWindows.OfType<T>().Single();
    }

    // The text of the message box open over owner, which is then closed with OK.
    public static string Message(Window owner)
    {
        var box = Owned<winMessageBoxSimple>(owner);
        string text = box.FindControl<TextBlock>("lblMessage").Text;
        Click(box.FindControl<Button>("cmdOK"));
        return text;
    }
}
