/*
 * Shows messages from the view model passed to the constructor and lets the user close the window
 * or save them as text. Opening and closing the window pass it to Compatibility calls, and saving
 * asks for a file name before writing one block per message.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Platform.Storage;
using AvaloniaMVVM.ViewModels;
using System;
using System.Collections.Generic;
using System.Text;
using FileDialogHelper = DorbevoControl.Copyright_LorriVik;

namespace Dorbevo
{
	partial class winRemainingMessages : Window
	{
		readonly MessagesViewModel _viewModel;
		public winRemainingMessages() : base()
		{
			InitializeComponent();
		}

		public winRemainingMessages(MessagesViewModel vm) : this()
		{
			_viewModel = vm;
			grdMessages.DataContext = vm;
		}

		protected override void OnOpened(EventArgs e)  // FormLoad
		{
			base.OnOpened(e);

			// Returns early in the Avalonia designer, so the Compatibility call runs only at run
			// time.
			if (Design.IsDesignMode)
				return;
			Compatibility.RestoreSizeAndLocation(this);
		}  // end FormLoad

		protected override void OnClosing(WindowClosingEventArgs e)  // FormClosing
		{
			base.OnClosing(e);

			Compatibility.StoreFormSizeAndLocation(this);
		}  // end FormClosing

		private void cmdClose_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private async void cmdOutputToFile_Click(object sender, RoutedEventArgs e)
		{
			List<FilePickerFileType> fileTypes =
			[
				new("Log Files")
				{
					Patterns = ["*.txt"]
				},
				new("All Files")
				{
					Patterns = ["*.*"]
				}
			];
			string strFileName = await FileDialogHelper.GetSaveFileName("Save Conversion Messages", fileTypes, "txt", "", "", this);
			// A zero-length name writes nothing.
			if (strFileName.Length > 0)
			{
				string str = "";
				foreach (Message msg in _viewModel._messageList)
				{
					// Each message adds File, Line and Message lines and a dashed separator line,
					// all ending in CRLF.
					str += "File: " + msg._file + "\r\nLine: " + msg._lineNumber + "\r\nMessage: " + msg._lineText + "\r\n--------------------------------------------------------------------------------------\r\n";
				}
				// Replaces any existing file with this text.
				System.IO.File.WriteAllText(strFileName, str, Encoding.UTF8);
			}
		}
	}
}
