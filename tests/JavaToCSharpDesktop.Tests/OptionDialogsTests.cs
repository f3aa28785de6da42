/*
 * UI tests of the option dialogs and the options file commands. The tests that change options take
 * OptionsSerializer.OptionsText first and put it back through RestoreOptions in finally; those
 * that write the options file export it again afterwards so the file matches the restored options.
 * The encoding test restores the kept code page instead. ConvertSnippet runs a snippet conversion
 * and closes the nag while waiting, so tests can check that saved options change the output.
 */
using Avalonia.Controls;
using Avalonia.Controls.CalnoTia.CodeConverter;
using Avalonia.Headless.XUnit;
using Dorbevo;
using Xunit;
using static JavaToCSharpDesktop.Tests.Ui;

namespace JavaToCSharpDesktop.Tests;

// The option dialogs opened through their search, saving into the options the conversion reads, and the options file commands.
public class OptionDialogsTests
{
    // the snippet conversion as the Convert button runs it; the Free Edition's nag after it is closed as a user would
    private static async Task<string> ConvertSnippet(winMain window, string java)
    {
        window.SourceCode = java;
        Task conversion = QuickConvert.ConvertSnippet(window.SourceCode, "");
        // Yielding with Task.Delay keeps the UI thread free to show the nag, which is closed as
        // soon as it appears.
        while (!conversion.IsCompleted)
        {
            await Task.Delay(10);
            if (window.OwnedWindows.OfType<winFreeEditionNag>().SingleOrDefault() is { } nag)
                Click(nag.FindControl<Button>("cmdClose"));
        }
        await conversion;
        return window.OutputCode;
    }

    // the options as they were before a test, given back after it
    private static void RestoreOptions(string optionsText)
    {
        bool changed = false;
        // Parse requires the changed flag as a ref argument; its value is not used here.
        OptionsSerializer.Parse(optionsText, ref changed);
    }

    // a dialog opened from the search and saved: the options file that the console reads gets its options
    [AvaloniaFact]
    public void SearchingAWordOfOneDialogListsThatDialogOpensItAndSavesIntoTheOptionsFile()
    {
        string options = OptionsSerializer.OptionsText;
        var window = OpenMainWindow();
        try
        {
            Click(window.FindControl<MenuItem>("mnuSearchOptionDialogs"));
            var search = Owned<winFindInOptionDialogs>(window);
            search.FindControl<TextBox>("txtFindTerm").Text = "unsigned shift";
            Click(search.FindControl<Button>("cmdFind"));
            var found = search.FindControl<ListBox>("lsbOptionDialogs");
            // "unsigned shift" matches only the Miscellaneous Options dialog.
            Assert.Equal(["Miscellaneous Options"], found.Items.Cast<ListBoxItem>().Select(item => (string)item.Content));

            found.SelectedIndex = 0;
            Click(search.FindControl<Button>("cmdOpen"));
            var misc = Owned<winMiscOptions>(search);
            // The value is toggled, so the saved options differ from the starting ones whatever
            // the starting value was.
            misc.FindControl<CheckBox>("chkUnsignedShift").IsChecked = !Options.MiscellaneousOptions.UseCSharp11UnsignedShiftOperator;
            Click(misc.FindControl<Button>("cmdOK"));
            Click(search.FindControl<Button>("cmdClose"));

            // The options file name is the product name with '/' replaced by a space, plus ".opt",
            // in the app data folder.
            string optionsFile = Path.Combine(FileHelper.AppDataFolder, AppCore.CurrentProductName.Replace('/', ' ') + ".opt");
            Assert.NotEqual(options, OptionsSerializer.OptionsText);
            // Pressing OK both changed the options text and wrote it to that file.
            Assert.Equal(OptionsSerializer.OptionsText, File.ReadAllText(optionsFile));
        }
        finally
        {
            RestoreOptions(options);
            // Writes the restored options back to the options file.
            OptionsFileManager.ExportOptionsFile();
            window.Close();
        }
    }

    [AvaloniaFact]
    public async Task ACustomStringReplacementSavedInItsDialogShowsInTheNextSnippetConversion()
    {
        string options = OptionsSerializer.OptionsText;
        var window = OpenMainWindow();
        try
        {
            var dialog = (winCustomStringReplacements)AppWindows.GetConfigWindow(OptionCodes.CUSTOM_STRING_REPLACEMENTS_GROUP);
            // The ShowDialog task is not awaited, so the test can keep clicking in the open
            // dialog.
            _ = dialog.ShowDialog(window);
            Click(dialog.FindControl<Button>("cmdAdd"));
            var item = Owned<winCustomStringReplacementItem>(dialog);
            item.FindControl<TextBox>("txtFind").Text = "Console.WriteLine";
            item.FindControl<TextBox>("txtReplacement").Text = "Log.Write";
            Click(item.FindControl<Button>("cmdOK"));
            Click(dialog.FindControl<Button>("cmdOK"));

            string output = await ConvertSnippet(window, "System.out.println(\"hi\");");
            // The println call would otherwise convert to Console.WriteLine, which the saved
            // replacement turns into Log.Write.
            Assert.Contains("Log.Write(\"hi\");", output);
            Assert.DoesNotContain("Console.WriteLine", output);
        }
        finally
        {
            RestoreOptions(options);
            window.Close();
        }
    }

    [AvaloniaFact]
    public async Task AMiscOptionChangedAndSavedChangesTheOutputAndCancelChangesNothing()
    {
        string options = OptionsSerializer.OptionsText;
        var window = OpenMainWindow();
        const string java = "ArrayList<Integer> list = new ArrayList<Integer>();";
        try
        {
            string before = await ConvertSnippet(window, java);
            // By default the Integer type argument becomes int.
            Assert.Contains("ArrayList<int> list", before);

            // Cancel runs first and must leave the output unchanged; OK then saves the unchecked
            // box, and Integer becomes int?.
            foreach (string button in new[] { "cmdCancel", "cmdOK" })
            {
                var misc = (winMiscOptions)AppWindows.GetConfigWindow(OptionCodes.MISCELLANEOUS_GROUP);
                _ = misc.ShowDialog(window);
                misc.FindControl<CheckBox>("chkConvertGenericTypeArgsToPrimitiveTypes").IsChecked = false;
                Click(misc.FindControl<Button>(button));

                string after = await ConvertSnippet(window, java);
                if (button == "cmdCancel")
                    Assert.Equal(before, after);
                else
                    Assert.Contains("ArrayList<int?> list", after);
            }
        }
        finally
        {
            RestoreOptions(options);
            window.Close();
        }
    }

    [AvaloniaFact]
    public void ExportThenResetThenImportGivesTheExportedOptionsBack()
    {
        string options = OptionsSerializer.OptionsText;
        var window = OpenMainWindow();
        // The process id keeps the temporary file name apart from that of any other test process.
        string file = Path.Combine(Path.GetTempPath(), "j2cs-options-" + Environment.ProcessId + OptionsFileManager.OptionsFile);
        // The backup name the reset is expected to write: product name, day of week, and the
        // options file suffix.
        string backup = Path.Combine(FileSystem.SettingsFolder, AppCore.CurrentProductName.Replace('/', ' ') + " - " + DateTime.Now.DayOfWeek + OptionsFileManager.OptionsFile);
        try
        {
            // The value is flipped so that the exported setting can be told apart after the reset.
            Options.MiscellaneousOptions.PromoteTypesToPublic = !Options.MiscellaneousOptions.PromoteTypesToPublic;
            bool exported = Options.MiscellaneousOptions.PromoteTypesToPublic;
            OptionsFileManager.ExportOptionsFile(file);
            // Writing the default options file as well gives the reset a known file to back up,
            // which the assert below compares.
            OptionsFileManager.ExportOptionsFile();
            string exportedText = OptionsSerializer.OptionsText;

            // reset: the options file backed up first, then every option at its default
            Click(window.FindControl<MenuItem>("mnuBackupAndResetOptionsToDefault"));
            Click(Owned<winMessageBoxYesNo>(window).FindControl<Button>("cmdYes"));
            Assert.Equal(exportedText, File.ReadAllText(backup));
            Assert.NotEqual(exported, Options.MiscellaneousOptions.PromoteTypesToPublic);

            // A valid file imports and gives back the exported value.
            Assert.True(OptionsFileManager.ImportOptionsFile(file, out _));
            Assert.Equal(exported, Options.MiscellaneousOptions.PromoteTypesToPublic);

            // a file that is not an options file is refused and changes nothing
            File.WriteAllText(file, "not an options file");
            string current = OptionsSerializer.OptionsText;
            // A file with other content is refused, and the options text stays the same.
            Assert.False(OptionsFileManager.ImportOptionsFile(file, out _));
            Assert.Equal(current, OptionsSerializer.OptionsText);
        }
        finally
        {
            File.Delete(file);
            File.Delete(backup);
            RestoreOptions(options);
            OptionsFileManager.ExportOptionsFile();
            window.Close();
        }
    }

    // File > File Encoding: the dialog shows the kept encoding; the one chosen is kept and the folder conversion reads the Java files with it
    [AvaloniaFact]
    public void TheFileEncodingChosenIsKeptAndReadsTheJavaFiles()
    {
        int codePage = UserSettings.InputFileEncodingDefault;
        var window = OpenMainWindow();
        string file = Path.Combine(Path.GetTempPath(), "j2cs-encoding-" + Environment.ProcessId + ".java");
        try
        {
            // 65001 is the UTF-8 code page, which the dialog shows as optUTF8; choosing Western
            // European stores 1252.
            UserSettings.InputFileEncodingDefault = 65001;
            Click(window.FindControl<MenuItem>("mnuFileEncoding"));
            var encoding = Owned<winFileEncoding>(window);
            Assert.True(encoding.FindControl<RadioButton>("optUTF8").IsChecked);
            encoding.FindControl<RadioButton>("optWesternEuropean").IsChecked = true;
            Click(encoding.FindControl<Button>("cmdOK"));

            Assert.Equal(1252, UserSettings.InputFileEncodingDefault);
            // 0xE9 reads as é under code page 1252; as UTF-8 it would be an invalid byte.
            File.WriteAllBytes(file, [(byte)'c', 0xE9]);
            FileSystem.ReadFile(file, out string contents, out _);
            Assert.Equal("c\u00e9", contents);
        }
        finally
        {
            File.Delete(file);
            UserSettings.InputFileEncodingDefault = codePage;
            window.Close();
        }
    }
}
