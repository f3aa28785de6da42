/*
 * Turns the charset argument of getBytes into a System.Text.Encoding expression. After a member of
 * a generic collection, it continues converting the calls chained onto it for the element type. It
 * also turns a negated empty test into a not-equal test. JavaLibraryConversion exposes its name
 * tables and chain converters through alias members, and small classes forward to the LINQ import
 * and to the type-name and number helpers.
 */
using System.Collections.Generic;

internal static partial class JavaLibraryConversion
{
	internal static Dictionary<string, string> _g179 => mathMethodNames;
	internal static IReadOnlyList<string> _g237 => hexStringMethods;
	internal static IReadOnlyList<string> _g239 => binaryStringMethods;
	internal static IReadOnlyList<string> Copyright_LorriVik_g241 => octalStringMethods;
	public static bool _g249(ref string value, string fullType, string typeArguments) => ExternalMethodsPhase2.TryConvertComparatorMethodCalls(ref value, fullType, typeArguments);
	internal static IReadOnlyList<string> _g254 => emptyCollectionMethods;
	private static bool _g288(ref string line, string name, string typeName, ref int pos, ref int endPos) => StringsAndArraysMethodIfChain(ref line, name, typeName, ref pos, ref endPos);
	private static bool _g289(ref string line, string name, ref int pos, ref int endPos) => CollectionMethodIfChain(ref line, name, ref pos, ref endPos);

	/// <summary>The charset argument of getBytes: a java.nio StandardCharsets constant, a charset name or Charset.forName(...) becomes a System.Text.Encoding.</summary>
	private static string HandleCharsetArgument(string argument)
	{
		string charset = argument.Trim();
		int dot = charset.LastIndexOf('.');
		// A qualified constant such as StandardCharsets.UTF_8 is cut to UTF_8. Text with a
		// parenthesis, such as a Charset.forName call, stays whole for the search below.
		string constant = dot > -1 && charset.IndexOf('(') == -1 ? charset.Substring(dot + 1) : charset;
		// Quoted names keep their quotes, so a name literal written in the Java source matches the
		// cases with escaped quotes.
		switch (constant)
		{
			case "UTF_8":
			case "\"UTF-8\"":
			case "\"UTF8\"":
				return "System.Text.Encoding.UTF8";
			case "US_ASCII":
			case "\"US-ASCII\"":
			case "\"ASCII\"":
				return "System.Text.Encoding.ASCII";
			case "ISO_8859_1":
			case "\"ISO-8859-1\"":
				return "System.Text.Encoding.Latin1";
			case "UTF_16":
			case "UTF_16LE":
			case "\"UTF-16\"":
			case "\"UTF-16LE\"":
				return "System.Text.Encoding.Unicode";
			case "UTF_16BE":
			case "\"UTF-16BE\"":
				return "System.Text.Encoding.BigEndianUnicode";
		}
		const string forName = "Charset.forName(";
		int forNameIndex = charset.IndexOf(forName, System.StringComparison.Ordinal);
		// The text must end with ')', so the slice drops exactly that parenthesis:
		// "Charset.forName(name)" yields "name" and then GetEncoding(name).
		if (forNameIndex > -1 && charset.EndsWith(")"))
			charset = charset.Substring(forNameIndex + forName.Length, charset.Length - forNameIndex - forName.Length - 1).Trim();
		// Any other argument, such as a plain variable, goes into GetEncoding unchanged.
		return "System.Text.Encoding.GetEncoding(" + charset + ")";
	}

	/// <summary>After "first()"/"last()" of a sorted set became Min/Max: the member yields the set's element, so the Java calls chained onto it are converted for the element type.</summary>
	private static void ReplacePassThroughMethods(ref string line, string typeName, string memberName, ref int pos, ref int endPos)
	{
		string member = "." + memberName;
		// Nothing happens unless the text at endPos is exactly "." followed by memberName.
		if (endPos + member.Length > line.Length || string.CompareOrdinal(line, endPos, member, 0, member.Length) != 0)
			return;
		int open = typeName.IndexOf('<');
		// The element comes from the last generic argument list: "SortedSet<String>" gives
		// "String", which is mapped to java.lang.String so that a case of _g290 matches. Element
		// types that no case matches leave the line unchanged.
		if (open == -1 || !typeName.EndsWith(">"))
			return;
		string elementType = typeName.Substring(open + 1, typeName.Length - open - 2).Trim();
		if (elementType == "string" || elementType == "String")
			elementType = "java.lang.String";
		// memberEnd points past the member, so _g290 treats everything from pos through the member
		// as the value that the chained call acts on. endPos then takes the end that _g290
		// reached.
		int memberEnd = endPos + member.Length;
		_g290(ref line, elementType, ref pos, ref memberEnd);
		endPos = memberEnd;
	}
}

/// <summary>Tests on converted expressions.</summary>
internal static class ExpressionConverter
{
	/// <summary>"!name.Length == 0" (from "!name.isEmpty()") becomes "name.Length != 0", and so for "Count == 0".</summary>
	public static void ConvertEmptyTest(ref string line, ref int pos, ref int endPos)
	{
		int bang = pos - 1;
		while (bang >= 0 && char.IsWhiteSpace(line[bang]))
			bang--;
		// A '!' followed by '=' is an inequality rather than a negation, so it is left alone.
		if (bang < 0 || line[bang] != '!' || (bang + 1 < line.Length && line[bang + 1] == '='))
			return;
		// Takes the first " == 0" at or after endPos: "!list.Count == 0" becomes "list.Count !=
		// 0".
		int test = line.IndexOf(" == 0", endPos, System.StringComparison.Ordinal);
		if (test == -1)
			return;
		line = line.Substring(0, test) + " != 0" + line.Substring(test + " == 0".Length);
		// The '!' is removed after the replacement, which lies past bang, so test stays valid. pos
		// and endPos then shift left by one to stay on the expression.
		line = line.Remove(bang, 1);
		pos--;
		endPos--;
	}
}

/// <summary>LinkedList calls converted with LINQ.</summary>
internal static class LinkedListConversion
{
	/// <summary>"list.get(i)" became "list.ToList()[i]": the file needs System.Linq.</summary>
	public static void ContainsLinkedListElementAtMethod() => CSTranslator.ImportLinq();
}

/// <summary>Names and numbers read out of Java type names and code.</summary>
internal static class StringHelperMethodsAndPropertyReferences
{
	public static string FileNameFromFullName(string typeName) => GenericTypeHelper.GetUnqualifiedName(typeName);
	public static int ConvertToInt(string text) => JavaToCSharpLogic.NumberHelperClass.ConvertToInt(text);
}
