// The desktop's names for classes that stand under another name in 001 or in the library.

// dialog results
global using DialogOutcome = DialogResult;
global using OKOrCancel = DialogResult;
global using _RegDetailsResult = DialogResult;
global using DorbevoDialogResult = DialogResult;
global using IDialogWindow = IDialogResultWindow;
global using IDialogOutcomeWindow = IDialogResultWindow;
global using IResultDialog = IDialogResultWindow;
global using IOKOrCancelDialog = IDialogResultWindow;
global using IRegDetailsWindow = IDialogResultWindow;
global using DorbevoIDialog = IDialogResultWindow;

// the finder of the code boxes (TextBoxFinder.cs) and its shared state
global using TextBoxSearch = Dorbevo.TextBoxFinder;
global using SnippetSearch = Dorbevo.TextBoxFinder;
global using SearchTextBox = Dorbevo.TextBoxFinder;
global using FindReplaceTextBox = Dorbevo.TextBoxFinder;
global using SearchSettings = Dorbevo.FindBase;
global using FindAllResults = Dorbevo.FindBase;
global using SearchTarget = Dorbevo.CodeType;
global using DropDownFlags = Dorbevo.CodeType;

// the simple string list dialog's details
global using StringListDialogDetails = SimpleStringListInfo;

// a custom string replacement of the options (the library's)
global using ConversionString = StringReplacement;

// the conversion message kinds (the library's)
global using Messages = ConversionNote;

global using Avalonia.Input;

// the edition state (Desktop/EditionInfo.cs)
global using Edition = EditionInfo;
global using AppEdition = EditionInfo;
global using Licensing = EditionInfo;

// the message boxes: AppWindows (AppWindows.cs) under every name the windows call it by
global using MyMessageBox = Dorbevo.AppWindows;
global using MessageBoxes = Dorbevo.AppWindows;
global using MessageBoxHelper = Dorbevo.AppWindows;
global using MessageDialogs = Dorbevo.AppWindows;
global using UC = Dorbevo.AppWindows;
global using DorbevoDialogs = Dorbevo.AppWindows;
global using CallMsgbox = Dorbevo.AppWindows;
global using ErrorBox = Dorbevo.AppWindows;

// string helpers of the library
global using StringFunctions = StringExtensions;
