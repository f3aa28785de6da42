using System.Linq;
using Xunit;

namespace JavaToCSharpLogic.Tests;

// The locals recorded by the Members information pass, looked up by the main pass.
public class LocalScopeConversionTests
{
    /// <summary>
    /// False converts the text as a file, so each method's locals are scoped to that method.
    /// </summary>
    private static string[] Convert(string java) =>
        PassConverter.Convert(java, false, "Test.java").Replace("\r", "").Split('\n').Select(line => line.Trim()).ToArray();

    // a local is in scope in its own method only
    [Fact]
    public void LocalRedeclaredInALaterMethodHasItsOwnType()
    {
        // t is a String in a() and a List in b(). If b() saw a()'s t, t.size() would not become
        // t.Count.
        string[] lines = Convert("import java.util.*;\npublic class T {\n    int a(String s) {\n        String t = s.trim();\n        return t.length();\n    }\n    int b(List<String> items) {\n        List<String> t = new ArrayList<>(items);\n        return t.size();\n    }\n}\n");
        Assert.Contains("return t.Length;", lines);
        Assert.Contains("IList<string> t = new List<string>(items);", lines);
        Assert.Contains("return t.Count;", lines);
    }

    // a local named like a method or a field of a converted type keeps its declared type
    [Fact]
    public void LocalNamedLikeAMemberKeepsItsType()
    {
        // The locals b and count share names with a method and a field of L. Each must keep its
        // declared type, and List.of(3, 4) becomes a collection initializer.
        string[] lines = Convert("import java.util.*;\npublic class L {\n    int count = 0;\n    int b() { return 1; }\n    void f() {\n        List<Integer> b = List.of(3, 4);\n        String count = \"x\";\n        int n = count.length();\n    }\n}\n");
        Assert.Contains("IList<int> b = new List<int> {3, 4};", lines);
        Assert.Contains("int n = count.Length;", lines);
    }
}
