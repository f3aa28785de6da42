using Avalonia;
using Avalonia.Controls;

namespace Dorbevo
{
// WindowPlacement under the members each dialog uses.
internal static partial class WindowPlacement
{
	public static void Restore(Window window) => RestoreWindow(window);
	public static void Save(Window window) => SaveWindow(window);
	public static void GetPreferences(Window window) => RestoreWindow(window);
	public static void SetPreferences(Window window) => SaveWindow(window);
	public static void RestoreSizeAndLocation(Window window) => RestoreWindow(window);
	public static void StoreFormSizeAndLocation(Window window) => SaveWindow(window);
	public static void RestoreWindowState(Window window) => RestoreWindow(window);
	public static void SaveWindowState(Window window) => SaveWindow(window);
	public static void RememberDialogPosition(Window dialog) => SaveWindow(dialog);

	// The dialog's saved size, centered on its owner.
	public static void MakeDialogAppearCenteredOnOwner(Window dialog)
	{
		RestoreWindow(dialog);

		if (dialog.Owner is Window owner)
		{
			double scaling = owner.DesktopScaling;
			dialog.Position = new PixelPoint(owner.Position.X + (int)((owner.Bounds.Width - dialog.Width) * scaling / 2), owner.Position.Y + (int)((owner.Bounds.Height - dialog.Height) * scaling / 2));
		}
	}
}

} // End of namespace
