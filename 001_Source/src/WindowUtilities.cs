/*
 * Window helpers that load bundled bitmaps from the app's resources, keep two scroll viewers at
 * the same relative vertical position, and search a control tree for visible option text.
 * ContainsOption recurses into tab pages and panels. It reports through tabIndex which tab of a
 * TabControl holds the match.
 */
using System;
using System.Linq;
using Avalonia.Controls;
using Avalonia.LogicalTree;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Platform;
using Avalonia.Platform.Storage;
using Avalonia.Threading;
using Avalonia.VisualTree;

namespace Dorbevo
{
internal static partial class WindowUtilities
{
	// Static helper to load a bitmap from the image assets.
	public static Bitmap LoadImage(string path)
	{
		return new Bitmap(AssetLoader.Open(new Uri("avares://AvaloniaImages/Images/" + path)));
	}

	public static void SyncScrollPosition(ScrollViewer sv, ScrollViewer target)
	{
		// The offset is taken as a fraction of the content height and applied to the target's
		// height. For example, 250 of 1000 gives 0.25, which puts a 2000-high target at 500, while
		// the target's horizontal offset is kept.
		double offsetPercent = sv.Offset.Y / sv.Extent.Height;

		target.Offset = new Avalonia.Vector(target.Offset.X, offsetPercent * target.Extent.Height);
	}

	public static bool ContainsOption(string option, Control container, out int tabIndex)
	{
		// This method also handles finding TabItems in a TabControl whose Header contains a passed argument.

		tabIndex = -1;

		foreach (Control control2 in container.GetLogicalDescendants())
		{
			if (control2 is Label || control2 is CheckBox || control2 is RadioButton)
			{
				// Get the content of the control.
				string ContentControlString;
				if (control2 is Label)
				{
					ContentControlString = ((Label)control2).Content?.ToString() ?? string.Empty;
				}
				else if (control2 is CheckBox)
				{
					ContentControlString = ((CheckBox)control2).Content?.ToString() ?? string.Empty;
				}
				else if (control2 is RadioButton)
				{
					ContentControlString = ((RadioButton)control2).Content?.ToString() ?? string.Empty;
				}
				else
				{
					break;
				}

				string trimmedContent = null;

				// Remove the _ character that specifies an access key.
				for (int i = 0; i < ContentControlString.Length; i++)
				{
					// Removes the first underscore whose next character is not also an underscore;
					// the Replace below then drops any underscores still left, so "_Match case"
					// becomes "Match case".
					if (ContentControlString[i] == '_')
					{
						if (i + 1 < ContentControlString.Length && ContentControlString[i + 1] == '_')
						{
							// An escaped underscore.
						}
						else
						{
							if (i == 0)

								trimmedContent = ContentControlString.Substring(i + 1);

							else

								trimmedContent = ContentControlString.Substring(0, i) + ContentControlString.Substring(i + 1);

							break;
						}
					}
				}

				if (trimmedContent == null)
				{
					trimmedContent = ContentControlString;
				}

				// Look for the option.
				trimmedContent = trimmedContent.Replace("_", "");
				if (StringFunctions.IndexOfText(trimmedContent, option) > -1)
				{
					return true;
				}
			}
			else if (control2 is TabControl)
			{
				TabControl CastedControl = (TabControl)control2;

				for (int i = 0; i < CastedControl.Items.Count; i++)
				{
					// A match in a tab's header, or anywhere inside that tab's content, returns
					// the tab's position in Items; any index found by the inner recursive call is
					// discarded.
					if (StringFunctions.IndexOfText(((TabItem)CastedControl.Items[i]).Header.ToString(), option) > -1)
					{
						tabIndex = i;

						return true;
					}

					int LoopVariable2;
					if (ContainsOption(option, (Control)CastedControl.Items[i], out LoopVariable2))
					{
						tabIndex = i;

						return true;
					}
				}
			}
			else if (control2 is Panel || control2 is StackPanel || control2 is DockPanel || control2 is Border)
			{
				if (ContainsOption(option, control2, out tabIndex))
				{
					return true;
				}
			}
		}

		return false;
	}
}

} // End of namespace
