/*
 * Stores and restores the monospace font family and size for four code views: snippet source,
 * snippet target, report source and report target. Each view has its own pair of property keys;
 * the Retrieve methods read them through MyProperty with a platform default, and the Save methods
 * write them back under the same keys.
 */
using System;
using Dorbevo;

internal static partial class Theme
{
    /// <summary>
    /// Set once by the static constructor: Noto Mono on Linux, Consolas on any other operating
    /// system.
    /// </summary>
    private static string defaultMonoFontFamily;
    /// <summary>
    /// Default size for all four views.
    /// </summary>
    private const float defaultMonoFontSize = 14;
    private const string snippetSourceFontFamilyNameKey = "snippet_source_font_family_name";
    private const string snippetSourceFontSizeKey = "snippet_source_font_size_avalonia";
    private const string snippetTargetFontFamilyNameKey = "snippet_target_font_family_name";
    private const string snippetTargetFontSizeKey = "snippet_target_font_size_avalonia";
    private const string originalCodeFontFamilyNameKey = "original_code_font_family_name";
    private const string originalCodeFontSizeKey = "original_code_font_size_avalonia";
    private const string convertedCodeFontFamilyNameKey = "converted_code_font_family_name";
    private const string convertedCodeFontSizeKey = "converted_code_font_size_avalonia";

    /// <summary>
    /// Runs before any member of the class is used, so the Retrieve methods always see a chosen
    /// default family.
    /// </summary>
    static Theme()
    {
        if (AppCore.OperatingSystem == OperatingSystem.Linux)
            defaultMonoFontFamily = "Noto Mono";
        else
            defaultMonoFontFamily = "Consolas";
    }

    /// <summary>
    /// Passes defaultMonoFontFamily and defaultMonoFontSize to MyProperty.GetValue as the fallback
    /// values.
    /// </summary>
    public static void RetrieveFontSettingsForSnippetSource(out string fontFamily, out float fontSize)
    {
        fontFamily = MyProperty.GetValue(snippetSourceFontFamilyNameKey, defaultMonoFontFamily);
        fontSize = MyProperty.GetValue(snippetSourceFontSizeKey, defaultMonoFontSize);
    }

    public static void RetrieveFontSettingsForSnippetTarget(out string fontFamily, out float fontSize)
    {
        fontFamily = MyProperty.GetValue(snippetTargetFontFamilyNameKey, defaultMonoFontFamily);
        fontSize = MyProperty.GetValue(snippetTargetFontSizeKey, defaultMonoFontSize);
    }

    public static void RetrieveFontSettingsForReportSource(out string fontFamily, out float fontSize)
    {
        fontFamily = MyProperty.GetValue(originalCodeFontFamilyNameKey, defaultMonoFontFamily);
        fontSize = MyProperty.GetValue(originalCodeFontSizeKey, defaultMonoFontSize);
    }

    public static void RetrieveFontSettingsForReportTarget(out string fontFamily, out float fontSize)
    {
        fontFamily = MyProperty.GetValue(convertedCodeFontFamilyNameKey, defaultMonoFontFamily);
        fontSize = MyProperty.GetValue(convertedCodeFontSizeKey, defaultMonoFontSize);
    }

    /// <summary>
    /// Writes under the same keys that RetrieveFontSettingsForSnippetSource reads, so the next
    /// retrieve for this view returns the saved family and size.
    /// </summary>
    public static void SaveFontSettingsForSnippetSource(string fontFamily, float fontSize)
    {
        MyProperty.SetValue(snippetSourceFontFamilyNameKey, fontFamily);
        MyProperty.SetValue(snippetSourceFontSizeKey, fontSize);
    }

    public static void SaveFontSettingsForSnippetTarget(string fontFamily, float fontSize)
    {
        MyProperty.SetValue(snippetTargetFontFamilyNameKey, fontFamily);
        MyProperty.SetValue(snippetTargetFontSizeKey, fontSize);
    }

    public static void SaveFontSettingsForReportSource(string fontFamily, float fontSize)
    {
        MyProperty.SetValue(originalCodeFontFamilyNameKey, fontFamily);
        MyProperty.SetValue(originalCodeFontSizeKey, fontSize);
    }

    public static void SaveFontSettingsForReportTarget(string fontFamily, float fontSize)
    {
        MyProperty.SetValue(convertedCodeFontFamilyNameKey, fontFamily);
        MyProperty.SetValue(convertedCodeFontSizeKey, fontSize);
    }
}
