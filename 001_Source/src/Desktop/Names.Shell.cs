// The desktop's names for the main window, the message boxes, window positions, scrolling, settings and fonts (SHELL).

// the main window and the message boxes (AppWindows.cs)
global using MainWindow = Dorbevo.AppWindows;
global using DialogHandler = Dorbevo.AppWindows;

// window positions (WindowPlacement.cs)
global using WindowPositions = Dorbevo.WindowPlacement;
global using WindowPreserver = Dorbevo.WindowPlacement;
global using winDialogHelper = Dorbevo.WindowPlacement;
global using Compatibility = Dorbevo.WindowPlacement;
global using FrmMain = Dorbevo.WindowPlacement;

// synchronized scrolling (WindowUtilities.cs)
global using ScrollSync = Dorbevo.WindowUtilities;
global using ScrollSynchronizer = Dorbevo.WindowUtilities;

// the settings under the window helpers' names (RegistryEditor)
global using MyProperty = Dorbevo.RegistryEditor;
global using PreferenceHandler = Dorbevo.RegistryEditor;

// the code boxes' fonts (Theme.cs)
global using FontHandler = Theme;
