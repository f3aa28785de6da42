/*
 * Pairs each source-language file under a source folder with the path its converted file would
 * have under a target folder, then shows both lists side by side in a synced compare dialog owned
 * by the main window. CollectFilePairs fills the two caller-owned lists and reports a missing
 * folder or an empty search through info boxes. CompareSources opens the dialog only when at least
 * one original file was found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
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
internal static class SourceComparer
{
	public static async Task CompareSources(string sourceFolder, string targetFolder)
	{
		List<string> originalFiles = new List<string>();
		List<string> convertedFiles = new List<string>();

		await CollectFilePairs(sourceFolder, targetFolder, originalFiles, convertedFiles);

		if (originalFiles.Count > 0)
		{
			await new winCompareSynced(originalFiles, convertedFiles).ShowDialog(AppWindows.MainWindow);
		}
	}

	// Collect the original source files and the names of the files they were converted to, so the user can view them side by side.
	private static async Task CollectFilePairs(string sourceFolder, string targetFolder, List<string> originalFiles, List<string> convertedFiles)
	{
		if (!Directory.Exists(sourceFolder))
		{
			await AppWindows.ShowInfo("The path " + sourceFolder + " was not found.");
			return;
		}

		if (!Directory.Exists(targetFolder))
		{
			await AppWindows.ShowInfo("The path " + targetFolder + " was not found.");
			return;
		}

		FileSearch.FindFiles(sourceFolder, "*" + Languages.SourceFileExtension, originalFiles);

		if (originalFiles.Count == 0)
		{
			await AppWindows.ShowInfo("The path " + sourceFolder + " did not contain any original source code files.");
			return;
		}

		for (int i = 0; i < originalFiles.Count; i++)
		{
			// Replace the source folder with the target folder.
			int location = StringFunctions.IndexOf(originalFiles[i], sourceFolder);

			if (location > -1)
			{
				// Swaps the source-folder part for the target folder, then the extension. For
				// example, with folders "/in" and "/out" and extensions ".a" and ".b",
				// "/in/sub/X.a" becomes "/out/sub/X.b". The extension step trims as many
				// characters as the source extension has.
				var ConvertedFilename = StringFunctions.ReplaceRange(originalFiles[i], location, sourceFolder.Length, targetFolder);
				ConvertedFilename = ConvertedFilename.Substring(0, ConvertedFilename.Length - Languages.SourceFileExtension.Length) + Languages.TargetFileExtension;
				convertedFiles.Add(ConvertedFilename);
			}
		}
	}
}

} // End of namespace
