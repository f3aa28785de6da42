/*
 * Renames uses of one member in a code line, putting the type name in front of static members.
 */
using System.Text.RegularExpressions;

internal sealed class MemberRename
{
    private readonly string _originalName;
    private readonly string _newName;
    private readonly bool _isStatic;

    public MemberRename(string originalName, string newName, bool isStatic)
    {
        _originalName = originalName;
        _newName = newName;
        _isStatic = isStatic;
    }

    public void Apply(ref string line, string typeName, string typeSuffix, bool inStaticContext)
    {
        // In a static context only static members are renamed; otherwise the line stays unchanged.
        if (inStaticContext && !_isStatic)
            return;

        string replacement = _isStatic ? typeName + typeSuffix + "." + _newName : _newName;
        // Names preceded by a word character or a dot are skipped, so "a.count" stays; with type
        // Foo, empty suffix and new name Total, "count + 1" becomes "Foo.Total + 1".
        line = Regex.Replace(line, @"(?<![\w.])" + Regex.Escape(_originalName) + @"\b", replacement);
    }

    public void ApplyToFieldAccess(ref string line, string typeName, string typeSuffix)
    {
        // Matches only the qualified "Type . name" form, with spaces allowed around the dot, and
        // writes it back without them.
        line = Regex.Replace(line, @"\b" + Regex.Escape(typeName + typeSuffix) + @"\s*\.\s*" + Regex.Escape(_originalName) + @"\b", typeName + typeSuffix + "." + _newName);
    }
}
