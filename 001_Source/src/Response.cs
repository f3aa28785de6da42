// The state a snippet conversion starts from: no cancel pending and empty type, member and local registries
// (the console's ConversionSetup.Reset before its snippet conversion).
internal static class Response
{
    public static void Initialize()
    {
        // VM.CancelConversion sets this flag. Clearing it first keeps an earlier cancel from
        // stopping this conversion.
        AppCore.CancelRequested = false;
        ApplicationLifecycle.Reset();
    }
}
