using System.Linq;
using Xunit;

namespace JavaToCSharpLogic.Tests;

// Issue 23: switch and enum conversion, reached through the library's one entry point.
public class SwitchAndEnumConversionTests
{
    private static string[] Convert(string java, bool isSnippet = true) =>
        PassConverter.Convert(java, isSnippet, "Test.java").Replace("\r", "").Split('\n').Select(line => line.Trim()).ToArray();

    // case 6: a switch expression with a block arm and yield goes to JavaConstructConversion.TryConvertSwitchExpression
    [Fact]
    public void SwitchExpressionWithYield()
    {
        string[] lines = Convert("int n = switch (k) { case SMALL -> 5; default -> { int x = 3; yield x * 2; } };");
        Assert.Contains("tempVar = x * 2;", lines);
        Assert.Contains("int n = tempVar;", lines);
    }
}
