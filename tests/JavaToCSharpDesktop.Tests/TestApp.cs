using Avalonia;
using Avalonia.Headless;
using Dorbevo;
using Xunit;

[assembly: AvaloniaTestApplication(typeof(JavaToCSharpDesktop.Tests.TestApp))]
// The tests share the conversion's static state and the settings file: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JavaToCSharpDesktop.Tests;

// The desktop's App on the headless platform (no display). The settings go to a temporary folder, as the console's tests do.
public static class TestApp
{
    public static AppBuilder BuildAvaloniaApp()
    {
        // A folder per process, so two test runs at once do not share one settings file.
        string folder = Path.Combine(Path.GetTempPath(), "j2cs-desktop-tests-" + Environment.ProcessId);
        Directory.CreateDirectory(folder);
        // This is set before the app is configured, so settings that follow XDG_CONFIG_HOME land
        // in this folder.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
        return AppBuilder.Configure<App>().UseHeadless(new AvaloniaHeadlessPlatformOptions());
    }
}
