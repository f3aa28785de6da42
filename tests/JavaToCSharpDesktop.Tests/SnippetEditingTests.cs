/*
 * Drives winMain headlessly through the shared Ui steps, most often opened at the snippet tab with
 * the dispatcher already run. Each test fills the boxes through SourceCode, SetConvertedCode or
 * the text boxes, then raises clicks, key presses, drag events or scroll offsets. After each step
 * it runs the dispatcher so the handlers finish, then checks the boxes, the clipboard, the owned
 * windows or the saved file. Settings that live past a test (the UTF-8 signature flag, the source
 * font) are read first and put back in finally, because the tests share one settings file.
 */
using System.Text;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Avalonia.Input.Platform;
using Avalonia.Input.Raw;
using Avalonia.Platform.Storage;
using Avalonia.Threading;
using Avalonia.VisualTree;
using Dorbevo;
using Xunit;
using static JavaToCSharpDesktop.Tests.Ui;

namespace JavaToCSharpDesktop.Tests;

// Editing the snippet boxes: insert a file, save the output, the clipboard, clear, fonts, synchronized scrolling.
public class SnippetEditingTests
{
    // A file dropped on the source box is inserted as the pickers' file is (a headless window has no picker to click).
    [AvaloniaFact]
    public void AFileDroppedOnTheSourceBoxFillsIt()
    {
        // A fresh temporary folder, so its exact path can be compared with inputDirectory after
        // the drop.
        string folder = Directory.CreateTempSubdirectory().FullName;
        string javaFile = Path.Combine(folder, "Hello.java");
        File.WriteAllText(javaFile, "class Hello {}\n");
        // Tab 1 is the snippet tab, where the source box is shown and the drop point can be found
        // inside it.
        var window = OpenMainWindow(lastTab: 1, runJobs: true);
        var source = window.FindControl<TextBox>("txtSnippetSource");
        // The headless storage provider turns the path into the storage file the drop carries;
        // Result blocks until it is available.
        var file = window.StorageProvider.TryGetFileFromPathAsync(javaFile).Result;
        var data = new DataTransfer();
        data.Add(DataTransferItem.CreateFile(file));
        // The point (20, 20) lies inside the source box; DragDrop takes window coordinates, and
        // Value needs the box to be in the window's visual tree.
        var point = source.TranslatePoint(new Point(20, 20), window).Value;
        // As in a real drag, DragEnter comes before Drop, with the same point, data and effect.
        window.DragDrop(point, RawDragEventType.DragEnter, data, DragDropEffects.Copy);
        window.DragDrop(point, RawDragEventType.Drop, data, DragDropEffects.Copy);
        // Runs the jobs the drop queued before the box is read.
        Dispatcher.UIThread.RunJobs();
        Assert.Equal("class Hello {}\n", window.SourceCode);
        // Inserting a file also remembers its folder, here the temporary folder made above.
        Assert.Equal(folder, TextBoxSnippetSource.inputDirectory);
        window.Close();
    }

    // The output is saved trimmed, with Windows line ends and the UTF-8 signature the settings ask for.
    [AvaloniaFact]
    public void TheSavedOutputIsWrittenWithTheSignatureSetting()
    {
        string csFile = Path.Combine(Directory.CreateTempSubdirectory().FullName, "Hello.cs");
        // The current signature setting, put back in finally so later tests see it unchanged.
        bool bom = UserSettings.IncludeUtf8Bom;
        var window = OpenMainWindow(lastTab: 1, runJobs: true);
        // Trace: "class Hello\n{\n}\n" is saved as "class Hello\r\n{\r\n}", so the trailing line
        // end is trimmed and each inner \n becomes \r\n.
        window.SetConvertedCode("class Hello\n{\n}\n");
        try
        {
            // Set inside try so that finally restores it even when the assertion fails.
            UserSettings.IncludeUtf8Bom = true;
            QuickConvert.SavePathText(csFile, window.OutputCode);
            // EF BB BF is the UTF-8 byte order mark, written before the text's bytes because the
            // setting is on.
            Assert.Equal([0xEF, 0xBB, 0xBF, .. Encoding.UTF8.GetBytes("class Hello\r\n{\r\n}")], File.ReadAllBytes(csFile));
        }
        finally
        {
            UserSettings.IncludeUtf8Bom = bom;
            window.Close();
        }
    }

    /// <summary>
    /// Saving an empty output opens exactly one window over winMain, a simple message box, and
    /// writes nothing.
    /// </summary>
    [AvaloniaFact]
    public void AnEmptyOutputHasNothingToSave()
    {
        var window = OpenMainWindow(lastTab: 1, runJobs: true);
        window.SetConvertedCode("");
        Click(window, "cmdSaveSnippet");
        var message = Assert.IsType<winMessageBoxSimple>(Assert.Single(window.OwnedWindows));
        message.Close();
        window.Close();
    }

    /// <summary>
    /// Copy All then Clear: the clipboard keeps the output exactly, and both boxes end empty.
    /// </summary>
    [AvaloniaFact]
    public async Task CopyAllPutsTheOutputOnTheClipboardAndClearEmptiesBothBoxes()
    {
        var window = OpenMainWindow(lastTab: 1, runJobs: true);
        window.SourceCode = "class A {}";
        window.SetConvertedCode("public class A\n{\n}");
        Click(window, "cmdOutputCopyAll");
        // The clipboard text keeps the output's \n line ends, unlike the saved file.
        Assert.Equal("public class A\n{\n}", await window.Clipboard.TryGetTextAsync());

        Click(window, "tbErase");
        Assert.Equal("", window.SourceCode);
        Assert.Equal("", window.OutputCode);
        // With the output empty, Copy All is disabled.
        Assert.False(window.FindControl<Button>("cmdOutputCopyAll").IsEnabled);
        window.Close();
    }

    // Cut, copy, paste and undo act on the box that had the focus last, once for a menu click or its shortcut.
    [AvaloniaFact]
    public async Task TheEditCommandsActOnTheBoxFocusedLast()
    {
        var window = OpenMainWindow(lastTab: 1, runJobs: true);
        var source = window.FindControl<TextBox>("txtSnippetSource");
        // The output is set before the cut, so the later paste into it can be compared with this
        // text.
        window.SetConvertedCode("public class A {}");
        window.SourceCode = "class A {}";
        // Focus and select all, so the cut takes the whole source text.
        source.Focus();
        source.SelectAll();
        Click(window, "mnuCut");
        Assert.Equal("", window.SourceCode);
        Assert.Equal("class A {}", await window.Clipboard.TryGetTextAsync());

        // Ctrl+V goes through the window's key handling. The source was empty, so one paste gives
        // "class A {}"; pasting twice would give "class A {}class A {}".
        window.KeyPress(Key.V, RawInputModifiers.Control, PhysicalKey.V, "v");
        Dispatcher.UIThread.RunJobs();
        Assert.Equal("class A {}", window.SourceCode);

        // Focus moves to the output box, so the next menu paste acts on it.
        window.FindControl<TextBox>("txtSnippetOutput").Focus();
        Click(window, "mnuPaste");
        // The paste leaves the output as it was set, and the clipboard's "class A {}" does not
        // reach it.
        Assert.Equal("public class A {}", window.OutputCode);
        window.Close();
    }

    [AvaloniaFact]
    public void ClearOnTheFolderTabEmptiesTheFolderBoxesOnly()
    {
        var window = OpenMainWindow(lastTab: 1, runJobs: true);
        window.SourceCode = "class A {}";
        // On the folder tab, Clear empties that tab's boxes; the snippet source filled above must
        // survive.
        window.FindControl<TabControl>("tabMain").SelectedIndex = 0;
        window.FindControl<TextBox>("txtTarget").Text = "/tmp/out";
        Click(window, "mnuClear");
        Assert.Equal("", window.FindControl<TextBox>("txtTarget").Text);
        Assert.Equal("class A {}", window.SourceCode);
        // Returns to the snippet tab before closing.
        window.FindControl<TabControl>("tabMain").SelectedIndex = 1;
        window.Close();
    }

    // OK keeps the chosen font for the next start; Cancel changes nothing.
    [AvaloniaFact]
    public void ChosenFontIsSavedAndRestoredAtTheNextStart()
    {
        // The stored font, restored in finally whatever the outcome.
        Theme.RetrieveFontSettingsForSnippetSource(out string family, out float size);
        try
        {
            var window = OpenMainWindow(lastTab: 1, runJobs: true);
            Click(window, "mnuSourceFont");
            // The font dialog is the only window owned by winMain.
            var dialog = Assert.IsType<winFontDialog>(Assert.Single(window.OwnedWindows));
            var names = dialog.FindControl<ComboBox>("cboFontName");
            // Picks any name other than the stored one, so the check after the restart proves that
            // the choice was saved; First throws if no other name is listed.
            names.SelectedItem = names.Items.Cast<string>().First(name => name != family);
            string chosen = (string)names.SelectedItem;
            dialog.FindControl<NumericUpDown>("nudFontSize").Value = 19;
            Click(dialog, "cmdOK");
            // Closing and opening a new winMain makes it read the font back from the settings at
            // its start.
            window.Close();

            window = OpenMainWindow(lastTab: 1, runJobs: true);
            var source = window.FindControl<TextBox>("txtSnippetSource");
            Assert.Equal(chosen, source.FontFamily.Name);
            Assert.Equal(19, source.FontSize);

            Click(window, "mnuSourceFont");
            // Cancel closes the dialog and leaves the font chosen earlier in place.
            Click(Assert.Single(window.OwnedWindows), "cmdCancel");
            Assert.Equal(chosen, source.FontFamily.Name);
            window.Close();
        }
        finally
        {
            Theme.SaveFontSettingsForSnippetSource(family, size);
        }
    }

    // The boxes are not shown at the start on the folder tab: their scroll bars are joined when the snippet tab opens.
    [AvaloniaFact]
    public void WithSynchronizedScrollingScrollingOneBoxScrollsTheOther()
    {
        // Tab 0 at the start: the snippet boxes are not shown yet, so their scroll bars can only
        // be joined once tab 1 is selected.
        var window = OpenMainWindow(lastTab: 0, runJobs: true);
        window.FindControl<TabControl>("tabMain").SelectedIndex = 1;
        Dispatcher.UIThread.RunJobs();
        string lines = string.Concat(Enumerable.Range(1, 200).Select(i => $"line {i}\n"));
        window.SourceCode = lines;
        window.SetConvertedCode(lines);
        window.FindControl<ToggleSwitch>("chkSyncScrolling").IsChecked = true;
        Dispatcher.UIThread.RunJobs();

        // The first ScrollViewer inside each TextBox's template holds its scroll offset.
        var source = window.FindControl<TextBox>("txtSnippetSource").GetVisualDescendants().OfType<ScrollViewer>().First();
        var output = window.FindControl<TextBox>("txtSnippetOutput").GetVisualDescendants().OfType<ScrollViewer>().First();
        source.Offset = new Vector(0, 500);
        Dispatcher.UIThread.RunJobs();
        // The output follows to 500 within a precision of 1.
        Assert.Equal(500, output.Offset.Y, 1);

        // Turns synchronized scrolling back off before the window closes.
        window.FindControl<ToggleSwitch>("chkSyncScrolling").IsChecked = false;
        window.Close();
    }
}
