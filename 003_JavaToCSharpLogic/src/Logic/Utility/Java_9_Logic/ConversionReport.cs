// Reports the Java features the converted code cannot have (h10).
internal static class ConversionReport
{
    public static void AddMissingFeature(ConversionNote feature) => ConversionNotes.Add(feature);
}
