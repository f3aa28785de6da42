// The options store and the options types under the names their callers use.
global using GeneralOptions = AppCore.OptionsSettings;
global using OptionsHelper = AppCore.OptionsSettings;
global using AppUtilities = AppCore.OptionsSettings;
global using TextBlockStyle = MultilineStringConversion;
global using CustomReplacementOption = StringReplacement;
global using Logger = Sharp_Conversion_Logic.Logger.logger;
