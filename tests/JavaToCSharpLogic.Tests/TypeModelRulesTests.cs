using JavaToCSharpLogic;
using Source.Convert;
using Xunit;

namespace JavaToCSharpLogic.Tests;

// Issue 7: what the information passes record in the declaration registry, and the Java-to-C# type names.
public class TypeModelRulesTests
{
    private const string Java = "package p;\n\npublic class Box {\n    static class Inner {\n        int x;\n    }\n    enum Color { RED, GREEN }\n    int Box() { return 0; }\n    public int get(int key) { return key; }\n}\n";

    private static DeclarationRegistry RunInformationPasses()
    {
        OptionsSerializer.SetDefaults();
        ApplicationLifecycle.Reset();
        string code = PassConverter.Convert(Java, out _, true, false, "Box.java", false);
        bool hasTopLevelStatements = PassConverter.HasTopLevelStatements(code);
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

        Assert.Equal("p.Box", box._g1459);
        Assert.True(box._g1460("Inner"));
        Assert.Equal("p.Box.Inner", inner._g1459);
        Assert.Same(inner, registry._g1614("p.Box.Inner"));
        Assert.Equal((_g160.EnumType, "p.Box.Color"), (color.Copyright_LorriVik_g1396, color._g1459));
        Assert.True(color._g2427);                    // stays an enum
        Assert.False(box._g2427);
    }

    [Fact]
    public void AMemberNamedLikeItsEnclosingTypeIsRecordedAsThatConflict()
    {
        DeclarationRegistry registry = RunInformationPasses();
        Assert.Equal(ResolverResultType.MemberSameNameAsEnclosingType, registry._g1683("Box").AccessMemberKind);
        Assert.Equal(ResolverResultType.None, registry._g1683("get").AccessMemberKind);
    }

    [Fact]
    public void JavaPrimitiveAndBoxedTypesMapToTheCSharpTypes()
    {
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
