/*
 * Code-behind for the main window, with a folder tab (index 0) and a snippet tab (index 1) that
 * converts code in two text boxes. The constructor registers global services, sets up find helpers
 * for both boxes and the drop handler, then restores the last tab before it subscribes to tab
 * changes. Switching tabs runs ActivateSnippetTab or ActivateAggregateTab, which set the shared
 * toolbar tooltips and menu header and enable only that tab's functions. Scroll sync hooks each
 * box's inner ScrollViewer, and the two handlers share a pair of flags so a mirrored scroll is not
 * echoed back.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Xml.Schema;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using System.Windows.Input;
using Avalonia.VisualTree;
using Avalonia.Platform.Storage;
using AvaloniaMVVM.ViewModels;
using AvaloniaMVVM;
using Avalonia.Media;
using Avalonia.Controls.Primitives;
using Avalonia.Threading;
using Avalonia.Controls.CalnoTia.CodeConverter;

namespace Dorbevo
{
    internal partial class winMain : Window
    {
        private const string SYNC_SNIPPET_CONVERSION_SCROLLING = "synchronize_snippet_conversion_scrolling";
        private const string LAST_MAIN_TAB = "last_main_tab";
        private const string FIRST_USE_EULA = "first_use_eula";

        private MainWindowHistoryViewModel _historyViewModel;

        #region Code to Handle Window State Changes

        private WindowState _lastNonMinimizedWindowState; // Maximized or Normal
        private int _lastNormalStateWidth;
        private int _lastNormalStateHeight;

        #endregion

        #region Find Fields

        private readonly TextBoxSearch _sourceSearch;
        private readonly TextBoxSearch _outputSearch;

        #endregion

        #region Miscellaneous Fields

        private bool _lastFocusWasSnippetSource;
        private bool _sourceTextChangedAtLeastOnce;
        private string _sSelectedText;

        // Fields used to synchronize text scrolling between converted and non-converted code.
        private ScrollViewer _originalScrollViewer;
        private ScrollViewer _convertedScrollViewer;

        /// <summary>
        /// Echo-suppression flags: each is set just before one box programmatically scrolls the
        /// other, and the other box's handler clears it and ignores that one event.
        /// </summary>
        private bool _originalScrollEventActive;
        private bool _convertedScrollEventActive;

        private bool _sortingHistoryByCode;
        private string _traceFile;
        private static string _conversionProcessFile;
        private string _lastFewLinesFile;
        private static Action<object> _pendingCallback;

        #endregion

        public winMain()
        {
            InitializeComponent();

            // In the designer preview the constructor stops here, so options, licensing and the
            // search helpers are never set up and _sourceSearch and _outputSearch stay null.
            if (Design.IsDesignMode)
                return;

            Diagnostics.Trace("+ main window constructor");

            AppCore.SetConverterType(ConverterType.Snippet);
            OptionsFileManager.InitializeOptions(); // the user's saved options (or the defaults), and the temporary options file's place

            // Stores this instance in a static field of MainWindow.
            MainWindow._sMainWindow = this;

            // Subscribes for the whole app domain, not just this window.
            AppDomain.CurrentDomain.UnhandledException += OnDomainUnhandledException;

            // Register the code page encodings (e.g. Windows-1252).
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            _sourceSearch = new TextBoxSearch(txtSnippetSource, this);
            _outputSearch = new TextBoxSearch(txtSnippetOutput, this);

            // The first tab's header depends on the licence: trial and limited versions drop the
            // word Project.
            if (Licensing.IsTrialVersion || Licensing.IsLimitedVersion)
            {
                ((TabItem)tabMain.Items[0]).Header = "Folder Converter";
            }
            else
            {
                ((TabItem)tabMain.Items[0]).Header = "Project & Folder Converter";
            }

            ctxCompareConvertedCodeToOriginalCode.Click += ctxCompareConvertedCodeToOriginalCode_Click;
            ctxLaunchProject.IsVisible = false;

            InitializeAggregateConversionFunctions();
            AddSampleAndTestMenuItems();

            // The handler is registered on the window with Direct and Bubble routes, so drops on
            // child controls that bubble up also reach it.
            AddHandler(DragDrop.DropEvent, 
                       txtSnippetSource_DragDrop, 
                       routes: RoutingStrategies.Direct | RoutingStrategies.Bubble);

            tabMain.SelectedIndex = LastMainTab;

            // Any restored value other than 1, such as 0 or an out-of-range index, activates the
            // folder tab.
            if (LastMainTab == 1)
            {
                ActivateSnippetTab();
            }
            else
            {
                ActivateAggregateTab();
            }

            // The handler is attached only after the saved index is applied, so restoring the tab
            // does not run it; the activation above is done explicitly instead.
            tabMain.SelectionChanged += tabMain_SelectionChanged;

            Diagnostics.Trace("- main window constructor");
        }

        /// <summary>
        /// Sync scrolling #1a.
        /// </summary>
        private void txtSnippetSource_OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // If the output box just scrolled this one, the resulting event is swallowed. For
            // example, the user scrolls the output, its handler sets _convertedScrollEventActive
            // and scrolls the source, and this handler clears the flag and returns, so the source
            // does not scroll the output back.
            if (_convertedScrollEventActive)
            {
                _convertedScrollEventActive = false;
                return;
            }

            if (chkSyncScrolling.IsChecked.Value)
            {
                // Only vertical offset changes are mirrored; horizontal scrolls or events with a
                // zero Y delta leave the other box alone.
                if (e.OffsetDelta.Y != 0)
                {
                    _originalScrollEventActive = true;
                    ScrollSync.Scroll(_originalScrollViewer, _convertedScrollViewer);
                }
            }
        }

        /// <summary>
        /// Sync scrolling #2a.
        /// </summary>
        private void txtSnippetOutput_OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Mirror of the source handler: it consumes the one event caused by the source box
            // scrolling this box.
            if (_originalScrollEventActive)
            {
                _originalScrollEventActive = false;
                return;
            }

            if (chkSyncScrolling.IsChecked.Value)
            {
                if (e.OffsetDelta.Y != 0)
                {
                    _convertedScrollEventActive = true;
                    ScrollSync.Scroll(_convertedScrollViewer, _originalScrollViewer);
                }
            }
        }

        private void tabMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (tabMain is null)
                return;

            // Indices other than 0 and 1 change nothing.
            if (tabMain.SelectedIndex == 0)
            {
                ActivateAggregateTab();
            }
            else if (tabMain.SelectedIndex == 1)
            {
                ActivateSnippetTab();
            }
        }
        
        private void SetTextboxScrollViewers()
        {
            // The ScrollViewers are visual descendants created by the text boxes' templates, so
            // they can only be found once those templates are applied. If no viewer is found,
            // _originalScrollViewer stays null and a later call searches again. Once one is found,
            // the handlers are hooked just once.
            if (_originalScrollViewer is null)
            {
                _originalScrollViewer = txtSnippetSource.GetVisualDescendants().OfType<ScrollViewer>().FirstOrDefault();
                if (_originalScrollViewer != null)
                    _originalScrollViewer.ScrollChanged += txtSnippetSource_OnScrollChanged;

                _convertedScrollViewer = txtSnippetOutput.GetVisualDescendants().OfType<ScrollViewer>().FirstOrDefault();
                if (_convertedScrollViewer != null)
                    _convertedScrollViewer.ScrollChanged += txtSnippetOutput_OnScrollChanged;
            }
        }

        /// <summary>
        /// This property is write-only. It shares tbConvert with SnippetConversionEnabled, so
        /// whichever is set last decides the toolbar button's state.
        /// </summary>
        public bool FolderConversionEnabled
        {
            set
            {
                tbConvert.IsEnabled = value;
                cmdConvertAggregate.IsEnabled = value;
            }
        }

        public bool SnippetConversionEnabled
        {
            set
            {
                tbConvert.IsEnabled = value;
                cmdConvertSnippet.IsEnabled = value;
                ctxConvertSnippet.IsEnabled = value;
                ctxConvertSnippetUsingDefaultOptions.IsEnabled = value;

                // While snippet conversion is disabled, the source box shows a wait cursor.
                if (value)
                {
                    txtSnippetSource.Cursor = new Cursor(StandardCursorType.Arrow);
                }
                else
                {
                    txtSnippetSource.Cursor = new Cursor(StandardCursorType.Wait);
                }
            }
        }

        public void EnableFindAgain()
        {
            mnuFindAgain.IsEnabled = SearchSettings.CanFindAgain;
        }

        private void AddSampleAndTestMenuItems()
        {
            // Remove menu items since they'll be replaced with items added below.
            ctxTests1.IsVisible = false;
            ctxTests2.IsVisible = false;
            ctxTests3.IsVisible = false;

            AddSnippetConverterSamples();
        }

        private void ActivateSnippetTab()
        {
            ToolTip.SetTip(tbConvert, "Convert snippet");
            ToolTip.SetTip(tbErase, "Clear original & converted code");
            mnuClear.Header = "C_lear Original & Converted Code";

            // The snippet functions are enabled and the folder ones disabled, and then the source
            // and output actions are refreshed for the snippet boxes.
            EnableSnippetTabFunctions(true);
            EnableAggregateTabFunctions(false);

            EnableSourceCodeActions();
            EnableOutputCodeActions();
        }

        private void ActivateAggregateTab()
        {
            // The context menus of both snippet boxes are disabled while the folder tab is active.
            // ActivateSnippetTab does not set this property itself.
            txtSnippetSource.ContextMenu.IsEnabled = false;
            txtSnippetOutput.ContextMenu.IsEnabled = false;

            ToolTip.SetTip(tbConvert, "Convert folder");
            ToolTip.SetTip(tbErase, "Clear source & output folders");
            mnuClear.Header = "C_lear Source & Output Folders";

            EnableSnippetTabFunctions(false);
            EnableAggregateTabFunctions(true);
        }
    }
}
