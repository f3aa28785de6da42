// The licence and Help windows' names for classes that stand under another name in the library.

// the license agreement text
global using EUAText = TS_Conversion_Console.EUAText;

// the key format, the store-app check and the command line examples (the console's name for them)
global using ConverterInfo = JavaToCSharp.ConversionUtilities;
