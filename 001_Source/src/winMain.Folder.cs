using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Controls.CalnoTia.CodeConverter;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Platform.Storage;
using AvaloniaMVVM.ViewModels;

namespace Dorbevo
{
    // The Folder Converter tab: the folders, the folder conversion, its links and the conversion history.
    partial class winMain : Window
    {
        private ComboBox cboFolderSource => this.FindControl<ComboBox>("cboFolderSource");
        private TextBox txtTarget => this.FindControl<TextBox>("txtTarget");
        private DataGrid grdHistory => this.FindControl<DataGrid>("grdHistory");
        private HyperlinkButton linkViewOutputFolder => this.FindControl<HyperlinkButton>("linkViewOutputFolder");
        private HyperlinkButton linkCompare => this.FindControl<HyperlinkButton>("linkCompare");
        private HyperlinkButton linkConversionMessages => this.FindControl<HyperlinkButton>("linkConversionMessages");
        private MenuItem ctxViewDestinationFolder => this.FindControl<MenuItem>("ctxViewDestinationFolder");
        private MenuItem ctxRepeatConversion => this.FindControl<MenuItem>("ctxRepeatConversion");
        private MenuItem ctxConversionMessages => this.FindControl<MenuItem>("ctxConversionMessages");
        private MenuItem ctxDeleteFromList => this.FindControl<MenuItem>("ctxDeleteFromList");
        private MenuItem ctxClearEntireList => this.FindControl<MenuItem>("ctxClearEntireList");

        /// <summary>
        /// Null when no row is selected or the row is not a HistoryItem.
        /// </summary>
        private HistoryItem SelectedHistoryItem => grdHistory.SelectedItem as HistoryItem;

        private void InitializeAggregateConversionFunctions()
        {
            FillRecentFolders();
            cboFolderSource.Text = FolderSettings.LastSourceFolder;
            txtTarget.Text = FolderSettings.LastTargetFolder;
            cboFolderSource.SelectionChanged += cboFolderSource_SelectionChanged;

            _historyViewModel = new MainWindowHistoryViewModel();
            grdHistory.DataContext = _historyViewModel;
            grdHistory.Loaded += grdHistory_Loaded;
        }

        private void FillRecentFolders()
        {
            // Distinct: a source converted to several targets appears once.
            cboFolderSource.ItemsSource = UserSettings.RecentFolders.Select(x => x.Source).Distinct().ToList();
        }

        // A recent source folder brings back the target folder it was converted to.
        private void cboFolderSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cboFolderSource.SelectedItem is string source)
            {
                // The items come from RecentFolders, so First finds an entry. For a source with
                // several targets, the first entry's target is used.
                txtTarget.Text = UserSettings.RecentFolders.First(x => x.Source == source).Target;
            }
        }

        // The rows are replaced in place, so the grid keeps its sort.
        private void ShowConversionHistory()
        {
            _historyViewModel._historyItemList.Clear();
            // A fresh view model is built only to read the stored history.
            foreach (HistoryItem item in new MainWindowHistoryViewModel()._historyItemList)
            {
                _historyViewModel._historyItemList.Add(item);
            }
        }

        // The sort of the last start (the column headers exist once the grid is loaded).
        private void grdHistory_Loaded(object sender, RoutedEventArgs e)
        {
            // Makes grdHistory_Sorting ignore this sort, so restoring the stored preference does
            // not toggle it.
            _sortingHistoryByCode = true;
            // PreferredHistorySortColumn must be a valid column index.
            grdHistory.Columns[FolderSettings.PreferredHistorySortColumn].Sort(FolderSettings.PreferHistorySortDescending ? ListSortDirection.Descending : ListSortDirection.Ascending);
            _sortingHistoryByCode = false;
        }

        // The links work on the last conversion.
        private void EnableAggregateTabFunctions(bool enable)
        {
            // The links also need a conversion target to exist.
            bool converted = enable && ConversionHistory.CurrentProjectTarget != null;
            linkViewOutputFolder.IsEnabled = converted;
            linkCompare.IsEnabled = converted;
            linkConversionMessages.IsEnabled = converted;
        }

        public void FocusOnFolderSource()
        {
            cboFolderSource.Focus();
        }

        public void FocusOnTarget()
        {
            txtTarget.Focus();
            txtTarget.SelectAll();
        }

        private async void cmdSourceFolderBrowse_Click(object sender, RoutedEventArgs e)
        {
            string folder = await FilePickers.ShowFolderDialog("Select the " + LanguageInfo.SourceLanguageName + " source folder", FolderSettings.LastSourceFolder, this);
            // An empty string means the picker was cancelled.
            if (folder.Length > 0)
            {
                cboFolderSource.Text = folder;
                FolderSettings.LastSourceFolder = folder;
            }
        }

        private async void cmdOutputFolderBrowse_Click(object sender, RoutedEventArgs e)
        {
            string folder = await FilePickers.ShowFolderDialog("Select the target folder", FolderSettings.LastTargetFolder, this);
            if (folder.Length > 0)
            {
                txtTarget.Text = folder;
                FolderSettings.LastTargetFolder = folder;
            }
        }

        private void txtTarget_DoubleTapped(object sender, TappedEventArgs e)
        {
            // Double-tapping the box opens the same folder picker.
            cmdOutputFolderBrowse_Click(sender, e);
        }

        private async void cmdConvertAggregate_Click(object sender, RoutedEventArgs e)
        {
            // A null Text is passed as "".
            await ConvertFolder(cboFolderSource.Text ?? "", txtTarget.Text ?? "");
        }

        // Converts the folder; a conversion that converted code is remembered in the recent folders and the last folders.
        public async Task ConvertFolder(string source, string target)
        {
            // Trimmed before the folders are converted and stored.
            source = source.Trim();
            target = target.Trim();

            // The settings change only when the conversion reports true. The history and the links
            // are refreshed either way.
            if (await ProjectConversion.PerformConversionAsync(source, target, false))
            {
                FolderSettings.LastSourceFolder = source;
                FolderSettings.LastTargetFolder = target;
                UserSettings.AddRecentFolder(source, target);
                UserSettings.Save();
                FillRecentFolders();
            }

            ShowConversionHistory();
            EnableAggregateTabFunctions(true);
        }

        private async void linkViewOutputFolder_LinkClicked(object sender, RoutedEventArgs e)
        {
            await OpenFolder(ConversionHistory.CurrentProjectTarget);
        }

        private async void linkCompare_LinkClicked(object sender, RoutedEventArgs e)
        {
            await SourceComparer.CompareSources(ConversionHistory.CurrentProjectSource, ConversionHistory.CurrentProjectTarget);
        }

        private async void linkConversionMessages_LinkClicked(object sender, RoutedEventArgs e)
        {
            await ShowRemainingMessages(ConversionHistory.CurrentProjectTarget);
        }

        private async Task OpenFolder(string folder)
        {
            // The target may have been moved or deleted since the conversion.
            if (!Directory.Exists(folder))
            {
                await AppWindows.ShowInfo(this, "The path " + folder + " was not found.");
                return;
            }

            await Launcher.LaunchFileAsync(await StorageProvider.TryGetFolderFromPathAsync(folder));
        }

        // The notes, warnings and tasks left in the converted files of the folder.
        private async Task ShowRemainingMessages(string targetFolder)
        {
            List<string> convertedFiles = new List<string>();
            FileSearch.FindFiles(targetFolder, "*" + Languages.TargetFileExtension, convertedFiles);

            MessagesViewModel viewModel = new MessagesViewModel(convertedFiles, out bool noMessages);
            if (noMessages)
            {
                await AppWindows.ShowInfo(this, "There are no remaining conversion messages.");
            }
            else
            {
                await new winRemainingMessages(viewModel).ShowDialog(this);
            }
        }

        private async void grdHistory_DoubleTapped(object sender, TappedEventArgs e)
        {
            if (SelectedHistoryItem != null)
            {
                await OpenFolder(SelectedHistoryItem._targetLocation);
            }
        }

        // The user's sort is kept for the next start; the sort restored by code is not.
        private void grdHistory_Sorting(object sender, DataGridColumnEventArgs e)
        {
            if (_sortingHistoryByCode)
                return;

            int column = grdHistory.Columns.IndexOf(e.Column);
            // Clicking the stored column again flips the direction, and another column starts
            // ascending. Example: column 2 ascending, click 2 gives descending. Clicking 0 then
            // gives ascending with 0 stored.
            FolderSettings.PreferHistorySortDescending = column == FolderSettings.PreferredHistorySortColumn && !FolderSettings.PreferHistorySortDescending;
            FolderSettings.PreferredHistorySortColumn = column;
        }

        private void HistoryRightClickMenu_Opening(object sender, CancelEventArgs e)
        {
            bool selected = SelectedHistoryItem != null;
            // The && keeps a null SelectedHistoryItem from being read.
            ctxViewDestinationFolder.IsEnabled = selected && Directory.Exists(SelectedHistoryItem._targetLocation);
            // No repeat while a conversion is running.
            ctxRepeatConversion.IsEnabled = selected && !ConversionStatus.PerformingConversion;
            ctxCompareConvertedCodeToOriginalCode.IsEnabled = selected;
            ctxConversionMessages.IsEnabled = selected;
            ctxDeleteFromList.IsEnabled = selected;
            ctxClearEntireList.IsEnabled = _historyViewModel._historyItemList.Count > 0;
        }

        private async void ctxViewDestinationFolder_Click(object sender, RoutedEventArgs e)
        {
            // These handlers rely on their menu items being enabled only when a row is selected.
            await OpenFolder(SelectedHistoryItem._targetLocation);
        }

        private async void ctxRepeatConversion_Click(object sender, RoutedEventArgs e)
        {
            HistoryItem item = SelectedHistoryItem;
            // The boxes show the folders being converted again.
            cboFolderSource.Text = item._sourceLocation;
            txtTarget.Text = item._targetLocation;
            await ConvertFolder(item._sourceLocation, item._targetLocation);
        }

        private async void ctxCompareConvertedCodeToOriginalCode_Click(object sender, RoutedEventArgs e)
        {
            await SourceComparer.CompareSources(SelectedHistoryItem._sourceLocation, SelectedHistoryItem._targetLocation);
        }

        private async void ctxConversionMessages_Click(object sender, RoutedEventArgs e)
        {
            await ShowRemainingMessages(SelectedHistoryItem._targetLocation);
        }

        private void ctxDeleteFromList_Click(object sender, RoutedEventArgs e)
        {
            // The entry is removed by its source location, saved, then the grid is reloaded.
            UserSettings.RemoveHistoryItem(SelectedHistoryItem._sourceLocation);
            UserSettings.Save();
            ShowConversionHistory();
        }

        private void ctxClearEntireList_Click(object sender, RoutedEventArgs e)
        {
            UserSettings.ClearHistory();
            UserSettings.Save();
            ShowConversionHistory();
        }
    }
}
