/*
 * Checks the Free Edition line limit, the notices added to converted output, which licence names
 * count as covering this converter, and how queued conversion messages are shown and counted. Each
 * test sets the static flags and fields it relies on, such as CodeInserter.LineLimitExceeded,
 * IsFileConversion, the cached line limit, the options and the message lists. It puts them back in
 * a finally block, so a failing assert leaves no state behind for the next test.
 */
using System.Reflection;
using System.Text;
using Sharp_Conversion_Logic;
using Xunit;

// The tests share static state (AppCore, CodeInserter, the options, the messages): run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JavaToCSharpLogic.Tests;

// The Free Edition line limit and notices, combined licences, and the texts of messages by kind.
public class LicenceAndMessagesRulesTests
{
    [Fact]
    public void LinesOverTheLimitOrATamperedLimitCountAsExceeded()
    {
        // The cached limit is a private static field, so it is reached by reflection, both to
        // plant a value and to write 0 back afterwards.
        FieldInfo cachedLimit = typeof(AppCore).GetField("cachedMaxLines", BindingFlags.NonPublic | BindingFlags.Static);
        // Cleared first, so the false check after 249 and 250 lines shows that only a call over
        // the limit raises the flag.
        CodeInserter.LineLimitExceeded = false;
        try
        {
            Assert.False(AppCore.ExceedsLineLimit(249));
            // The boundary is inclusive: 250 lines are allowed and 251 exceed it, and that
            // exceeding call also sets CodeInserter.LineLimitExceeded.
            Assert.False(AppCore.ExceedsLineLimit(250));
            Assert.False(CodeInserter.LineLimitExceeded);
            Assert.True(AppCore.ExceedsLineLimit(251));
            Assert.True(CodeInserter.LineLimitExceeded);

            // the limit as a tampered settings file would give it (the cache MaxLines fills from SettingsReader)
            cachedLimit.SetValue(null, 100000);
            // With 100000 cached in place of the expected limit, even a single line is reported as
            // exceeding it.
            Assert.True(AppCore.ExceedsLineLimit(1));
        }
        finally
        {
            cachedLimit.SetValue(null, 0);
            CodeInserter.LineLimitExceeded = false;
        }
    }

    [Fact]
    public void AFileGetsTheLimitNoticeOnTopAndASnippetOnlyTheClosingNotice()
    {
        try
        {
            // IsFileConversion selects the notices: a file gets the limit notice above its code
            // and the closing notice below it.
            CodeInserter.IsFileConversion = true;
            var file = new StringBuilder("class A {}");
            AppCore.AddFreeEditionNotices(file);
            string fileText = file.ToString();
            Assert.StartsWith("// " + new string('=', 100) + "\r\n// The Free Edition of Java to C# Converter limits conversion output to 250 lines per file.", fileText);
            Assert.EndsWith("// End of the allowed output for the Free Edition of Java to C# Converter.\r\n\r\n// To buy a Premium Edition license, visit our website:\r\n// "
                + ProductDetails.GetOrderPage(ConverterProduct.JavaToCSharpConverter) + "\r\n// " + new string('=', 100) + "\r\n", fileText);

            CodeInserter.IsFileConversion = false;
            var snippet = new StringBuilder("int i;");
            AppCore.AddFreeEditionNotices(snippet);
            // A snippet keeps its code first, then an empty line and the closing notice, with no
            // limit sentence; LineLimitNotice itself reads "per snippet" while IsFileConversion is
            // false.
            Assert.StartsWith("int i;\r\n\r\n// " + new string('=', 100) + "\r\n// End of the allowed output for the Free Edition", snippet.ToString());
            Assert.DoesNotContain("lines per", snippet.ToString());
            Assert.Contains("lines per snippet.", AppCore.LineLimitNotice);

            Assert.StartsWith("// " + new string('=', 100) + "\r\n// Produced by the Free Edition of Java to C# Converter.\r\n", AppCore.FreeEditionHeader);
        }
        finally
        {
            CodeInserter.IsFileConversion = false;
        }
    }

    [Fact]
    public void ACombinedLicenceCoversOnlyItsOwnProducts()
    {
        Assert.True(AppCore.IsCoveredByLicense("Java to C# Converter"));
        Assert.True(AppCore.IsCoveredByLicense("All Product Combo"));
        Assert.True(AppCore.IsCoveredByLicense("Java + C# Combo"));
        Assert.True(AppCore.IsCoveredByLicense("Java to VB Combo"));
        Assert.False(AppCore.IsCoveredByLicense("C# to Java Converter"));
        Assert.False(AppCore.IsCoveredByLicense("VB + C# Combo"));
        Assert.False(AppCore.IsCoveredByLicense("Java + C++ Combo"));
    }

    [Fact]
    public void MessagesAreDisplayedWithTheHeaderOfTheirKindAndCountedByKind()
    {
        OptionsSerializer.SetDefaults();
        Messages.Reset();
        Messages.Reset_line_conversion_messages();
        try
        {
            Messages.Add_message(ConversionNote.TypesWithinEnumsAreNotConverted);                  // a conversion note (task)
            Messages.Add_message(ConversionNote.MembersCannotBeNamedSameAsEnclosingType);          // a message (note)
            Messages.Add_message(ConversionNote.TypeFullNameNotEquivalentToJavaClassName);         // a message (warning)
            Messages.Add_message(ConversionNote.NoAttributeTargetInDotNet, "'field'");             // "..." takes the detail
            var display = new StringBuilder();
            Messages.Display_messages(display);

            // Each message becomes one comment line, in the order added, with the header of its
            // kind and a trailing colon; the split yields exactly four items, so no line break
            // follows the last line.
            Assert.Equal(new[]
            {
                "// JAVA TO C# CONVERTER TASK: Java to C# Converter does not convert types within enums:",
                "// JAVA TO C# CONVERTER NOTE: Members cannot have the same name as their enclosing type:",
                "// JAVA TO C# CONVERTER WARNING: The .NET Type.FullName property will not always yield results identical to the Java Class.getName method:",
                "// JAVA TO C# CONVERTER TASK: There is no attribute target in .NET corresponding to 'field':",
            }, display.ToString().Split("\r\n"));
            Assert.All(display.ToString().Split("\r\n"), line => Assert.True(Messages.Is_Converted_Line(line)));
            Messages.Retrieve_message_statistics(out int notes, out int warnings, out int tasks);
            // Both messages shown with the TASK header count as tasks, which gives one note, one
            // warning and two tasks.
            Assert.Equal((1, 1, 2), (notes, warnings, tasks));
        }
        finally
        {
            Messages.Reset();
            Messages.Reset_line_conversion_messages();
        }
    }
}
