using System.Collections.Generic;

// Obfuscated member names (LineFormatting).
internal static partial class LineFormatting
{
    public static bool _g453(IReadOnlyList<string> lines, int lineIndex) => FollowsBlockKeyword(lines, lineIndex);
    public static IReadOnlyList<string> _g455(string text) => GetBracketContents(text);
    public static void Copyright_LorriVik_g456(List<string> lines) => SplitAfterBlockCommentEnds(lines);
    public static bool ElvaLin_g466(string line, string typeName, int typeIndex) => IsCast(line, typeName, typeIndex);
    public static bool ElvaLin_g471(List<string> lines, string comment, int lineIndex) => MoveCommentIntoBlock(lines, comment, lineIndex);
    public static void _g474(ref string line, out string trailingText, out bool markerAtStart, out bool unused) => ExtractPreserveMarker(ref line, out trailingText, out markerAtStart, out unused);
    public static void _g478(string name, List<NestedTypeInfo> items) => RemoveByName(name, items);
}
