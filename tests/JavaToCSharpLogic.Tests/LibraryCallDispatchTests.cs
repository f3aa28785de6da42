using System.Linq;
using Xunit;

namespace JavaToCSharpLogic.Tests;

// Variables handed to the converter of their type by the library-call dispatcher.
public class LibraryCallDispatchTests
{
    /// <summary>
    /// Lines are trimmed and carriage returns dropped, so the asserts match statements whatever
    /// their indentation or line ending. True converts the text as a snippet.
    /// </summary>
    private static string[] Convert(string java) =>
        PassConverter.Convert(java, true, "Test.java").Replace("\r", "").Split('\n').Select(line => line.Trim()).ToArray();

    // Collections.sort / reverse of a list variable (JavaFileProcessing.ConvertListMethods)
    [Fact]
    public void CollectionsSortAndReverseOfAList()
    {
        string[] lines = Convert("java.util.List<Integer> list = new java.util.ArrayList<>();\nCollections.sort(list);\nCollections.reverse(list);");
        Assert.Contains("list.Sort();", lines);
        Assert.Contains("list.Reverse();", lines);
    }

    // Collections.max / min of a list variable (JavaFileProcessing.ConvertCollectionMethods)
    [Fact]
    public void CollectionsMaxAndMinOfAList()
    {
        string[] lines = Convert("java.util.List<Integer> values = new java.util.ArrayList<>();\nint hi = Collections.max(values);\nint lo = Collections.min(values);");
        Assert.Contains("int hi = values.Max();", lines);
        Assert.Contains("int lo = values.Min();", lines);
    }

    // the length of an array's row and clone() of an array (VariableDetails_3.FixReference)
    [Fact]
    public void RowLengthAndArrayClone()
    {
        // Only the row's length is asserted, as grid[0].Length. clone() gets the (int[]) cast
        // because Array.Clone returns object.
        string[] lines = Convert("int[] nums = new int[3];\nint[][] grid = new int[2][3];\nint w = grid[0].length;\nint[] copy = nums.clone();");
        Assert.Contains("int w = grid[0].Length;", lines);
        Assert.Contains("int[] copy = (int[])nums.Clone();", lines);
    }

    // compareTo / compare / close on Comparable, Comparator and Closeable variables (_g223, _g222, g221)
    [Fact]
    public void ComparableComparatorAndCloseable()
    {
        // Each variable is declared with its interface type and a null or string initializer, so
        // the dispatcher has to choose the converter from the declared type alone.
        string[] lines = Convert("Comparable<String> comp = \"x\";\njava.util.Comparator<String> cmp = null;\njava.io.Closeable res = null;\nres.close();\nint r = comp.compareTo(\"a\") + cmp.compare(\"a\", \"b\");");
        Assert.Contains("res.Dispose();", lines);
        Assert.Contains("int r = comp.CompareTo(\"a\") + cmp.Compare(\"a\", \"b\");", lines);
    }

    // reader and writer variables, also the resource of a try-with-resources (TypeParsing.FixInput / FixOutput)
    [Fact]
    public void ReaderAndWriterCalls()
    {
        // reader is declared only in the try-with-resources header. Its readLine converts only if
        // that resource is recorded as a variable, as writer is.
        string[] lines = Convert("import java.io.*;\n\npublic class Copy {\n\tvoid copy(String from) throws IOException {\n\t\tBufferedWriter writer = new BufferedWriter(new FileWriter(from));\n"
            + "\t\ttry (BufferedReader reader = new BufferedReader(new FileReader(from))) {\n\t\t\twriter.write(reader.readLine());\n\t\t}\n\t\twriter.flush();\n\t}\n}");
        Assert.Contains("writer.Write(reader.ReadLine());", lines);
        Assert.Contains("writer.Flush();", lines);
    }

    // a set call on an element of an array of lists converts without a crash; a negated Optional check is negated whole
    [Fact]
    public void CallsOnArrayElements()
    {
        // The vs[0].set call has no assert of its own: the test requires only that the conversion
        // of that line returns.
        string[] lines = Convert("import java.util.*;\n\npublic class Jobs {\n\tOptionalInt[] oi;\n\tvoid run(Vector<String>[] vs) {\n\t\tvs[0].set(0, \"x\");\n"
            + "\t\tif (!oi[0].isPresent()) return;\n\t\tif (!this.oi[0].isEmpty()) return;\n\t}\n}");
        // isPresent and isEmpty become null checks, so the leading ! must wrap the whole
        // comparison: !(oi[0] != null), not !oi[0] != null.
        Assert.Contains("if (!(oi[0] != null))", lines);
        Assert.Contains("if (!(this.oi[0] == null))", lines);
    }
}
