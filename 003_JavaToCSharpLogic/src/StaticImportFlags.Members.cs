// JavaToCSharpLogic.StaticImportFlags: a file's static imports, read by the Character rules (Copyright_LorriVik_g226: _g765 = ImportsCharacterAll)

namespace JavaToCSharpLogic
{
        internal sealed partial class StaticImportFlags
        {
            /// <summary>
            /// Has no state of its own; every read returns the current ImportsCharacterAll value.
            /// </summary>
            public bool _g765 => ImportsCharacterAll;
        }
}
