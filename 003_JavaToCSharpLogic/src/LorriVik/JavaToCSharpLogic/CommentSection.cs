namespace LorriVik.JavaToCSharpLogic
{
    /// <summary>Comment lines found at a line of the source.</summary>
    internal sealed class CommentSection
    {
        /// <summary>
        /// Which source line the comments were found at.
        /// </summary>
        public int LineIndex { get; set; }
    }
}
