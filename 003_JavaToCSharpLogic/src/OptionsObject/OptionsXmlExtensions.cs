// The reading helpers of the options file (DorbevoOptions.ImportFromXml).
internal static class OptionsXmlExtensions
{
	// The text between <tag> and </tag>, the opening tag found from start on and not after stop; "" when absent.
	internal static string StringValue(this string xml, string tag, int start, int stop)
	{
		string openingTag = "<" + tag + ">";
		int valueStart = xml.IndexOf(openingTag, start, System.StringComparison.Ordinal);
		if (valueStart == -1 || valueStart > stop)
			return "";
		valueStart += openingTag.Length;
		int valueEnd = xml.IndexOf("</" + tag + ">", valueStart, System.StringComparison.Ordinal);
		if (valueEnd == -1)
			return "";
		return xml.Substring(valueStart, valueEnd - valueStart);
	}

	// The number written in the file, 0 for an empty or missing field.
	internal static int ToInt(this string text) => int.TryParse(text.Trim(), out int value) ? value : 0;
}
