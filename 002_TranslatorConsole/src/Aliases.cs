// Names the console files use for classes that exist under another name (in 002 or in the library).

// folder conversion: DorbevoCopyright runs MultipleFileConversionLogic over FileUpgradeData working files
global using FolderConversion = DorbevoCopyright;
global using CopyrightRemover = MultipleFileConversionLogic;
global using WorkingFile = FileUpgradeData;
global using FileConversionResult = FileUpgradeDataCopyright.FileResult;

// the user's settings store (<AppData>/<Company> Inc/<Product>/<Product>.usr) and the folder preferences kept in it
global using SettingsStore = DorbevoUser;
global using AppSettings = DorbevoUser;
global using Folders = UserSettings;

// file helpers
global using FileIO = FileHelper;

// string helpers of the library
global using StringFunctions = StringExtensions;

// library classes under the console's names
global using ConverterInfo = JavaToCSharp.ConversionUtilities;
global using ListHelper = JavaToCSharp.ConversionUtilities;
global using TranslationRules = JavaToCSharp.ConversionUtilities;
global using ConversionSetup = ApplicationLifecycle;

// the conversion steps: the library's one entry point (JavaToCSharpConverter.Convert forwards to it)
global using CSharpCleanupPart = PassConverter;
global using CodeCommon = PassConverter;
global using PostProcessing = PassConverter;
