// The current conversion's target language and per-conversion state (non-generic; System.Converter<,> is unaffected).
public static partial class Converter
{
    public static string TargetLanguageName => ProductInfo.TargetLanguageName;

    public static bool ConvertToCSharp => ProductInfo.TargetIsCSharp;

    public static bool ConvertToCPlusPlus => ProductInfo.TargetIsCPlus;

    public static string Extension => ProductInfo.TargetFileExtension;

    /// <summary>
    /// Resets both message stores of Sharp_Conversion_Logic.Messages, so messages from an earlier
    /// run are not reported again.
    /// </summary>
    public static void Prepare()
    {
        Sharp_Conversion_Logic.Messages.Reset();
        Sharp_Conversion_Logic.Messages.Reset_line_conversion_messages();
    }

    /// <summary>
    /// The out comment is discarded, so the line keeps only what GetCommentWhileRemovingIt leaves.
    /// </summary>
    public static void Remove_trailing_comment(ref string line)
    {
        CommentConstants.GetCommentWhileRemovingIt(ref line, out _);
    }
}
