// Readable helper class names the files use, joined to the class that holds the concept (h4d).

// ordinal / range text operations
global using CSharpCodeModifier = StringExtensions;
global using TextUtil = StringExtensions;
global using TranslationHelper = StringExtensions;
global using CodeString = StringExtensions;
global using TextParser = StringExtensions;
global using JavaStringUtility = StringExtensions;

// literal-aware search
global using StringLiterals = StringHelper;

// brackets
global using ConversionHelpers = PatternMatchingHelperMethods;
global using MiscMethods = PatternMatchingHelperMethods;

// keywords
global using CSharpVariableNameChecker = Keywords;
global using KeywordEscaper = Keywords;

// replace a Java member call at a position
global using MemberRenamer = MemberCallReplacer;
global using ReplacementHelper = MemberCallReplacer;

// comment tokens
global using Comments = CommentConstants;
global using CommentHelper = CommentConstants;
global using CodeComments = CommentConstants;
global using DirectiveLogic = CommentConstants;

// identifiers / words
global using Words = IdentifierHelper;
global using WordProcessing = IdentifierHelper;
global using JClassInterfaceEnumHelper = IdentifierHelper;
global using IdentifierScanner = IdentifierHelper;

// generic type arguments
global using GenericsHelper = GenericTypeHelper;
global using GenericArgumentRoutines = GenericTypeHelper;
global using LibraryMappings = GenericTypeHelper;
global using GenericTypeText = GenericTypeHelper;
global using GenericTools = GenericTypeHelper;
global using GenericTypeParser = GenericTypeHelper;
global using FullGenericParsingState = GenericTypeHelper;
global using TypeSyntax = GenericTypeHelper;

// h4e: domain helper names joined to the class that holds the concept
global using Identifiers = IdentifierHelper;
global using IdentifierIdentifier = IdentifierHelper;
global using ExpressionParser = JavaToCSharpLogic.ExpressionHelperClass;
global using ExpressionOptions = JavaToCSharpLogic.EndPoint;
global using TokenExtractor = IdentifierHelper;
global using SyntaxHelper = IdentifierHelper;
global using NameValidation = IdentifierHelper;
