/*
 * Checks the static options. SetSomeOptions moves a spread of settings off their defaults, and
 * AssertDefaults checks the default values. The tests pass these settings through export with
 * OptionsText, through Parse, SetDefaults and Undo. Settings are reached through option objects,
 * through the string keys of AppCore.OptionsSettings, and, for replacements, through
 * DorbevoOptions, so the round trip covers each of these paths.
 */
using System.Collections.Generic;
using OptionDeclarations;
using Xunit;

namespace JavaToCSharpLogic.Tests;

// The options object, its defaults and the options file (.opt).
public class OptionsTests
{
    /// <summary>
    /// The values set here are the ones the import test checks back after a round trip, reached
    /// through the same access paths.
    /// </summary>
    private static void SetSomeOptions()
    {
        Options.MiscellaneousOptions.ConvertComplexEnumsToClasses = false;     // default true
        Options.Instance.ConvertJavaUUIDToSystemGuid = true;                   // default false
        Options.MiscellaneousOptions.DefaultNamespaceIfPackageMissing = "my.app";
        Options.StringOptions.UseTargetTypedNew = true;
        Options.StringOptions.StringConversionOption = MultilineStringConversion.RawStringLiteral;
        Options.JavaOptions.IgnoreImports = "org.junit.*; java.awt.Color";
        AppCore.OptionsSettings.WriteValue("tab_size", 2);                   // BaseOptions.TabSize (formatting)
        AppCore.OptionsSettings.WriteValue("indent_braces", true);           // BracesAndBrackets.IndentBraces
        // The second replacement has a multi-line find and all its later flags set; the import
        // brings it back first in the list.
        DorbevoOptions.SetStringReplacements(new List<StringReplacement>
        {
            new StringReplacement("Vector<", "List<", true, false, true, false, false, false, false),
            new StringReplacement("a\nb", "c", true, true, false, true, true, true, true),
        });
        DorbevoOptions.SetTypeReplacements2(new Dictionary<string, string> { { "java.awt.Point", "System.Drawing.Point" } });
        DorbevoOptions.SetTypeReplacements(new Dictionary<string, List<TypeReplacement.Member>>
        {
            { "java.awt.Point", new List<TypeReplacement.Member> { new TypeReplacement.Member("getX", true, true, false, 0, "X", true, false, false, "", -1, false, "") } },
        });
    }

    /// <summary>
    /// The import test checks the opposite values through these same names, so both lists of
    /// asserts must change together.
    /// </summary>
    private static void AssertDefaults()
    {
        Assert.True(Options._g2284._g2315);
        Assert.False(Options._g2284._g2325);
        Assert.Equal("", Options._g2284._g2297);
        Assert.False(Options.Style.UseTargetTypedNew);
        Assert.Equal(MultilineStringConversion.VerbatimString, Options.TextBlocks.Style);
        Assert.Equal(4, AppCore.OptionsSettings.ReadIntValue("tab_size", 4));
        Assert.False(Options.ImportSettings.IsIgnored("import org.junit.Test;"));
        Assert.Empty(ConversionOptions.CustomReplacements);
        Assert.Empty(DorbevoOptions.TypeReplacements);
        Assert.Empty(DorbevoOptions.TypeReplacements2);
    }

    [Fact]
    public void ExportThenImportGivesBackTheSameOptions()
    {
        OptionsSerializer.SetDefaults();
        SetSomeOptions();
        string exported = OptionsSerializer.OptionsText;
        Assert.Contains("<use_nullable_guid>true</use_nullable_guid>", exported);   // keys stay snake_case

        OptionsSerializer.SetDefaults();
        AssertDefaults();
        bool changed = false;
        // Parse returns true for accepted text and sets changed, because the imported values
        // differ from the defaults just restored.
        Assert.True(OptionsSerializer.Parse(exported, ref changed));
        Assert.True(changed);

        Assert.False(Options._g2284._g2315);
        Assert.True(Options._g2284._g2325);
        Assert.Equal("my.app", Options._g2284._g2297);
        Assert.True(Options.Style.UseTargetTypedNew);
        Assert.Equal(MultilineStringConversion.RawStringLiteral, Options.TextBlocks.Style);
        Assert.Equal(2, AppCore.OptionsSettings.ReadIntValue("tab_size", 4));
        Assert.True(AppCore.OptionsSettings.GetBoolSetting("indent_braces", false));
        // The ignore list is separated by semicolons: org.junit.* covers org.junit.Test,
        // java.awt.Color matches exactly, and java.awt.Point is not listed.
        Assert.True(Options.ImportSettings.IsIgnored("import org.junit.Test;"));
        Assert.True(Options.ImportSettings.IsIgnored("import java.awt.Color;"));
        Assert.False(Options.ImportSettings.IsIgnored("import java.awt.Point;"));
        Assert.Equal(2, ConversionOptions.CustomReplacements.Count);
        Assert.Equal("a\nb", ConversionOptions.CustomReplacements[0]._find);   // multi-line replacements first
        Assert.True(ConversionOptions.CustomReplacements[0]._postConversion && ConversionOptions.CustomReplacements[0]._regex);
        Assert.Equal("Vector<", ConversionOptions.CustomReplacements[1]._find);
        Assert.Equal("System.Drawing.Point", DorbevoOptions.TypeReplacements2["java.awt.Point"]);
        TypeReplacement.Member member = Assert.Single(DorbevoOptions.TypeReplacements["java.awt.Point"]);
        Assert.Equal(("getX", "X", -1), (member.OriginalName, member.ReplacementName, member.ArgumentBecomingInstanceMethod));
        // Exporting again gives identical text, so the round trip loses no setting.
        Assert.Equal(exported, OptionsSerializer.OptionsText);
        OptionsSerializer.SetDefaults();
    }

    [Fact]
    public void AMissingOrMalformedFileIsRefusedAndLeavesTheOptions()
    {
        OptionsSerializer.SetDefaults();
        Options.StringOptions.UseTargetTypedNew = true;
        // Null, empty text, and a document holding only a tab_size element are each refused.
        foreach (string text in new[] { null, "", "<settings><tab_size>2</tab_size></settings>" })
        {
            // changed starts as true, so the assert shows that Parse resets it on refusal, while
            // TranslationOptions.UseTargetTypedNew stays true.
            bool changed = true;
            Assert.False(OptionsSerializer.Parse(text, ref changed));
            Assert.False(changed);
            Assert.True(TranslationOptions.UseTargetTypedNew);
        }
        OptionsSerializer.SetDefaults();
    }

    [Fact]
    public void UndoAndResetRestoreTheDefaults()
    {
        OptionsSerializer.SetDefaults();
        SetSomeOptions();
        OptionsSerializer.SetDefaults();
        AssertDefaults();

        SetSomeOptions();
        // Undo brings back the same defaults as SetDefaults and leaves Options.AvoidStackOverflow
        // true.
        Options.Undo();
        AssertDefaults();
        Assert.True(Options.AvoidStackOverflow);
    }
}
