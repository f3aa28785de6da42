/*
 * Exercises NestingCounter and the string extension helpers directly, without running a
 * conversion.
 */
using LorriVik.JavaToCSharpLogic;
using Xunit;

namespace JavaToCSharpLogic.Tests;

// The rules of the helper classes that the passes rely on.
public class HelperRulesTests
{
    [Fact]
    public void NestingCounterCountsPerLevelAndReportsAnEmptyStack()
    {
        var counter = new NestingCounter();
        // Before any level is pushed, the count is -1 and Decrement reports failure.
        Assert.Equal(-1, counter.CurrentCount);
        Assert.False(counter.Decrement());

        counter.PushLevel();
        counter.Increment();
        counter.PushLevel();
        counter.Increment();
        counter.Increment();
        // Each level keeps its own count: the outer level holds 1 and the inner level holds 2.
        Assert.Equal(2, counter.CurrentCount);

        counter.PopLevel();
        // Popping the inner level restores the outer level's count of 1.
        Assert.Equal(1, counter.CurrentCount);
        Assert.True(counter.Decrement());
        Assert.Equal(0, counter.CurrentCount);
    }

    [Fact]
    public void StringExtensionsFindTheFirstOfSeveralWordsAndPathSeparators()
    {
        // a path with a forward slash is searched for forward slashes only
        Assert.Equal(3, "abc/def\\g".IndexOfPathSeparator());
        // Because a forward slash is present, the backslash at index 7 is ignored.
        Assert.Equal(3, "abc/def\\g".LastIndexOfPathSeparator());
        // With no forward slash present, backslashes are searched instead.
        Assert.Equal(7, "abc\\def\\g".LastIndexOfPathSeparator());
        // The earliest match wins whatever the array order: "new" at 2 comes before "List" at 6.
        Assert.Equal(2, "a new List".IndexOfFirst(0, new[] { "List", "new" }, out string word));
        Assert.Equal("new", word);
        // The first two characters, "ab", are replaced by "xY".
        Assert.Equal("xYz", "abz".ReplaceRange(0, 2, "xY"));
        // The comparison ignores case, so "Int" matches "int".
        Assert.True("Int".IsOneOfIgnoreCase("long", "int"));
    }
}
