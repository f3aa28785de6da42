internal static class TargetSyntax
{
    /// <summary>
    /// VB is checked first, so it wins if both flags are set. Any other target gets "//".
    /// </summary>
    internal static string CommentPrefix => ProductInfo.TargetIsVB ? "'" : ProductInfo.TargetIsPython ? "#" : "//";
    // a '{' ending a line that opens a block comment is comment text, not a block (BraceCounter)
    internal static string OpenBraceMarker => "/*";
}
