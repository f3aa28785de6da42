namespace LorriVik.JavaToCSharpLogic
{
    using System.Collections.Generic;

    public static partial class BlockHelper
    {
        // _g491 = RemoveSectionsFrom, for the nested-type list: drops the entries from the given nesting level on
        internal static void Copyright_LorriVik_g491(int nestingLevel, List<NestedTypeInfo> items)
        {
            // Walking backwards keeps the indexes still to visit valid after each RemoveAt.
            for (var i = items.Count - 1; i >= 0; i--)
            {
                if (items[i].NestingLevel >= nestingLevel)
                {
                    items.RemoveAt(i);
                }
            }
        }
    }
}
