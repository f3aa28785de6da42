// ProductInfo under the names the desktop's folder conversion reads it by (LanguageInfo, Languages, Language, CommentSettings).
public static partial class ProductInfo
{
    /// <summary>
    /// Each alias just returns the ProductInfo member it is named after, so changing a flag in
    /// ProductInfo changes these too.
    /// </summary>
    public static bool CurrentLanguageIsVB2CS => IsInstantCSharp;
    public static bool CurrentLanguageIsCS2VB => IsInstantVB;
    public static bool CurrentLanguageIsCS2Java => IsCSharpToJava;
    public static bool CurrentLanguageIsCS2Cpp => IsCSharpToCPlus;
    public static bool CurrentLanguageIsCS2Python => IsCSharpToPython;
    public static string SourceExtension => SourceFileExtension;
    public static string TargetExtension => TargetFileExtension;
    // converter comments start with '#' in a Python target
    public static bool HashComments => TargetIsPython;
}
