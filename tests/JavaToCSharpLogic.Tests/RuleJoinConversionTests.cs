using System;
using System.Linq;
using Xunit;

namespace JavaToCSharpLogic.Tests;

// Issue 13 (library): first-commit rules joined to the conversion, through the library's one entry point.
public class RuleJoinConversionTests
{
    private static string[] Convert(string java, bool isSnippet = false) =>
        PassConverter.Convert(java, isSnippet, isSnippet ? "" : "Test.java").Replace("\r", "").Split('\n').Select(line => line.Trim()).ToArray();

    // options: the defaults of the samples (usings from the first-commit CSTranslator, wrapper type arguments as primitives)
    [Fact]
    public void DefaultOptionsGiveUsingsShortNamesAndPrimitiveTypeArguments()
    {
        string[] lines = Convert("java.util.ArrayList<Integer> list = new java.util.ArrayList<Integer>();\nSystem.err.println(list.size());", true);
        Assert.Equal(new[] { "using System;", "using System.Collections.Generic;", "" }, lines.Take(3));
        Assert.Contains("List<int> list = new List<int>();", lines);
        Assert.Contains("Console.Error.WriteLine(list.Count);", lines);
    }
}
