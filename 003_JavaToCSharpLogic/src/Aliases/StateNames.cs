// Conversion state, shared data and helper names the files use, joined to the class that holds them.

// StringHelper: the same calls (IsNext, SplitOutsideBrackets, GetLeadingWhitespace, CharAt, StartsWithAt ...)
global using JavaStringExplicitScopeMemberProvider = StringHelper;
global using gUtil = StringHelper;
global using Extensions = StringHelper;

// one per-conversion state object: all give the file being converted and the type whose code is being converted
global using CS_ConversionState = ConversionState;
global using ConversionSession = ConversionState;
global using CurrentFile = ConversionState;
global using TypeData = ConversionState;
global using ProgramInformation = ConversionState;
global using gCurrentInputLine = CurrentLine;

// product flags
global using Product = ProductInfo;
global using CSharpCode = ProductInfo;

// helper classes needed by the converted code
global using HelperClass = HelperClassKind;
global using HelperClassKinds = HelperClassKind;
global using HelperClassUsage = HelperClasses;
global using HelperMethodsGenerator = HelperClasses;
global using HelperClassConverter = HelperClasses;
global using LanguageConversion = HelperClasses;
global using HelperTracker = HelperClasses;
global using HelperClassName = HelperClassKind;
global using CSharpOutputHelper = HelperClasses;

global using ConversionOutput = ConversionState;

// the kind of a type name
global using DotNetTypeRules = JavaToCSharpLogic.DataTypeHelperClass;


// the declaration registry as the source information passes name it
global using OuterAcknowledgement = Source.Convert.DeclarationRegistry;
global using ProgramTypes = Source.Convert.DeclarationRegistry;
