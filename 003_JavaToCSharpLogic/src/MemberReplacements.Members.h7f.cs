// the obfuscated names callers use for MemberReplacements (_g1204) members (h7f)
public static partial class MemberReplacements
{
    public static void _g1207(ref string code) => RemoveNameManglePostfix(ref code);
}
