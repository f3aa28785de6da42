using System;
using System.Linq;
using Xunit;

namespace JavaToCSharpLogic.Tests;

// Rules joined to the conversion, through the library's one entry point.
public class RuleJoinConversionTests
{
    /// <summary>
    /// A snippet is converted with no file name; a file is named Test.java.
    /// </summary>
    private static string[] Convert(string java, bool isSnippet = false) =>
        PassConverter.Convert(java, isSnippet, isSnippet ? "" : "Test.java").Replace("\r", "").Split('\n').Select(line => line.Trim()).ToArray();

    // options: the defaults of the samples (usings from CSTranslator, wrapper type arguments as primitives)
    [Fact]
    public void DefaultOptionsGiveUsingsShortNamesAndPrimitiveTypeArguments()
    {
        // A snippet's usings come first, followed by one blank line. Integer as a type argument
        // becomes int.
        string[] lines = Convert("java.util.ArrayList<Integer> list = new java.util.ArrayList<Integer>();\nSystem.err.println(list.size());", true);
        Assert.Equal(new[] { "using System;", "using System.Collections.Generic;", "" }, lines.Take(3));
        Assert.Contains("List<int> list = new List<int>();", lines);
        Assert.Contains("Console.Error.WriteLine(list.Count);", lines);
    }

    // method modifiers: package access -> internal (ConversionStepStatics.AddModifier), virtual unless final, static or private (Java_Member_Method.Convert_Method_Modifiers)
    [Fact]
    public void MethodsBecomeVirtualAndPackageAccessInternal()
    {
        // Covers each modifier case: final drops virtual, static and private stay non-virtual,
        // toString becomes an override of ToString, and no method in a final class is virtual.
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
        // The same body under a wildcard import and under one import per type must give identical
        // output, line for line.
        const string body = "\npublic class Inventory {\n    private Map<String, Integer> stock = new TreeMap<>();\n\n    public int count() {\n        List<String> names = new ArrayList<>();\n        return stock.size() + names.size();\n    }\n}\n";
        string[] wildcard = Convert("import java.util.*;\n" + body);
        Assert.Equal(Convert("import java.util.Map;\nimport java.util.TreeMap;\nimport java.util.List;\nimport java.util.ArrayList;\n" + body), wildcard);
        // All java.util types map to one using, written first.
        Assert.Equal("using System.Collections.Generic;", wildcard[0]);
        Assert.Contains("private IDictionary<string, int> stock = new SortedDictionary<string, int>();", wildcard);
        Assert.Contains("IList<string> names = new List<string>();", wildcard);
        Assert.Contains("return stock.Count + names.Count;", wildcard);
    }

    // line splitting of the first pass (SwitchConverter.SplitLine): "} else {" at the closing brace's level, a one-line body one level in
    [Fact]
    public void SplitLinesKeepTheBlockIndentation()
    {
        string[] lines = PassConverter.Convert("public class Acc {\n    private int total;\n\n    void add(int amount) {\n        if (amount <= 0) return;\n        if (amount > 10) {\n            total++;\n        } else if (amount < 5) {\n            total--;\n        } else {\n            total = 0;\n        }\n        try {\n            total = 1;\n        } catch (Exception e) {\n            total = 2;\n        } finally {\n            total = 3;\n        }\n    }\n}\n", false, "Acc.java").Replace("\r", "").Split('\n');
        // Lines are not trimmed here because indentation is what is checked. The 27 lines run from
        // the first if through the method's closing brace.
        int body = Array.IndexOf(lines, "\t\tif (amount <= 0)");
        // A one-line body moves to its own line one tab deeper. else, catch and finally each start
        // a line at the depth of the preceding closing brace.
        Assert.Equal(new[] { "\t\tif (amount <= 0)", "\t\t\treturn;", "\t\tif (amount > 10)", "\t\t{", "\t\t\ttotal++;", "\t\t}", "\t\telse if (amount < 5)", "\t\t{", "\t\t\ttotal--;", "\t\t}", "\t\telse", "\t\t{", "\t\t\ttotal = 0;", "\t\t}",
            "\t\ttry", "\t\t{", "\t\t\ttotal = 1;", "\t\t}", "\t\tcatch (Exception e)", "\t\t{", "\t\t\ttotal = 2;", "\t\t}", "\t\tfinally", "\t\t{", "\t\t\ttotal = 3;", "\t\t}", "\t}" }, lines.Skip(body).Take(27));
    }

    // class headers: base types and constraints through the mapping table; the outer instance's type without the bounds; @Override
    [Fact]
    public void ClassHeadersUseTheMappingTableAndOverrideIsForBaseClassMethods()
    {
        // A's compareTo implements an interface method, so it becomes virtual; B's @Override on a
        // base-class method becomes override. G's bound moves to a where clause, and the outer
        // instance is typed G<T> without it.
        string[] lines = Convert("public class A implements Comparable<A> {\n    int v;\n\n    @Override\n    public int compareTo(A o) {\n        return v - o.v;\n    }\n}\n\nclass B extends A {\n    @Override\n    public int compareTo(A o) {\n        return 0;\n    }\n}\n\nclass G<T extends Comparable<T>> {\n    T best;\n\n    void run() {\n        Object o = new Object() {\n            public String toString() {\n                return \"\" + best;\n            }\n        };\n    }\n}\n");
        Assert.Contains("public class A : IComparable<A>", lines);
        Assert.Contains("public virtual int compareTo(A o)", lines);
        Assert.Contains("public override int compareTo(A o)", lines);
        Assert.Contains("internal class G<T> where T : IComparable<T>", lines);
        Assert.Contains("private readonly G<T> outerInstance;", lines);
        Assert.Contains("public ObjectAnonymousInnerClass(G<T> outerInstance)", lines);
        // A snippet has no class to check against, so @Override alone gives override.
        Assert.Contains("public override void Describe()", Convert("@Override\npublic void Describe() {\n}\n", true)); // a snippet's method: no class to tell
    }

    // Character methods: JavaLibraryConversion's characterMethodNames (Copyright_LorriVik_g226), from the dispatcher's ConvertCode
    [Fact]
    public void CharacterMethodsBecomeCharMethods()
    {
        // Character.isUpperCase maps to char.IsUpper, not to a method of the same name.
        string[] lines = Convert("char c = 'a';\nboolean d = Character.isDigit(c) || Character.isUpperCase(c);", true);
        Assert.Contains("bool d = char.IsDigit(c) || char.IsUpper(c);", lines);
    }

    // functional interfaces imported one by one: the imported classes are recorded in KnownNamespaces, which ConvertFunctionalInterfaces (_g5) reads
    [Fact]
    public void SingleTypeImportOfFunctionalInterfacesConverts()
    {
        // Function<String, Integer> becomes Func<string, int> and Predicate keeps its name. The
        // single using System is written first.
        string[] lines = Convert("import java.util.function.Predicate;\nimport java.util.function.Function;\n\npublic class P {\n    boolean check(Predicate<String> p, Function<String, Integer> f) {\n        return true;\n    }\n}\n");
        Assert.Equal("using System;", lines[0]);
        Assert.Contains("internal virtual bool check(Predicate<string> p, Func<string, int> f)", lines);
    }

    // a catch clause's parameter is gathered as a local (as the method parameters are), so calls on it are converted by its type
    [Fact]
    public void CallOnCatchParameterIsConverted()
    {
        // If e were not recorded as a local of type Exception, getMessage() would stay a call.
        string[] lines = Convert("public class R {\n    String run() {\n        try {\n            return \"\";\n        } catch (Exception e) {\n            return e.getMessage();\n        }\n    }\n}\n");
        Assert.Contains("return e.Message;", lines);
    }
}
