using System.Diagnostics;
using System.Text;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Threading;
using Dorbevo;
using Xunit;
using static JavaToCSharpDesktop.Tests.Ui;

namespace JavaToCSharpDesktop.Tests;

// The Help menu and the licence windows, each from where the main window offers it; the licence checks stay in force.
public class HelpAndLicenceTests
{
    private static string Unlock(winRegDetails registration, string orderNumber, string regCode)
    {
        registration.FindControl<MaskedTextBox>("mskOrderNumber").Text = orderNumber;
        registration.FindControl<TextBox>("txtRegCode").Text = regCode;
        Click(registration.FindControl<Button>("cmdUnlock"));
        return Message(registration);
    }

    [AvaloniaFact]
    public void UpgradeRefusesAWellFormedOrderAndCodeAndTheEditionStaysFree()
    {
        var window = OpenMainWindow(runJobs: true);
        Click(window.FindControl<MenuItem>("mnuUpgrade"));
        var registration = Owned<winRegDetails>(window);

        // A well-formed order number and code are still refused with this message, and the code is
        // repeated in the message.
        Assert.Equal("The registration of Java to C# Converter is not valid (ABCDE-12345-FGHIJ). Please contact support.", Unlock(registration, "12345", "ABCDE-12345-FGHIJ"));
        registration.Close();
        Dispatcher.UIThread.RunJobs();

        Assert.True(EditionInfo.IsFreeEdition);
        Assert.EndsWith("Free Edition", window.Title);
        Assert.True(window.FindControl<MenuItem>("mnuUpgrade").IsVisible);
        // Nothing is stored under the licence key after the refusal.
        Assert.Equal("", UserSettings.GetString(ProductStrings.LicenseCodeKey(), ""));
        window.Close();
    }

    [AvaloniaFact]
    public void TheRegistrationFormChecksTheOrderNumberRangeAndAnEmptyCode()
    {
        var window = OpenMainWindow(runJobs: true);
        Click(window.FindControl<Button>("tbUpgrade"));
        var registration = Owned<winRegDetails>(window);

        // 99999 is refused as an order number although it has the right number of digits.
        Assert.Equal("Please check the order number you received after purchasing.", Unlock(registration, "99999", "ABCDE"));
        // A code made only of spaces and newlines counts as empty.
        Assert.Equal("Enter your registration code.", Unlock(registration, "12345", " \n "));
        Assert.Equal("Enter your order number.", Unlock(registration, "", "ABCDE"));
        registration.Close();
        window.Close();
    }

    [AvaloniaFact]
    public void AboutShowsTheFreeEditionWithoutRegistrationDetails()
    {
        var window = OpenMainWindow(runJobs: true);
        Click(window.FindControl<MenuItem>("mnuAbout"));
        var about = Owned<winAbout>(window);

        Assert.StartsWith("Java to C# Converter - Free Edition", (string)about.FindControl<Label>("lblProductAndVersionNumber").Content);
        Assert.False(about.FindControl<TextBox>("txtRegCode").IsVisible);
        Assert.False(about.FindControl<TextBox>("txtOrderNumber").IsVisible);
        about.Close();
        window.Close();
    }

    [AvaloniaFact]
    public void TheCommandLineHelpSaysTheConsoleNeedsThePremiumEdition()
    {
        var window = OpenMainWindow(runJobs: true);
        Click(window.FindControl<MenuItem>("mnuCommandLineConversion"));
        var help = Owned<winHelp>(window);

        string text = help.FindControl<TextBox>("txtHelp").Text;
        Assert.StartsWith("Command line conversion is only available with the Premium Edition of Java to C# Converter.", text);
        Assert.Contains("the path of the converted C# file", text);
        help.Close();
        window.Close();
    }

    [AvaloniaFact]
    public void TheFirstStartAsksForTheAgreementDecliningEndsTheProgramAcceptingIsRemembered()
    {
        // Setting this false makes the next winMain behave as a first start. The finally block
        // sets it back to true so that other tests' windows do not show the agreement.
        UserSettings.SetBool("first_use_eula", false);
        try
        {
            var declined = new winMain();
            bool closed = false;
            declined.Closed += (_, _) => closed = true;
            declined.Show();
            var agreement = Owned<winEUA>(declined);
            // Decline is the default choice, so closing the agreement without changing it
            // declines.
            Assert.True(agreement.FindControl<RadioButton>("optDeclineAgreement").IsChecked);
            Click(agreement.FindControl<Button>("cmdClose"));
            // Declining closes the main window without recording acceptance.
            RunUntil(() => closed);
            Assert.False(UserSettings.GetBool("first_use_eula", false));

            var accepted = new winMain();
            accepted.Show();
            agreement = Owned<winEUA>(accepted);
            agreement.FindControl<RadioButton>("optAcceptAgreement").IsChecked = true;
            Click(agreement.FindControl<Button>("cmdClose"));
            RunUntil(() => UserSettings.GetBool("first_use_eula", false));
            Assert.True(accepted.IsVisible);
            accepted.Close();
        }
        finally
        {
            UserSettings.SetBool("first_use_eula", true);
        }
    }

    [AvaloniaFact]
    public void WithRecordTheLastLinesTickedACancelledConversionLeavesItsLastLinesForTheDiagnosticsWindow()
    {
        var window = OpenMainWindow(runJobs: true);
        Click(window.FindControl<MenuItem>("mnuDiagnostics"));
        var diagnostics = Owned<winDiagnostics>(window);
        diagnostics.FindControl<CheckBox>("chkRecordLastLinesParsed").IsChecked = true;
        Click(diagnostics.FindControl<Button>("cmdClose"));

        try
        {
            var source = new StringBuilder("public class Big {\n");
            // 4000 methods make parsing run past the 1.5 s wait below, so Cancel arrives while the
            // conversion is still going.
            for (int i = 0; i < 4000; i++)
                source.Append("    public int method" + i + "(int value) { int local" + i + " = value + " + i + "; return local" + i + "; }\n");
            window.SourceCode = source.Append("}\n").ToString();
            window.FindControl<TabControl>("tabMain").SelectedIndex = 1;
            Click(window.FindControl<Button>("tbConvert"));

            var wait = Owned<winWait>(window);
            RunUntil(() => wait.IsVisible);
            var parsing = Stopwatch.StartNew();
            RunUntil(() => parsing.ElapsedMilliseconds > 1500);
            Assert.True(wait.IsVisible); // still converting
            Click(wait.FindControl<Button>("cmdCancel"));
            Assert.Equal("The conversion was cancelled.", Message(window));

            Click(window.FindControl<MenuItem>("mnuDiagnostics"));
            diagnostics = Owned<winDiagnostics>(window);
            var lastLines = diagnostics.FindControl<TextBox>("txtLastCancelledConversionLinesParsed");
            Assert.True(lastLines.IsEnabled);
            string[] lines = lastLines.Text.Split("\r\n");
            // The text is split on "\r\n": 50 recorded lines plus one line saying where the error
            // happened, 51 in all.
            Assert.Equal(51, lines.Length); // the last 50 lines, then where they were parsed
            Assert.Contains("return local", lastLines.Text);
            Assert.StartsWith("Error while converting: ", lines[50]);
            Assert.False(File.Exists(Program.ConversionProcessFile)); // its box is not ticked
        }
        finally
        {
            diagnostics.FindControl<CheckBox>("chkRecordLastLinesParsed").IsChecked = false;
            Click(diagnostics.FindControl<Button>("cmdClose"));
            // This is a static flag. It is reset so that later conversions in the same process do
            // not start out cancelled.
            AppCore.CancelRequested = false;
            window.Close();
        }
    }
}
