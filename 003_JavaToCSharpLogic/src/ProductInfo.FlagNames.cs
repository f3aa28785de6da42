// The names the files use for ProductInfo's flags:
// ProductInfo, its members numbered in declaration order from _g54 (IsInstantCSharp) on;
// Product.* (conversion direction) and CSharpCode.* (target language) are readable synonyms.
public static partial class ProductInfo
{
    /// <summary>
    /// Each alias below only forwards to the property it names, so it always reads the same value
    /// and needs no separate update.
    /// </summary>
    public static bool _g55 => IsCPlusToCSharp;
    public static bool Copyright_LorriVik_g56 => IsJavaToCSharp;
    public static bool _g57 => IsInstantVB;
    public static bool _g58 => IsCSharpToJava;
    public static bool _g62 => IsCPlusToPython;
    public static bool Copyright_LorriVik_g66 => SourceIsCPlus;
    public static bool _g67 => SourceIsJava;
    public static bool _g68 => SourceIsCSharp;
    public static bool _g69 => TargetIsVB;
    public static bool Copyright_LorriVik_g71 => TargetIsJava;
    public static bool _g73 => TargetIsPython;
    public static bool _g75 => InvolvesCPlus;

    // Product.*
    public static bool IsVBSource => SourceIsVB;
    public static bool IsPythonTarget => TargetIsPython;
    // no Ruby converter in this product family
    public static bool IsRubyTarget => false;
    /// <summary>
    /// InstantCSharp is the VB-to-C# product and InstantVB the C#-to-VB product, matching their
    /// pages in ProductDetails.GetDownloadFile.
    /// </summary>
    public static bool IsVBToCSharp => IsInstantCSharp;
    public static bool IsCSharpToVB => IsInstantVB;
    public static bool IsJavaToCPlusPlus => IsJavaToCPlus;
    public static bool IsCSharpToCPlusPlus => IsCSharpToCPlus;
    public static bool IsCPlusPlusToCSharp => IsCPlusToCSharp;
    public static bool IsCPlusPlusToJava => IsCPlusToJava;
    public static bool IsCPlusPlusToPython => IsCPlusToPython;

    // CSharpCode.*: the target language
    public static bool IsCSharp => TargetIsCSharp;
    /// <summary>
    /// These aliases test only the target language, whatever the source language is.
    /// </summary>
    public static bool IsVB => TargetIsVB;
    public static bool IsCpp => TargetIsCPlus;
    public static bool IsJava => TargetIsJava;
    public static bool IsPython => TargetIsPython;
    /// <summary>
    /// IsRubyTarget is always false, so this is true exactly when TargetIsPython is.
    /// </summary>
    public static bool IsScriptTarget => TargetIsPython || IsRubyTarget;
    // release builds are not nightly builds
    public static bool IsNightly { get; } = false;
}
