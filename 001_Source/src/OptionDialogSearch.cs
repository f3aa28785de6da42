using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.LogicalTree;
using System.Linq;

namespace Dorbevo;

// Finds a term in the texts an option dialog shows (labels, check boxes, buttons, headers, tabs) and the tab it is on.
internal static class OptionDialogSearch
{
    /// <summary>
    /// The first control whose text matches wins. The result is true even when tabIndex stays -1,
    /// which happens when the match is in no TabItem or its TabItem's parent isn't a TabControl.
    /// </summary>
    public static bool ContainsOption(string findTerm, Window optionsDialog, out int tabIndex)
    {
        tabIndex = -1;
        foreach (ILogical control in optionsDialog.GetLogicalDescendants())
        {
            if (StringExtensions.IndexOfIgnoreCase(ShownText(control) ?? "", findTerm) > -1)
            {
                // A match on a tab's own header selects that tab itself.
                TabItem tab = control as TabItem ?? control.GetLogicalAncestors().OfType<TabItem>().FirstOrDefault();
                if (tab?.Parent is TabControl tabs)
                    tabIndex = tabs.Items.IndexOf(tab);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// HeaderedContentControl must come before ContentControl because it derives from it. Otherwise
    /// a TabItem's header would never be read. Only string headers and content count here; nested
    /// controls are reached as descendants.
    /// </summary>
    private static string ShownText(ILogical control) => control switch
    {
        TextBlock textBlock => textBlock.Text,
        HeaderedContentControl headered => headered.Header as string,
        ContentControl content => content.Content as string,
        _ => null
    };

    public static bool Copyright_LorriVik_g2451(string findTerm, Window optionsDialog, out int tabIndex) => ContainsOption(findTerm, optionsDialog, out tabIndex);
}
