/*
 * Checks the StringHelper position and replace rules that the passes rely on, including case
 * handling, member access and bracket nesting, with indexes traced on fixed strings.
 */
using Xunit;

namespace JavaToCSharpLogic.Tests;

// The search and replace rules of StringHelper that the passes rely on:
// whole words only, nothing inside string or char literals.
public class StringHelperRulesTests
{
    [Fact]
    public void IndexOfOutsideLiteralsFindsWholeWordsOutsideStringAndCharLiterals()
    {
        // The quoted new at index 5 is skipped and the member access a.new is found at 14; with
        // false as the last argument, Count matches count at 4.
        Assert.Equal(14, StringHelper.IndexOfOutsideLiterals("s = \"new\" + a.new", "new"));
        Assert.Equal(-1, StringHelper.IndexOfOutsideLiterals("renewal = newer", "new"));
        Assert.Equal(9, StringHelper.IndexOfOutsideLiterals("x = 'a'; a", 'a'));
        Assert.Equal(-1, StringHelper.IndexOfOutsideLiterals("int Count", "count"));
        Assert.Equal(4, StringHelper.IndexOfOutsideLiterals("int Count", "count", 0, false));
        // Searching backward from 12 passes the a at 9 inside quotes and finds the first a, at 0.
        Assert.Equal(0, StringHelper.LastIndexOfOutsideLiterals("a + b + \"a\" + a", "a", 12));
    }

    [Fact]
    public void IndexOfTextOutsideLiteralsAcceptsPartsOfWords()
    {
        Assert.Equal(2, StringHelper.IndexOfTextOutsideLiterals("renewal", "new"));
        Assert.Equal(-1, StringHelper.IndexOfTextOutsideLiterals("\"//\" + x", "//"));
    }

    [Fact]
    public void NonMemberWordSkipsMemberAccess()
    {
        // The a.length at 2 is a member access and is skipped, so the bare length at 11 is the one
        // found and replaced.
        Assert.Equal(11, StringHelper.IndexOfNonMemberWord("a.length + length", "length"));
        Assert.Equal("a.length + size", StringHelper.ReplaceNonMemberWord("a.length + length", "length", "size", true));
    }

    [Fact]
    public void ReplaceWordReplacesWholeWordsOutsideLiterals()
    {
        Assert.Equal("int i = (int)\"Integer\"; integer", StringHelper.ReplaceWord("Integer i = (Integer)\"Integer\"; integer", "Integer", "int", true));
        // With false only the first a is replaced; the extra false argument in the next call makes
        // the match ignore case.
        Assert.Equal("b + a", StringHelper.ReplaceWord("a + a", "a", "b", false));
        Assert.Equal("x + x", StringHelper.ReplaceWord("A + a", "a", "x", true, false));
        Assert.Equal("getClass().GetType()", StringHelper.ReplaceText("getClass().getClass()", ".getClass()", ".GetType()", true));
    }

    [Fact]
    public void IsNextAndIsPreviousMatchWholeWordsAtAPosition()
    {
        // The true argument lets spaces come before the text, so the match at 1 skips them; .get
        // followed by V is not a whole word.
        Assert.True(StringHelper.IsNext("x  .get(1)", 1, ".get(", true));
        Assert.False(StringHelper.IsNext("x  .get(1)", 1, ".get(", false));
        Assert.False(StringHelper.IsNext("a.getValue()", 1, ".get", false));
        Assert.True(StringHelper.IsNext("a.GET()", 1, ".get", false, false));
        Assert.True(StringHelper.IsPrevious("return  x", 7, "return", true));
        Assert.False(StringHelper.IsPrevious("areturn x", 7, "return", true));
    }

    [Fact]
    public void SplitOutsideBracketsSplitsAtTopLevelOnly()
    {
        // Commas inside parentheses, brackets and the literal do not split, and each part keeps
        // its leading space.
        Assert.Equal(new[] { "f(a, b)", " \"c,d\"", " e[1, 2]" }, StringHelper.SplitOutsideBrackets("f(a, b), \"c,d\", e[1, 2]", ','));
        Assert.Equal(2, StringHelper.CountWord("a + ab + a + \"a\"", "a"));
    }
}
