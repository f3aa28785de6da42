/*
 * Gives winRemainingMessages a save-file picker by passing every argument unchanged, in the same
 * order, to FilePickers.ShowSaveFileDialog and returning its string task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Platform.Storage;

namespace DorbevoControl
{
	// winRemainingMessages' name for the save picker of FileSystemHelper.cs.
	internal static class Copyright_LorriVik
	{
		public static Task<string> GetSaveFileName(string title, List<FilePickerFileType> fileTypes, string defaultExtension, string startFolderPath, string suggestedFileName, Window window) => FilePickers.ShowSaveFileDialog(title, fileTypes, defaultExtension, startFolderPath, suggestedFileName, window);
	}
}
