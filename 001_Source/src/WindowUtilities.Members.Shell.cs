using Avalonia.Controls;

namespace Dorbevo
{
// Synchronized scrolling under the names winMain and winCompareSynced call it by.
internal static partial class WindowUtilities
{
	public static void Scroll(ScrollViewer sv, ScrollViewer target) => SyncScrollPosition(sv, target);
	public static void ScrollTextBoxes(ScrollViewer sv, ScrollViewer target) => SyncScrollPosition(sv, target);
}

} // End of namespace
