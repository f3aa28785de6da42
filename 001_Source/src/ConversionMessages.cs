/*
 * Builds the status strings shown around a conversion: a fixed in-progress text, a cancel text
 * that names ConversionState.CurrentFile when one is set, and a completion summary.
 */
using System;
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
internal static class ConversionMessages
{
	public static string ConversionInProgressMessage
	{
		get
		{
			return "Code is being converted - please wait ...";
		}
	}

	public static string ConversionCancelledMessage
	{
		get
		{
			if (ConversionState.CurrentFile != null)
			{
				return "The conversion was cancelled (while processing file: " + ConversionState.CurrentFile + ").";
			}

			return "The conversion was cancelled.";
		}
	}

	/// <summary>
	/// startTickCount must come from Environment.TickCount at the start; elapsed milliseconds are
	/// divided by 1000 and rounded down, so 800 ms omits the duration, 1500 ms gives "1 second" and
	/// 2500 ms gives "2 seconds". A lineCount of zero or less reports that nothing was converted.
	/// </summary>
	public static string GetConversionCompleteMessage(int startTickCount, int lineCount)
	{
		if (lineCount > 0)
		{
			// Round down.
			int DurationInSeconds = (Environment.TickCount - startTickCount) / 1000;

			if (DurationInSeconds == 0)
			{
				return "The conversion to " + Languages.TargetLanguageName + " is complete. " + AppCore.CurrentProductName + " converted " + lineCount.ToString() + " lines of code.";
			}
			else
			{
				return "The conversion to " + Languages.TargetLanguageName + " is complete. " + AppCore.CurrentProductName + " converted " + lineCount.ToString() + " lines of code in " + DurationInSeconds.ToString() + (DurationInSeconds > 1 ? " seconds" : " second") + ".";
			}
		}
		else
		{
			return "No lines of code were converted.";
		}
	}
}

} // End of namespace
