using System.Collections.Generic;

namespace DaldeLio
{
    /// <summary>The external types of the options: type replacements and types whose references bypass conversion.</summary>
    public static class ExternalTypeRegistry
    {
        /// <summary>
        /// Read from the options on every access, so later changes to the options show up here;
        /// nothing is cached.
        /// </summary>
        public static IReadOnlyDictionary<string, string> CONVERSION_MAP => DorbevoOptions.TypeReplacements2;
        public static IReadOnlyList<string> EXTERNAL_TYPES => DorbevoOptions.BypassConversionTypes;
    }
}
