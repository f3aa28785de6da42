// The names of the maker's web pages that the update logic reads, kept encoded like the other product texts.
internal static class WebPageNames
{
	/// <summary>
	/// Each call goes back to EncodedStrings; these methods keep no copy.
	/// </summary>
	internal static string TestWebPageName() => Sharp_Conversion_Logic.EncodedStrings.Get_string_02();

	internal static string DownloadIssuesPageName() => Sharp_Conversion_Logic.EncodedStrings.Get_string_03();
}
