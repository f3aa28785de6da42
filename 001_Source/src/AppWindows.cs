/*
 * Central helpers for the app's windows. It holds the main window reference, maps a configuration
 * option name to a new window, and shows modal info, error, exception and yes/no message boxes.
 * The overloads without an owner parent their dialog to the stored main window. Until MainWindow
 * has been set they do nothing, or answer no, so that setter must run before they are useful.
 * Every dialog helper awaits ShowDialog, so callers resume only after the box closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.LogicalTree;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Platform;
using Avalonia.Platform.Storage;
using Avalonia.Threading;
using Avalonia.VisualTree;

namespace Dorbevo
{
internal static partial class AppWindows
{
	/// <summary>
	/// Backing field for MainWindow; the owner-less ShowInfo and AskYesNo read it directly and
	/// return early when it is null.
	/// </summary>
	private static winMain PrivateWindow;

	public static winMain MainWindow
	{
		get
		{
			return PrivateWindow;
		}
		set
		{
			PrivateWindow = value;
		}
	}

	/// <summary>
	/// Returns a new window that has not been shown yet, chosen by exact match on the option name;
	/// an unmatched name yields null, so callers must check. tabIndex is forwarded only to the
	/// naming-convention and white-space windows, letting them open on a chosen tab.
	/// </summary>
	public static Window GetConfigWindow(string option, int tabIndex = -1)
	{
		// The options are: Custom String Replacements, Additions and Omissions, Type and Member Replacements, Naming Conventions, White Space Formatting Options, Conversion Message Options, Omit Types from Conversion, Miscellaneous Options, and Java Class Library to .NET Options.

		if (option == "Custom String Replacements")
		{
			return new winCustomStringReplacements();
		}
		else if (option == "Additions and Omissions")
		{
			return new winAdditionsAndOmissions();
		}
		else if (option == "Type and Member Replacements")
		{
			return new winTypeAndMemberReplacements();
		}
		else if (option == "Naming Conventions")
		{
			return new winNamingConventions(tabIndex);
		}
		else if (option == "White Space Formatting Options")
		{
			return new winWhiteSpaceFormatting(tabIndex);
		}
		else if (option == "Conversion Message Options")
		{
			return new winMessageActivation();
		}
		else if (option == "Omit Types from Conversion")
		{
			string Description = "Any type entered here will be omitted from most conversion logic. You would normally enter library type names here to prevent the default conversion of objects of those types.";
			// The list editor starts from the default bypass types, copied into a new list by
			// ToList.
			return new winSimpleStringList(new SimpleStringListInfo(StringListType.BypassTypes, "Omit Types from Conversion", "Omit the following types from conversion", ConversionDefaults.DefaultBypassTypes.ToList(), Description, "Add Type to Omit", "Fully qualified type"));
		}
		else if (option == "Miscellaneous Options")
		{
			return new winMiscOptions();
		}
		else if (option == "Java Class Library to .NET Options")
		{
			return new winJavaToDotNetOptions();
		}

		// Shouldn't get here
		return null;
	}

	public static async Task ShowInfo(Window owner, string message)
	{
		await new winMessageBoxSimple(message, WindowUtilities.LoadImage("icons8-info-48.png")).ShowDialog(owner);
	}

	public static async Task ShowInfo(string message)
	{
		if (PrivateWindow == null)
		{
			return;
		}

		await new winMessageBoxSimple(message, WindowUtilities.LoadImage("icons8-info-48.png")).ShowDialog(PrivateWindow);
	}

	public static async Task ShowError(Window owner, string message)
	{
		await new winMessageBoxSimple(message, WindowUtilities.LoadImage("icons8-cancel-48.png")).ShowDialog(owner);
	}

	public static async Task ShowException(Window owner, Exception e, string startupSequence)
	{
		// Builds the text shown to the user; the same text plus the whole exception, including its
		// stack trace through ToString, is written to the trace file, replacing what was there.
		string ExceptionString = "Build date: " + AppCore.BuildDate.ToString();

		ExceptionString += "\r\n\r\nException: " + (e == null ? "null" : e.Message);

		if (startupSequence.Length > 0)
		{
			ExceptionString += "\r\n\r\nStartup sequence:\r\n" + startupSequence;
		}
		System.IO.File.WriteAllText(Program.TraceFile, ExceptionString + "\r\n\r\n" + e); // the last trace, for the Diagnostics window

		await new winMessageBoxSimple(ExceptionString, WindowUtilities.LoadImage("icons8-cancel-48.png")).ShowDialog(owner);
	}

	public static async Task<bool> AskYesNo(Window owner, string message)
	{
		var messageBox = new winMessageBoxYesNo(message, true);
		await messageBox.ShowDialog(owner);
		// Read after ShowDialog completes, so it reflects the button the user chose when the box
		// closed.
		return messageBox._answeredYes;
	}

	public static async Task<bool> AskYesNo(string message)
	{
		if (PrivateWindow == null)
		{
			return false;
		}

		var messageBox = new winMessageBoxYesNo(message, true);
		await messageBox.ShowDialog(PrivateWindow);
		return messageBox._answeredYes;
	}
}

} // End of namespace
