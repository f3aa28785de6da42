/*
 * Keeps the main window's appearance across runs and routes the snippet boxes' editing commands.
 * OnOpened restores the placement, the scrolling choice and the fonts from the settings, then
 * starts the licence checks. OnClosing writes the placement, the tab and the scrolling choice back
 * and saves the settings. It uses the window state and normal size that OnPropertyChanged tracks
 * while the window is open. The enable helpers switch controls by name, depending on the tab or on
 * whether a box holds text. Menu, toolbar and context handlers forward to shared methods, so each
 * command behaves the same from every entry point.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.Platform.Storage;
using Avalonia.Threading;

namespace Dorbevo;

// The window's start and close (position, tab, fonts, scrolling kept in the settings), unhandled exceptions, and the snippet boxes' editing.
internal partial class winMain
{
    /// <summary>
    /// Stored under LAST_MAIN_TAB, with 0 when absent; OnClosing writes the selected tab index
    /// here.
    /// </summary>
    private static int LastMainTab
    {
        get => UserSettings.GetInt(LAST_MAIN_TAB, 0);
        set => UserSettings.SetInt(LAST_MAIN_TAB, value);
    }

    protected override void OnOpened(EventArgs e)
    {
        base.OnOpened(e);

        // The designer previewer stops here, so it reads no settings and runs no licence checks.
        if (Design.IsDesignMode)
            return;

        WindowPlacement.RestoreMainWindow(this);
        SetTextboxScrollViewers();

        chkSyncScrolling.IsChecked = UserSettings.GetBool(SYNC_SNIPPET_CONVERSION_SCROLLING, false);

        // The source and output boxes keep separate font settings; the out variables are reused
        // for the second box.
        global::Theme.RetrieveFontSettingsForSnippetSource(out string fontFamily, out float fontSize);
        txtSnippetSource.FontFamily = new FontFamily(fontFamily);
        txtSnippetSource.FontSize = fontSize;
        global::Theme.RetrieveFontSettingsForSnippetTarget(out fontFamily, out fontSize);
        txtSnippetOutput.FontFamily = new FontFamily(fontFamily);
        txtSnippetOutput.FontSize = fontSize;

        // Not awaited, so OnOpened returns while the licence dialogs are still running.
        RunStartupLicenceChecks();
    }

    protected override void OnClosing(WindowClosingEventArgs e)
    {
        base.OnClosing(e);

        // Passes the tracked state and normal size rather than the current ones, so closing while
        // minimized saves the state the window had before it was minimized.
        WindowPlacement.SaveMainWindow(this, _lastNonMinimizedWindowState, _lastNormalStateWidth, _lastNormalStateHeight);
        LastMainTab = tabMain.SelectedIndex;
        UserSettings.SetBool(SYNC_SNIPPET_CONVERSION_SCROLLING, chkSyncScrolling.IsChecked == true);
        // Runs last, so the values set just above are included in what is saved.
        UserSettings.Save();
    }

    // Keeps the state and size the window had before it was minimized.
    protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
    {
        base.OnPropertyChanged(change);

        // Trace: Normal to Maximized stores Normal and the size. Maximized to Minimized stores
        // Maximized. Minimized to Maximized is skipped because the old value is Minimized, so the
        // stored state stays Maximized.
        if (change.Property == WindowStateProperty && change.GetOldValue<WindowState>() != WindowState.Minimized)
        {
            _lastNonMinimizedWindowState = change.GetOldValue<WindowState>();
            if (_lastNonMinimizedWindowState == WindowState.Normal)
            {
                // Only a change away from Normal updates the size, so the saved size is always the
                // last normal one; the values are truncated to whole units.
                _lastNormalStateWidth = (int)Width;
                _lastNormalStateHeight = (int)Height;
            }
        }
    }

    // Shows the exception before the runtime ends the program.
    private void OnDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        // Invoke runs the lambda on the UI thread and blocks the calling thread until it returns.
        Dispatcher.UIThread.Invoke(() =>
        {
            // The nested frame keeps the dispatcher processing, so the exception window can be
            // used. The continuation is scheduled back on the UI context and clears Continue, and
            // PushFrame returns once ShowException's task has finished.
            var frame = new DispatcherFrame();
            // An ExceptionObject that is not an Exception reaches ShowException as null.
            AppWindows.ShowException(this, e.ExceptionObject as Exception, "").ContinueWith(_ => frame.Continue = false, TaskScheduler.FromCurrentSynchronizationContext());
            Dispatcher.UIThread.PushFrame(frame);
        });
    }

    private void EnableSnippetTabFunctions(bool enable)
    {
        // Each name must match a control in the window's markup. tbCopyAllConvertedCode and
        // mnuCopyAllConvertedCodeViaMainMenu are also set by EnableOutputCodeActions, so whichever
        // helper runs last decides their state.
        foreach (string name in new[] { "mnuInsertFile", "mnuSave", "mnuCut", "mnuCopy", "mnuPaste", "mnuCopyAllConvertedCodeViaMainMenu", "mnuFind", "mnuSourceFont", "mnuOutputFont", "chkSyncScrolling", "tbPaste", "tbInsertFile", "tbCopyAllConvertedCode", "tbSave", "tbFind" })
            this.FindControl<Control>(name).IsEnabled = enable;

        if (enable)
        {
            EnableFindAgain();
            // Deferred to Loaded priority rather than run at once, so it runs after the newly
            // shown tab has been laid out.
            Dispatcher.UIThread.Post(SetTextboxScrollViewers, DispatcherPriority.Loaded);
        }
        else
            mnuFindAgain.IsEnabled = false;
    }

    private void EnableSourceCodeActions()
    {
        // A null or empty source disables all four entries.
        foreach (string name in new[] { "ctxSourceSelectAll", "ctxSourceClear", "ctxSourceCut", "ctxSourceCopy" })
            this.FindControl<Control>(name).IsEnabled = !string.IsNullOrEmpty(txtSnippetSource.Text);
    }

    private void EnableOutputCodeActions()
    {
        foreach (string name in new[] { "ctxOutputSelectAll", "ctxOutputCopyAll", "ctxOutputClear", "ctxOutputCopySelected", "cmdOutputCopyAll", "tbCopyAllConvertedCode", "mnuCopyAllConvertedCodeViaMainMenu" })
            this.FindControl<Control>(name).IsEnabled = !string.IsNullOrEmpty(txtSnippetOutput.Text);
    }

    #region Insert File, Save Output

    private async void mnuInsertFile_Click(object sender, RoutedEventArgs e) => await InsertFileClick();
    private async void tbInsertFile_Click(object sender, RoutedEventArgs e) => await InsertFileClick();
    private async void ctxInsertFile_Click(object sender, RoutedEventArgs e) => await InsertFileClick();

    private async Task InsertFileClick()
    {
        // Java files are listed before the all-files choice.
        var fileTypes = new List<FilePickerFileType> { new("Java files") { Patterns = ["*.java"] }, FilePickerFileTypes.All };
        string path = await FilePickers.ShowOpenFileDialog("Insert File", fileTypes, FolderSettings.LastInsertFileFolder, this);
        // Nothing happens for an empty path.
        if (path.Length > 0)
            InsertFile(path);
    }

    // The file's text in the source box; its folder remembered.
    private void InsertFile(string path)
    {
        FileSystem.ReadFileDetectEncoding(path, out string contents);
        // Replaces the whole source text rather than inserting at the caret.
        txtSnippetSource.Text = contents;
        // The chained assignment stores one folder value in both places.
        TextBoxSnippetSource.inputDirectory = FolderSettings.LastInsertFileFolder = Path.GetDirectoryName(path);
    }

    private void txtSnippetSource_DragDrop(object sender, DragEventArgs e)
    {
        // A drop without a file gives a null path, and File.Exists returns false for null, so such
        // drops are ignored.
        string path = e.DataTransfer.TryGetFile()?.TryGetLocalPath();
        if (File.Exists(path))
            InsertFile(path);
    }

    private async void mnuSave_Click(object sender, RoutedEventArgs e) => await SaveSnippetClick();
    private async void tbSave_Click(object sender, RoutedEventArgs e) => await SaveSnippetClick();
    private async void ctxOutputSave_Click(object sender, RoutedEventArgs e) => await SaveSnippetClick();

    private async Task SaveSnippetClick()
    {
        // Checked before the dialog opens, so the save dialog never appears for empty output.
        if (string.IsNullOrEmpty(txtSnippetOutput.Text))
        {
            await AppWindows.ShowInfo(this, "There is no converted code to save.");
            return;
        }

        var fileTypes = new List<FilePickerFileType> { new("C# files") { Patterns = ["*.cs"] }, FilePickerFileTypes.All };
        // Suggests the .cs extension and no file name, and starts in the last save folder.
        string path = await FilePickers.ShowSaveFileDialog("Save Snippet Output", fileTypes, ".cs", FolderSettings.LastSaveSnippetFolder, "", this);
        if (path.Length > 0)
        {
            QuickConvert.SavePathText(path, txtSnippetOutput.Text);
            // The folder is remembered only after SavePathText has returned.
            FolderSettings.LastSaveSnippetFolder = Path.GetDirectoryName(path);
        }
    }

    #endregion

    #region Clipboard, Clear

    // The snippet box that had the focus last.
    private TextBox LastFocusedSnippetBox => _lastFocusWasSnippetSource ? txtSnippetSource : txtSnippetOutput;

    /// <summary>
    /// The main-menu Cut, Copy, Paste and Undo act on whichever box had the focus last; the context
    /// and toolbar handlers below always target one fixed box.
    /// </summary>
    private void mnuCut_Click(object sender, RoutedEventArgs e) => LastFocusedSnippetBox.Cut();
    private void mnuCopy_Click(object sender, RoutedEventArgs e) => LastFocusedSnippetBox.Copy();
    private void mnuPaste_Click(object sender, RoutedEventArgs e) => LastFocusedSnippetBox.Paste();
    private void mnuUndo_Click(object sender, RoutedEventArgs e) => LastFocusedSnippetBox.Undo();
    private void ctxSourceCut_Click(object sender, RoutedEventArgs e) => txtSnippetSource.Cut();
    private void ctxSourceCopy_Click(object sender, RoutedEventArgs e) => txtSnippetSource.Copy();
    private void ctxSourcePaste_Click(object sender, RoutedEventArgs e) => txtSnippetSource.Paste();
    private void ctxSourceUndo_Click(object sender, RoutedEventArgs e) => txtSnippetSource.Undo();
    private void tbPaste_Click(object sender, RoutedEventArgs e) => txtSnippetSource.Paste();
    private void ctxOutputCopySelected_Click(object sender, RoutedEventArgs e) => txtSnippetOutput.Copy();

    private async void mnuCopyAllConvertedCodeViaMainMenu_Click(object sender, RoutedEventArgs e) => await CopyAllConvertedCode();
    private async void tbCopyAllConvertedCode_Click(object sender, RoutedEventArgs e) => await CopyAllConvertedCode();
    private async void cmdOutputCopyAll_Click(object sender, RoutedEventArgs e) => await CopyAllConvertedCode();
    private async void ctxOutputCopyAll_Click(object sender, RoutedEventArgs e) => await CopyAllConvertedCode();

    private async Task CopyAllConvertedCode()
    {
        // EnableOutputCodeActions keeps every entry point to this disabled while the output is
        // empty.
        await Clipboard.SetTextAsync(txtSnippetOutput.Text);
    }

    // On the snippet tab both code boxes, on the folder tab the folder boxes.
    private void mnuClear_Click(object sender, RoutedEventArgs e)
    {
        // Index 1 is the snippet tab, as in tbConvert_Click; any other tab clears the folder
        // boxes.
        if (tabMain.SelectedIndex == 1)
        {
            txtSnippetSource.Clear();
            // Goes through the output clear handler so the output actions are switched off as
            // well.
            ctxOutputClear_Click(sender, e);
        }
        else
        {
            // The project source, folder source and target are all emptied together.
            this.FindControl<ComboBox>("cboProjectSource").Text = "";
            this.FindControl<ComboBox>("cboFolderSource").Text = "";
            this.FindControl<TextBox>("txtTarget").Text = "";
        }
    }

    private void tbErase_Click(object sender, RoutedEventArgs e) => mnuClear_Click(sender, e);
    private void ctxSourceClear_Click(object sender, RoutedEventArgs e) => txtSnippetSource.Clear();

    private void ctxOutputClear_Click(object sender, RoutedEventArgs e)
    {
        txtSnippetOutput.Clear();
        // Runs after Clear, so every output action ends up disabled.
        EnableOutputCodeActions();
    }

    #endregion

    // Where the folder conversion sends the user when a folder is missing or wrong.

    private void mnuExit_Click(object sender, RoutedEventArgs e) => Close();
}
