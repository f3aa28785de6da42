public sealed partial class SnippetConversionLogic
{
    private readonly string _sourceCode;
    private readonly bool _snippetMode;
    private readonly string _fileName;

    /// <summary>
    /// Stays empty unless Convert reaches its last step. An exit request or an empty first-stage
    /// result leaves it empty.
    /// </summary>
    public string ConvertedCode { get; private set; } = "";

    public SnippetConversionLogic(string sourceCode, bool snippetMode, string fileName)
    {
        _sourceCode = sourceCode;
        _snippetMode = snippetMode;
        _fileName = fileName;
    }

    /// <summary>
    /// Runs the stages in a fixed order: the main Java-to-C# conversion, six passes, wrong-token
    /// cleanup, generated comments, then post-processing. AppCore.ExitRequested is checked after
    /// each stage, so a cancel stops the work between stages.
    /// </summary>
    public void Convert()
    {
        // IsConverting is cleared in the finally block, even when a stage throws.
        ConversionState.IsConverting = true;
        try
        {
            var code = JavaToCSharpConverter.Convert(_sourceCode, out _, true, _snippetMode, _fileName, false);
            if (AppCore.ExitRequested || code.Length == 0)
                return;

            // Computed once from the first-stage output and given to every pass and to the
            // cleanup.
            var hasTopLevelStatements = PassConverter.HasTopLevelStatements(code);

            PassConverter.RunPass(code, ConversionPass.First, hasTopLevelStatements, _fileName);
            if (AppCore.ExitRequested)
                return;

            PassConverter.RunPass(code, ConversionPass.Second, hasTopLevelStatements, _fileName);
            if (AppCore.ExitRequested)
                return;

            PassConverter.RunPass(code, ConversionPass.Third, hasTopLevelStatements, _fileName);
            if (AppCore.ExitRequested)
                return;

            PassConverter.RunPass(code, ConversionPass.Fourth, hasTopLevelStatements, _fileName);
            if (AppCore.ExitRequested)
                return;

            PassConverter.RunPass(code, ConversionPass.Fifth, hasTopLevelStatements, _fileName);
            if (AppCore.ExitRequested)
                return;

            PassConverter.RunPass(code, ConversionPass.Sixth, hasTopLevelStatements, _fileName);
            if (AppCore.ExitRequested)
                return;

            code = CSharpCleanupPart.RemoveWrongToken(code, false, false, hasTopLevelStatements, _fileName);
            if (AppCore.ExitRequested)
                return;

            // After the comments are added, leading line breaks and trailing whitespace are
            // removed.
            code = CodeCommon.GeneratedComments(code, _fileName, _snippetMode).TrimStart(new[] { '\n', '\r' }).TrimEnd();
            if (AppCore.ExitRequested)
                return;

            PostProcessing.Apply(ref code);
            ConvertedCode = code;
        }
        finally
        {
            ConversionState.IsConverting = false;
        }
    }
}
