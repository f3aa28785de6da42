// The snippet boxes' fonts, kept under Theme's keys.
internal static partial class UserSettings
{
	public static void SaveSourceFont(string fontFamily, float fontSize) => Theme.SaveFontSettingsForSnippetSource(fontFamily, fontSize);
	public static void SaveOutputFont(string fontFamily, float fontSize) => Theme.SaveFontSettingsForSnippetTarget(fontFamily, fontSize);
}
