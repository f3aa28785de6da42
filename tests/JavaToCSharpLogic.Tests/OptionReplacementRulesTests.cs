/*
 * Checks that replacements written into the options through DorbevoOptions change code: string
 * replacements before and after conversion, a type replacement applied to one line, and type and
 * member replacements inside a full PassConverter conversion. The options are static, so each test
 * starts from OptionsSerializer.SetDefaults and restores the defaults in finally.
 */
using System.Collections.Generic;
using DaldeLio;
using Xunit;

namespace JavaToCSharpLogic.Tests;

// Replacements set in the options change the code through the replacers.
public class OptionReplacementRulesTests
{
    [Fact]
    public void AStringReplacementChangesWholeWordsOfCodeButNotComments()
    {
        OptionsSerializer.SetDefaults();
        try
        {
            // The two entries carry different flags; the asserts show the first applied by the
            // pre-conversion pass and the second by the post-conversion pass.
            DorbevoOptions.SetStringReplacements(new List<StringReplacement>
            {
                new StringReplacement("Vector", "List", true, false, true, true, false, false, false),
                new StringReplacement("IList<", "List<", true, true, true, false, false, false, false),
            });
            string line = "Vector v = new Vector(); Vectors w;";
            // Only whole words change, so Vectors stays as it is, and the call returns true
            // because the line changed; the comment line below is left alone and returns false.
            Assert.True(CustomReplacements.ApplyPreConversionReplacements(ref line));
            Assert.Equal("List v = new List(); Vectors w;", line);
            string comment = "// Vector";
            Assert.False(CustomReplacements.ApplyPreConversionReplacements(ref comment));

            string converted = "IList<int> a;\r\nVector b;";
            CustomReplacements.ApplyPostConversionReplacements(ref converted);
            Assert.Equal("List<int> a;\r\nVector b;", converted);
        }
        finally
        {
            OptionsSerializer.SetDefaults();
        }
    }

    [Fact]
    public void ATypeReplacementReplacesTheTypeAndKeepsWildcardArguments()
    {
        OptionsSerializer.SetDefaults();
        try
        {
            // A key written with a wildcard argument matches any argument list, so Foo<String>
            // becomes Bar<String>, while Food is not a whole-word match.
            DorbevoOptions.SetTypeReplacements2(new Dictionary<string, string>
            {
                { "java.awt.Point", "System.Drawing.Point" },
                { "Foo<?>", "Bar<?>" },
            });
            string line = "java.awt.Point p = new java.awt.Point(1, 2); Foo<String> f; Food g;";
            CustomExternalTypeReplacer.Replace(ref line);
            Assert.Equal("System.Drawing.Point p = new System.Drawing.Point(1, 2); Bar<String> f; Food g;", line);
        }
        finally
        {
            OptionsSerializer.SetDefaults();
        }
    }

    [Fact]
    public void TheOptionsTypeAndMemberReplacementsChangeTheConvertedCode()
    {
        OptionsSerializer.SetDefaults();
        try
        {
            DorbevoOptions.SetTypeReplacements2(new Dictionary<string, string> { { "Foo", "Bar" } });
            // These are member replacements for Foo: getX becomes X, used without parentheses, and
            // create becomes Make with a 0 appended, so Foo.create(2) converts to Bar.Make(2, 0).
            DorbevoOptions.SetTypeReplacements(new Dictionary<string, List<TypeReplacement.Member>>
            {
                { "Foo", new List<TypeReplacement.Member>
                    {
                        new TypeReplacement.Member("getX", true, true, false, 0, "X", true, false, false, "", -1, false, ""),
                        new TypeReplacement.Member("create", false, true, false, 1, "Make", false, true, false, "Bar", -1, false, "a1, 0"),
                    } },
            });
            const string source = "public class Shop {\n    public int run(Foo foo, Other o) {\n        Foo other = Foo.create(2);\n        return foo.getX() + other.getX() + o.getX();\n    }\n}\n";
            string code = PassConverter.Convert(source, false, "Shop.java");
            Assert.Contains("public virtual int run(Bar foo, Other o)", code);
            Assert.Contains("Bar other = Bar.Make(2, 0);", code);
            // The member replacement follows the receiver's declared type: foo and other are
            // declared as Foo and change, while o is Other and keeps getX().
            Assert.Contains("return foo.X + other.X + o.getX();", code); // not another type's member of that name

            OptionsSerializer.SetDefaults(); // the next conversion keeps no replacement of the last one
            Assert.Contains("return foo.getX() + other.getX() + o.getX();", PassConverter.Convert(source, false, "Shop.java"));
        }
        finally
        {
            OptionsSerializer.SetDefaults();
        }
    }
}
