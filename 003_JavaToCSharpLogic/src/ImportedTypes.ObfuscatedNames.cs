// JavaToCSharpLogic.ImportedTypes: the final pass ends with the generic type clean-up of the whole converted code

namespace JavaToCSharpLogic
{
        internal static partial class ImportedTypes
        {
            public static void _g1515(ref string code) => ApplyGenericTypeCleanup(ref code);
        }
}
