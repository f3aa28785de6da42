/// <summary>Java library uses that have no .NET equivalent, reported as conversion notes (h11d).</summary>
internal static class UnconvertedCodeReporter
{
    public static void Report(ConversionNote note) => ConversionNotes.Add(note);
}
