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

    // method modifiers: package access -> internal (ConversionStepStatics.AddModifier), virtual unless final, static or private (Java_Member_Method.Convert_Method_Modifiers)
    [Fact]
    public void MethodsBecomeVirtualAndPackageAccessInternal()
    {
        string[] lines = Convert("class Foo extends FooBase {\n    public final void sealedMethod() {\n    }\n    public void virtualMethod() {\n    }\n    void method() {\n    }\n    static void helper() {\n    }\n    private void own() {\n    }\n    public String toString() {\n        return \"\";\n    }\n}\nfinal class Leaf {\n    public void leaf() {\n    }\n}\n");
        Assert.Contains("public void sealedMethod()", lines);
        Assert.Contains("public virtual void virtualMethod()", lines);
        Assert.Contains("internal virtual void method()", lines);
        Assert.Contains("internal static void helper()", lines);
        Assert.Contains("private void own()", lines);
        Assert.Contains("public override string ToString()", lines);
        Assert.Contains("public void leaf()", lines);
    }

    // imports: the package of "import java.util.*;" (KnownNamespaces, recorded by ConversionStepStatics.ConvertImport) is read by the type name conversion
    [Fact]
    public void WildcardImportConvertsAsSingleTypeImports()
    {
        const string body = "\npublic class Inventory {\n    private Map<String, Integer> stock = new TreeMap<>();\n\n    public int count() {\n        List<String> names = new ArrayList<>();\n        return stock.size() + names.size();\n    }\n}\n";
        string[] wildcard = Convert("import java.util.*;\n" + body);
        Assert.Equal(Convert("import java.util.Map;\nimport java.util.TreeMap;\nimport java.util.List;\nimport java.util.ArrayList;\n" + body), wildcard);
        Assert.Equal("using System.Collections.Generic;", wildcard[0]);
        Assert.Contains("private IDictionary<string, int> stock = new SortedDictionary<string, int>();", wildcard);
        Assert.Contains("IList<string> names = new List<string>();", wildcard);
        Assert.Contains("return stock.Count + names.Count;", wildcard);
    }
}
