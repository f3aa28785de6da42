// The conversion direction as the white space formatting dialog asks it (the library's ProductInfo).
internal static class ConverterKind
{
    public static bool TargetIsCSharp => ProductInfo.TargetIsCSharp;
    public static bool TargetIsCPlusPlus => ProductInfo.TargetIsCPlus;
    public static bool TargetIsJava => ProductInfo.TargetIsJava;
    public static bool TargetIsVB => ProductInfo.TargetIsVB;
    public static bool TargetIsPython => ProductInfo.TargetIsPython;
    /// <summary>
    /// A direction needs both the source flag and the target flag. A target flag alone does not fix
    /// the source language.
    /// </summary>
    public static bool VBToCSharp => ProductInfo.SourceIsVB && ProductInfo.TargetIsCSharp;
    public static bool CSharpToVB => ProductInfo.SourceIsCSharp && ProductInfo.TargetIsVB;
}
