/*
 * Feeds small Java sources through PassConverter.Convert and checks the C# lines that come back.
 * It covers getters and setters turned into properties and their call sites, Javadoc, field and
 * class modifiers, declaration types, registry reset and member name conflicts. Output is compared
 * after trimming and dropping blank lines, so indentation never affects a result. AssertSequence
 * checks a run of consecutive lines, while Assert.Contains checks one line anywhere. One test
 * reads DeclarationRegistry.Instance directly, so it depends on state left behind by the previous
 * Convert call.
 */
using System;
using System.Linq;
using Xunit;


namespace JavaToCSharpLogic.Tests;

// The declaration and member converters, through the library's one entry point.
public class DeclarationConversionTests
{
    // the converted lines, trimmed, without empty lines
    private static string[] Convert(string java) =>
        PassConverter.Convert(java, false, "Test.java").Split('\n').Select(line => line.Trim()).Where(line => line.Length > 0).ToArray();

    /// <summary>
    /// Checks that the expected lines appear back to back, starting at the first output line equal
    /// to expected[0]; any later occurrence of that line is never examined.
    /// </summary>
    private static void AssertSequence(string[] lines, params string[] expected)
    {
        // Array.IndexOf compares whole strings exactly, so each expected entry must equal a
        // trimmed output line character for character.
        int start = Array.IndexOf(lines, expected[0]);
        Assert.True(start > -1, "missing: " + expected[0] + "\n" + string.Join("\n", lines));
        // If fewer lines remain than expected, Take returns a shorter array and the equality fails
        // instead of throwing.
        Assert.Equal(expected, lines.Skip(start).Take(expected.Length).ToArray());
    }

    // getters/setters -> properties (JMethodPropertyGetterSetterHelper, marked from the method headers, made in the final pass)

    [Fact]
    public void GetterAndSetterBecomeOneProperty()
    {
        string[] lines = Convert("public class Person {\n    private int age;\n\n    public int getAge() {\n        return age;\n    }\n\n    public void setAge(int age) {\n        this.age = age;\n    }\n}\n");
        // The setter's parameter becomes C#'s 'value' in the body, while 'this.age' still names
        // the field.
        AssertSequence(lines, "public virtual int Age", "{", "get", "{", "return age;", "}", "set", "{", "this.age = value;", "}", "}");
        Assert.DoesNotContain(lines, line => line.Contains("getAge") || line.Contains("setAge"));
    }

    // calls of a getter that became a property (GenericTypeInfo.ConvertUsage -> JMethodPropertyGetterSetterHelper, from the registry's method records)
    [Fact]
    public void GetterCallInSameClassBecomesPropertyAccess()
    {
        string[] lines = Convert("public class Person {\n    private int age;\n\n    public int getAge() {\n        return age;\n    }\n\n    public int next() {\n        return getAge() + this.getAge();\n    }\n}\n");
        // The bare call and the 'this.'-qualified call both come out as this.Age, so an
        // unqualified getter call gains a 'this.' prefix.
        Assert.Contains("return this.Age + this.Age;", lines);
    }

    [Fact]
    public void GetterCallOnVariableOfTypeInFileBecomesPropertyAccess()
    {
        string[] lines = Convert("public class Person {\n    private int age;\n\n    public int getAge() {\n        return age;\n    }\n}\n\nclass Club {\n    private Person boss;\n\n    int sum(Person p) {\n        Person q = new Person();\n        return p.getAge() + q.getAge() + boss.getAge();\n    }\n}\n");
        // The receivers are a parameter, a local made with new and a field, all of type Person
        // declared in the same source, and each call becomes a property read.
        Assert.Contains("return p.Age + q.Age + boss.Age;", lines);
    }

    [Fact]
    public void SetterCallInSameClassBecomesPropertyAssignment()
    {
        string[] lines = Convert("public class Person {\n    private int age;\n\n    public void setAge(int age) {\n        this.age = age;\n    }\n\n    public void reset() {\n        setAge(0);\n        this.setAge(1);\n    }\n}\n");
        // The unqualified setAge(0) also gains 'this.', matching the qualified call below it.
        AssertSequence(lines, "public virtual void reset()", "{", "this.Age = 0;", "this.Age = 1;", "}");
    }

    [Fact]
    public void SetterCallOnVariableOfTypeInFileBecomesPropertyAssignment()
    {
        string[] lines = Convert("public class Item {\n    private double price;\n\n    public void setPrice(double price) {\n        this.price = price;\n    }\n\n    public void rename(String a, int b) {\n    }\n}\n\nclass Shop {\n    private Item last;\n\n    void sell(Item item) {\n        Item copy = new Item();\n        item.setPrice(2);\n        copy.setPrice(3);\n        last.setPrice(4);\n        item.rename(\"x\", 1);\n    }\n\n    static void clear(Item item) {\n        item.setPrice(0);\n    }\n}\n");
        // rename takes two arguments and stays a method call; sell has no access modifier, so it
        // becomes internal virtual.
        AssertSequence(lines, "internal virtual void sell(Item item)", "{", "Item copy = new Item();", "item.Price = 2;", "copy.Price = 3;", "last.Price = 4;", "item.rename(\"x\", 1);", "}");
        // The setter call inside the static method is converted the same way.
        Assert.Contains("item.Price = 0;", lines);
    }

    [Fact]
    public void IsGetterBecomesReadOnlyProperty()
    {
        string[] lines = Convert("public class Box {\n    private boolean open;\n\n    public boolean isOpen() {\n        return open;\n    }\n}\n");
        // With no matching setter, the property gets only a get accessor, and the 'is' prefix is
        // dropped from the name.
        AssertSequence(lines, "public virtual bool Open", "{", "get", "{", "return open;", "}", "}");
    }

    [Fact]
    public void AbstractGetterAndSetterBecomeAbstractProperty()
    {
        string[] lines = Convert("public abstract class Shape {\n    public abstract double getArea();\n\n    public abstract void setArea(double area);\n}\n");
        // The abstract pair collapses to a one-line auto-property form, since neither method has a
        // body.
        Assert.Contains("public abstract double Area {get;set;}", lines);
        Assert.DoesNotContain(lines, line => line.Contains("setArea"));
    }

    // Javadoc -> XML doc comments (JavadocCommentConverter, run first in the first pass)

    [Fact]
    public void JavadocBecomesXmlDocComment()
    {
        string[] lines = Convert("public class Calc {\n    /**\n     * Adds one.\n     * @param x the value\n     * @return the sum\n     */\n    public int add(int x) {\n        return x + 1;\n    }\n}\n");
        // The summary text and its closing tag share one line, @param maps to a named param
        // element, and @return maps to returns.
        AssertSequence(lines, "/// <summary>", "/// Adds one. </summary>", "/// <param name=\"x\"> the value </param>", "/// <returns> the sum </returns>", "public virtual int add(int x)");
    }

    // fields of several kinds (the main pass's field declarations)

    [Fact]
    public void FieldModifiersAreConverted()
    {
        string[] lines = Convert("public class Shape {\n    private transient int cache;\n    public static final int SIDES = 3;\n    private final int corners = 4;\n    protected boolean visible;\n}\n");
        // transient is dropped, static final with an initializer becomes const, and final alone
        // becomes readonly.
        AssertSequence(lines, "private int cache;", "public const int SIDES = 3;", "private readonly int corners = 4;", "protected internal bool visible;"); // Java's protected also gives package access
    }

    // type conversion of declarations (JavaTypeConversion: primitive types; imported library types)

    [Fact]
    public void DeclarationTypesAreConverted()
    {
        string[] lines = Convert("import java.util.List;\nimport java.util.ArrayList;\n\npublic class Bag {\n    public void fill(byte b) {\n        List<Item> items = new ArrayList<Item>();\n        final boolean done = true;\n    }\n}\n");
        // Java's byte is signed, so it maps to sbyte; List and ArrayList map to IList and List,
        // and final on a local is dropped.
        AssertSequence(lines, "public virtual void fill(sbyte b)", "{", "IList<Item> items = new List<Item>();", "bool done = true;", "}");
    }

    // ApplicationLifecycle.Reset at the start of a conversion: the registries of an earlier conversion are gone

    [Fact]
    public void ConversionStartsWithEmptyRegistries()
    {
        Convert("package first;\n\npublic class Earlier {\n    private int size;\n\n    public int getSize() {\n        return size;\n    }\n}\n");
        // The package prefixes the class name, so members are recorded under "first.Earlier".
        Assert.NotEmpty(Source.Convert.DeclarationRegistry.Instance.MemberNamesOf("first.Earlier"));
        Convert("public class Later {\n}\n");
        // The second conversion shares no names with the first, so the empty result can only come
        // from the reset.
        Assert.Empty(Source.Convert.DeclarationRegistry.Instance.MemberNamesOf("first.Earlier"));
    }

    // name conflicts between members (NameConflictCheck records the conflict and the output name; the main pass renames the uses)

    [Fact]
    public void FieldNamedLikeMethodIsRenamedAtItsUses()
    {
        string[] lines = Convert("public class Counter {\n    private int count;\n\n    public int count() {\n        return count;\n    }\n\n    public void add() {\n        count++;\n        this.count = count + count();\n    }\n}\n");
        // The field takes the new name at its declaration and at every use, while the method keeps
        // its own name.
        AssertSequence(lines, "private int count_Conflict;", "public virtual int count()", "{", "return count_Conflict;", "}");
        // Both the increment and the 'this.'-qualified write use the renamed field, but the call
        // count() stays unchanged.
        AssertSequence(lines, "public virtual void add()", "{", "count_Conflict++;", "this.count_Conflict = count_Conflict + count();", "}");
    }

    // converters joined to the main pass

    [Fact]
    public void FieldsGoThroughJavaTypeMember()
    {
        string[] lines = Convert("public class Pool {\n    static int a, b = 3;\n    public static final int[] SIZES = {1, 2};\n}\n");
        // A field without an access modifier becomes internal; the static final array becomes
        // static readonly instead of const, because an array initializer is not a C# constant.
        AssertSequence(lines, "internal static int a, b = 3;", "public static readonly int[] SIZES = {1, 2};");
    }

    [Fact]
    public void ClassHeaderGoesThroughClassHeaderConversion()
    {
        string[] lines = Convert("final class Pair<T extends Comparable<T>> extends Base<T> implements java.io.Serializable, Cloneable {\n}\n");
        // final becomes sealed, package access becomes internal, the type bound moves into a where
        // clause, Serializable becomes an attribute and Cloneable becomes ICloneable.
        AssertSequence(lines, "[Serializable]", "internal sealed class Pair<T> : Base<T>, ICloneable where T : IComparable<T>");
    }

    [Fact]
    public void InheritedCollectionCallsAreQualified()
    {
        string[] lines = Convert("public class Names extends ArrayList<String> {\n    public void fill() {\n        add(\"a\");\n    }\n}\n");
        // add is inherited from ArrayList rather than declared in the class, yet it still gets a
        // 'this.' qualifier.
        Assert.Contains("this.add(\"a\");", lines);
    }

    [Fact]
    public void InterfaceHeaderGoesThroughProcessInterfaceHeader()
    {
        string[] lines = Convert("interface Shape<T> extends Comparable<T>, java.io.Serializable {\n}\n");
        // The exact line match shows that Serializable does not survive in the interface's base
        // list.
        Assert.Contains("internal interface Shape<T> : IComparable<T>", lines);
    }

    [Fact]
    public void AssignmentToParameterGoesThroughItsVariableTypeConverter()
    {
        string[] lines = Convert("public class Box {\n    void reset(java.util.List<String> items) {\n        items = new java.util.ArrayList<>();\n    }\n}\n");
        // The diamond takes its type argument from the parameter's declared type, giving
        // List<string>.
        Assert.Contains("items = new List<string>();", lines);
    }

    // 'synchronized' is dropped from a method header, as C# has no such modifier
    [Fact]
    public void SynchronizedMethodLosesModifier()
    {
        string[] lines = Convert("public class A {\n    public synchronized void f() {\n    }\n}\n");
        Assert.Contains("public virtual void f()", lines);
    }

    // an interface field is implicitly public static final: a constant
    [Fact]
    public void InterfaceFieldBecomesConstant()
    {
        string[] lines = Convert("interface I {\n    int SIZE = 3;\n    void h();\n}\n");
        // The field is written without modifiers, yet it comes out public const.
        Assert.Contains("public const int SIZE = 3;", lines);
    }
}
