using System.Collections.Generic;

// The types omitted from conversion as the options hold them (the list the "Omit Types from Conversion" dialog starts from).
internal static class ConversionDefaults
{
    public static IReadOnlyList<string> DefaultBypassTypes => DorbevoOptions.BypassConversionTypes;
}
