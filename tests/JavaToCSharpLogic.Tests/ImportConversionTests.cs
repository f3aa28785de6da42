using System.Linq;
using Xunit;

namespace JavaToCSharpLogic.Tests;

// Issues 23 and 24: the rules that read a file's imports, reached through the library's one entry point.
public class ImportConversionTests
{
    private static string[] Convert(string java, bool isSnippet = true) =>
        PassConverter.Convert(java, isSnippet, "Test.java").Replace("\r", "").Split('\n').Select(line => line.Trim()).ToArray();

    // issue 24.5: the Character rules run before the String method renaming
    [Fact]
    public void CharacterCaseMethods()
    {
        string[] lines = Convert("char c = 'a';\nSystem.out.println(Character.toUpperCase(c));\nSystem.out.println(Character.toLowerCase(c));");
        Assert.Contains("Console.WriteLine(char.ToUpper(c));", lines);
        Assert.Contains("Console.WriteLine(char.ToLower(c));", lines);
    }
}
