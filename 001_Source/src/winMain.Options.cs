/*
 * Runs the main window's options commands. A search that saved any dialog, a successful import and
 * a reset each end by writing the options out through the parameterless ExportOptionsFile. The
 * encoding dialog instead saves the user settings, and only on OK. Export and import share one
 * file filter built from the options file extension.
 */
using Avalonia.Controls.CalnoTia.CodeConverter;
using Avalonia.Interactivity;
using Avalonia.Platform.Storage;
using System.Collections.Generic;

namespace Dorbevo;

// The options commands of the main window: the option dialogs (through their search), the file encoding, and the options
// file (.opt, the one the console reads) exported, imported, or backed up and reset to the defaults.
internal partial class winMain
{
    /// <summary>
    /// OptionsFile is the extension with its dot, so the pattern is an asterisk followed by it.
    /// </summary>
    private static readonly List<FilePickerFileType> OptionsFileTypes = [new FilePickerFileType("Options files") { Patterns = ["*" + OptionsFileManager.OptionsFile] }];

    private async void SearchOptions_Click(object sender, RoutedEventArgs e)
    {
        var searchOptions = new winFindInOptionDialogs();
        await searchOptions.ShowDialog(this);
        if (searchOptions.SavedOptionDialogs.Count > 0)
            OptionsFileManager.ExportOptionsFile();
    }

    private async void mnuFileEncoding_Click(object sender, RoutedEventArgs e)
    {
        var fileEncoding = new winFileEncoding(false);
        await fileEncoding.ShowDialog(this);
        if (fileEncoding.DorbevoDialogResult == global::DialogResult.OK)
            UserSettings.Save();
    }

    private async void mnuExportOptions_Click(object sender, RoutedEventArgs e)
    {
        // The default extension is passed without its dot. The suggested name replaces '/' in the
        // product name with a space, so a product named X/Y suggests "X Y" plus the extension.
        string fileName = await FilePickers.ShowSaveFileDialog("Export Options to File", OptionsFileTypes, OptionsFileManager.OptionsFile.TrimStart('.'), "", AppCore.CurrentProductName.Replace('/', ' ') + OptionsFileManager.OptionsFile, this);
        if (fileName.Length > 0)
            OptionsFileManager.ExportOptionsFile(fileName);
    }

    private async void mnuImportOptions_Click(object sender, RoutedEventArgs e)
    {
        string fileName = await FilePickers.ShowOpenFileDialog("Import Options from File", OptionsFileTypes, "", this);
        if (fileName.Length == 0)
            return;
        // The out detail is discarded; a failed import reports only the file name.
        if (OptionsFileManager.ImportOptionsFile(fileName, out _))
            OptionsFileManager.ExportOptionsFile();
        else
            await AppWindows.ShowError(this, "'" + fileName + "' is not an options file: the options were not changed.");
    }

    private async void mnuBackupAndResetOptionsToDefault_Click(object sender, RoutedEventArgs e)
    {
        if (!await AppWindows.AskYesNo(this, "Reset every option to its default? The current options file is backed up first."))
            return;
        // The backup is made first, before InitializeOptionsList and the export overwrite the
        // options.
        OptionsFileManager.MakeOptionsFileBackup();
        OptionsList.InitializeOptionsList();
        OptionsFileManager.ExportOptionsFile();
    }
}
