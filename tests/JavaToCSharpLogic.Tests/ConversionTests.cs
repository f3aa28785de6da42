/*
 * Runs Java classes and snippets through PassConverter.Convert and checks the C# lines produced.
 * Lines trims every line, so most checks ignore indentation; only the indentation test splits the
 * output itself. IndexOf finds an expected line and, when it is missing, fails with the whole
 * output. NextCode steps over blank lines. Static state the tests change, namely Options.Instance
 * and AppCore.CancelRequested, is set back after use.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;


namespace JavaToCSharpLogic.Tests;

// The passes in order behind PassConverter.Convert (first pass, information passes, main pass, final pass).
public class ConversionTests
{
    /// <summary>
    /// One source that covers a package, imports, a generic field, a constructor, a for-each loop,
    /// an anonymous inner class and a nested enum.
    /// </summary>
    private const string Shapes = @"package com.example.shapes;

import java.util.ArrayList;
import java.util.List;

public class Shapes {
    private final List<String> names = new ArrayList<String>();
    private int count;

    public Shapes(int count) {
        this.count = count;
    }

    public int total() {
        int sum = 0;
        for (String name : names) {
            sum += name.length();
        }
        return sum;
    }

    public void run() {
        Runnable r = new Runnable() {
            public void run() {
                System.out.println(""hi"");
            }
        };
        r.run();
    }

    enum Color { RED, GREEN }
}
";

    /// <summary>
    /// Trims both ends of each line, so the checks compare code without indentation.
    /// </summary>
    private static string[] Lines(string code) => code.Replace("\r\n", "\n").Split('\n').Select(line => line.Trim()).ToArray();

    private static int IndexOf(string[] lines, string line, int start = 0)
    {
        // Array.IndexOf gives -1 when the line is missing after start, which fails here with the
        // full output in the message.
        int index = Array.IndexOf(lines, line, start);
        Assert.True(index > -1, "missing line: " + line + "\n" + string.Join("\n", lines));
        return index;
    }

    /// <summary>
    /// Index of the next non-empty line after index, or lines.Length when there is none; for ["a",
    /// "", "b"] and index 0 it gives 2.
    /// </summary>
    private static int NextCode(string[] lines, int index)
    {
        while (++index < lines.Length && lines[index].Length == 0)
        {
        }
        return index;
    }

    /// <summary>
    /// BigClass(n) has n field lines plus its header and closing brace, so n + 2 lines.
    /// </summary>
    private static string BigClass(int fieldCount)
    {
        StringBuilder source = new StringBuilder("public class Big {\n");
        for (int i = 0; i < fieldCount; i++)
            source.Append("    private int f" + i + " = " + i + ";\n");
        return source.Append("}\n").ToString();
    }

    [Fact]
    public void AClassConvertsToItsCSharpStructure()
    {
        // With this option off, the mapped library types are written with their namespaces; it is
        // turned back on right after the conversion.
        Options.Instance.AddUsingStatementsToMinimizeNamespaceReferences = false; // the library types keep their namespaces
        string[] lines = Lines(PassConverter.Convert(Shapes, false, "Shapes.java"));
        Options.Instance.AddUsingStatementsToMinimizeNamespaceReferences = true;

        // package -> namespace around the class; the imports of mapped library types go, their uses are qualified
        Assert.Equal("namespace com.example.shapes", lines[0]);
        Assert.Equal("{", lines[1]);
        // With the option off, no using lines are added and the imports are gone.
        Assert.DoesNotContain(lines, line => line.StartsWith("import ") || line.StartsWith("using "));
        int header = IndexOf(lines, "public class Shapes");
        Assert.Equal("{", lines[header + 1]);
        // \w+ accepts whatever type the element is mapped to.
        Assert.Matches(@"^private readonly System\.Collections\.Generic\.IList<\w+> names = new System\.Collections\.Generic\.List<\w+>\(\);$", lines[header + 2]);
        Assert.Equal("private int count;", lines[header + 3]);

        int constructor = IndexOf(lines, "public Shapes(int count)");
        Assert.Equal(new[] { "{", "this.count = count;", "}" }, lines.Skip(constructor + 1).Take(3));

        // A public method becomes virtual.
        int total = IndexOf(lines, "public virtual int total()");
        // total + 2 skips the method's opening brace.
        Assert.Equal("int sum = 0;", lines[total + 2]);
        Assert.Matches(@"^foreach \(\w+ name in names\)$", lines[total + 3]);
        // The first "}" after the foreach closes the loop, so the next line is the return.
        Assert.Equal("return sum;", lines[IndexOf(lines, "}", total + 4) + 1]);

        // the anonymous inner class: its creation becomes an instantiation, its body a nested class after the method
        int run = IndexOf(lines, "public virtual void run()");
        // From the line after the header ("{"), NextCode finds the method's first statement.
        int creation = NextCode(lines, run + 1);
        Assert.EndsWith(" r = new RunnableAnonymousInnerClass(this);", lines[creation]);
        Assert.Equal("r.run();", lines[NextCode(lines, creation)]);
        Assert.Equal("}", lines[NextCode(lines, NextCode(lines, creation))]);
        // The search starts at run, so the nested class is found after the method.
        int nested = IndexOf(lines, "private class RunnableAnonymousInnerClass : System.Threading.ThreadStart", run);
        // Eight lines: the brace, the outer-instance field, a blank line, the constructor that
        // stores it, and a blank line.
        Assert.Equal(new[] { "{", "private readonly Shapes outerInstance;", "", "public RunnableAnonymousInnerClass(Shapes outerInstance)", "{", "this.outerInstance = outerInstance;", "}", "" },
            lines.Skip(nested + 1).Take(8));
        Assert.Equal("public void run()", lines[nested + 9]);
        Assert.Equal("{", lines[nested + 10]);
        Assert.Equal("}", lines[nested + 12]);
        Assert.Equal("}", lines[nested + 13]);

        // the nested enum: package access becomes internal, one member a line, its own closing brace
        int enumHeader = IndexOf(lines, "internal enum Color", nested);
        // Skip with no Take runs to the end of the output: the enum's closing brace, the class's
        // closing brace, a blank line, then the namespace's closing brace.
        Assert.Equal(new[] { "{", "RED,", "GREEN", "}", "}", "", "}" }, lines.Skip(enumHeader + 1));

        // No line is a comment, so nothing was commented out as unconvertible.
        Assert.DoesNotContain(lines, line => line.StartsWith("//"));
        // Every opening brace line has a closing one.
        Assert.Equal(lines.Count(line => line == "{"), lines.Count(line => line == "}"));
    }

    [Fact]
    public void ByDefaultTheLibraryTypesKeepShortNames()
    {
        // With the default options, using lines are added and the types keep their short names.
        string[] lines = Lines(PassConverter.Convert(Shapes, false, "Shapes.java"));
        string[] usings = lines.TakeWhile(line => line.StartsWith("using ")).ToArray();
        Assert.Equal(new[] { "using System;", "using System.Collections.Generic;", "using System.Threading;" }, usings); // in order, as in the samples
        // usings.Length - 1 is the last using line; NextCode skips the blank line after it.
        Assert.Equal("namespace com.example.shapes", lines[NextCode(lines, usings.Length - 1)]);
        Assert.Contains(lines, line => Regex.IsMatch(line, @"^private readonly IList<\w+> names = new List<\w+>\(\);$"));
    }

    [Fact]
    public void ASnippetOfStatementsConverts()
    {
        // Top-level statements with no class, converted in snippet mode.
        string snippet = "int total = 0;\nfor (int i = 0; i < 10; i++) {\n    total += i;\n}\nfinal int limit = 5;\nsynchronized (this) {\n    total++;\n}\n";
        Assert.True(PassConverter.HasTopLevelStatements(snippet));

        string[] lines = Lines(PassConverter.Convert(snippet, true, ""));

        // final is dropped from the local, and synchronized becomes lock.
        Assert.Equal(new[] { "int total = 0;", "for (int i = 0; i < 10; i++)", "{", "total += i;", "}", "int limit = 5;", "lock (this)", "{", "total++;", "}" }, lines);
    }

    [Fact]
    public void ConstructsThatCannotBeConvertedAreCommentedOutWithTheirNote()
    {
        // A local class and a System.loadLibrary call, two constructs that are not converted.
        string source = "public class Unc {\n    public void go() {\n        class Local {\n            int x;\n        }\n        System.loadLibrary(\"native\");\n    }\n}\n";

        string[] lines = Lines(PassConverter.Convert(source, false, "Unc.java"));

        // a note is the comment header of its kind followed by its text
        int note = IndexOf(lines, "// JAVA TO C# CONVERTER TASK: Local classes are not converted by Java to C# Converter:");
        Assert.Equal(new[] { "//class Local", "//{", "//int x;", "//}" }, lines.Skip(note + 1).Take(4));
        // The library note is matched by its start and its end only.
        int library = Array.FindIndex(lines, line => line.StartsWith("// JAVA TO C# CONVERTER") && line.EndsWith("The library is specified in the 'DllImport' attribute for C#:"));
        Assert.Equal("//System.loadLibrary(\"native\");", lines[library + 1]);
    }

    [Fact]
    public void AnEnumWithAConstructorAFieldAndAMethodBecomesAClass()
    {
        // An enum with a constructor, a field and a method, which cannot stay a C# enum.
        string source = "package p;\n\npublic class Anon2 {\n    enum Mode {\n        ON(1), OFF(0);\n        private final int v;\n        Mode(int v) {\n            this.v = v;\n        }\n        int value() {\n            return v;\n        }\n    }\n}\n";

        string[] lines = Lines(PassConverter.Convert(source, false, "Anon2.java"));

        int header = IndexOf(lines, "internal sealed class Mode");
        // Each constant is built from its name, its InnerEnum value, then its own argument.
        Assert.Equal(new[] { "{", "public static readonly Mode ON = new Mode(\"ON\", InnerEnum.ON, 1);", "public static readonly Mode OFF = new Mode(\"OFF\", InnerEnum.OFF, 0);" }, lines.Skip(header + 1).Take(3));
        int inner = IndexOf(lines, "public enum InnerEnum", header);
        Assert.Equal(new[] { "{", "ON,", "OFF", "}" }, lines.Skip(inner + 1).Take(4));
        IndexOf(lines, "private readonly int v;", inner);
        // The constructor takes name and innerEnum before the enum's own parameter.
        int constructor = IndexOf(lines, "internal Mode(string name, InnerEnum innerEnum, int v)", inner);
        Assert.Equal(new[] { "{", "this.v = v;" }, lines.Skip(constructor + 1).Take(2));
        IndexOf(lines, "internal int value()", constructor);
        // values() and valueOf(string) are generated after the constructor.
        IndexOf(lines, "public static Mode[] values()", constructor);
        IndexOf(lines, "public static Mode valueOf(string name)", constructor);
        Assert.Equal(lines.Count(line => line == "{"), lines.Count(line => line == "}"));
    }

    [Fact]
    public void ANestedClassWithPackageAccessIsInternal()
    {
        string[] lines = Lines(PassConverter.Convert("public class Outer {\n    class Inner {\n    }\n    private class Hidden {\n    }\n}\n", false, "Outer.java"));

        IndexOf(lines, "internal class Inner");
        IndexOf(lines, "private class Hidden");
    }

    [Fact]
    public void TheNamespaceContentsAreIndentedWithoutLeadingBlankLines()
    {
        // Split without trimming, so the tabs stay; the using lines and blank lines before the
        // namespace are skipped.
        string[] lines = PassConverter.Convert(Shapes, false, "Shapes.java").Replace("\r\n", "\n").Split('\n').SkipWhile(line => line.StartsWith("using ") || line.Length == 0).ToArray();

        Assert.Equal(new[] { "namespace com.example.shapes", "{", "\tpublic class Shapes", "\t{" }, lines.Take(4));
        // lines[4] is the names field, so lines[5] is count, two tabs in (namespace and class).
        Assert.Equal("\t\tprivate int count;", lines[5]);
    }

    [Fact]
    public void TheFreeEditionStopsOver250LinesWithItsBanner()
    {
        // The banner appears only in the Free Edition.
        Assert.True(AppCore.IsFreeEdition);

        // 302 lines: f200 is kept, f260 is cut, and fewer than 250 field lines remain.
        string over = PassConverter.Convert(BigClass(300), false, "Big.java");
        Assert.Contains("End of the allowed output for the Free Edition of Java to C# Converter.", over);
        Assert.Contains("private int f200 = 200;", over);
        Assert.DoesNotContain("private int f260 = 260;", over);
        Assert.True(Lines(over).Count(line => line.StartsWith("private int f")) < 250);

        // 202 lines stay under the limit: no banner, the last field is kept, and the output ends
        // with the class's brace.
        string under = PassConverter.Convert(BigClass(200), false, "Big.java");
        Assert.DoesNotContain("Free Edition", under);
        Assert.Contains("private int f199 = 199;", under);
        Assert.EndsWith("}", under);
    }

    [Fact]
    public void ACancelRequestStopsTheConversion()
    {
        // Set before Convert, the request makes it return an empty string.
        AppCore.CancelRequested = true;
        try
        {
            Assert.Equal("", PassConverter.Convert(Shapes, false, "Shapes.java"));
        }
        finally
        {
            // Reset in finally, so the conversion after it, and every later test, runs normally.
            AppCore.CancelRequested = false;
        }
        // With the request cleared, the same source converts again.
        Assert.Contains("public class Shapes", PassConverter.Convert(Shapes, false, "Shapes.java"));
    }
}
