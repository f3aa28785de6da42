using System.Linq;
using Xunit;

namespace JavaToCSharpLogic.Tests;

// Statements whose conversion rules are reached through the main pass.
public class StatementConversionTests
{
    /// <summary>
    /// Snippet mode by default; tests that need a class pass false.
    /// </summary>
    private static string[] Convert(string java, bool isSnippet = true) =>
        PassConverter.Convert(java, isSnippet, "Test.java").Replace("\r", "").Split('\n').Select(line => line.Trim()).ToArray();

    // replaceAll on a String local ended in a stack overflow
    [Fact]
    public void ReplaceAllEnds()
    {
        // The call is left as written. The test requires only that the conversion returns.
        string[] lines = Convert("String text = \"a1\";\nString masked = text.replaceAll(\"[0-9]\", \"#\");");
        Assert.Contains("string masked = text.replaceAll(\"[0-9]\", \"#\");", lines);
    }

    // an iterator loop over a local iterator (IteratorLoopConverter finds it in the locals registry)
    [Fact]
    public void IteratorWhileLoop()
    {
        // values is never declared; only it must be known, because the loop converter looks it up
        // among the locals.
        string[] lines = Convert("int sum = 0;\nIterator<Integer> it = values.iterator();\nwhile (it.hasNext()) {\n    sum += it.next();\n}");
        Assert.Contains("while (it.MoveNext())", lines);
        Assert.Contains("sum += it.Current;", lines);
    }

    // try-with-resources is a using statement, held in a try block when catch or finally clauses follow
    [Fact]
    public void TryWithResources()
    {
        // Without catch or finally, the using stands alone. With them, it is wrapped in a try
        // block that the clauses attach to. Usings and blank lines are skipped before comparing.
        string[] lines = Convert("try (Scanner sc = new Scanner(f)) {\n    use(sc);\n}\ntry (Scanner in2 = new Scanner(f)) {\n    use(in2);\n} catch (Exception e) {\n    fail();\n} finally {\n    done();\n}");
        Assert.Equal(new[] { "using (Scanner sc = new Scanner(f))", "{", "use(sc);", "}", "try", "{", "using (Scanner in2 = new Scanner(f))", "{", "use(in2);", "}", "}", "catch (Exception e)", "{", "fail();", "}", "finally", "{", "done();", "}" },
            lines.Where(line => line.Length > 0).SkipWhile(line => line.StartsWith("using System")).ToArray());
    }

    // the base(...) statement the anonymous-class converter writes becomes the constructor's initializer
    [Fact]
    public void AnonymousSubclassWithConstructorArguments()
    {
        string[] lines = Convert("public class Counter {\n    int n;\n    Counter(int start) { n = start; }\n    int next() { return n++; }\n"
            + "    Counter doubled() {\n        return new Counter(10) {\n            @Override\n            int next() { return super.next() * 2; }\n        };\n    }\n}", false);
        // The super-constructor argument moves to ": base(10)", and no base(10); statement may
        // remain in the body.
        Assert.Contains("public CounterAnonymousInnerClass(Counter outerInstance) : base(10)", lines);
        Assert.DoesNotContain("base(10);", lines);
    }

    // a final varargs lambda parameter, a text block's incidental indentation, a statically imported sleep, remove(long)
    [Fact]
    public void StatementsKeepTheirMeaning()
    {
        // final is dropped and the varargs become params int[]. The text block's shared
        // indentation is stripped, and the static import qualifies sleep. id is a long, so Java's
        // remove(Object) applies and becomes Remove, not RemoveAt.
        string[] lines = Convert("import java.util.*;\nimport static java.lang.Thread.*;\n\npublic class Jobs {\n\tvoid run(List<Long> ids, long id) throws Exception {\n"
            + "\t\tF fn = (final int... xs) -> xs.length;\n\t\tString t = \"\"\"\n\t\t\tfirst\n\n\t\t\tsecond\n\t\t\t\"\"\";\n\t\tsleep(100);\n\t\tids.remove(id);\n\t}\n}", false);
        Assert.Contains("F fn = (params int[] xs) => xs.length;", lines);
        Assert.Contains("string t = @\"first", lines);
        Assert.Contains("Thread.Sleep(100);", lines);
        Assert.Contains("ids.Remove(id);", lines);
    }
}
