// The converter's target, as the product defines it.
internal static class Converter
{
    internal static string TargetLanguageName => ProductInfo.TargetLanguageName;
    internal static bool ConvertToCSharp => ProductInfo.TargetIsCSharp;
    internal static bool ConvertToCPlusPlus => ProductInfo.TargetIsCPlus;
    internal static string Extension => ProductInfo.TargetFileExtension;
}
