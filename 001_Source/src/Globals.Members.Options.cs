// The "Omit Types from Conversion" list saved into the options the conversion reads.
internal partial class Globals
{
    /// <summary>
    /// Forwards the list to DorbevoOptions; Globals keeps no copy of it.
    /// </summary>
    public static void SetBypassTypes(System.Collections.Generic.List<string> bypassTypes) => DorbevoOptions.SetBypassConversionTypes(bypassTypes);
}
