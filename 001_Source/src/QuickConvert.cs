/*
 * Runs snippet conversions for the snippet tab and saves snippet text to disk. ConvertSnippet
 * checks the edition and the input, disables the conversion control, runs ConversionLogic on a
 * worker thread (behind a wait dialog for long input), and, once past its early checks, hands the
 * SnippetResult to ConvertSnippetFinish. That method shows warnings, fills or clears the output
 * pane and may show the free-edition dialog. Editions.appIsBusy is set only while the conversion
 * step runs.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Dorbevo;

internal static class QuickConvert
{
    public static string SnippetConverterHelpText
    {
        get
        {
            return "The Snippet Converter tab allows you to convert code snippets or files. From the left side textbox, you can type or paste code snippets, insert files, or view converter sample snippets. Once a file or snippet is converted, you can select and copy the results, save the results to a file, or search the results.";
        }
    }

    /// <summary>
    /// Records the file's folder as the input directory, then writes the trimmed text as UTF-8,
    /// with a byte-order mark controlled by MyProperty.EncoderShouldEmitUTF8Identifier.
    /// </summary>
    public static void SavePathText(string path, string text)
    {
        TextBoxSnippetSource.inputDirectory = Path.GetDirectoryName(path);
        // Text that already contains any CRLF is written unchanged; otherwise each bare LF becomes
        // CRLF, so "a\nb\n" is trimmed to "a\nb" and saved as "a\r\nb".
        if (text.Contains("\r\n"))
        {
            FileUtilities.WriteAllText(path, text.Trim(), new UTF8Encoding(MyProperty.EncoderShouldEmitUTF8Identifier));
            return;
        }
        FileUtilities.WriteAllText(path, text.Trim().Replace('\n'.ToString(), "\r\n"), new UTF8Encoding(MyProperty.EncoderShouldEmitUTF8Identifier));
    }

    public static async Task ConvertSnippet(Sample sampleSelected, bool snippetIsIntermediateDemoSnippet = false)
    {
        if (Editions.running)
        {
            await MyMessageBox.Inform(UIGlobals.NOT_FREE_EDITION_MSG);
            return;
        }

        // Shows the sample's source in the source pane unless this is an intermediate demo step,
        // then converts it with an empty target.
        Samples.GetSourceAndTarget(sampleSelected, out string source, out string target);
        if (!snippetIsIntermediateDemoSnippet)
            MyMessageBox.mainWindow.SourceCode = source;

        await ConvertSnippet(source, "", snippetIsIntermediateDemoSnippet);
    }

    /// <summary>
    /// @param snippetIsIntermediateDemoSnippet Avoids asynchronous execution if the snippet is short - also the requestor doesn't need a
    /// warning that the snippet is empty because it already knows it isn't.
    /// </summary>
    public static async Task<SnippetResult> ConvertSnippet(string source, string target, bool snippetIsIntermediateDemoSnippet = false)
    {
        if (Editions.running)
        {
            await MyMessageBox.Inform(UIGlobals.NOT_FREE_EDITION_MSG);
            return null;
        }

        // These early returns happen before the try blocks, so the conversion control is not
        // disabled and ConvertSnippetFinish is not called.
        if (string.IsNullOrWhiteSpace(source))
        {
            if (!snippetIsIntermediateDemoSnippet)
            {
                await MyMessageBox.Inform("Enter some " + WinMain.Language + " code to convert.");
                MyMessageBox.mainWindow.FocusOnSnippetSource();
            }
            return null;
        }

        // Disabled before the try so that the outer finally re-enables it and reports the result
        // on every later path, including the demo returns below.
        MyMessageBox.mainWindow.SnippetConversionEnabled = false;

        SnippetResult result = new SnippetResult();
        try
        {
            Editions.appIsBusy = true;

            try
            {
                Response.Initialize();
                if (source == DemoSnippets.DefaultSnippetCode() || source == DemoSnippets.ExistingCodeRequirements())
                {
                    Options.Undo();
                    result.convertedCode = DemoSnippets.DemoBugDirectoryException();
                    MyMessageBox.mainWindow.RevertToFreeEdition();
                    return result;
                }
                if (source == DemoSnippets.DemoCompileJavaSnippet() || source == DemoSnippets.DemoCompileVBSnippet())
                {
                    result.convertedCode = DemoSnippets.DemoBugDirectoryException();
                    return result;
                }
                if (Options.AvoidStackOverflow)
                {
                    result.convertedCode = DemoSnippets.DemoBugDirectoryException();
                    return result;
                }

                ConversionLogic conversionLogic = new ConversionLogic(source, false, target);

                // Short input skips the dialog: 999 characters converts directly, while 1000 or
                // more goes through the wait window unless it is an intermediate demo snippet.
                if (snippetIsIntermediateDemoSnippet || source.Length < 1000)
                    await Task.Run(conversionLogic.Convert);
                else
                {
                    winWait waitWindow = new winWait("Converting...", "", true, async () =>
                    {
                        await Task.Run(conversionLogic.Convert);
                    });

                    await waitWindow.ShowDialog(MyMessageBox.mainWindow);
                    // If the app terminated during the dialog, recent logs are written and the
                    // result carries only the stopped-conversion warning, leaving convertedCode
                    // empty.
                    if (AppCore.appHasTerminated)
                    {
                        CSTranslatorLog.WriteMostRecentLogs();
                        result.warnings = UIGlobals.conversionStopped;
                        return result;
                    }
                }

                result.convertedCode = conversionLogic.convertedCode;
            }
            finally
            {
                Editions.appIsBusy = false;
            }

            return result;
        }
        finally
        {
            MyMessageBox.mainWindow.SnippetConversionEnabled = true;
            await ConvertSnippetFinish(result);
        }
    }

    /// <summary>
    /// Both fields start as empty strings in SnippetResult, so an empty convertedCode clears the
    /// output pane instead of leaving old text there.
    /// </summary>
    private static async Task ConvertSnippetFinish(SnippetResult result)
    {
        if (result.warnings.Length > 0)
            await MyMessageBox.Inform(result.warnings);
        if (result.convertedCode.Length > 0)
            MyMessageBox.mainWindow.SetConvertedCode(result.convertedCode);
        else
            MyMessageBox.mainWindow.OutputCode = "";

        if (Editions.informRunningFree && Editions.highlightFreeEditionLimitations)
        {
            // The flag is cleared before the dialog opens, so the dialog is not shown again while
            // the flag stays false.
            Editions.highlightFreeEditionLimitations = false;
            winFreeEditionNag winFreeEditionNag = new winFreeEditionNag();
            await winFreeEditionNag.ShowDialog(MyMessageBox.mainWindow);
        }
    }

    internal class SnippetResult
    {
        public string convertedCode = "";
        public string warnings = "";
    }
}
