internal static class TargetSyntax
{
    internal static string CommentPrefix => ProductInfo.TargetIsVB ? "'" : ProductInfo.TargetIsPython ? "#" : "//";
}
