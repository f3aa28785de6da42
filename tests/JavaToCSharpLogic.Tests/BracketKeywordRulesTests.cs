/*
 * Checks library helpers the passes use, each on fixed inputs with known answers: bracket
 * matching, the keyword sets and the line-formatting helpers.
 */
using System.Collections.Generic;
using Xunit;

namespace JavaToCSharpLogic.Tests;

// Bracket, keyword and line-formatting rules that the passes rely on.
public class BracketKeywordRulesTests
{
    [Fact]
    public void MatchingBracketsSkipNestingAndLiterals()
    {
        // Trace from index 1 (the '(' after f): the nested a(b), the string ")(" and the char ')'
        // are skipped, and c[1] is stepped over, so the match is the ')' at index 23.
        string code = "f(a(b), \")(\", ')', c[1]) + g()";
        Assert.Equal(23, PatternMatchingHelperMethods.FindClosingBracket(code, 1));
        Assert.Equal(1, PatternMatchingHelperMethods.FindOpeningBracket(code, 23));
        Assert.Equal("a(b), \")(\", ')', c[1]", PatternMatchingHelperMethods.GetBracketContents(code, 1));
        // An opening bracket with no match gives -1.
        Assert.Equal(-1, PatternMatchingHelperMethods.FindClosingBracket("f(a(b)", 1));
    }

    [Fact]
    public void KeywordsOfOneLanguageOnlyAreTheOnesToEscape()
    {
        Assert.True(Keywords.IsJavaKeyword("synchronized"));
        Assert.False(Keywords.IsCSharpKeyword("synchronized"));
        Assert.True(Keywords.IsReservedCSharpKeyword("string"));
        Assert.False(Keywords.IsJavaKeyword("string"));
        Assert.True(Keywords.IsJavaKeyword("int") && Keywords.IsCSharpKeyword("int"));
    }

    [Fact]
    public void LineFormattingFindsBlocksAndSplitsHeaders()
    {
        var lines = new List<string> { "if (a)", "{", "    x();", "    {", "    }", "}", "y();" };
        // From "if (a)" at index 0, the inner pair at indexes 3 and 4 is skipped, so the block
        // ends at index 5.
        Assert.Equal(5, LineFormatting.FindBlockEnd(lines, 0));
        // the first pass puts braces on lines of their own: a header line ends with its condition
        Assert.True(LineFormatting.IsElseIfLine("else if (b)"));
        // With its statement on the same line, this is not an if header line.
        Assert.False(LineFormatting.IsIfLine("if (a) x();"));

        LineFormatting.SplitForHeader("for (int i = 0; i < n; i++)", out string initializer, out string condition, out string iterator);
        Assert.Equal(("int i = 0", "i < n", "i++"), (initializer.Trim(), condition.Trim(), iterator.Trim()));
    }
}
