// Readable helper class names the files use, joined to the class that holds the concept.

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

// Domain helper names joined to the class that holds the concept
global using Identifiers = IdentifierHelper;
global using IdentifierIdentifier = IdentifierHelper;
global using ExpressionParser = JavaToCSharpLogic.ExpressionHelperClass;
global using ExpressionOptions = JavaToCSharpLogic.EndPoint;
global using TokenExtractor = IdentifierHelper;
global using SyntaxHelper = IdentifierHelper;
global using NameValidation = IdentifierHelper;

// Readable helper names joined to the class that holds the concept
global using MemberUsageFinder = MemberReferenceMatcher;
global using AnnotationTools = JavaConstructConversion;
global using ReservedNames = Keywords;
global using JFormatting = Indentation;
global using GenericAliases = JavaToCSharp.WrapperAliases;
global using LineSearch = LorriVik.JavaToCSharpLogic.BlockHelper;
global using LineTools = LorriVik.JavaToCSharpLogic.BlockHelper;
global using OperandScan = JavaToCSharpLogic.OperatorLevel;
global using JComments = CommentConstants;
global using JScope = LorriVik.JavaToCSharpLogic.BlockHelper;
global using TypeAnalysis = JavaToCSharpLogic.DataTypeHelperClass;
global using ParenthesesExpressionTracker = PatternMatchingHelperMethods;
global using enumExpressionStart = BracketType;
global using AngleBracketExpresionsProcessor = GenericTypeHelper;
global using Expressions = JavaToCSharpLogic.ExpressionHelperClass;
global using ExpressionBoundary = JavaToCSharpLogic.EndPoint;
global using TypeNames = JavaTypeConversion;
global using TypeConverter = JavaTypeConversion;
global using TypeNameParser = JavaToCSharpLogic.ExpressionHelperClass;
global using ExpressionScanOptions = JavaToCSharpLogic.EndPoint;
global using NumberUtilities = JavaToCSharpLogic.NumberHelperClass;
global using LiteralHelper = JavaToCSharpLogic.NumberHelperClass;
global using NumericLiterals = JavaToCSharpLogic.NumberHelperClass;
global using CharacterHelper = IdentifierHelper;
global using CharHelper = IdentifierHelper;
global using ReservedWords = Keywords;
global using NameRules = Keywords;
global using KeywordText = Keywords;
global using LanguageWords = Keywords;
global using CommentTools = CommentConstants;
global using GenericArguments = GenericTypeHelper;
global using TypeParser = TypeNameComparer;
global using ExpressionHelper = JavaToCSharpLogic.ExpressionHelperClass;
global using Qualifiers = IdentifierHelper;
global using SystemTypeHelper = JavaToCSharpLogic.DataTypeHelperClass;
global using StringFormatHelper = JavaToCSharpLogic.DataTypeHelperClass;
global using CastHelper = JavaToCSharpLogic.DataTypeHelperClass;
global using NumericTypeHelper = JavaToCSharpLogic.DataTypeHelperClass;
