/// <summary>Conversions that happened in the converted code.</summary>
internal static class ConversionFlags
{
    // a Java toArray(new T[n]) call became ToArray()
    public static bool ToArrayConverted { get; private set; }

    /// <summary>
    /// The flag is only ever set to true; nothing here clears it again.
    /// </summary>
    public static void MarkToArrayConverted() => ToArrayConverted = true;
}
