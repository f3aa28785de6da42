using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Xunit;
using static JavaToCSharpDesktop.Tests.Ui;

namespace JavaToCSharpDesktop.Tests;

// The start opens winMain with its tabs, menus and toolbar, as the Free Edition, at the tab last used.
public class StartTests
{
    [AvaloniaFact]
    public void TheStartOpensTheMainWindowAsTheFreeEditionAtTheLastTab()
    {
        // Tab 1 is stored before the window opens, so SelectedIndex 1 shows the window read it
        // back.
        var window = OpenMainWindow(lastTab: 1);

        var tabs = window.FindControl<TabControl>("tabMain");
        Assert.Equal(2, tabs.ItemCount);
        Assert.Equal(1, tabs.SelectedIndex);
        Assert.Equal("Folder Converter", ((TabItem)tabs.Items[0]).Header);
        Assert.NotNull(window.FindControl<MenuItem>("mnuUpgrade"));
        Assert.NotNull(window.FindControl<Button>("tbConvert"));
        // The title names the Free Edition.
        Assert.EndsWith("Free Edition", window.Title);
        window.Close();
    }
}
