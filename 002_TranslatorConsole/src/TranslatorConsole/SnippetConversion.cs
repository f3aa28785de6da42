/*
 * Converts the source of one file and writes the result, reporting to the console.
 * ConvertSnippetAsync resets the conversion setup and returns early when the product is flagged
 * unregistered. Otherwise it runs SnippetConversionLogic.Convert on a worker thread and copies the
 * output, keeping IsConvertingSnippet true only meanwhile. Its outer finally makes
 * ReportResultAsync run on every exit path, including early returns and exceptions. SaveResult
 * trims the code and writes it with CRLF line endings.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;

static class SnippetConversion
{
    public static void SaveResult(string targetFile, string convertedCode)
    {
        Folders.LastTargetFolder = Path.GetDirectoryName(targetFile);

        // Code that already contains any CRLF is written unchanged, so mixed endings keep their
        // lone LFs. Otherwise every LF becomes CRLF, so "a\nb" is written as "a\r\nb".
        if (convertedCode.Contains("\r\n"))
        {
            FileHelper.WriteAllText(targetFile, convertedCode.Trim(), new UTF8Encoding(SettingsStore.UseByteOrderMark));
            return;
        }

        FileHelper.WriteAllText(targetFile, convertedCode.Trim().Replace("\n", "\r\n"), new UTF8Encoding(SettingsStore.UseByteOrderMark));
    }

    public static async Task<ConvertSnippetResult> ConvertSnippetAsync(string sourceCode, string fileName, bool silent = false)
    {
        var convertSnippetResult = new ConvertSnippetResult();
        try
        {
            ConversionState.IsConvertingSnippet = true;
            try
            {
                ConversionSetup.Reset();

                if (LicenseInfo.IsUnregistered)
                {
                    convertSnippetResult.ConvertedCode = ProductStrings.UnregisteredMessage();
                    return convertSnippetResult;
                }

                var conversionLogic = new SnippetConversionLogic(sourceCode, false, fileName);
                // The conversion is synchronous, so it runs on the thread pool to let this method
                // be awaited.
                await Task.Run(conversionLogic.Convert);

                // After an exit request ConvertedCode stays empty, which callers treat as nothing
                // to save.
                if (AppCore.ExitRequested)
                    return convertSnippetResult;

                convertSnippetResult.ConvertedCode = conversionLogic.ConvertedCode;
            }
            finally
            {
                ConversionState.IsConvertingSnippet = false;
            }

            return convertSnippetResult;
        }
        finally
        {
            // Runs after returns and after exceptions alike; an exception still propagates once
            // the report is written.
            await ReportResultAsync(convertSnippetResult);
        }
    }

    private static async Task ReportResultAsync(ConvertSnippetResult result)
    {
        if (result.ErrorMessage.Length > 0)
            Console.WriteLine(result.ErrorMessage);

        // Empty or whitespace-only code counts as no result.
        if (string.IsNullOrWhiteSpace(result.ConvertedCode))
            Console.WriteLine("There are no conversion results to save at this time.");
        else
            Console.WriteLine(ConversionMessages.ConversionComplete);
    }

    /// <summary>
    /// Both fields start as empty strings, so ReportResultAsync can test Length without null
    /// checks.
    /// </summary>
    internal class ConvertSnippetResult
    {
        public string ConvertedCode = "";
        public string ErrorMessage = "";
    }
}
