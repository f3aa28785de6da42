// Bracket, block, line-formatting, comment and keyword helpers under the other names the files use.
global using BracketHelper = PatternMatchingHelperMethods;
global using BracketMatcher = PatternMatchingHelperMethods;
global using BracketRoutines = PatternMatchingHelperMethods;
global using Brackets = PatternMatchingHelperMethods;
global using Parentheses = PatternMatchingHelperMethods;
global using ParenthesesHelper = PatternMatchingHelperMethods;
global using Helpers = PatternMatchingHelperMethods;
global using SyntaxReaderMethods = PatternMatchingHelperMethods;
global using BracketParser = PatternMatchingHelperMethods;
global using BracketUtilities = PatternMatchingHelperMethods;
global using BracketMatching = PatternMatchingHelperMethods;
global using AngleBracket = PatternMatchingHelperMethods;
global using BracketKind = BracketType;
global using ParenStyle = BracketType;
global using BracketNavigator = LorriVik.JavaToCSharpLogic.BlockHelper;
global using KeywordValidator = Keywords;
global using KeywordHelper = Keywords;
global using CSharpKeyWords = Keywords;
global using JKeyword = Keywords;
global using TranslationKeywords = Keywords;
global using JavaKeywords = JavaToCSharpLogic.JavaKeyword;
// The target language descriptor, the Java source syntax, the formatter's line navigation
global using Language = CodeLanguage;
global using Target = CodeLanguage;
global using gLanguage = JavaToCSharpLogic.JavaKeyword;
global using BlockNavigation = CodeAnalysis;
