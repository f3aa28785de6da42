/*
 * Builds the main window's controls in code (menu, toolbar, folder and snippet converter tabs) and
 * registers named controls in one NameScope.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Input;
using Avalonia.Media;
using Avalonia.Platform.Storage;
using Avalonia.Metadata;
using Avalonia.Layout;
using Avalonia.Media.TextFormatting;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Documents;
using Avalonia.Markup.Xaml;
using Avalonia;
using Avalonia.Controls.Shapes;
using Avalonia.Data;
using Avalonia.Media.Immutable;
using Avalonia.Media.Imaging;
using Avalonia.Platform;

namespace Dorbevo;
internal partial class winMain : Window
{
    /// <summary>
    /// Icon file names are appended to this prefix to form each asset URI.
    /// </summary>
    private const string ImagesPath = "avares://AvaloniaImages/Images/";

    /// <summary>
    /// The scope is attached to the window and completed only after every control is registered.
    /// </summary>
    private void InitializeComponent()
    {
        var names = new NameScope();

        T Register<T>(T element, string name) where T : StyledElement
        {
            element.Name = name;
            names.Register(name, element);
            return element;
        }

        Image CreateIcon(string file) => new Image
        {
            Width = 16,
            Height = 16,
            Source = new Bitmap(AssetLoader.Open(new Uri(ImagesPath + file)))
        };

        MenuItem AddMenuItem(ItemsControl parent, string name, string header, EventHandler<RoutedEventArgs> click = null, string gesture = null, string icon = null)
        {
            var item = new MenuItem { Header = header };
            if (name != null)
                Register(item, name);
            if (gesture != null)
            {
                item.HotKey = KeyGesture.Parse(gesture);
                item.InputGesture = KeyGesture.Parse(gesture);
            }
            if (click != null)
                item.Click += click;
            if (icon != null)
                item.Icon = CreateIcon(icon);
            parent.Items.Add(item);
            return item;
        }

        MenuItem AddMainMenuHeader(Menu menu, string name, string header)
        {
            var item = AddMenuItem(menu, name, header);
            item.Classes.Add("DorbevoMainMenuHeader");
            return item;
        }

        void AddSeparator(ItemsControl parent, string name = null)
        {
            var separator = new Separator();
            if (name != null)
                Register(separator, name);
            parent.Items.Add(separator);
        }

        Button AddToolbarButton(DockPanel parent, string name, string tip, EventHandler<RoutedEventArgs> click, string icon)
        {
            var button = Register(new Button { Content = CreateIcon(icon) }, name);
            DockPanel.SetDock(button, Dock.Left);
            button.Classes.Add("DorbevoToolbarButton");
            ToolTip.SetTip(button, tip);
            button.Click += click;
            parent.Children.Add(button);
            return button;
        }

        Button AddButton(Panel parent, string name, int tabIndex, string content, Thickness margin, EventHandler<RoutedEventArgs> click = null, string tip = null)
        {
            var button = Register(new Button { TabIndex = tabIndex, Content = content, Margin = margin }, name);
            button.Classes.Add("DorbevoButton");
            if (tip != null)
                ToolTip.SetTip(button, tip);
            if (click != null)
                button.Click += click;
            parent.Children.Add(button);
            return button;
        }

        Width = 780;
        Height = 540;
        MinWidth = 780;
        MinHeight = 500;
        WindowStartupLocation = WindowStartupLocation.CenterScreen;
        Icon = new WindowIcon(AssetLoader.Open(new Uri(ImagesPath + "icons8-convert-96.png")));

        var mainPanel = new DockPanel();
        mainPanel.Bind(Panel.BackgroundProperty, mainPanel.GetResourceObservable("MainPanelBackColor"));
        Content = mainPanel;

        // main menu
        var mainMenu = new Menu();
        DockPanel.SetDock(mainMenu, Dock.Top);
        mainMenu.Classes.Add("DorbevoMainMenu");
        mainPanel.Children.Add(mainMenu);

        var fileMenu = AddMainMenuHeader(mainMenu, null, "_File");
        AddMenuItem(fileMenu, "mnuInsertFile", "_Insert File...", mnuInsertFile_Click, icon: "icons8-file-24.png");
        AddMenuItem(fileMenu, "mnuSave", "_Save Snippet Output...", mnuSave_Click, "Ctrl+S", "icons8-save-24.png");
        AddMenuItem(fileMenu, "mnuFileEncoding", "_File Encoding...", mnuFileEncoding_Click);
        AddSeparator(fileMenu);
        AddMenuItem(fileMenu, "mnuExportOptions", "Export Options to File...", mnuExportOptions_Click);
        AddMenuItem(fileMenu, "mnuImportOptions", "Import Options from File...", mnuImportOptions_Click);
        AddMenuItem(fileMenu, "mnuBackupAndResetOptionsToDefault", "Backup & Reset Options to Default...", mnuBackupAndResetOptionsToDefault_Click);
        AddSeparator(fileMenu);
        AddMenuItem(fileMenu, null, "E_xit", mnuExit_Click, "Alt+F4");

        var editMenu = AddMainMenuHeader(mainMenu, null, "_Edit");
        AddMenuItem(editMenu, "mnuCut", "Cu_t", mnuCut_Click, "Ctrl+X", "icons8-cut-24.png");
        AddMenuItem(editMenu, "mnuCopy", "_Copy", mnuCopy_Click, "Ctrl+C", "icons8-copy-24.png");
        AddMenuItem(editMenu, "mnuPaste", "_Paste", mnuPaste_Click, "Ctrl+V", "icons8-paste-24.png");
        AddMenuItem(editMenu, "mnuUndo", "_Undo", mnuUndo_Click, "Ctrl+Z");
        AddSeparator(editMenu);
        AddMenuItem(editMenu, "mnuClear", "C_lear Original & Converted Code", mnuClear_Click, icon: "icons8-eraser-24.png");
        AddMenuItem(editMenu, "mnuCopyAllConvertedCodeViaMainMenu", "Copy _All Converted Code", mnuCopyAllConvertedCodeViaMainMenu_Click, icon: "icons8-select-all-24.png");

        var searchMenu = AddMainMenuHeader(mainMenu, null, "_Search");
        AddMenuItem(searchMenu, "mnuSearchOptionDialogs", "_Search Option Dialogs...", SearchOptions_Click, icon: "icons8-settings-24.png");
        AddSeparator(searchMenu);
        AddMenuItem(searchMenu, "mnuFind", "_Find in Code Snippet...", mnuFind_Click, "Ctrl+F", "icons8-search-24.png");
        AddMenuItem(searchMenu, "mnuFindAgain", "Find Again", mnuFindAgain_Click, "F3");

        var uiPreferencesMenu = AddMainMenuHeader(mainMenu, "mnuUIPreferences", "_UI Preferences");
        AddMenuItem(uiPreferencesMenu, "mnuSourceFont", "Snippet _Source Font...", SourceFont_Click);
        AddMenuItem(uiPreferencesMenu, "mnuOutputFont", "Snippet _Output Font...", OutputFont_Click);
        AddSeparator(uiPreferencesMenu);
        uiPreferencesMenu.Items.Add(Register(new ToggleSwitch { Content = "Synchronized Snippet Scrolling" }, "chkSyncScrolling"));

        var optionsMenu = AddMainMenuHeader(mainMenu, "mnuOptions", "Conversion _Options");
        var cPlusTargetOutputMenu = AddMenuItem(optionsMenu, "mnuCPlusTargetOutput", "Output");
        cPlusTargetOutputMenu.Items.Add(Register(new RadioButton { Content = ".h and .cpp files", GroupName = "CPlusTargetOutput" }, "optHeaderAndCPPFiles"));
        cPlusTargetOutputMenu.Items.Add(Register(new RadioButton { Content = "Header files only", GroupName = "CPlusTargetOutput" }, "optHeaderFilesOnly"));
        cPlusTargetOutputMenu.Items.Add(Register(new RadioButton { Content = "Modules", GroupName = "CPlusTargetOutput" }, "optModules"));
        AddSeparator(optionsMenu, "mnuSeparatorAfterCPlusTargetOutput");
        AddMenuItem(optionsMenu, "mnuOptionsMenuSearchOptionDialogs", "_Search Option Dialogs...", SearchOptions_Click, icon: "icons8-settings-24.png");
        AddSeparator(optionsMenu);

        AddMainMenuHeader(mainMenu, "mnuConvertGroup", "Convert _Group");
        AddMainMenuHeader(mainMenu, "mnuMainMenuTests", "Tests");

        var helpMenu = AddMainMenuHeader(mainMenu, null, "_Help");
        AddMenuItem(helpMenu, "mnuUpgrade", "Upgrade to the Premium Edition...", Upgrade_Click, icon: "icons8-plus-24.png");
        AddSeparator(helpMenu, "mnuSeparatorAfterBuyAndUnlock");
        AddMenuItem(helpMenu, "mnuUpdates", "_Get the Newest Version...", mnuUpdates_Click, icon: "icons8-synchronize-24.png");
        AddMenuItem(helpMenu, "mnuEULA", "_License Agreement...", mnuEULA_Click);
        AddSeparator(helpMenu);
        AddMenuItem(helpMenu, "mnuWebsite", "Our _Website...", mnuWebSite_Click);
        AddMenuItem(helpMenu, "mnuContactSupport", "_Contact Support...", mnuContactSupport_Click);
        AddMenuItem(helpMenu, "mnuDiagnostics", "_Diagnostics...", mnuDiagnostics_Click);
        AddMenuItem(helpMenu, "mnuCommandLineConversion", "Command Line Conversion...", mnuCommandLineConversion_Click);
        AddSeparator(helpMenu);
        AddMenuItem(helpMenu, "mnuAbout", "_About...", mnuAbout_Click);

        // toolbar
        var toolbar = new DockPanel();
        DockPanel.SetDock(toolbar, Dock.Top);
        toolbar.Bind(Panel.BackgroundProperty, toolbar.GetResourceObservable("ToolbarBackColor"));
        mainPanel.Children.Add(toolbar);

        AddToolbarButton(toolbar, "tbConvert", "Convert", tbConvert_Click, "icons8-support-24.png");
        AddToolbarButton(toolbar, "tbSearchOptions", "Search option dialogs", SearchOptions_Click, "icons8-settings-24.png");
        AddToolbarButton(toolbar, "tbPaste", "Paste code snippet", tbPaste_Click, "icons8-paste-24.png");
        AddToolbarButton(toolbar, "tbInsertFile", "Insert file", tbInsertFile_Click, "icons8-file-24.png");
        AddToolbarButton(toolbar, "tbCopyAllConvertedCode", "Copy all converted code", tbCopyAllConvertedCode_Click, "icons8-select-all-24.png");
        AddToolbarButton(toolbar, "tbErase", "Clear", tbErase_Click, "icons8-eraser-24.png");
        AddToolbarButton(toolbar, "tbSave", "Save output", tbSave_Click, "icons8-save-24.png");
        AddToolbarButton(toolbar, "tbFind", "Find", tbFind_Click, "icons8-search-24.png");
        AddToolbarButton(toolbar, "tbHelp", "Help for the current tab", tbHelp_Click, "icons8-help-24.png");
        AddToolbarButton(toolbar, "tbNewBuild", "Get the newest version", tbNewBuild_Click, "icons8-synchronize-24.png");

        var upgradeLabel = new Label { Content = "Upgrade to the Premium Edition", FontWeight = FontWeight.SemiBold };
        upgradeLabel.Bind(TemplatedControl.ForegroundProperty, upgradeLabel.GetResourceObservable("MainColorText"));
        var upgradeContent = new StackPanel { Orientation = Orientation.Horizontal };
        upgradeContent.Children.Add(CreateIcon("icons8-plus-24.png"));
        upgradeContent.Children.Add(upgradeLabel);
        var tbUpgrade = Register(new Button { HorizontalAlignment = HorizontalAlignment.Right, Content = upgradeContent }, "tbUpgrade");
        DockPanel.SetDock(tbUpgrade, Dock.Right);
        tbUpgrade.Classes.Add("DorbevoToolbarButton");
        tbUpgrade.Click += Upgrade_Click;
        toolbar.Children.Add(tbUpgrade);

        var toolbarLine = new Rectangle { Fill = new ImmutableSolidColorBrush(0xFFDCDCDC), Height = 0.5 };
        DockPanel.SetDock(toolbarLine, Dock.Top);
        mainPanel.Children.Add(toolbarLine);

        var tabMain = Register(new TabControl(), "tabMain");
        DockPanel.SetDock(tabMain, Dock.Top);
        mainPanel.Children.Add(tabMain);

        // folder converter tab
        var folderTab = new TabItem { Header = "Folder Converter", TabIndex = 0 };
        folderTab.Classes.Add("DorbevoTabItem");
        tabMain.Items.Add(folderTab);

        var folderPanel = new DockPanel { Margin = new Thickness(0, 6, 0, 0) };
        folderTab.Content = folderPanel;

        var folderInputPanel = new DockPanel();
        DockPanel.SetDock(folderInputPanel, Dock.Top);
        folderPanel.Children.Add(folderInputPanel);

        var folderLabels = new StackPanel { Margin = new Thickness(0, 2, 0, 3), Orientation = Orientation.Vertical };
        DockPanel.SetDock(folderLabels, Dock.Left);
        folderInputPanel.Children.Add(folderLabels);
        folderLabels.Children.Add(Register(new RadioButton { GroupName = "ConversionType", TabIndex = 1, Content = "_Project or solution", Margin = new Thickness(0, 3, 3, 3) }, "optProject"));
        folderLabels.Children.Add(Register(new RadioButton { GroupName = "ConversionType", TabIndex = 2, Content = "_Source folder", Margin = new Thickness(0, 3, 3, 3) }, "optFolder"));
        var lblSource = Register(new Label { Content = "...source...", Margin = new Thickness(0, 6, 3, 6) }, "lblSource");
        folderLabels.Children.Add(lblSource);
        var lblTarget = Register(new Label { Content = "_Target folder", Margin = new Thickness(0, 6, 3, 3) }, "lblTarget");
        folderLabels.Children.Add(lblTarget);

        var folderButtons = new StackPanel { Margin = new Thickness(3, 1, 0, 0), Orientation = Orientation.Vertical };
        DockPanel.SetDock(folderButtons, Dock.Right);
        folderInputPanel.Children.Add(folderButtons);
        AddButton(folderButtons, "cmdProjectBrowse", 6, "_Browse...", new Thickness(0, 3, 0, 3), tip: "Browse for source project");
        AddButton(folderButtons, "cmdSourceFolderBrowse", 7, "_Browse...", new Thickness(0, 3, 0, 3), cmdSourceFolderBrowse_Click, "Browse for source folder");
        AddButton(folderButtons, "cmdOutputFolderBrowse", 8, "B_rowse...", new Thickness(0, 3, 0, 3), cmdOutputFolderBrowse_Click, "Browse for output folder");
        AddButton(folderButtons, "cmdConvertAggregate", 9, "Con_vert", new Thickness(0, 3, 0, 3), cmdConvertAggregate_Click);

        var folderInputs = new StackPanel { Margin = new Thickness(2, 2, 2, 2), Orientation = Orientation.Vertical };
        DockPanel.SetDock(folderInputs, Dock.Right);
        folderInputPanel.Children.Add(folderInputs);
        folderInputs.Children.Add(Register(new ComboBox { IsEditable = true, Text = "", HorizontalAlignment = HorizontalAlignment.Stretch, Height = 25, TabIndex = 3, Margin = new Thickness(3, 3, 3, 3) }, "cboProjectSource"));
        var cboFolderSource = Register(new ComboBox { IsEditable = true, Text = "", HorizontalAlignment = HorizontalAlignment.Stretch, Height = 25, TabIndex = 4, Margin = new Thickness(3, 3, 3, 3) }, "cboFolderSource");
        folderInputs.Children.Add(cboFolderSource);
        var txtTarget = Register(new TextBox { Text = "", Height = 25, TabIndex = 5, Margin = new Thickness(3, 3, 3, 3) }, "txtTarget");
        txtTarget.DoubleTapped += txtTarget_DoubleTapped;
        folderInputs.Children.Add(txtTarget);

        lblSource.Target = cboFolderSource;
        lblTarget.Target = txtTarget;

        var linksPanel = new DockPanel();
        DockPanel.SetDock(linksPanel, Dock.Top);
        folderPanel.Children.Add(linksPanel);

        var linkViewOutputFolder = Register(new HyperlinkButton { TabIndex = 12, Content = "View output folder", HorizontalAlignment = HorizontalAlignment.Left, Margin = new Thickness(0, 3, 3, 3) }, "linkViewOutputFolder");
        DockPanel.SetDock(linkViewOutputFolder, Dock.Left);
        linkViewOutputFolder.Click += linkViewOutputFolder_LinkClicked;
        linksPanel.Children.Add(linkViewOutputFolder);

        var linkConversionMessages = Register(new HyperlinkButton { TabIndex = 14, Content = "Messages", HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(3, 3, 3, 3) }, "linkConversionMessages");
        DockPanel.SetDock(linkConversionMessages, Dock.Right);
        linkConversionMessages.Click += linkConversionMessages_LinkClicked;
        linksPanel.Children.Add(linkConversionMessages);

        var linkCompare = Register(new HyperlinkButton { TabIndex = 13, Content = "Compare converted code to original", HorizontalAlignment = HorizontalAlignment.Center, Margin = new Thickness(3, 3, 3, 3) }, "linkCompare");
        DockPanel.SetDock(linkCompare, Dock.Right);
        linkCompare.Click += linkCompare_LinkClicked;
        linksPanel.Children.Add(linkCompare);

        var lblConversionHistory = Register(new Label { Content = "Conversion history", Margin = new Thickness(0, 3, 0, 2) }, "lblConversionHistory");
        DockPanel.SetDock(lblConversionHistory, Dock.Top);
        folderPanel.Children.Add(lblConversionHistory);

        var grdHistory = Register(new DataGrid { TabIndex = 15, Margin = new Thickness(0, 0, 0, 11) }, "grdHistory");
        grdHistory.Classes.Add("DorbevoReadOnlyMultipleSelectionGrid");
        DockPanel.SetDock(grdHistory, Dock.Bottom);
        grdHistory.Bind(DataGrid.ItemsSourceProperty, new Binding("ConversionHistory"));
        grdHistory.DoubleTapped += grdHistory_DoubleTapped;
        grdHistory.Sorting += grdHistory_Sorting;
        grdHistory.Columns.Add(new DataGridTextColumn { Header = "Original Source", Binding = new Binding("OriginalSource"), Width = new DataGridLength(0.30, DataGridLengthUnitType.Star) });
        grdHistory.Columns.Add(new DataGridTextColumn { Header = "Converted Output", Binding = new Binding("ConvertedOutput"), Width = new DataGridLength(0.30, DataGridLengthUnitType.Star) });
        grdHistory.Columns.Add(new DataGridTextColumn { Header = "Date Converted", Binding = new Binding("DateConverted"), Width = new DataGridLength(0.20, DataGridLengthUnitType.Star) });
        grdHistory.Columns.Add(new DataGridTextColumn { Header = "Original Messages", Binding = new Binding("OriginalMessages"), Width = new DataGridLength(0.20, DataGridLengthUnitType.Star) });
        folderPanel.Children.Add(grdHistory);

        var historyMenu = new ContextMenu();
        historyMenu.Opening += HistoryRightClickMenu_Opening;
        grdHistory.ContextMenu = historyMenu;
        AddMenuItem(historyMenu, "ctxLaunchProject", "Launch Converted Project");
        AddMenuItem(historyMenu, "ctxViewDestinationFolder", "View Output Folder...", ctxViewDestinationFolder_Click);
        AddMenuItem(historyMenu, "ctxRepeatConversion", "Repeat this Conversion", ctxRepeatConversion_Click);
        AddMenuItem(historyMenu, "ctxCompareConvertedCodeToOriginalCode", "Compare Converted Code to Original...");
        AddMenuItem(historyMenu, "ctxConversionMessages", "Remaining Conversion Messages...", ctxConversionMessages_Click);
        AddMenuItem(historyMenu, "ctxDeleteFromList", "Remove from this List", ctxDeleteFromList_Click);
        AddMenuItem(historyMenu, "ctxClearEntireList", "Clear Entire List", ctxClearEntireList_Click);

        // snippet converter tab
        var snippetTab = new TabItem { Header = "Snippet Converter", TabIndex = 1 };
        snippetTab.Classes.Add("DorbevoTabItem");
        tabMain.Items.Add(snippetTab);

        var snippetPanel = new DockPanel { Margin = new Thickness(0, 6, 0, 0) };
        snippetTab.Content = snippetPanel;

        var snippetButtons = new DockPanel { Margin = new Thickness(0, 2, 0, 6) };
        DockPanel.SetDock(snippetButtons, Dock.Bottom);
        snippetPanel.Children.Add(snippetButtons);

        var sourceButtons = new StackPanel { Orientation = Orientation.Horizontal };
        DockPanel.SetDock(sourceButtons, Dock.Left);
        snippetButtons.Children.Add(sourceButtons);
        AddButton(sourceButtons, "cmdInsertFile", 2, "_Insert File...", new Thickness(0, 4, 3, 3), cmdInsertFile_Click);
        AddButton(sourceButtons, "cmdConvertSnippet", 3, "Con_vert", new Thickness(3, 4, 3, 3), cmdConvertSnippet_Click);

        var outputButtons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
        DockPanel.SetDock(outputButtons, Dock.Right);
        snippetButtons.Children.Add(outputButtons);
        AddButton(outputButtons, "cmdOutputCopyAll", 5, "Copy _All", new Thickness(0, 4, 3, 3), cmdOutputCopyAll_Click);
        AddButton(outputButtons, "cmdSaveSnippet", 6, "_Save...", new Thickness(3, 4, 0, 3), cmdSaveSnippet_Click);

        var snippetGrid = new Grid { Margin = new Thickness(0, 4, 0, 3) };
        DockPanel.SetDock(snippetGrid, Dock.Top);
        snippetGrid.ColumnDefinitions.Add(new ColumnDefinition(1, GridUnitType.Star) { MinWidth = 150 });
        snippetGrid.ColumnDefinitions.Add(new ColumnDefinition(3, GridUnitType.Pixel) { MinWidth = 3 });
        snippetGrid.ColumnDefinitions.Add(new ColumnDefinition(1, GridUnitType.Star) { MinWidth = 150 });
        snippetPanel.Children.Add(snippetGrid);

        var txtSnippetSource = Register(new TextBox
        {
            TabIndex = 0,
            Text = "",
            AcceptsReturn = true,
            AcceptsTab = true,
            Watermark = "Enter original code here and click 'Convert'"
        }, "txtSnippetSource");
        Grid.SetColumn(txtSnippetSource, 0);
        DragDrop.SetAllowDrop(txtSnippetSource, true);
        txtSnippetSource.PointerEntered += txtSnippetSource_PointerEntered;
        txtSnippetSource.GotFocus += txtSnippetSource_GotFocus;
        txtSnippetSource.TextChanged += txtSnippetSource_TextChanged;
        snippetGrid.Children.Add(txtSnippetSource);

        var sourceMenu = new ContextMenu();
        txtSnippetSource.ContextMenu = sourceMenu;
        AddMenuItem(sourceMenu, "ctxConvertSnippet", "Con_vert", ctxConvertSnippet_Click, icon: "icons8-support-24.png");
        AddMenuItem(sourceMenu, "ctxConvertSnippetUsingDefaultOptions", "Convert using Default Options", ctxConvertSnippetUsingDefaultOptions_Click);
        AddMenuItem(sourceMenu, "ctxInsertFile", "_Insert File...", ctxInsertFile_Click, icon: "icons8-file-24.png");
        AddSeparator(sourceMenu);
        AddMenuItem(sourceMenu, "ctxSourceSelectAll", "Select All", ctxSourceSelectAll_Click, "Ctrl+A");
        AddMenuItem(sourceMenu, "ctxSourceClear", "C_lear", ctxSourceClear_Click, icon: "icons8-eraser-24.png");
        AddSeparator(sourceMenu);
        AddMenuItem(sourceMenu, "ctxTests1", "Tests1");
        AddMenuItem(sourceMenu, "ctxTests2", "Tests2");
        AddMenuItem(sourceMenu, "ctxTests3", "Tests3");
        AddMenuItem(sourceMenu, "ctxSamples", "Samples");
        AddSeparator(sourceMenu);
        AddMenuItem(sourceMenu, "ctxSourceFont", "F_ont...", SourceFont_Click);
        AddSeparator(sourceMenu);
        AddMenuItem(sourceMenu, "ctxSourceCut", "Cu_t", ctxSourceCut_Click, "Ctrl+X", "icons8-cut-24.png");
        AddMenuItem(sourceMenu, "ctxSourceCopy", "_Copy", ctxSourceCopy_Click, "Ctrl+C", "icons8-copy-24.png");
        AddMenuItem(sourceMenu, "ctxSourcePaste", "_Paste", ctxSourcePaste_Click, "Ctrl+V", "icons8-paste-24.png");
        AddMenuItem(sourceMenu, "ctxSourceUndo", "_Undo", ctxSourceUndo_Click, "Ctrl+Z");

        var splitter = new GridSplitter { ResizeDirection = GridResizeDirection.Columns, Focusable = false };
        Grid.SetColumn(splitter, 1);
        snippetGrid.Children.Add(splitter);

        var txtSnippetOutput = Register(new TextBox
        {
            TabIndex = 1,
            Text = "",
            AcceptsReturn = true,
            IsReadOnly = true,
            Watermark = "Converted code will appear here"
        }, "txtSnippetOutput");
        Grid.SetColumn(txtSnippetOutput, 2);
        txtSnippetOutput.PointerEntered += txtSnippetOutput_PointerEntered;
        txtSnippetOutput.GotFocus += txtSnippetOutput_GotFocus;
        snippetGrid.Children.Add(txtSnippetOutput);

        var outputMenu = new ContextMenu();
        txtSnippetOutput.ContextMenu = outputMenu;
        AddMenuItem(outputMenu, "ctxOutputSelectAll", "Select All", ctxOutputSelectAll_Click, "Ctrl+A");
        AddMenuItem(outputMenu, "ctxOutputCopyAll", "Copy _All", ctxOutputCopyAll_Click, icon: "icons8-select-all-24.png");
        AddMenuItem(outputMenu, "ctxOutputClear", "C_lear", ctxOutputClear_Click, icon: "icons8-eraser-24.png");
        AddMenuItem(outputMenu, "ctxOutputCopySelected", "_Copy", ctxOutputCopySelected_Click, "Ctrl+C", "icons8-copy-24.png");
        AddSeparator(outputMenu);
        AddMenuItem(outputMenu, "ctxOutputSave", "_Save...", ctxOutputSave_Click, "Ctrl+S", "icons8-save-24.png");
        AddSeparator(outputMenu);
        AddMenuItem(outputMenu, "ctxOutputFont", "F_ont...", OutputFont_Click);

        NameScope.SetNameScope(this, names);
        names.Complete();
    }
}
