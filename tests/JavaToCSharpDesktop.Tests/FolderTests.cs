/*
 * UI tests of the Folder Converter tab. ConvertFolder returns a Task, and Answer drives it by
 * running the UI, closing message boxes and the nag, and recording what they said. The constructor
 * forces the nag on so that it shows after a successful conversion. Dispose puts the flag back and
 * clears the history the tests add to, so later tests start with no rows. Conversion tests use a
 * fresh temporary folder holding two Java files, one of them in a subfolder.
 */
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Threading;
using AvaloniaMVVM.ViewModels;
using Dorbevo;
using Xunit;
using static JavaToCSharpDesktop.Tests.Ui;

namespace JavaToCSharpDesktop.Tests;

// The Folder Converter tab converts a folder, keeps its history, compares the files and reports what stops it.
public class FolderTests : IDisposable
{
    /// <summary>
    /// Field initializers run before the constructor body, so this holds the flag's value from
    /// before the test.
    /// </summary>
    private readonly bool _nag = ConversionStatus.ShowFreeEditionNag;

    public FolderTests() => ConversionStatus.ShowFreeEditionNag = true;

    public void Dispose()
    {
        ConversionStatus.ShowFreeEditionNag = _nag;
        UserSettings.ClearHistory();
    }

    private static string NewFolderOfJavaFiles()
    {
        // A GUID in "N" form makes a new folder name on each call, so runs never share a folder.
        string folder = Path.Combine(Path.GetTempPath(), "j2cs-folder-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(folder, "sub"));
        File.WriteAllText(Path.Combine(folder, "First.java"), "public class First {\n    public int twice(int x) throws Exception {\n        return x * 2;\n    }\n}\n");
        File.WriteAllText(Path.Combine(folder, "sub", "Second.java"), "public class Second {\n    private String name = \"second\";\n}\n");
        return folder;
    }

    // Runs the UI until the conversion's task ends, answering its messages and the nag (as "(nag)") with their OK, pressing the wait
    // window's Cancel when asked; the messages it showed.
    private static List<string> Answer(winMain window, Task conversion, bool cancel = false)
    {
        var messages = new List<string>();
        // Caps the loop at 60 seconds; a hung conversion then fails the IsCompleted assert below
        // instead of blocking the run.
        var until = DateTime.Now.AddSeconds(60);
        while (!conversion.IsCompleted && DateTime.Now < until)
        {
            Dispatcher.UIThread.RunJobs();
            // Iterates over a copy, so closing windows inside the loop does not change the
            // collection being walked.
            foreach (Window owned in window.OwnedWindows.ToList())
            {
                if (owned is winMessageBoxSimple box)
                    messages.Add(box.FindControl<TextBlock>("lblMessage").Text);
                if (owned is winFreeEditionNag)
                    messages.Add("(nag)");
                if (owned is winMessageBoxSimple or winFreeEditionNag)
                    owned.Close();
                // The wait window's Cancel is pressed on every pass while that window is open.
                if (owned is winWait && cancel)
                    owned.FindControl<Button>("cmdCancel").RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            }
            Thread.Sleep(10);
        }
        // One more pass after the task ends, so UI work queued at the end runs before the caller's
        // asserts.
        Dispatcher.UIThread.RunJobs();
        Assert.True(conversion.IsCompleted);
        return messages;
    }

    [AvaloniaFact]
    public void ConvertingAFolderWritesTheFilesInTheSameLayoutAddsAHistoryRowComparesThePairsAndListsTheMessagesLeft()
    {
        string source = NewFolderOfJavaFiles();
        string target = source + "-cs";
        var window = OpenMainWindow();

        var messages = Answer(window, window.ConvertFolder(source, target));

        Assert.Contains("class First", File.ReadAllText(Path.Combine(target, "First.cs")));
        Assert.Contains("class Second", File.ReadAllText(Path.Combine(target, "sub", "Second.cs")));
        // Assert.Collection checks both count and order: the completion message comes first, then
        // the nag.
        Assert.Collection(messages, m => Assert.StartsWith("The conversion to C# is complete.", m), m => Assert.Equal("(nag)", m));
        Assert.True(window.FindControl<HyperlinkButton>("linkCompare").IsEnabled);

        window.FindControl<HyperlinkButton>("linkCompare").RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        Dispatcher.UIThread.RunJobs();
        var compare = Assert.Single(window.OwnedWindows.OfType<winCompareSynced>());
        var files = compare.FindControl<ComboBox>("cboFiles");
        // One pair for First.java and one for sub/Second.java.
        Assert.Equal(2, files.ItemCount);
        files.SelectedIndex = 1;
        Dispatcher.UIThread.RunJobs();
        Assert.Contains("class", compare.FindControl<TextBox>("txtOriginal").Text);
        Assert.Contains("class", compare.FindControl<TextBox>("txtConverted").Text);
        compare.Close();

        window.FindControl<HyperlinkButton>("linkConversionMessages").RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        Dispatcher.UIThread.RunJobs();
        var remaining = Assert.Single(window.OwnedWindows.OfType<winRemainingMessages>());
        var message = Assert.Single(((MessagesViewModel)remaining.FindControl<DataGrid>("grdMessages").DataContext)._messageList);
        Assert.Equal((Path.Combine(target, "First.cs"), 3), (message._file, message._lineNumber));
        Assert.StartsWith("Warning: Method 'throws' clauses", message._lineText);
        remaining.Close();
        window.Close();

        // A new window reads the history back from UserSettings, and its source box shows the last
        // folder converted.
        var next = OpenMainWindow();
        var rows = ((MainWindowHistoryViewModel)next.FindControl<DataGrid>("grdHistory").DataContext).ConversionHistory;
        Assert.Contains(rows, row => row.OriginalSource == source && row.ConvertedOutput == target);
        Assert.Equal(source, next.FindControl<ComboBox>("cboFolderSource").Text);
        next.Close();
    }

    // The row's menu offers what applies to it (no output folder to view when it is gone); Remove from this List takes the
    // selected row away, Clear Entire List all of them.
    [AvaloniaFact]
    public void TheHistoryMenuRemovesTheSelectedRowAndClearsTheList()
    {
        // These rows are added directly, and "/one-cs" does not exist on disk, which is why
        // viewing the destination is disabled below.
        UserSettings.AddHistoryItem("/one", "/one-cs", 0, 0, 0);
        UserSettings.AddHistoryItem("/two", "/two-cs", 0, 0, 0);
        var window = OpenMainWindow();
        var grid = window.FindControl<DataGrid>("grdHistory");
        var rows = ((MainWindowHistoryViewModel)grid.DataContext).ConversionHistory;
        Assert.Equal(2, rows.Count);

        grid.SelectedItem = rows.First(row => row.OriginalSource == "/one");
        // Raising ContextRequested opens the grid's menu, which sets each item's IsEnabled for the
        // selected row.
        grid.RaiseEvent(new ContextRequestedEventArgs());
        Assert.False(window.FindControl<MenuItem>("ctxViewDestinationFolder").IsEnabled);
        Assert.True(window.FindControl<MenuItem>("ctxRepeatConversion").IsEnabled);
        grid.ContextMenu.Close();
        window.FindControl<MenuItem>("ctxDeleteFromList").RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
        Assert.Equal(new[] { "/two" }, rows.Select(row => row.OriginalSource));

        window.FindControl<MenuItem>("ctxClearEntireList").RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
        Assert.Empty(rows);
        // Clearing removes the rows from both the grid and the stored settings.
        Assert.Empty(UserSettings.HistoryItems);
        window.Close();
    }

    // A missing source folder, or a target inside the source, says so and converts nothing; a cancelled conversion
    // says it was cancelled and leaves the next one to run.
    [AvaloniaFact]
    public void AMissingSourceOrATargetInsideTheSourceConvertsNothingAndACancelOnlyStopsItsOwnConversion()
    {
        string source = NewFolderOfJavaFiles();
        var window = OpenMainWindow();

        var missing = Answer(window, window.ConvertFolder(source + "-missing", source + "-cs"));
        // A missing source gives only this message, with no completion message or nag.
        Assert.Equal(new[] { "The Java source folder specified was not found." }, missing);

        string inside = Path.Combine(source, "out");
        var insideMessages = Answer(window, window.ConvertFolder(source, inside));
        // A target inside the source gives one message and creates neither that folder nor the
        // usual "-cs" one.
        Assert.Single(insideMessages);
        Assert.False(Directory.Exists(inside));
        Assert.False(Directory.Exists(source + "-cs"));

        // Cancel is pressed in winWait, so no First.cs is written.
        var cancelled = Answer(window, window.ConvertFolder(source, source + "-cs"), cancel: true);
        Assert.Equal(new[] { CommonStrings.ConversionCancelled }, cancelled);
        Assert.False(File.Exists(Path.Combine(source + "-cs", "First.cs")));

        // The same conversion run again completes, so the earlier cancel does not carry over.
        Answer(window, window.ConvertFolder(source, source + "-cs"));
        Assert.True(File.Exists(Path.Combine(source + "-cs", "First.cs")));
        window.Close();
    }
}
