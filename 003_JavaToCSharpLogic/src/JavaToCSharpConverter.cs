// The converter under the name the console calls it by, and the reporter of Java features C# lacks.
public static class JavaToCSharpConverter
{
	/// <summary>
	/// every argument goes unchanged to PassConverter.Convert
	/// </summary>
	public static string Convert(string source, out int convertedLineCount, bool stopAtEnd, bool isSnippet, string fileName, bool skipKeywordEscaping) => PassConverter.Convert(source, out convertedLineCount, stopAtEnd, isSnippet, fileName, skipKeywordEscaping);

	/// <summary>
	/// each call adds one note to ConversionNotes
	/// </summary>
	public static void ReportUnsupported(ConversionNote feature) => ConversionNotes.Add(feature);
}
