/*
 * Checks the snippet tab's conversion from each of its entry points, along with the windows it
 * opens over winMain. The conversion finishes after the click has returned. Each test therefore
 * clicks, then calls RunUntil, which runs the dispatcher until the output box fills or a window
 * opens, for at most 60 seconds. Some static switches change how the conversion behaves:
 * Editions.highlightFreeEditionLimitations, Editions.appIsBusy, AppCore.CancelRequested and the
 * DorbevoOptions replacements. Tests that set them put them back in finally, because all the tests
 * share that state.
 */
using System.Collections.Generic;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Dorbevo;
using Xunit;
using static JavaToCSharpDesktop.Tests.Ui;

namespace JavaToCSharpDesktop.Tests;

// The Snippet Converter tab converts its source box into its output box (QuickConvert.ConvertSnippet), from its
// commands and its samples menu, with the Free Edition's limits.
public class SnippetTests
{
    /// <summary>
    /// A method with no class around it, which converts as a snippet; its System.out.println call
    /// is what the checks look for as Console.WriteLine.
    /// </summary>
    private const string HelloMethod = "public void hello()\n{\n\tSystem.out.println(\"Hello\");\n}";

    private static TextBox Box(winMain window, string name) => window.FindControl<TextBox>(name);

    [AvaloniaFact]
    public void JavaTypedIntoTheSourceBoxIsConvertedIntoTheOutputBoxByEachConvertCommand()
    {
        // Saved and switched off for this test; finally restores it.
        bool nag = Editions.highlightFreeEditionLimitations;
        Editions.highlightFreeEditionLimitations = false;
        var window = OpenMainWindow(lastTab: 1);
        try
        {
            Box(window, "txtSnippetSource").Text = HelloMethod;
            // The button, the toolbar button and the context-menu item; Click raises
            // MenuItem.ClickEvent for the last one and Button.ClickEvent for the others.
            foreach (string command in new[] { "cmdConvertSnippet", "tbConvert", "ctxConvertSnippet" })
            {
                // Emptied each round, so RunUntil waits for this command's output rather than the
                // previous round's.
                Box(window, "txtSnippetOutput").Text = "";
                Click(window.FindControl<Control>(command));
                RunUntil(() => window.OutputCode.Length > 0, 60000);

                Assert.Contains("Console.WriteLine(\"Hello\");", window.OutputCode);
                Assert.DoesNotContain("System.out", window.OutputCode);
                // Once the conversion ends, the Convert button is enabled again.
                Assert.True(window.FindControl<Button>("cmdConvertSnippet").IsEnabled);
            }
        }
        finally
        {
            Editions.highlightFreeEditionLimitations = nag;
            window.Close();
        }
    }

    [AvaloniaFact]
    public void ConvertUsingDefaultOptionsIgnoresTheUsersOptionsAndKeepsThem()
    {
        bool nag = Editions.highlightFreeEditionLimitations;
        Editions.highlightFreeEditionLimitations = false;
        var window = OpenMainWindow(lastTab: 1);
        // The user's options, holding one replacement from "Hello" to "Bye"; ClearAllOptions
        // removes it in finally.
        DorbevoOptions.SetStringReplacements(new List<StringReplacement> { new StringReplacement("Hello", "Bye", true, true, true, false, false, true, false) });
        try
        {
            window.SourceCode = HelloMethod;
            // Converting with the default options skips the replacement, so "Hello" stays.
            Click(window.FindControl<MenuItem>("ctxConvertSnippetUsingDefaultOptions"));
            RunUntil(() => window.OutputCode.Length > 0, 60000);
            Assert.Contains("Console.WriteLine(\"Hello\");", window.OutputCode);

            // Emptied so the next wait sees only the second conversion's output.
            window.OutputCode = "";
            Click(window.FindControl<MenuItem>("ctxConvertSnippet"));
            RunUntil(() => window.OutputCode.Length > 0, 60000);
            // The ordinary command then applies the replacement, which shows the default
            // conversion left the user's options in place.
            Assert.Contains("Console.WriteLine(\"Bye\");", window.OutputCode);
        }
        finally
        {
            DorbevoOptions.ClearAllOptions();
            Editions.highlightFreeEditionLimitations = nag;
            window.Close();
        }
    }

    [AvaloniaFact]
    public void OnTheFolderTabTheToolbarConvertConvertsTheFolderNotTheSnippet()
    {
        var window = OpenMainWindow(lastTab: 1);
        window.SourceCode = HelloMethod;
        window.OutputCode = "";
        // On the folder tab with no source folder, the toolbar's Convert stops at the folder
        // check.
        window.FindControl<TabControl>("tabMain").SelectedIndex = 0;
        window.FindControl<ComboBox>("cboFolderSource").Text = "";

        Click(window.FindControl<Button>("tbConvert"));

        // Single fails unless exactly one message box is open.
        var message = window.OwnedWindows.OfType<winMessageBoxSimple>().Single();
        Assert.Equal("Select a folder for the Java source files.", message.FindControl<TextBlock>("lblMessage").Text);
        message.Close();
        // Waits until the message box has closed before the output is checked.
        RunUntil(() => window.OwnedWindows.Count == 0, 60000);
        // The snippet filled above was not converted.
        Assert.Equal("", window.OutputCode);
        window.FindControl<TabControl>("tabMain").SelectedIndex = 1;
        window.Close();
    }

    [AvaloniaFact]
    public void AnEmptySourceBoxGivesItsMessageAndConvertsNothing()
    {
        var window = OpenMainWindow(lastTab: 1);
        // Spaces and line ends alone count as an empty source.
        Box(window, "txtSnippetSource").Text = "  \n ";
        // Earlier output that must survive the refused conversion.
        Box(window, "txtSnippetOutput").Text = "earlier output";

        Click(window.FindControl<Button>("cmdConvertSnippet"));

        var message = window.OwnedWindows.OfType<winMessageBoxSimple>().Single();
        Assert.Equal("Enter some Java code to convert.", message.FindControl<TextBlock>("lblMessage").Text);
        message.Close();
        RunUntil(() => window.OwnedWindows.Count == 0, 60000);
        Assert.Equal("earlier output", window.OutputCode);
        // After the message, the focus is back in the source box.
        Assert.True(Box(window, "txtSnippetSource").IsFocused);
        window.Close();
    }

    [AvaloniaFact]
    public void ASampleChosenFromTheMenuFillsTheSourceBoxAndItsConversionTheOutputBox()
    {
        bool nag = Editions.highlightFreeEditionLimitations;
        Editions.highlightFreeEditionLimitations = false;
        var window = OpenMainWindow(lastTab: 1);
        try
        {
            // One menu item per value of Sample; a hidden ctxTests1 item is checked separately.
            var samples = window.FindControl<MenuItem>("ctxSamples").Items.OfType<MenuItem>().ToList();
            Assert.Equal(System.Enum.GetValues<Sample>().Length, samples.Count);
            Assert.False(window.FindControl<MenuItem>("ctxTests1").IsVisible);

            // The Records item is found by its displayed name, as the menu shows it.
            var records = samples.Single(item => (string)item.Header == Samples.DisplayedName(Sample.Records));
            Click(records);
            RunUntil(() => window.OutputCode.Length > 0, 60000);

            // Only the source is compared, because Records is not among the samples that
            // SamplesTests converts to their targets.
            Samples.GetSourceAndTarget(Sample.Records, out string source, out _);
            Assert.Equal(source, window.SourceCode);
            Assert.Contains("record", window.OutputCode);
        }
        finally
        {
            Editions.highlightFreeEditionLimitations = nag;
            window.Close();
        }
    }

    [AvaloniaFact]
    public void OverTheLimitTheOutputHasTheFreeEditionBannerAndTheNagOpensOnceASession()
    {
        bool nag = Editions.highlightFreeEditionLimitations;
        // Switched on, so the Free Edition limits and the nag apply.
        Editions.highlightFreeEditionLimitations = true;
        var window = OpenMainWindow(lastTab: 1);
        try
        {
            // A class of 300 field lines plus its header and braces, well over the output limit.
            window.SourceCode = "class Big\n{\n" + string.Concat(Enumerable.Range(0, 300).Select(i => "\tprivate int f" + i + " = " + i + ";\n")) + "}";
            Click(window.FindControl<Button>("cmdConvertSnippet"));
            // The nag window opening marks the end of the conversion; the output is checked right
            // after.
            RunUntil(() => window.OwnedWindows.OfType<winFreeEditionNag>().Any(), 60000);

            Assert.Contains("End of the allowed output for the Free Edition of Java to C# Converter.", window.OutputCode);
            // The output is cut before f260.
            Assert.DoesNotContain("f260", window.OutputCode);
            var nagWindow = window.OwnedWindows.OfType<winFreeEditionNag>().Single();
            Assert.StartsWith(AppCore.CurrentProductName, nagWindow.Title);
            // The nag's label shows the text held in AppCore._g33.
            Assert.Equal(AppCore._g33, nagWindow.FindControl<Label>("lblMessage").Content);
            nagWindow.Close();
            RunUntil(() => window.OwnedWindows.Count == 0, 60000);

            // A second conversion in the same session: the output still has the banner, but no nag
            // opens.
            window.OutputCode = "";
            Click(window.FindControl<Button>("cmdConvertSnippet"));
            RunUntil(() => window.OutputCode.Length > 0, 60000);
            Assert.Contains("End of the allowed output", window.OutputCode);
            Assert.Empty(window.OwnedWindows);
        }
        finally
        {
            Editions.highlightFreeEditionLimitations = nag;
            window.Close();
        }
    }

    [AvaloniaFact]
    public void ALongSnippetConvertsBehindTheWaitWindowWhoseCancelStopsIt()
    {
        bool nag = Editions.highlightFreeEditionLimitations;
        Editions.highlightFreeEditionLimitations = false;
        var window = OpenMainWindow(lastTab: 1);
        // Sixty field lines, long enough for the wait window to appear.
        window.SourceCode = "class Long\n{\n" + string.Concat(Enumerable.Range(0, 60).Select(i => "\tprivate int field" + i + " = " + i + ";\n")) + "}";
        // Earlier output, to show that the cancel empties the box rather than keeping it.
        window.OutputCode = "earlier output";
        try
        {
            Click(window.FindControl<Button>("cmdConvertSnippet"));
            RunUntil(() => window.OwnedWindows.OfType<winWait>().Any(), 60000);
            // Cancel in the wait window stops the conversion, which then reports conversionStopped
            // in a message box.
            Click(window.OwnedWindows.OfType<winWait>().Single().FindControl<Button>("cmdCancel"));
            RunUntil(() => window.OwnedWindows.OfType<winMessageBoxSimple>().Any(), 60000);

            var message = window.OwnedWindows.OfType<winMessageBoxSimple>().Single();
            Assert.Equal(UIGlobals.conversionStopped, message.FindControl<TextBlock>("lblMessage").Text);
            message.Close();
            RunUntil(() => window.OwnedWindows.Count == 0, 60000);
            // The output is left empty; the earlier text is not restored.
            Assert.Equal("", window.OutputCode);
            Assert.True(window.FindControl<Button>("cmdConvertSnippet").IsEnabled);
        }
        finally
        {
            // Left true, later conversions would return an empty string, as
            // ACancelRequestStopsTheConversion shows.
            AppCore.CancelRequested = false;
            Editions.highlightFreeEditionLimitations = nag;
            window.Close();
        }
    }

    [AvaloniaFact]
    public void TheDemoCompileSnippetIsAnsweredInsteadOfConverted()
    {
        bool nag = Editions.highlightFreeEditionLimitations;
        Editions.highlightFreeEditionLimitations = false;
        var window = OpenMainWindow(lastTab: 1);
        // The demo compile snippet is answered with fixed text rather than converted.
        window.SourceCode = DemoSnippets.DemoCompileJavaSnippet();
        window.OutputCode = "";

        Click(window.FindControl<Button>("cmdConvertSnippet"));
        RunUntil(() => window.OutputCode.Length > 0, 60000);

        // The output is exactly the text DemoSnippets.DemoBugDirectoryException gives.
        Assert.Equal(DemoSnippets.DemoBugDirectoryException(), window.OutputCode);
        Assert.True(AppCore.IsFreeEdition && !Options.AvoidStackOverflow);
        Editions.highlightFreeEditionLimitations = nag;
        window.Close();
    }

    [AvaloniaFact]
    public void WhileAConversionRunsAnotherIsRefusedWithTheBusyMessage()
    {
        var window = OpenMainWindow(lastTab: 1);
        window.SourceCode = HelloMethod;
        window.OutputCode = "";
        // Marks the app busy, as if a conversion were running, so the click is refused.
        Editions.appIsBusy = true;
        try
        {
            Click(window.FindControl<Button>("cmdConvertSnippet"));

            var message = window.OwnedWindows.OfType<winMessageBoxSimple>().Single();
            // The refusal's text is UIGlobals.NOT_FREE_EDITION_MSG.
            Assert.Equal(UIGlobals.NOT_FREE_EDITION_MSG, message.FindControl<TextBlock>("lblMessage").Text);
            message.Close();
            RunUntil(() => window.OwnedWindows.Count == 0, 60000);
            // Nothing was converted.
            Assert.Equal("", window.OutputCode);
        }
        finally
        {
            Editions.appIsBusy = false;
            window.Close();
        }
    }
}
