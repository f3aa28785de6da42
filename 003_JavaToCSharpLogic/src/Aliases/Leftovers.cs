// Options, messages and notes under the other names the passes use.
global using LanguageOptions = ConversionOptions;
global using Settings = ConversionOptions;
global using ConverterOptions = ConversionOptions;
global using TranslationSettings = ConversionOptions;
global using UserSettings = ConversionOptions;
global using UnsupportedFeature = ConversionNote;
global using MissingFeature = ConversionNote;
global using UnconvertedCodeIdentifiers = ConversionNote;
global using ConversionError = ConversionNote;
