// Names reserved in C# and the escaped form to use instead (h4g).
public static partial class Keywords
{
	internal static bool TryGetReplacement(string name, out string replacement)
	{
		replacement = IsReservedCSharpKeyword(name) ? "@" + name : name;
		return replacement != name;
	}
}
