global using Utility = JavaConstructConversion;
global using TypeDetermination = JavaToCSharpLogic.NumberHelperClass;
global using _g299 = CollectionInitialization;
