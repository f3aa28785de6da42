// _g758 = StaticImportFlags: a file's static imports, read by the Character rules (Copyright_LorriVik_g226: _g765 = ImportsCharacterAll)
global using _g758 = JavaToCSharpLogic.StaticImportFlags;

namespace JavaToCSharpLogic
{
        internal sealed partial class StaticImportFlags
        {
            public bool _g765 => ImportsCharacterAll;
        }
}
