/// <summary>The declaration of the method being converted.</summary>
internal static class CurrentMethodContext
{
    /// <summary>
    /// Starts as an empty string rather than null.
    /// </summary>
    public static string CurrentMethodSignature { get; set; } = "";
}
