// StringHelper (StringHelper.cs) under the other names the files use.
global using TextHelper = StringHelper;
global using StringUtility = StringHelper;
global using CodeStringUtils = StringHelper;
global using CodeText = StringHelper;
global using StringSearch = StringHelper;
global using TextSearch = StringHelper;
global using ParsingHelper = StringHelper;
global using WordHelper = StringHelper;
global using StringParsing = StringHelper;
global using CommonUtilities = StringHelper;
global using StringUtilities = StringHelper;
global using TextFunctions = StringHelper;
global using Common = StringHelper;
