/*
 * Runs a batch of source files through a multi-pass conversion, where each pass sweeps every
 * loaded file before the next pass begins. The constructor loads each file's adjusted text into a
 * WorkingFile. ProcessFilesAsync then runs the initial conversion, six PassConverter passes, a
 * token cleanup and a generated-comments step, reporting each pass number through the progress
 * sink. Shared ConversionState flags track the busy state and the current file, and
 * ConversionResults collects the final text. SetProgress must be called before processing starts.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JavaToCSharpLogic;

partial class MultipleFileConversionLogic
{
    /// <summary>
    /// Holds one WorkingFile per input, in input order, and every pass walks the list in that
    /// order.
    /// </summary>
    private readonly List<WorkingFile> _files = [];

    /// <summary>
    /// Sums the chars-removed counts the first pass reports for all files, and keeps adding to that
    /// sum if processing runs again.
    /// </summary>
    public int DotAppendingRemovals { get; private set; }

    /// <summary>
    /// Gets an entry only for files the last pass reaches, so it stays empty if an exit request
    /// stops an earlier pass.
    /// </summary>
    public List<FileConversionResult> ConversionResults { get; } = [];

    public MultipleFileConversionLogic(IReadOnlyList<string> sourceFiles, string sourceFolder, string targetFolder)
    {
        for (var i = 0; i < sourceFiles.Count; i++)
        {
            var source = StringLogic.GetAdjustedText(sourceFiles[i], sourceFolder, targetFolder, false, true);

            // When the adjusted text ends with the dot-appending pattern, that pattern is cut off
            // by its exact length and the new-line marker is put in its place.
            if (StringLogic.EndsWith(source, source.Length - 1, Constants.DotAppendingPattern, false, false))
                source = source.Substring(0, source.Length - Constants.DotAppendingPattern.Length) + Constants.NewLineMarker;

            _files.Add(new WorkingFile(sourceFiles[i], source));
        }
    }

    private IProgress<string> _progress;
    /// <summary>
    /// Must be called before ProcessFilesAsync, which reports through _progress without checking it
    /// for null.
    /// </summary>
    public void SetProgress(IProgress<string> progress)
    {
        _progress = progress;
    }

    public async Task ProcessFilesAsync()
    {
        // The finally block clears this flag again, so an early return or an exception still
        // resets it.
        ConversionState.IsConverting = true;
        try
        {
            var pass = 0;

            // Pass numbers start at 1 and rise by one per pass, for nine passes in all.
            _progress.Report(ConverterInfo.PassDescription(++pass));
            foreach (var workingFile in _files)
            {
                // An exit request ends the whole run at once, not just this pass, and the finally
                // block still runs.
                if (AppCore.ExitRequested)
                    return;

                ConversionState.CurrentFile = workingFile.OriginalFullFileName;
                // Replaces each file's content with the converter output and adds that file's
                // removed-character count to DotAppendingRemovals.
                var converted = JavaToCSharpConverter.Convert(workingFile.SourceContent, out var charsRemoved, false, false, workingFile.SourceFileName, false);
                DotAppendingRemovals += charsRemoved;
                workingFile.ChangeContentTo(converted);
            }

            _progress.Report(ConverterInfo.PassDescription(++pass));
            foreach (var workingFile in _files)
            {
                if (AppCore.ExitRequested)
                    return;
                ConversionState.CurrentFile = workingFile.OriginalFullFileName;
                // The numbered passes run in order from First to Sixth, and each one finishes
                // every file before the next begins.
                PassConverter.RunPass(workingFile.SourceContent, ConversionPass.First, false, workingFile.FileName);
            }

            _progress.Report(ConverterInfo.PassDescription(++pass));
            foreach (var workingFile in _files)
            {
                if (AppCore.ExitRequested)
                    return;
                ConversionState.CurrentFile = workingFile.OriginalFullFileName;
                PassConverter.RunPass(workingFile.SourceContent, ConversionPass.Second, false, workingFile.FileName);
            }

            _progress.Report(ConverterInfo.PassDescription(++pass));
            foreach (var workingFile in _files)
            {
                if (AppCore.ExitRequested)
                    return;
                ConversionState.CurrentFile = workingFile.OriginalFullFileName;
                PassConverter.RunPass(workingFile.SourceContent, ConversionPass.Third, false, workingFile.FileName);
            }

            _progress.Report(ConverterInfo.PassDescription(++pass));
            foreach (var workingFile in _files)
            {
                if (AppCore.ExitRequested)
                    return;
                ConversionState.CurrentFile = workingFile.OriginalFullFileName;
                PassConverter.RunPass(workingFile.SourceContent, ConversionPass.Fourth, false, workingFile.FileName);
            }

            _progress.Report(ConverterInfo.PassDescription(++pass));
            foreach (var workingFile in _files)
            {
                if (AppCore.ExitRequested)
                    return;
                ConversionState.CurrentFile = workingFile.OriginalFullFileName;
                PassConverter.RunPass(workingFile.SourceContent, ConversionPass.Fifth, false, workingFile.FileName);
            }

            _progress.Report(ConverterInfo.PassDescription(++pass));
            foreach (var workingFile in _files)
            {
                if (AppCore.ExitRequested)
                    return;
                ConversionState.CurrentFile = workingFile.OriginalFullFileName;
                PassConverter.RunPass(workingFile.SourceContent, ConversionPass.Sixth, false, workingFile.FileName);
            }

            _progress.Report(ConverterInfo.PassDescription(++pass));
            foreach (var workingFile in _files)
            {
                if (AppCore.ExitRequested)
                    return;

                ConversionState.CurrentFile = workingFile.OriginalFullFileName;
                // This is the only await in the method, a short delay taken before each file's
                // cleanup.
                await Task.Delay(5);
                workingFile.ChangeContentTo(CSharpCleanupPart.RemoveWrongToken(workingFile.SourceContent, false, false, false, workingFile.FileName));
            }

            _progress.Report(ConverterInfo.PassDescription(++pass));
            foreach (var workingFile in _files)
            {
                if (AppCore.ExitRequested)
                    return;
                ConversionState.CurrentFile = workingFile.OriginalFullFileName;
                // Leading line breaks are trimmed from the generated text before it is stored with
                // the file's relative and target names.
                var text = CodeCommon.GeneratedComments(workingFile.SourceContent, workingFile.FileName, false).TrimStart(new[] { '\n', '\r' });
                ConversionResults.Add(new FileConversionResult(text, workingFile.RelativeFileName, workingFile.TargetFullFileName));
            }
        }
        finally
        {
            ConversionState.IsConverting = false;
            ConversionState.CurrentFile = null;
            // Every working file is flushed whether the run finished, stopped early or threw.
            foreach (var workingFile in _files)
                workingFile.FlushCopySourceFromDisk();
        }
    }
}
