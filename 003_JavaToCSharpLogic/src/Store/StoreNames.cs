// Names the store's files (moved from the console) use for classes of the library, as the console's Aliases.cs gives them.
global using SettingsStore = DorbevoUser;
global using AppSettings = DorbevoUser;
global using FileIO = FileHelper;
global using ConverterInfo = JavaToCSharp.ConversionUtilities;
global using ListHelper = JavaToCSharp.ConversionUtilities;
global using TranslationRules = JavaToCSharp.ConversionUtilities;
