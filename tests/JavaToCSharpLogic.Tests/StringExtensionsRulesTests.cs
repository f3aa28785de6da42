/*
 * Checks two StringExtensions rules: RemoveAllSpaces strips spaces but keeps tabs, and the replace
 * helpers leave the string unchanged when the position falls outside it.
 */
using Xunit;

namespace JavaToCSharpLogic.Tests;

// Rules of StringExtensions that the passes rely on (as _g1495/_g1496/_g1497 and their synonyms).
public class StringExtensionsRulesTests
{
    [Fact]
    public void RemoveAllSpacesDropsEverySpaceButNotTabsInside()
    {
        Assert.Equal("newList<int>()", "  new List< int >() ".RemoveAllSpaces());
        Assert.Equal("a\tb", " a\t b ".RemoveAllSpaces());
    }

    [Fact]
    public void ReplacementsOutsideTheStringLeaveItUnchanged()
    {
        // A range of 2 from index 2 runs past a three-character string, and index 3 equals its
        // length, so both calls return abc.
        Assert.Equal("abc", "abc".ReplaceRange(2, 2, "xy"));
        Assert.Equal("abc", "abc".ReplaceCharAt(3, 'x'));
        Assert.Equal("a.c", "abc".ReplaceCharAt(1, '.'));
        Assert.Equal("a[i]c", "abc".ReplaceCharAt(1, "[i]"));
    }
}
