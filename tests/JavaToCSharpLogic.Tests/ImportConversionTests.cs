using System.Linq;
using Xunit;

namespace JavaToCSharpLogic.Tests;

// The rules that read a file's imports, reached through the library's one entry point.
public class ImportConversionTests
{
    /// <summary>
    /// Unlike the other test classes, empty lines are kept, and snippet mode is the default.
    /// </summary>
    private static string[] Convert(string java, bool isSnippet = true) =>
        PassConverter.Convert(java, isSnippet, "Test.java").Replace("\r", "").Split('\n').Select(line => line.Trim()).ToArray();

    // the Character rules run before the String method renaming; a char is cast only from an integral value
    [Fact]
    public void CharacterCaseMethods()
    {
        string[] lines = Convert("char c = 'a';\nchar u = Character.toUpperCase(c);\nchar d = 65;\nSystem.out.println(Character.toLowerCase(c));");
        Assert.Contains("char c = 'a';", lines);
        Assert.Contains("char u = char.ToUpper(c);", lines);
        // C# has no implicit conversion from int to char, so the integer literal gets a cast while
        // the char literal stays as it is.
        Assert.Contains("char d = (char)65;", lines);
        Assert.Contains("Console.WriteLine(char.ToLower(c));", lines);
    }

    // the imports gate of ExternalMethodsPhase2's Arrays and Collections rules
    [Fact]
    public void ArraysAndCollectionsOfAnImportedClass()
    {
        // false: a whole file, so the imports are read.
        string[] lines = Convert("import java.util.Arrays;\nimport java.util.Collections;\nimport java.util.List;\n\npublic class Sorter {\n\tList<String> run(int[] nums, int[] other, List<String> values) {\n\t\tArrays.sort(nums);\n\t\tboolean same = Arrays.equals(nums, other);\n\t\treturn Collections.unmodifiableList(values);\n\t}\n}", false);
        Assert.Contains("Array.Sort(nums);", lines);
        Assert.Contains("bool same = nums.SequenceEqual(other);", lines);
        Assert.Contains("return values.AsReadOnly();", lines);
    }

    // an Arrays or List.of call that no rule converts keeps its written name, not the rules' qualified one
    [Fact]
    public void UnconvertedCallsOfAnImportedClassKeepTheirName()
    {
        // Arrays.toString has no rule here, so the call is left with the name written in the
        // source.
        string[] lines = Convert("import java.util.Arrays;\nimport java.util.List;\n\npublic class Calls {\n\tString run(int[] nums) {\n\t\tString all = Arrays.toString(nums);\n\t\treturn all + List.of(\"x\").size();\n\t}\n}", false);
        Assert.Contains("string all = Arrays.toString(nums);", lines);
        Assert.Contains("return all + List.of(\"x\").size();", lines);
    }

    // a nested type named through its imported outer type
    [Fact]
    public void MapEntryOfAnImportedMap()
    {
        string[] lines = Convert("import java.util.Map;\n\npublic class Counts {\n\tvoid show(Map<String, Integer> counts) {\n\t\tfor (Map.Entry<String, Integer> e : counts.entrySet()) {\n\t\t\tSystem.out.println(e.getKey());\n\t\t}\n\t}\n}", false);
        // Only the start is checked; the converted source expression of the loop is not part of
        // this test.
        Assert.Contains(lines, line => line.StartsWith("foreach (KeyValuePair<string, int> e in "));
    }

    // "import static java.lang.Character.*;" (and System.out) registered, their members used unqualified
    [Fact]
    public void StaticImportOfCharacter()
    {
        // Both import static lines must be gone from the output once their members are registered.
        string[] lines = Convert("import static java.lang.Character.*;\nimport static java.lang.System.out;\n\npublic class Digits {\n\tboolean check(char c) {\n\t\tout.println(c);\n\t\treturn isDigit(c);\n\t}\n}", false);
        Assert.Contains("Console.WriteLine(c);", lines);
        Assert.Contains("return char.IsDigit(c);", lines);
        Assert.DoesNotContain(lines, line => line.Contains("import static"));
    }
}
