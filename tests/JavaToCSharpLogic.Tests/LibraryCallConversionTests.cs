using System.Linq;
using Xunit;

namespace JavaToCSharpLogic.Tests;

// The Java library-call converters, reached through the library's one entry point.
public class LibraryCallConversionTests
{
    private static string[] Convert(string java) =>
        PassConverter.Convert(java, true, "Test.java").Replace("\r", "").Split('\n').Select(line => line.Trim()).ToArray();

    // collection methods: JavaCollectionMethodsHandler + _g219 / CollectionMethodIfChain, by the local's recorded type
    [Fact]
    public void ListMethodsOfALocal()
    {
        string[] lines = Convert("java.util.List<String> list = new java.util.ArrayList<>();\nlist.add(\"a\");\nint k = list.size();");
        Assert.Contains("list.Add(\"a\");", lines);
        Assert.Contains("int k = list.Count;", lines);
    }

    [Fact]
    public void MapMethodsOfALocal()
    {
        string[] lines = Convert("java.util.Map<String, Integer> map = new java.util.HashMap<>();\nmap.put(\"a\", 1);\nboolean has = map.containsKey(\"a\");");
        Assert.Contains("map[\"a\"] = 1;", lines);
        Assert.Contains("bool has = map.ContainsKey(\"a\");", lines);
    }

    [Fact]
    public void StackMethodsOfALocal()
    {
        string[] lines = Convert("java.util.Stack<Integer> st = new java.util.Stack<>();\nst.push(1);");
        Assert.Contains("st.Push(1);", lines);
    }

    // String methods: StringMethodIfChain / StringsAndArraysMethodIfChain / _g209
    [Fact]
    public void StringMethodsOfALocal()
    {
        string[] lines = Convert("int z = 0;\nString s = \"abc\";\nint n = s.length();\nString up = s.toUpperCase();");
        Assert.Contains("string s = \"abc\";", lines);
        Assert.Contains("int n = s.Length;", lines);
        Assert.Contains("string up = s.ToUpper();", lines);
    }

    [Fact]
    public void ArrayLength()
    {
        string[] lines = Convert("int[] arr = new int[3];\nint len = arr.length;");
        Assert.Contains("int len = arr.Length;", lines);
    }

    [Fact]
    public void StringBuilderMethods()
    {
        string[] lines = Convert("StringBuilder sb = new StringBuilder();\nsb.append(\"x\");");
        Assert.Contains("sb.Append(\"x\");", lines);
    }

    // System.out / System.err / System.exit: ExternalMethodsPhase2.TryConvertOtherExpressions
    [Fact]
    public void SystemOutPrintln()
    {
        string[] lines = Convert("int n = 1;\nSystem.out.println(n);\nSystem.err.println(n);\nSystem.exit(0);");
        Assert.Contains("Console.WriteLine(n);", lines);
        Assert.Contains("Console.Error.WriteLine(n);", lines);
        Assert.Contains("Environment.Exit(0);", lines);
    }

    // Math and Thread: ConversionAndIOExtractedMembers
    [Fact]
    public void MathAndThreadMethods()
    {
        string[] lines = Convert("int z = 0;\nlong r = Math.round(2.5);\nThread.sleep(10);");
        Assert.Contains("long r = (long)Math.Round(2.5, MidpointRounding.AwayFromZero);", lines);
        Assert.Contains("Thread.Sleep(10);", lines);
    }

    // Random, Exception: the per-type converters of a local
    [Fact]
    public void RandomAndExceptionMethods()
    {
        string[] lines = Convert("java.util.Random rnd = new java.util.Random();\nint x = rnd.nextInt(5);\nException ex = new Exception(\"m\");\nString m = ex.getMessage();");
        Assert.Contains("int x = rnd.Next(5);", lines);
        Assert.Contains("string m = ex.Message;", lines);
    }

    // list and Optional method calls (JavaFileProcessing)

    [Fact]
    public void ListRemoveByIndexOrByObject()
    {
        Options.Instance.ConvertGenericTypeArgumentsForJavaWrapperTypesToPrimitiveTypes = false; // the overloads are told apart for a list of int?
        string[] lines = Convert("java.util.List<Integer> list = new java.util.ArrayList<>();\nint i = 0;\nlist.remove(i);\nlist.remove(Integer.valueOf(4));\nint ix = list.indexOf(5);");
        Options.Instance.ConvertGenericTypeArgumentsForJavaWrapperTypesToPrimitiveTypes = true;
        Assert.Contains("list.RemoveAt(i);", lines);
        Assert.Contains("list.Remove(Convert.ToInt32(4));", lines);
        Assert.Contains("int ix = list.IndexOf(5);", lines);
    }

    [Fact]
    public void OptionalOfValueTypeBecomesNullable()
    {
        string[] lines = Convert("java.util.Optional<Integer> opt = java.util.Optional.of(3);\nboolean b = opt.isPresent();\nint v = opt.get();");
        Assert.Contains("int? opt = 3;", lines);
        Assert.Contains("bool b = opt.HasValue;", lines);
        Assert.Contains("int v = opt.Value;", lines);
    }

    // the for-each variable is recorded as a local (Members info pass), so its calls reach the String converter
    [Fact]
    public void ForEachVariableMethodCall()
    {
        string[] lines = Convert("int z = 0;\njava.util.List<String> names = new java.util.ArrayList<>();\nfor (String name : names) {\n    int n = name.length();\n}");
        Assert.Contains("int n = name.Length;", lines);
    }

    // Objects.equals qualified by its package: the glue passes the static class's simple name to TryConvertObjectsClassMethodCalls
    [Fact]
    public void QualifiedObjectsEquals()
    {
        string[] lines = Convert("String s = \"b\";\nboolean e = java.util.Objects.equals(s, \"a\");");
        Assert.Contains("string s = \"b\";", lines);
        Assert.Contains("bool e = s == \"a\";", lines);
    }

    // collection initialization: VariableTypeConverter.AdjustValue -> CollectionInitialization (CollectionInitialization.ConvertListInitialization)
    [Fact]
    public void ListInitialization()
    {
        string[] lines = Convert("int z = 0;\njava.util.List<String> l = java.util.Arrays.asList(\"a\", \"b\");");
        Assert.Contains("IList<string> l = new List<string> {\"a\", \"b\"};", lines);
    }

    // the diamond is filled from the declared type: VariableTypeConverter.AdjustValue
    [Fact]
    public void DiamondTakesTheDeclaredTypeArguments()
    {
        string[] lines = Convert("int z = 0;\njava.util.Map<String, Integer> map = new java.util.HashMap<>();");
        Assert.Contains("IDictionary<string, int> map = new Dictionary<string, int>();", lines);
    }

    // BigDecimal/BigInteger methods that become operators: JavaLibraryConversion._g183 = MethodNameModification.MethodCallReplacement
    [Fact]
    public void BigDecimalMethodsBecomeOperators()
    {
        string[] lines = Convert("int z = 0;\njava.math.BigDecimal a = new java.math.BigDecimal(\"1\");\njava.math.BigDecimal b = a.add(a);\njava.math.BigDecimal c = a.negate();");
        Assert.Contains("decimal b = a + a;", lines);
        Assert.Contains("decimal c = -a;", lines);
    }

    // rectangular arrays: the final pass's Rectangular_Array_Methods helper call; a literal first size up to 3 becomes an initializer
    [Fact]
    public void RectangularArrays()
    {
        string[] lines = Convert("int z = 0;\nint n = 2;\nint[][] a = new int[3][4];\nint[][] c = new int[n][n];");
        Assert.Contains("int[][] a = {new int[4], new int[4], new int[4]};", lines);
        Assert.Contains("int[][] c = RectangularArrays.RectangularIntArray(n, n);", lines);
    }

    // member calls at a position: ObjectInvocations (ConvertSetterToAssignment, ConvertToIndexer, ConvertToIndexerAssignment)
    [Fact]
    public void StringBuilderSetterAndIndexerCalls()
    {
        string[] lines = Convert("int z = 0;\nStringBuilder sb = new StringBuilder();\nsb.setLength(0);\nchar c = sb.charAt(0);\nsb.setCharAt(0, 'a');");
        Assert.Contains("sb.Length = 0;", lines);
        Assert.Contains("char c = sb[0];", lines);
        Assert.Contains("sb[0] = 'a';", lines);
    }

    // BigInteger methods: JavaLibraryConversion._g188 = FunctionReplacement; the arguments are converted first and parenthesized
    [Fact]
    public void BigIntegerMethodsBecomeOperators()
    {
        string[] lines = Convert("int z = 0;\njava.math.BigInteger i = java.math.BigInteger.ONE;\njava.math.BigInteger m = i.multiply(i.add(i));\njava.math.BigDecimal d = new java.math.BigDecimal(\"1\");\njava.math.BigDecimal e = d.multiply(d.subtract(d));"
            + "\njava.math.BigInteger r = i.mod(i);\njava.math.BigInteger s = i.add(i).mod(i);\njava.math.BigDecimal f = d.add(d).multiply(d);");
        Assert.Contains("BigInteger m = i * (i + i);", lines);
        Assert.Contains("decimal e = d * (d - d);", lines);
        Assert.Contains("BigInteger r = (i % i + i) % i;", lines); // Java's mod is never negative
        Assert.Contains("BigInteger s = ((i + i) % i + i) % i;", lines); // a call chained onto an operation takes all of it
        Assert.Contains("decimal f = (d + d) * d;", lines);
    }

    // calls on fields (declared after their use, or qualified by "this."): the field's recorded type
    [Fact]
    public void FieldMethodCalls()
    {
        string[] lines = PassConverter.Convert("public class A {\n    public void f() {\n        int c = items.size();\n        int d = this.items.size();\n        int n = name.length();\n    }\n    private final java.util.List<String> items = new java.util.ArrayList<>();\n    private static String name;\n}", false, "A.java")
            .Replace("\r", "").Split('\n').Select(line => line.Trim()).ToArray();
        Assert.Contains("int c = items.Count;", lines);
        Assert.Contains("int d = this.items.Count;", lines);
        Assert.Contains("int n = name.Length;", lines);
    }

    // functional interfaces: JavaLibraryConversion.ConvertFunctionalInterfaces (JavaLibraryConversion.FunctionalInterfacesAndStreams.cs), reached from the final pass as _g293
    [Fact]
    public void FunctionalInterfacesBecomeDelegates()
    {
        string[] lines = Convert("int z = 0;\njava.util.function.Consumer<String> c = s -> System.out.println(s);\njava.util.function.Supplier<String> g = () -> \"a\";");
        Assert.Contains("Action<string> c = s => Console.WriteLine(s);", lines);
        Assert.Contains("Func<string> g = () => \"a\";", lines);
    }

    // map initialization: VariableTypeConverter.AdjustValue -> CollectionInitialization (CollectionInitialization.ConvertMapInitialization)
    [Fact]
    public void MapInitialization()
    {
        string[] lines = Convert("int z = 0;\njava.util.Map<String, Integer> m = java.util.Map.of(\"a\", 1, \"b\", 2);");
        Assert.Contains("IDictionary<string, int> m = new Dictionary<string, int> {{\"a\", 1}, {\"b\", 2}};", lines);
    }

    // method parameters are recorded as locals when the main pass gathers them: calls on them are converted by their type
    [Fact]
    public void ParameterMethodCalls()
    {
        string[] lines = Convert("public class A {\n    public int f(java.util.List<String> items, String s) {\n        boolean e = s.isEmpty();\n        return items.size();\n    }\n}\n");
        Assert.Contains("bool e = s.Length == 0;", lines);
        Assert.Contains("return items.Count;", lines);
    }

    // arguments and values keep their meaning: a compared expression, a padded format, literal suffixes, the
    // isAssignableFrom order, a hex BigInteger, the nanoseconds of wait
    [Fact]
    public void ConvertedCallsKeepTheirMeaning()
    {
        string[] lines = Convert("double a = 1, b = 2;\nint x = 3;\nint r = Double.compare(a - b, 0.0);\nString f = String.format(\"%08.2f\", a);\n"
            + "java.util.List<Long> e = java.util.Arrays.asList(1L, 2 * x);\nboolean g = Number.class.isAssignableFrom(Integer.class);\n"
            + "java.math.BigInteger h = new java.math.BigInteger(\"FF\", 16);\nObject lock = new Object();\nsynchronized (lock) { lock.wait(10, 500000); }");
        Assert.Contains("int r = (a - b).CompareTo(0.0);", lines);
        Assert.Contains("string f = string.Format(\"{0:00000.00}\", a);", lines);
        Assert.Contains("IList<long> e = new List<long> {1L, 2 * x};", lines);
        Assert.Contains("bool g = typeof(Number).IsAssignableFrom(typeof(Integer));", lines);
        Assert.Contains("BigInteger h = BigInteger.Parse(\"0FF\", System.Globalization.NumberStyles.HexNumber);", lines);
        Assert.Contains("Monitor.Wait(@lock, TimeSpan.FromMilliseconds(10 + 500000 / 1000000d));", lines);
    }
}
