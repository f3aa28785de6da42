using System.Collections.Generic;
using JavaToCSharpLogic;

// What the type of a field, method or variable gives in the converted code.
internal sealed partial class CS_TypeInfo
{
	/// <summary>
	/// Matched against the simple name after the last dot, so "java.util.HashMap" and "HashMap"
	/// both allow x[i].
	/// </summary>
	private static readonly string[] s_indexedTypeNames = { "List", "ArrayList", "LinkedList", "Vector", "Map", "HashMap", "TreeMap", "LinkedHashMap", "Hashtable" };

	public string CSharpTypeName => JavaTypeConversion.ConvertTypeName(JavaTypeName);

	public string CSharpGenericArguments
	{
		get
		{
			// With no generic arguments the result is an empty string, never "<>".
			if (JavaGenericArguments.Length == 0)
				return "";
			List<string> arguments = new();
			foreach (string argument in GenericTypeHelper.GetTypeArguments(JavaGenericArguments))
				arguments.Add(CSharpKeywordTypeMapping.ToKeyword(argument));
			return "<" + string.Join(", ", arguments) + ">";
		}
	}

	/// <summary>
	/// An array of an integral element type is not integral itself; ElementIsIntegral covers that
	/// case.
	/// </summary>
	public bool IsIntegral => ArrayDimensions.Length == 0 && DataTypeHelperClass.IsIntegralDataType(DataTypeHelperClass.GetUnderlyingType(JavaTypeName));

	// the elements of the array are of an integral type
	public bool ElementIsIntegral => ArrayDimensions.Length > 0 && DataTypeHelperClass.IsIntegralDataType(DataTypeHelperClass.GetUnderlyingType(JavaTypeName));

	private bool IsString => JavaTypeName is "String" or "java.lang.String" && ArrayDimensions.Length == 0;

	// x[i] on it: arrays, strings and the indexed collections
	public bool AllowsElementAccess => ArrayDimensions.Length > 0 || IsString || System.Array.IndexOf(s_indexedTypeNames, JavaTypeName.Substring(JavaTypeName.LastIndexOf('.') + 1)) > -1;

	// x.length on it: arrays and strings
	public bool AllowsLengthAccess => ArrayDimensions.Length > 0 || IsString;
}
