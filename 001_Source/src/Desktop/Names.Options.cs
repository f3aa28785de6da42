// The options area's names for classes that stand under another name in 001 or in the library.

// the option groups (OptionCodes.cs) and the search of the option dialogs
global using SourceCode = StringExtensions;

// the options file's text (the library's)
global using OptionsList = OptionsSerializer;

// a custom string replacement of the options and the options that keep them
global using CustomStringReplacement = StringReplacement;
global using graVariables = CustomStringState;

// the conversion's languages, identifiers and message switches
global using LanguageSettings = ProductInfo;
global using IdentifierRules = IdentifierHelper;
global using IdentifierValidator = IdentifierHelper;
global using NotConvertedText = ConversionState;
