using Xunit;

namespace JavaToCSharpLogic.Tests;

// Keyword rules of the first commit that the passes rely on (CSharpConstants is the keyword table of _g542).
// PatternMatchingHelperMethods, Keywords and LineFormatting are not in the build yet, so their rules cannot be tested here.
public class BracketKeywordRulesTests
{
    [Fact]
    public void KeywordConstantsHoldTheKeywordTextItself()
    {
        Assert.Equal("static", CSharpConstants.STATIC);
        Assert.Equal("extends", CSharpConstants.EXTENDS);
        Assert.Equal("implements", CSharpConstants.IMPLEMENTS);
        Assert.Equal("sealed", CSharpConstants.SEALED);
        Assert.Equal("default", CSharpConstants.DEFAULT);
    }

    [Fact]
    public void CompoundKeywordConstantsAreSpaceSeparated()
    {
        Assert.Equal(CSharpConstants.ELSE + " " + CSharpConstants.IF, CSharpConstants.ELSE_IF);
    }
}
