global using Utility = JavaConstructConversion;
global using TypeDetermination = JavaToCSharpLogic.NumberHelperClass;
