using Sharp_Conversion_Logic;
using Xunit;

namespace JavaToCSharpLogic.Tests;

// The Free Edition texts and the line limit that ship with the library.
public class EditionAndMessagesTests
{
    [Fact]
    public void TheFreeEditionNoticesDecodeToTheirTexts()
    {
        Assert.Equal("Free Edition", EncodedStrings.FreeEdition());
        Assert.Equal("limits conversion output", EncodedStrings.IsLimited());
        Assert.Equal("lines per snippet", EncodedStrings.LinesPerSnippet());
        Assert.Equal("lines per file", EncodedStrings.LinesPerFile());
        Assert.Equal("kill_switch", EncodedStrings.Get_string_09());
    }

    [Fact]
    public void TheShippedSettingsHoldTheLineLimitOf250()
    {
        Assert.Equal("250", SettingsReader.ReadValue(SettingsReader.Decode("utili.ybtime")));
    }
}
