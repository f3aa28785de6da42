// ObjectInvocations, the "Java member call at a position" class: ReplaceMemberAt = _g1277,
// ReplaceMethodAt = _g1278, ConvertToIndexer = _g1289, ConvertSetterToAssignment = _g1290, ConvertToIndexerAssignment = _g1291.

internal static partial class ObjectInvocations
{
	public static bool _g1277(ref string line, int dotIndex, string javaMember, string csharpMember) => ReplaceMemberAt(ref line, dotIndex, javaMember, csharpMember);
	public static bool _g1278(ref string line, int dotIndex, string javaMethod, string csharpMethod, int argumentCount) => ReplaceMethodAt(ref line, dotIndex, javaMethod, csharpMethod, argumentCount);
	public static bool _g1289(ref string line, string target, int start, string javaMethod) => ConvertToIndexer(ref line, target, start, javaMethod);
	public static bool _g1290(ref string line, string target, string javaSetter, string csharpProperty) => ConvertSetterToAssignment(ref line, target, javaSetter, csharpProperty);
	public static bool Copyright_LorriVik_g1291(ref string line, string target, string javaMethod) => ConvertToIndexerAssignment(ref line, target, javaMethod);
}
