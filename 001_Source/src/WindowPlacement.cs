using System.Linq;
using Avalonia;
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
internal static partial class WindowPlacement
{
	private const string MainWindowStateKey = "main_window_state";
	// Whether the main window was maximized before it was minimized.

	private const string MaximizedBeforeMinimizedKey = "maximized_before_minimized";
	private const string MainWindowWidthKey = "main_window_width_avalonia";
	private const string MainWindowHeightKey = "main_window_height_avalonia";
	private const string MainWindowXKey = "main_window_x_avalonia";
	private const string MainWindowYKey = "main_window_y_avalonia";

	// Restore the MainWindow from the registry.
	public static void RestoreMainWindow(Window winMain)
	{
		string stateString = RegistryEditor.GetStringValue(MainWindowStateKey, "Normal");

		if (stateString == "Maximized")
		{
			winMain.WindowState = WindowState.Maximized;
			return;
		}
		else if (stateString == "Minimized")
		{
			if (RegistryEditor.GetBooleanValue(MaximizedBeforeMinimizedKey, false))
			{
				winMain.WindowState = WindowState.Maximized;
				return;
			}
		}

		int Width = RegistryEditor.GetIntegerValue(MainWindowWidthKey, 0);
		int Height = RegistryEditor.GetIntegerValue(MainWindowHeightKey, 0);

		// Make sure neither the saved width nor the saved height is smaller than the MinWidth and MinHeight, respectively.
		if (Width != 0 && Width >= winMain.MinWidth)
		{
			winMain.Width = Width;
		}

		if (Height != 0 && Height >= winMain.MinHeight)
		{
			winMain.Height = Height;
		}

		int X = RegistryEditor.GetIntegerValue(MainWindowXKey, 0);
		int Y = RegistryEditor.GetIntegerValue(MainWindowYKey, 0);

		if (X > 0 && Y > 0)
		{
			winMain.Position = new PixelPoint(X, Y);
		}
	}

	// Save the registry for the MainWindow.
	public static void SaveMainWindow(Window winMain, WindowState previousState, int Width, int height)
	{
		// Save the state of the window.
		RegistryEditor.PutStringValue(MainWindowStateKey, winMain.WindowState.ToString());

		if (winMain.WindowState == WindowState.Minimized)
		{
			RegistryEditor.PutBooleanValue(MaximizedBeforeMinimizedKey, previousState == WindowState.Maximized);

			RegistryEditor.PutIntegerValue(MainWindowWidthKey, Width);
			RegistryEditor.PutIntegerValue(MainWindowHeightKey, height);
		}
		else if (winMain.WindowState == WindowState.Normal)
		{
			// Save the size and location only if the window isn't maximized or minimized.
			RegistryEditor.PutIntegerValue(MainWindowWidthKey, (int)winMain.Width);
			RegistryEditor.PutIntegerValue(MainWindowHeightKey, (int)winMain.Height);
			RegistryEditor.PutIntegerValue(MainWindowXKey, winMain.Position.X);
			RegistryEditor.PutIntegerValue(MainWindowYKey, winMain.Position.Y);
		}
	}

	private static string WidthKey(Window window)
	{
		return RegistryKeyNames.FromText(window.Title) + "_avalonia_width";
	}

	private static string HeightKey(Window window)
	{
		return RegistryKeyNames.FromText(window.Title) + "_avalonia_height";
	}

	private static string XKey(Window window)
	{
		return RegistryKeyNames.FromText(window.Title) + "_avalonia_x";
	}

	private static string YKey(Window window)
	{
		return RegistryKeyNames.FromText(window.Title) + "_avalonia_y";
	}

	// Restore the size and location of a window.
	public static void RestoreWindow(Window window)
	{
		int Width = RegistryEditor.GetIntegerValue(WidthKey(window), 0);

		if (Width > window.Width)
		{
			window.Width = Width;
		}

		int Height = RegistryEditor.GetIntegerValue(HeightKey(window), 0);

		if (Height > window.Height)
		{
			window.Height = Height;
		}

		int X = RegistryEditor.GetIntegerValue(XKey(window), 0);
		int Y = RegistryEditor.GetIntegerValue(YKey(window), 0);

		if (X > 0 && Y > 0)
		{
			window.Position = new PixelPoint(X, Y);
		}
	}

	// Save the size and location of a window.
	public static void SaveWindow(Window window)
	{
		if (window.WindowState == WindowState.Normal)
		{
			// Save the size and location.
			RegistryEditor.PutIntegerValue(WidthKey(window), (int)window.Width);
			RegistryEditor.PutIntegerValue(HeightKey(window), (int)window.Height);
			RegistryEditor.PutIntegerValue(XKey(window), window.Position.X);
			RegistryEditor.PutIntegerValue(YKey(window), window.Position.Y);
		}
	}
}

} // End of namespace
