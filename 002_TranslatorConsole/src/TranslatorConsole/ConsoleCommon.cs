/*
 * Starts the console converter and runs its interactive prompt. InitializeConsoleApp loads server
 * data and the stored registration, and stops on a rejected user name or a required licence. It
 * then calls InitializeLicensedConsole, which reloads the saved options and, when the last of
 * several arguments ends in .opt, imports that options file. ConsoleLoop reads lines until exit or
 * end of input. Any other line is split into arguments, passed through InitializeLicensedConsole
 * again, and converted. _importedOptions is shared state: it is set during each initialization and
 * read by the conversion step to leave the options file out of its argument count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;

static class ConsoleCommon
{
    /// <summary>
    /// Set when the last of two or more arguments ends in .opt, before the import is attempted. It
    /// is reset at the start of every InitializeLicensedConsole, so a prompt command without an
    /// options file doesn't keep the previous command's value.
    /// </summary>
    public static bool _importedOptions { get; private set; }

    public static void SetPass(string pass)
    {
        Console.WriteLine(pass + "...");
    }

    public static async Task<bool> InitializeConsoleApp(string[] args)
    {
        DebugLog.Write("+ InitializeConsoleApp");

        // LoadRegistration below queries ServerData for blocked users, licence terms and renewals,
        // so these loads come first.
        AppCore.Initialize(ApplicationKind.Console);
        await ServerData.LoadVersionInfoAsync();
        await ServerData.LoadRenewalsAsync();
        await ServerData.LoadBlockedUsersAsync();

        LicenseInfo.LoadRegistration(out var invalidUserName);
        // A non-empty name means the stored registration was rejected and has already been cleared
        // by LoadRegistration, so startup stops here.
        if (invalidUserName.Length > 0)
        {
            Console.WriteLine(ProductStrings.InvalidUserNameMessage() + " (" + invalidUserName + "). " + ProductStrings.ContactSupportMessage() + ".");
            return false;
        }

        // LoadRegistration clears this flag only when the licence code has a known term and the
        // licence hasn't expired.
        if (ConversionState.LicenseRequired)
        {
            Console.WriteLine(ProductStrings.LicenseRequiredMessage());
            return false;
        }

        return InitializeLicensedConsole(args);
    }

    // The initialization the licence guards: encodings, the options, and the options file named on the command line.
    internal static bool InitializeLicensedConsole(string[] args)
    {
        _importedOptions = false;
        // Makes code-page (non-Unicode) encodings available through Encoding.GetEncoding.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        // Reloads the saved options, or the defaults, before any import, so each prompt command
        // starts from the saved options.
        OptionsFile.InitializeOptions();

        // An options file is only looked for as the last of at least two arguments. For example,
        // 'src dst x.opt' imports x.opt, while 'x.opt' on its own is not imported here.
        if (args.Length > 1)
        {
            var lastArgument = args[args.Length - 1];

            if (TextHelper.EndsWith(lastArgument.ToLower(), ".dat"))
            {
                Console.WriteLine("Command line conversion now only accepts the options file ('.opt' extension). You can generate this from the UI version of the converter via the File menu.");
                return false;
            }

            if (TextHelper.EndsWith(lastArgument.ToLower(), ".opt"))
            {
                _importedOptions = true;
                var optionsFileName = Path.GetFullPath(lastArgument.Trim());
                // ImportOptions also returns false when the extension check or parsing fails, not
                // only for a missing file. In every case initialization stops and nothing is
                // converted.
                if (!OptionsFile.ImportOptions(optionsFileName))
                {
                    Console.WriteLine("The file " + optionsFileName + " was not found.");
                    return false;
                }
            }
        }

        DebugLog.Write("- InitializeConsoleApp");
        return true;
    }

    /// <summary>
    /// Help and version are matched exactly and case-sensitively, while 'exit' is matched in any
    /// case. A null line (end of input) also ends the loop.
    /// </summary>
    public static async Task ConsoleLoop()
    {
        while (true)
        {
            Console.Write("> ");
            var input = Console.ReadLine();

            if (input == "h" || input == "help")
            {
                Console.WriteLine("Available commands:");
                Console.WriteLine("  version or v      Display version information");
                Console.WriteLine("  exit or Ctrl-C    Close the application");
                Console.WriteLine("  [args]            Perform a new conversion with the specified arguments - examples below");
                Console.WriteLine();
                foreach (var line in StringLogic.SplitLines(ConverterInfo.CommandLineHelp.Replace("\n\n", "\n"), '\n', false))
                    Console.WriteLine(line);
                continue;
            }

            if (input == "v" || input == "version")
            {
                var latestVersion = ServerData.LatestVersion;
                var currentVersion = AppCore.VersionText;
                // The latest version is shown only when it is known, not the unknown marker, and
                // differs from the running version.
                if (latestVersion.Length > 0 && latestVersion != currentVersion && latestVersion != ServerData.UnknownVersion)
                    Console.WriteLine(currentVersion + " (latest version: " + latestVersion + ")");
                else
                    Console.WriteLine(AppCore.VersionText);
            }
            else
            {
                if (input == null || input.ToLower() == "exit")
                    break;

                var arguments = SplitArguments(input);
                // Re-running initialization reloads the options and imports any .opt argument for
                // this command alone.
                if (InitializeLicensedConsole(arguments))
                    await JavaToCSharpConsole.Program.PerformCommandLineConversion(arguments);
            }
        }
    }

    /// <summary>
    /// Splits the line on whitespace outside double quotes. Quotes toggle quoting and are dropped,
    /// and there are no escapes. For example, a "b c" d gives [a, b c, d]. An empty pair of quotes
    /// adds no argument, because empty tokens are never added.
    /// </summary>
    private static string[] SplitArguments(string commandLine)
    {
        var arguments = new List<string>();
        var current = new StringBuilder();
        var inQuotes = false;

        foreach (var c in commandLine)
        {
            if (c == '"')
            {
                inQuotes = !inQuotes;
            }
            else if (char.IsWhiteSpace(c) && !inQuotes)
            {
                if (current.Length > 0)
                {
                    arguments.Add(current.ToString());
                    current.Clear();
                }
            }
            else
            {
                current.Append(c);
            }
        }

        if (current.Length > 0)
            arguments.Add(current.ToString());

        return arguments.ToArray();
    }
}
