/*
 * Converts a small Java source, runs the six information passes over the converted code, and then
 * checks what the declaration registry holds: nested and enum types with their qualified names,
 * generic parameters, member entries, and a member that shares its enclosing type's name.
 * RunInformationPasses sets the options to their defaults and resets the application state before
 * converting, so each test starts from the same settings. The last test checks the Java-to-C#
 * type-name mapping without running any passes.
 */
using JavaToCSharpLogic;
using Source.Convert;
using Xunit;

namespace JavaToCSharpLogic.Tests;

// What the information passes record in the declaration registry, and the Java-to-C# type names.
public class TypeModelRulesTests
{
    /// <summary>
    /// The one sample holds every case the first and third tests look for: a static nested class,
    /// an enum, a method named like its class, and an ordinary method, get.
    /// </summary>
    private const string Java = "package p;\n\npublic class Box {\n    static class Inner {\n        int x;\n    }\n    enum Color { RED, GREEN }\n    int Box() { return 0; }\n    public int get(int key) { return key; }\n}\n";

    private static DeclarationRegistry RunInformationPasses(string java = Java)
    {
        OptionsSerializer.SetDefaults();
        ApplicationLifecycle.Reset();
        // The information passes read the C# that this call produces, not the Java text, and they
        // are given the same file name.
        string code = PassConverter.Convert(java, out _, true, false, "Box.java", false);
        bool hasTopLevelStatements = PassConverter.HasTopLevelStatements(code);
        // The counter steps through the enum from First to Sixth and is cast to SourcePassNumber
        // for each call, so the passes run one after another in that order.
        for (ConversionPass pass = ConversionPass.First; pass <= ConversionPass.Sixth; pass++)
            SourceInfoAcquirer.AcquireSourceInfoPass(code, (SourcePassNumber)pass, hasTopLevelStatements, "Box.java");
        return DeclarationRegistry.Instance;
    }

    [Fact]
    public void NestedAndEnumTypesAreRecordedWithTheirContainer()
    {
        DeclarationRegistry registry = RunInformationPasses();
        EnumTypeInfo box = registry._g1613("Box");
        EnumTypeInfo inner = registry._g1613("Inner");
        EnumTypeInfo color = registry._g1613("Color");

        // A nested type is qualified through its package and its container, so Inner inside Box in
        // package p gives p.Box.Inner, and that qualified name finds the same object again.
        Assert.Equal("p.Box", box._g1459);
        Assert.True(box._g1460("Inner"));
        Assert.Equal("p.Box.Inner", inner._g1459);
        Assert.Same(inner, registry._g1614("p.Box.Inner"));
        Assert.Equal((_g160.EnumType, "p.Box.Color"), (color.Copyright_LorriVik_g1396, color._g1459));
        Assert.True(color._g2427);                    // stays an enum
        Assert.False(box._g2427);
    }

    [Fact]
    public void ADeclaredGenericTypeAndItsArgumentsAreFoundAgainByName()
    {
        DeclarationRegistry registry = RunInformationPasses("package p;\n\npublic class Pair<K, V extends Number> {\n    static class Entry {\n        int count;\n    }\n    Pair<K, V> next;\n}\n");
        // The lookup also takes the number of type arguments, so asking for Pair with 2 finds it,
        // while asking with 0 gives null.
        EnumTypeInfo pair = registry._g1613("Pair", 2);

        Assert.Equal("p.Pair", pair._g1459);
        Assert.Equal(new[] {"K", "V extends Number"}, pair._g1458);
        // The parameters are kept both as written, with the bound included, and as name and bound
        // pairs, where K has an empty bound and V has Number.
        Assert.Equal(new[] {new _g1482("K", ""), new _g1482("V", "Number")}, pair.Copyright_LorriVik_g706);
        Assert.Null(registry._g1613("Pair", 0));
        Assert.Empty(registry._g1613("Entry")._g1458);  // a nested type does not take its container's name as type parameter
        // The field next is recorded with its type name and its type-argument text held apart, as
        // Pair and <K, V>.
        Assert.Equal(("Pair", "<K, V>"), (registry._g1683("next").ConversionAttribute._g2253, registry._g1683("next").ConversionAttribute._g2254));
        Assert.Equal("count", registry._g1683("count").Declaration._g409);
    }

    [Fact]
    public void AMemberNamedLikeItsEnclosingTypeIsRecordedAsThatConflict()
    {
        DeclarationRegistry registry = RunInformationPasses();
        // The method Box is named like its class and is flagged that way, while get keeps None.
        Assert.Equal(ResolverResultType.MemberSameNameAsEnclosingType, registry._g1683("Box").AccessMemberKind);
        Assert.Equal(ResolverResultType.None, registry._g1683("get").AccessMemberKind);
    }

    [Fact]
    public void JavaPrimitiveAndBoxedTypesMapToTheCSharpTypes()
    {
        // Each name goes through GetUnderlyingType and then GetTargetTypeName, so a primitive, its
        // boxed form and the package-qualified java.lang.Long all end at the same C# keyword.
        foreach ((string java, string csharp) in new[]
        {
            ("int", "int"), ("Integer", "int"), ("long", "long"), ("java.lang.Long", "long"), ("boolean", "bool"), ("Boolean", "bool"),
            ("char", "char"), ("Character", "char"), ("double", "double"), ("float", "float"), ("String", "string"), ("Object", "object"),
            ("BigDecimal", "decimal"),
        })
            Assert.Equal(csharp, DataTypeHelperClass.GetTargetTypeName(DataTypeHelperClass.GetUnderlyingType(java)));
        Assert.False(DataTypeHelperClass.IsPrimitiveDataType("List<Integer>"));
        Assert.False(DataTypeHelperClass.IsPrimitiveDataType("int[]"));
    }
}
