// Reports the Java features and the code the converted code cannot have (h10); also UnconvertedCodeReporter.
internal static class ConversionReport
{
    public static void AddMissingFeature(ConversionNote feature) => ConversionNotes.Add(feature);
    public static void Report(ConversionNote unconvertedCode) => ConversionNotes.Add(unconvertedCode);
}
