// The snippet area's names for classes that stand under another name in the library.

// the snippet conversion: the library's SnippetConversionLogic (one implementation with the console)
global using ConversionLogic = SnippetConversionLogic;

// the Free Edition nag's notices (title, purchase label) and purchase link
global using _g1253 = Sharp_Conversion_Logic.EncodedStrings;
global using _g87 = ProductDetails;
