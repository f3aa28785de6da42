/*
 * Runs the translator console's jobs end to end in temporary folders: a start without a licence, a
 * single-file conversion, folder conversions, the interactive command loop, an imported options
 * file, and wrong arguments. Each test sends Console.Out to a StringWriter and reads Console.In
 * from a StringReader it fills itself, so the asserts can check both the printed text and the
 * files written. Conversions start through InitializeBehindTheGate, which loads the same startup
 * data as the console's own start and then calls the licensed initialisation while the licence is
 * still marked as required.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using Xunit;

// The console keeps its state in static classes (options, settings store, console streams): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TranslatorConsole.Tests;

internal static class TestStore
{
    // The settings store and the options file live under the user's application-data folder, and the console has no
    // setting to move them. On Linux/macOS that folder is $XDG_CONFIG_HOME, so the tests point it at a temp folder
    // before any console code runs (the store's folder is fixed on first use).
    [ModuleInitializer]
    internal static void UseTempAppData()
    {
        // The folder gets a new GUID for each test process, so the store never reads settings left
        // by another run.
        var folder = Path.Combine(Path.GetTempPath(), "TranslatorConsole.Tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
        // The folder is deleted only when the process exits, because every test in the process
        // shares it.
        AppDomain.CurrentDomain.ProcessExit += (_, _) => Directory.Delete(folder, true);
    }
}

// One test per console job of JOBS.md (C1-C6), through the console's own code as Program.Main joins it.
// The licence stays in force: the conversions run behind the gate, by calling the code the gate guards.
public sealed class ConsoleJobsTests : IDisposable
{
    /// <summary>
    /// The sample gives the asserts clear marks in the output: the package should become a
    /// namespace, equals should become Equals, and main should become Main.
    /// </summary>
    private const string HelloJava = """
        package demo;

        public class Hello {
            private int count;

            public void add(String name) {
                if (name.equals("")) {
                    count++;
                }
            }

            public static void main(String[] args) {
                System.out.println("hello");
            }
        }
        """;

    private const string OtherJava = """
        package demo;

        public interface Other {
            String name();
        }
        """;

    /// <summary>
    /// Each test instance gets its own folder, and the space in its name means that every path
    /// handed to the console contains a space.
    /// </summary>
    private readonly string _folder = Path.Combine(Path.GetTempPath(), "console " + Guid.NewGuid().ToString("N"));
    private readonly StringWriter _output = new StringWriter();
    private readonly TextWriter _originalOut = Console.Out;
    private readonly TextReader _originalIn = Console.In;

    public ConsoleJobsTests()
    {
        Directory.CreateDirectory(_folder);
        // An empty input reader means any read from the console reaches the end of input at once
        // instead of reading the test runner's own input.
        Console.SetOut(_output);
        Console.SetIn(new StringReader(""));
    }

    public void Dispose()
    {
        // The real streams are put back before the folder is deleted, so the next test starts with
        // the original console streams.
        Console.SetOut(_originalOut);
        Console.SetIn(_originalIn);
        Directory.Delete(_folder, true);
    }

    private string WriteFile(string relativePath, string text)
    {
        var path = Path.Combine(_folder, relativePath);
        // Parent folders are created first, so a relative path such as src/Hello.java can be
        // written in one call.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
        return path;
    }

    // The start as InitializeConsoleApp runs it, with the licence-guarded part called directly: the licence is still required.
    private static async Task<bool> InitializeBehindTheGate(string[] args)
    {
        // The steps follow the console's own start in order, with core setup first, then the
        // server data, then the registration, and the asserts confirm that no invalid user name
        // was found and that the licence is still required.
        AppCore.Initialize(ApplicationKind.Console);
        await ServerData.LoadVersionInfoAsync();
        await ServerData.LoadRenewalsAsync();
        await ServerData.LoadBlockedUsersAsync();
        LicenseInfo.LoadRegistration(out var invalidUserName);
        Assert.Equal("", invalidUserName);
        Assert.True(ConversionState.LicenseRequired);
        return ConsoleCommon.InitializeLicensedConsole(args);
    }

    private static async Task Run(params string[] args)
    {
        Assert.True(await InitializeBehindTheGate(args));
        await JavaToCSharpConsole.Program.PerformCommandLineConversion(args);
    }

    [Fact]
    public async Task C1_UnlicensedStartPrintsTheLicenceRequiredMessageAndEnds()
    {
        var source = WriteFile("Hello.java", HelloJava);
        var target = Path.Combine(_folder, "Hello.cs");
        var main = typeof(JavaToCSharpConsole.Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);

        // Main is not public, so it is reached through reflection, and the argument array is
        // wrapped as its single parameter.
        await (Task)main.Invoke(null, [new[] { source, target }]);

        // The output must be exactly the licence message and one newline, so nothing else is
        // printed before the run ends, and no target file is written.
        Assert.Equal(ProductStrings.LicenseRequiredMessage() + Environment.NewLine, _output.ToString());
        Assert.Contains("Premium Edition", _output.ToString());
        Assert.False(File.Exists(target));
        Assert.True(ConversionState.LicenseRequired);
    }

    [Fact]
    public async Task C2_FileAndTargetWritesTheConvertedCSharp()
    {
        var source = WriteFile("Hello.java", HelloJava);
        var target = Path.Combine(_folder, "out", "Hello.cs");
        Directory.CreateDirectory(Path.GetDirectoryName(target));

        await Run(source, target);

        var converted = File.ReadAllText(target);
        Assert.Contains("namespace demo", converted);
        Assert.Contains("public class Hello", converted);
        Assert.Contains("public static void Main(", converted);
        Assert.Contains("name.Equals(\"\")", converted);
        Assert.DoesNotContain("package demo;", converted);
        Assert.Contains("The conversion to C# is complete.", _output.ToString());
    }

    [Fact]
    public async Task C3_FolderOfTwoJavaFilesWritesBothConvertedFiles()
    {
        WriteFile(Path.Combine("src", "Hello.java"), HelloJava);
        WriteFile(Path.Combine("src", "Other.java"), OtherJava);
        var target = Path.Combine(_folder, "dst");

        await Run(Path.Combine(_folder, "src"), target);

        Assert.Contains("public class Hello", File.ReadAllText(Path.Combine(target, "Hello.cs")));
        var other = File.ReadAllText(Path.Combine(target, "Other.cs"));
        Assert.Contains("public interface Other", other);
        Assert.DoesNotContain("package demo;", other);
        // Exactly two files appear in dst, which shows that no helper file is added when none of
        // the converted code uses one.
        Assert.Equal(2, Directory.GetFiles(target).Length);
        Assert.Contains("2 files converted", _output.ToString());
    }

    // a conversion whose code calls the RectangularArrays helper class writes its file (Rectangular_Array_Methods) beside the converted files
    [Fact]
    public async Task C3b_FolderConversionThatUsesTheRectangularArrayHelperWritesIt()
    {
        // The expression new int[n][n] becomes a call on the rectangular-array helper, and that
        // call causes the helper class to be written as its own file in the target folder.
        WriteFile(Path.Combine("src", "Grid.java"), "package demo;\n\npublic class Grid {\n    public int[][] make(int n) {\n        return new int[n][n];\n    }\n}\n");
        WriteFile(Path.Combine("src", "Other.java"), OtherJava);
        var target = Path.Combine(_folder, "dst");

        await Run(Path.Combine(_folder, "src"), target);

        Assert.Contains("RectangularArrays.RectangularIntArray(n, n)", File.ReadAllText(Path.Combine(target, "Grid.cs")));
        var helper = File.ReadAllText(Path.Combine(target, "ExamplesoftRectangularArrays.cs"));
        Assert.Contains("internal static class RectangularArrays", helper);
        Assert.Contains("public static int[][] RectangularIntArray(int size1, int size2)", helper);
    }

    // each file of a folder keeps its own locals through the main pass
    [Fact]
    public async Task C3c_FolderConversionConvertsTheLocalsOfEveryFile()
    {
        // Both files declare locals of library types, StringBuilder and String, and the asserts
        // check that the calls on those locals are converted in each file.
        WriteFile(Path.Combine("src", "Alpha.java"), "public class Alpha {\n    String make() {\n        StringBuilder sb = new StringBuilder();\n        sb.append(\"alpha\");\n        return sb.toString();\n    }\n}\n");
        WriteFile(Path.Combine("src", "Omega.java"), "public class Omega {\n    int count(String text) {\n        String word = text.trim();\n        return word.length();\n    }\n}\n");
        var target = Path.Combine(_folder, "dst");

        await Run(Path.Combine(_folder, "src"), target);

        Assert.Contains("sb.Append(\"alpha\");", File.ReadAllText(Path.Combine(target, "Alpha.cs")));
        Assert.Contains("word.Length", File.ReadAllText(Path.Combine(target, "Omega.cs")));
    }

    [Fact]
    public async Task C4_LoopAnswersHelpVersionAndExitAndRunsATypedConversionWithAQuotedPath()
    {
        // The folder name contains a space, so the typed line must quote both paths for the loop
        // to read them as two arguments.
        var source = WriteFile(Path.Combine("with space", "Hello.java"), HelloJava);
        var target = Path.Combine(_folder, "with space", "Hello.cs");
        Assert.True(await InitializeBehindTheGate([]));
        // The input holds help, version, one conversion and exit, and the line after exit must
        // stay unread, which the last assert checks.
        Console.SetIn(new StringReader("help\nversion\n\"" + source + "\" \"" + target + "\"\nexit\nnot reached\n"));

        await ConsoleCommon.ConsoleLoop();

        var output = _output.ToString();
        Assert.Contains("Available commands:", output);
        Assert.Contains("> " + AppCore.VersionText + Environment.NewLine, output);
        Assert.Contains("public class Hello", File.ReadAllText(target));
        Assert.DoesNotContain("Expected 2 or 3 arguments.", output);
        Assert.Equal("not reached\n", Console.In.ReadToEnd());
    }

    [Fact]
    public async Task C5_OptionsFileIsImportedAndChangesTheResultMissingOptAndDatAreRefused()
    {
        var source = WriteFile("Hello.java", HelloJava);
        // The options file adds text to the top of each converted file, so its effect shows at the
        // very start of the output.
        var options = WriteFile("test.opt", "<options>\n  <simple_options>\n    <add_to_top_of_files>// Options imported\r\n</add_to_top_of_files>\n  </simple_options>\n</options>\n");
        var withOptions = Path.Combine(_folder, "WithOptions.cs");
        var withoutOptions = Path.Combine(_folder, "WithoutOptions.cs");

        await Run(source, withOptions, options);
        // a line typed after a start with options runs with its own arguments (no options file here)
        Console.SetIn(new StringReader("\"" + source + "\" \"" + withoutOptions + "\"\n"));
        await ConsoleCommon.ConsoleLoop();

        Assert.StartsWith("// Options imported", File.ReadAllText(withOptions));
        Assert.DoesNotContain("// Options imported", File.ReadAllText(withoutOptions));

        var missing = Path.Combine(_folder, "missing.opt");
        // A missing options file and a file with a .dat extension are both refused during
        // initialisation, which returns false and prints the matching message.
        Assert.False(await InitializeBehindTheGate([source, withOptions, missing]));
        Assert.Contains("The file " + missing + " was not found.", _output.ToString());

        Assert.False(await InitializeBehindTheGate([source, withOptions, "options.dat"]));
        Assert.Contains("Command line conversion now only accepts the options file ('.opt' extension).", _output.ToString());
    }

    [Fact]
    public async Task C6_WrongArgumentsPrintTheirMessages()
    {
        var source = WriteFile("Hello.java", HelloJava);

        // One argument, four arguments, and a first argument that is neither a file nor a folder
        // produce three messages in that order, and splitting with empty entries removed leaves
        // exactly those lines.
        await Run(source);
        await Run(source, "b", "c", "d");
        await Run(Path.Combine(_folder, "neither file nor folder"), Path.Combine(_folder, "out.cs"));

        var lines = _output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(["Expected 2 or 3 arguments.", "Expected 2 or 3 arguments.", "The first argument should be a folder or a file."], lines);
        Assert.False(File.Exists(Path.Combine(_folder, "out.cs")));
    }
}
