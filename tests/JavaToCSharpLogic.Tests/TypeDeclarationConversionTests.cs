using System;
using System.Linq;
using Xunit;


namespace JavaToCSharpLogic.Tests;

// Type declarations and expressions whose rules the converters hold, through the library's one entry point.
public class TypeDeclarationConversionTests
{
    // the converted lines, trimmed, without empty lines
    private static string[] Convert(string java, bool isSnippet = false) =>
        PassConverter.Convert(java, isSnippet, isSnippet ? "" : "Test.java").Split('\n').Select(line => line.Trim()).Where(line => line.Length > 0).ToArray();

    /// <summary>
    /// Finds the first line equal to expected[0] and requires the lines after it to match in order.
    /// A later occurrence of that first line is never tried.
    /// </summary>
    private static void AssertSequence(string[] lines, params string[] expected)
    {
        int start = Array.IndexOf(lines, expected[0]);
        // On a miss, the message carries the whole converted output so the failure can be read
        // without rerunning.
        Assert.True(start > -1, "missing: " + expected[0] + "\n" + string.Join("\n", lines));
        // If fewer lines remain than expected, Take returns a shorter array and the comparison
        // fails.
        Assert.Equal(expected, lines.Skip(start).Take(expected.Length).ToArray());
    }

    // enums (JavaEnumConverter): constants with a string argument or several arguments are members too (ClassifyClassLevelLine)

    [Fact]
    public void EnumConstantsWithStringOrSeveralArgumentsBecomeFields()
    {
        // Each converted constant passes its name as a string and its InnerEnum value ahead of the
        // Java arguments, e.g. ("MERCURY", InnerEnum.MERCURY, "Mercury", 1).
        string[] lines = Convert("public enum Planet {\n    MERCURY(\"Mercury\", 1), VENUS(\"Venus\", 2);\n    private final String label;\n    Planet(String label, int rank) {\n        this.label = label;\n    }\n}\n");
        AssertSequence(lines, "public sealed class Planet", "{", "public static readonly Planet MERCURY = new Planet(\"MERCURY\", InnerEnum.MERCURY, \"Mercury\", 1);", "public static readonly Planet VENUS = new Planet(\"VENUS\", InnerEnum.VENUS, \"Venus\", 2);");
        Assert.Contains("private readonly string label;", lines);
        // No constant may keep its Java call form.
        Assert.DoesNotContain(lines, line => line.Contains("MERCURY(\""));
    }

    // records: the header keeps its components as the C# record's primary constructor (the main pass's type header)

    [Fact]
    public void RecordHeaderKeepsItsComponents()
    {
        string[] lines = Convert("public record Laptop(String brand, int memory) implements Comparable<Laptop> {\n    public String lowerCaseBrand() {\n        return brand;\n    }\n}\n");
        // \S* lets any namespace qualifier stand before Comparable.
        Assert.Contains(lines, line => System.Text.RegularExpressions.Regex.IsMatch(line, @"^public record class Laptop\(string brand, int memory\) : \S*Comparable<Laptop>$"));
    }

    // pattern matching: a type pattern's variable (ConversionStepStatics.ConvertInstanceOf with the method's context) and arrow-form
    // case labels (SwitchConverter.FixLine in the first pass)

    [Fact]
    public void TypePatternsOfWrapperTypesAreUnwrapped()
    {
        string source = "void m(Object obj) {\n    if (obj instanceof Integer n) {\n    }\n    switch (obj) {\n        case Integer i -> System.out.println(i);\n        case String s -> {\n            System.out.println(s);\n        }\n        default -> System.out.println(0);\n    }\n}\n";
        string[] lines = Convert(source, true);
        Assert.Contains("if (obj is int n)", lines);
        // Each arrow arm becomes a label followed by break, and a block arm keeps its braces
        // between the label and the break.
        AssertSequence(lines, "case int i:", "Console.WriteLine(i);", "break;", "case string s:", "{", "Console.WriteLine(s);", "}", "break;", "default:", "Console.WriteLine(0);", "break;");
        // This assertion reads the untrimmed output, so it depends on "\r\n" line endings and tab
        // indentation. The case labels sit at the same depth as the switch.
        Assert.Contains("\tswitch (obj)\r\n\t{\r\n\tcase int i:\r\n\t\tConsole.WriteLine(i);", PassConverter.Convert(source, true, "")); // the labels at the switch's level
    }

    // switch expressions: the first pass (withinSwitchExpression) writes the C# form, "subject switch { pattern => value, ... }"
    [Fact]
    public void SwitchExpressionBecomesCSharpSwitchExpression()
    {
        // Comma-separated case values become an "or" pattern, default becomes "_", and the last
        // arm has no trailing comma.
        string[] lines = Convert("void m(Object obj, int x) {\n    String t = switch (x) {\n        case 1, 2 -> \"a\";\n        default -> \"b\";\n    };\n    String u = switch (obj) {\n        case Integer i -> \"i\";\n        case String s -> s;\n        default -> \"o\";\n    };\n}\n", true);
        AssertSequence(lines, "string t = x switch", "{", "1 or 2 => \"a\",", "_ => \"b\"", "};");
        AssertSequence(lines, "string u = obj switch", "{", "int i => \"i\",", "string s => s,", "_ => \"o\"", "};");
    }
}
