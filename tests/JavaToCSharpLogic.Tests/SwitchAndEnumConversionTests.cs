using System.Linq;
using Xunit;

namespace JavaToCSharpLogic.Tests;

// Switch and enum conversion, reached through the library's one entry point.
public class SwitchAndEnumConversionTests
{
    /// <summary>
    /// Carriage returns are removed before splitting, so the trimmed lines compare the same whether
    /// the output uses "\r\n" or "\n". Blank lines stay in the array.
    /// </summary>
    private static string[] Convert(string java, bool isSnippet = true) =>
        PassConverter.Convert(java, isSnippet, "Test.java").Replace("\r", "").Split('\n').Select(line => line.Trim()).ToArray();

    // case 5: enum constants in case labels and switch expression arms, qualified by the subject's type (CodeBlock.CheckEnumSwitch)
    [Fact]
    public void EnumLabelsQualified()
    {
        // Passing false converts a whole file rather than a snippet, so the enum Kind is declared
        // where its constants are used as labels.
        string[] lines = Convert("public class Sizes {\n    enum Kind { SMALL, LARGE }\n\n    int size(Kind k) {\n        switch (k) {\n            case SMALL:\n                return 1;\n        }\n        int w = switch (k) {\n            case SMALL, LARGE -> 5;\n            default -> 0;\n        };\n        return w;\n    }\n}", false);
        Assert.Contains("case Kind.SMALL:", lines);
        Assert.Contains("Kind.SMALL or Kind.LARGE => 5,", lines);
    }

    // case 6: a switch expression with a block arm and yield goes to JavaConstructConversion.TryConvertSwitchExpression
    [Fact]
    public void SwitchExpressionWithYield()
    {
        // The block arm's yield turns into an assignment to tempVar, and n then takes tempVar.
        string[] lines = Convert("int n = switch (k) { case SMALL -> 5; default -> { int x = 3; yield x * 2; } };");
        Assert.Contains("tempVar = x * 2;", lines);
        Assert.Contains("int n = tempVar;", lines);
    }

    // case 8: an inline enum in a class inside a package: its closing brace at the enum's level, the blank line after it kept
    [Fact]
    public void InlineEnumInAPackage()
    {
        // The raw output is checked with only "\r" removed, because the tab depths and the blank
        // line after the enum are what this test is about.
        string output = PassConverter.Convert("package geo;\n\npublic class Kinds {\n    enum Kind { SMALL, LARGE }\n\n    int size() {\n        return 1;\n    }\n}", false, "Test.java").Replace("\r", "");
        Assert.Contains("\t\tinternal enum Kind\n\t\t{\n\t\t\tSMALL,\n\t\t\tLARGE\n\t\t}\n\n\t\tinternal virtual int size()", output);
    }
}
