/*
 * A dialog that shows diagnostic text from three files and lets the user switch two recording
 * settings on or off. The constructor reads the trace file and, only if each setting is on, the
 * matching process or last-lines file. The two checkboxes enable or disable their label and text
 * box right away. The settings are written back and saved only by the Close button, which also
 * sets the result to OK.
 */
using System;
using System.IO;
using Avalonia.Interactivity;
using Avalonia.Media;

namespace Dorbevo
{
	internal partial class winDiagnostics : Avalonia.Controls.Window, IDialogResultWindow
	{
		/// <summary>
		/// Starts as Cancel, so closing the window any way other than the Close button reports
		/// Cancel and leaves the settings unchanged.
		/// </summary>
		public DialogResult DialogResult { get; private set; } = DialogResult.Cancel;

		public winDiagnostics()
		{
			InitializeComponent();

			// In the designer, stop once the controls exist, so no settings or files are read.
			if (Avalonia.Controls.Design.IsDesignMode)
				return;

			chkRecordLastLinesParsed.Content = "Record the last " + 50.ToString() + " lines of code parsed before cancelling conversion";
			lblLastLinesParsed.Content = "Last " + 50.ToString() + " lines of the last cancelled conversion";

			// The trace is shown whatever the two recording settings are.
			txtLastTrace.Text = LastTraceFileContents;

			// When a setting is off, its text box is left empty, not just disabled. Checking the
			// box later enables it but does not load the file.
			if (Program_Settings.recordConversionProcess)
			{
				chkRecordProcessByFileAndTime.IsChecked = true;
				txtLastConversionProcess.Text = ConversionProcessFileContents;
			}
			else
			{
				lblFilesProcessed.IsEnabled = false;
				txtLastConversionProcess.IsEnabled = false;
			}

			if (Program_Settings.recordLastFewLinesParsed)
			{
				chkRecordLastLinesParsed.IsChecked = true;
				txtLastCancelledConversionLinesParsed.Text = LastFewLinesFileContents;
			}
			else
			{
				lblLastLinesParsed.IsEnabled = false;
				txtLastCancelledConversionLinesParsed.IsEnabled = false;
			}
		}

		/// <summary>
		/// Yields the file's text, or an empty string if the file does not exist. It is read once,
		/// when the window opens.
		/// </summary>
		private static string LastFewLinesFileContents
		{
			get
			{
				if (File.Exists(Program.LastFewLinesFile))
				{
					FileUtilities.ReadFile(Program.LastFewLinesFile, out string contents);
					return contents;
				}
				return "";
			}
		}

		private static string ConversionProcessFileContents
		{
			get
			{
				if (File.Exists(Program.ConversionProcessFile))
				{
					FileUtilities.ReadFile(Program.ConversionProcessFile, out string contents);
					return contents;
				}
				return "";
			}
		}

		private static string LastTraceFileContents
		{
			get
			{
				if (File.Exists(Program.TraceFile))
				{
					FileUtilities.ReadFile(Program.TraceFile, out string contents);
					return contents;
				}
				return "";
			}
		}

		private void cmdClose_Click(object sender, RoutedEventArgs e)
		{
			// The checkbox states go into the settings and are saved to the history file together,
			// only here.
			Program_Settings.recordConversionProcess = chkRecordProcessByFileAndTime.IsChecked.Value;
			Program_Settings.recordLastFewLinesParsed = chkRecordLastLinesParsed.IsChecked.Value;
			winSettings.UpdateHistoryFile_Diagnostics(Program_Settings.recordConversionProcess, Program_Settings.recordLastFewLinesParsed);

			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Only changes what is enabled on screen. Program_Settings stays the same until Close is
		/// clicked.
		/// </summary>
		private void chkRecordProcessByFileAndTime_CheckedChanged(object sender, RoutedEventArgs e)
		{
			lblFilesProcessed.IsEnabled = chkRecordProcessByFileAndTime.IsChecked.Value;
			txtLastConversionProcess.IsEnabled = chkRecordProcessByFileAndTime.IsChecked.Value;
		}

		private void chkRecordLastLinesParsed_CheckedChanged(object sender, RoutedEventArgs e)
		{
			lblLastLinesParsed.IsEnabled = chkRecordLastLinesParsed.IsChecked.Value;
			txtLastCancelledConversionLinesParsed.IsEnabled = chkRecordLastLinesParsed.IsChecked.Value;
		}

		public async void cmdHelp_Click(object sender, RoutedEventArgs e)
		{
			// Opens the help window as a modal child of this window and awaits it. An async void
			// method is used because this is an event handler.
			await (new winHelp(Title,
				"These items are intended to provide information to Northwind Labs if a conversion " +
				"triggers an exception or is taking longer than expected." + "\n" + "\n" +
				"'Last trace' displays the contents of a diagnostic record written after an exception occurs." + "\n" + "\n" +
				"'Record processing by file before cancelling conversion' instructs the converter to make a record of the " +
				"files processed and the time taken for each process before you cancelled the conversion." + "\n" + "\n" +
				"'Record the last " + 50.ToString() + " lines of code parsed before cancelling conversion' " +
				"instructs the converter to make a record of the most recent lines parsed before you cancelled the conversion.")).ShowDialog(this);
		}
	}
}
