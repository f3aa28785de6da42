// The language of the code this converter produces (C#, from Java source: fixed by ProductInfo), with its grouping
// syntax. Also called Language and Target.
internal static class CodeLanguage
{
    /// <summary>
    /// Each flag reads ProductInfo on every access rather than caching it.
    /// </summary>
    public static bool IsCSharp => ProductInfo.TargetIsCSharp;
    public static bool IsJava => ProductInfo.TargetIsJava;
    public static bool IsCpp => ProductInfo.TargetIsCPlus;
    /// <summary>
    /// IsCppCli, IsPhp, IsShellScript and IsSql return false whatever ProductInfo says.
    /// </summary>
    public static bool IsCppCli => false;
    public static bool IsPython => ProductInfo.TargetIsPython;
    public static bool IsVisualBasic => ProductInfo.TargetIsVB;
    public static bool IsPhp => false;
    public static bool IsShellScript => false;
    public static bool IsSql => false;

    /// <summary>
    /// The To- names are aliases that return the same values as the matching Is- properties.
    /// </summary>
    public static bool ToCSharp => IsCSharp;
    public static bool ToCPlus => IsCpp;
    public static bool ToPython => IsPython;
    public static bool ToVisualBasic => IsVisualBasic;

    /// <summary>
    /// Parentheses and blocks both go through FindClosingBracket, while angle brackets have their
    /// own matcher in MatchGenerics.
    /// </summary>
    public static int MatchParentheses(string text, int openingPosition) => PatternMatchingHelperMethods.FindClosingBracket(text, openingPosition);
    public static int MatchBlock(string text, int openingPosition) => PatternMatchingHelperMethods.FindClosingBracket(text, openingPosition);
    public static int MatchGenerics(string text, int openingPosition) => PatternMatchingHelperMethods.FindClosingGenericBracket(text, openingPosition);
    /// <summary>
    /// ContentWithinGrouping and ParenthesizedContent make the same call, so they return the same
    /// text for the same arguments.
    /// </summary>
    public static string ContentWithinGrouping(string text, int openingPosition) => PatternMatchingHelperMethods.GetBracketContents(text, openingPosition);
    public static string ParenthesizedContent(string text, int openingPosition) => PatternMatchingHelperMethods.GetBracketContents(text, openingPosition);
    public static bool IsInsideGrouping(string text, int position, BracketType type) => PatternMatchingHelperMethods.IsWithinBrackets(text, position, type);
}
