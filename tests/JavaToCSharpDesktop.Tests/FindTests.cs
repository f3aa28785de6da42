/*
 * Headless Avalonia UI tests of Find and Find Again. OpenSnippetTab puts text in the snippet
 * source box and focuses it. The Find helper opens winFind from a menu or toolbar item, fills in
 * its term and options, and presses its Find button. Each test then checks the selection in the
 * focused box or the message that was shown. Dispatcher.UIThread.RunJobs follows every UI action
 * so that queued work runs before the asserts.
 */
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using Avalonia.Threading;
using Dorbevo;
using Xunit;
using static JavaToCSharpDesktop.Tests.Ui;

namespace JavaToCSharpDesktop.Tests;

// Find and Find Again in the snippet boxes of winMain and in the compare window.
public class FindTests
{
    /// <summary>
    /// The matches used below: "count" at 4..9, "count" in "count++" at 15..20, "counter" at
    /// 28..35, and the last "count" at 38..43.
    /// </summary>
    private const string Source = "int count = 1;\ncount++;\nint counter = count;\n";

    private static winMain OpenSnippetTab(string source)
    {
        var window = OpenMainWindow();
        window.FindControl<TabControl>("tabMain").SelectedIndex = 1;
        var box = window.FindControl<TextBox>("txtSnippetSource");
        box.Text = source;
        // The focus decides which box is searched; the third and fourth tests rely on this.
        box.Focus();
        Dispatcher.UIThread.RunJobs();
        return window;
    }

    // Find opens winFind over the window; its Find Next searches with the term and options given.
    private static winFind Find(Window window, string term, bool wholeWord = false, bool regex = false, string by = "mnuFind")
    {
        Click(window, by);
        // Single() fails the test unless the click opened exactly one winFind.
        var find = window.OwnedWindows.OfType<winFind>().Single();
        find.FindControl<TextBox>("txtFindTerm").Text = term;
        find.FindControl<CheckBox>("chkRegex").IsChecked = regex;
        find.FindControl<CheckBox>("chkMatchWholeWord").IsChecked = wholeWord;
        find.FindControl<Button>("cmdFind").RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        Dispatcher.UIThread.RunJobs();
        return find;
    }

    [AvaloniaFact]
    public void FindSelectsTheFirstMatchAndFindAgainTheNext()
    {
        var window = OpenSnippetTab(Source);
        var box = window.FindControl<TextBox>("txtSnippetSource");

        // The dialog is opened through tbFind rather than mnuFind, and it hides once a match is
        // selected.
        var find = Find(window, "count", by: "tbFind");
        Assert.False(find.IsVisible);
        // With the caret at 0, the first "count" (4..9) is selected.
        Assert.Equal((4, 9), (box.SelectionStart, box.SelectionEnd));
        Assert.True(window.FindControl<MenuItem>("mnuFindAgain").IsEnabled);

        Click(window, "mnuFindAgain");
        // Find Again starts after the current selection, so it lands on the "count" of "count++".
        Assert.Equal((15, 20), (box.SelectionStart, box.SelectionEnd));

        // The next Find starts with the text selected.
        box.SelectionStart = 0;
        box.SelectionEnd = 3;
        // Text selected when Find is opened (0..3, "int") becomes the dialog's term.
        Click(window, "mnuFind");
        find = window.OwnedWindows.OfType<winFind>().Single();
        Assert.Equal("int", find.FindControl<TextBox>("txtFindTerm").Text);
        find.Close();
        window.Close();
    }

    [AvaloniaFact]
    public void WholeWordSkipsALongerWordAndARegexFindsItsMatchWrappingAtTheEnd()
    {
        var window = OpenSnippetTab(Source);
        var box = window.FindControl<TextBox>("txtSnippetSource");
        // Puts the caret just after the "count" of "count++".
        box.SelectionStart = box.SelectionEnd = 20;

        Find(window, "count", wholeWord: true);
        // Whole word passes over "counter" at 28 and stops on "count" at 38..43.
        Assert.Equal((38, 43), (box.SelectionStart, box.SelectionEnd));

        Find(window, @"count\w+", regex: true);
        // From 43 there is no later match, so the search wraps to the start; "count " and "count+"
        // fail \w+, and "counter" (28..35) matches.
        Assert.Equal((28, 35), (box.SelectionStart, box.SelectionEnd));
        Click(window, "mnuFindAgain");
        // The only match is found again, so the selection stays where it was.
        Assert.Equal((28, 35), (box.SelectionStart, box.SelectionEnd));
        window.Close();
    }

    [AvaloniaFact]
    public void AMissingTermAnInvalidRegexAndAnEmptyOutputBoxGiveTheirMessages()
    {
        var window = OpenSnippetTab(Source);

        var find = Find(window, "total");
        Assert.Equal("The term \"total\" was not found.", Message(find));

        find = Find(window, "count(", regex: true);
        Assert.Equal("The regex specified caused an exception in the call to System.Text.RegularExpressions.Regex.Match.", Message(find));
        // After the regex error the dialog is hidden, as it is after a match.
        Assert.False(find.IsVisible);

        window.FindControl<TextBox>("txtSnippetOutput").Focus();
        Click(window, "mnuFind");
        Assert.Equal("There is no converted code to search.", Message(window));
        // With the output box focused and empty, only the message appears and no find dialog is
        // opened.
        Assert.Empty(window.OwnedWindows);
        window.Close();
    }

    [AvaloniaFact]
    public void TheCompareWindowFindsAndFindsAgainInTheBoxThatHadTheFocus()
    {
        // Fresh temporary folders, each holding one file of the pair.
        string source = Directory.CreateTempSubdirectory("find-src").FullName, target = Directory.CreateTempSubdirectory("find-out").FullName;
        File.WriteAllText(Path.Combine(source, "A.java"), "class A { long count; }\n");
        File.WriteAllText(Path.Combine(target, "A.cs"), "class A { int count; int count2; }\n");
        var window = OpenSnippetTab(Source);

        // The result is discarded; the test looks for the winCompareSynced among the main window's
        // owned windows.
        _ = SourceComparer.CompareSources(source, target);
        Dispatcher.UIThread.RunJobs();
        var compare = window.OwnedWindows.OfType<winCompareSynced>().Single();
        // Selecting index 0 loads the A pair into the two boxes.
        compare.FindControl<ComboBox>("cboFiles").SelectedIndex = 0;
        var original = compare.FindControl<TextBox>("txtOriginal");
        var converted = compare.FindControl<TextBox>("txtConverted");
        original.Focus();
        Dispatcher.UIThread.RunJobs();

        Find(compare, "count");
        // "class A { long count; }" has "count" at 15..20.
        Assert.Equal((15, 20), (original.SelectionStart, original.SelectionEnd));
        converted.Focus();
        Click(compare, "mnuFindAgain");
        Click(compare, "mnuFindAgain");
        // In "class A { int count; int count2; }", the first Find Again selects 14..19 and the
        // second selects "count" in "count2" at 25..30.
        Assert.Equal((25, 30), (converted.SelectionStart, converted.SelectionEnd));
        compare.Close();
        window.Close();
        Directory.Delete(source, true);
        Directory.Delete(target, true);
    }
}
