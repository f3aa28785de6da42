/*
 * Entry point of the console converter. Main initializes, converts when arguments were given, and
 * enters the interactive prompt when there were no arguments or the KeepConsoleOpen option is set.
 * PerformCommandLineConversion takes a source and a target, optionally followed by an imported
 * options file, and converts either a whole folder or a single file.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace JavaToCSharpConsole
{
    internal class Program
    {
        private static async Task Main(string[] args)
        {
            DebugLog.Write("+ Main method");

            if (!await ConsoleCommon.InitializeConsoleApp(args))
                return;

            if (args.Length != 0)
                await PerformCommandLineConversion(args);
            else
                Console.WriteLine("Called without arguments");

            DebugLog.Write("- Main method");

            if (Options.General.KeepConsoleOpen || args.Length == 0)
                await ConsoleCommon.ConsoleLoop();
        }

        public static async Task PerformCommandLineConversion(string[] args)
        {
            // An imported .opt argument is last and isn't counted. Both 'src dst x.opt' and 'src
            // dst' give 2.
            var argumentCount = ConsoleCommon._importedOptions ? args.Length - 1 : args.Length;

            if (argumentCount == 2)
            {
                // The folder check comes first. A path that is neither a folder nor a file only
                // gets a message.
                if (Directory.Exists(args[0].Trim()))
                {
                    var sourceFolder = Path.GetFullPath(args[0].Trim());
                    var targetFolder = Path.GetFullPath(args[1].Trim());
                    await FolderConversion.ConvertFolderAsync(sourceFolder, targetFolder, true, false);
                }
                else if (File.Exists(args[0].Trim()))
                {
                    var sourceFile = Path.GetFullPath(args[0].Trim());
                    var targetFile = Path.GetFullPath(args[1].Trim());
                    Folders.LastSourceFolder = Path.GetDirectoryName(sourceFile);
                    FileHelper.ReadSourceFile(sourceFile, out var sourceCode);
                    var result = await SnippetConversion.ConvertSnippetAsync(sourceCode, Path.GetFileName(sourceFile), false);
                    // When the conversion yields empty code, such as after an exit request,
                    // neither the target nor the helper files are written.
                    if (result.ConvertedCode.Length > 0)
                    {
                        SnippetConversion.SaveResult(targetFile, result.ConvertedCode);
                        // The helper files go into the target file's folder, using the same
                        // byte-order-mark setting as the converted file.
                        DorbevoCopyright.SaveHelperFiles(Path.GetDirectoryName(targetFile), new UTF8Encoding(SettingsStore.UseByteOrderMark));
                    }
                }
                else
                {
                    Console.WriteLine("The first argument should be a folder or a file.");
                }
            }
            else
            {
                Console.WriteLine("Expected 2 or 3 arguments.");
            }
        }
    }
}
