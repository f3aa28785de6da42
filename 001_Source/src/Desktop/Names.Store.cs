// The settings store's names in the desktop (STORE area): one store, the library's DorbevoUser, through UserSettings.
global using Settings = UserSettings;
