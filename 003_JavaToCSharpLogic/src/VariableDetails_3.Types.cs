/*
 * Small records and classes that carry Java-to-C# type details, plus FixContext, which holds a
 * variable's C# type and rewrites an integer literal assigned to a char variable into a cast.
 * ClassInfo holds a class's names, base type, type parameter count and nested class names.
 * FixContext.Fix cuts the expression between start and end out of a line, passes it to
 * TryFixArgument, and splices any rewrite back in.
 */
using System.Collections.Generic;

internal enum TypeConversionCategory
{
	None,
	GenericArray,
	ArrayObjectType
}

internal sealed record JavaTypeInfo(string CSharpTypeName, string JavaTypeArguments);

internal sealed record ConversionItem(string JavaName, bool IsMethod, string CSharpArguments);

internal sealed class ClassInfo
{
	public string ClassName { get; init; } = "";
	public string CSharpName { get; init; } = "";
	public TypeReference BaseType { get; init; }
	public int TypeParameterCount { get; init; }
	public TypeCategory Category { get; init; }
	public List<string> NestedClassNames { get; } = new List<string>();

	/// <summary>
	/// Hands out the NestedClassNames list itself, so adding to the out list adds to the class;
	/// returns false when it is empty.
	/// </summary>
	public bool GetStrings(out List<string> list)
	{
		list = NestedClassNames;
		return list.Count > 0;
	}
}

// the C# type of a variable; fixes Java expressions assigned to it that C# does not convert implicitly
internal sealed class FixContext
{
	private readonly string _typeName;

	public FixContext(string typeName, string typeArguments, string arraySuffix)
	{
		_typeName = typeName;
		// Set only for a dotted name with no type arguments and no array suffix: "java.util.Date"
		// with "" and "" keeps it, while "a.B" with "[]" gives "".
		MappedType = typeArguments.Length == 0 && arraySuffix.Length == 0 && typeName.Contains('.') ? typeName : "";
	}

	public string MappedType { get; }
	public bool HasMappedType => MappedType.Length > 0;

	// Java narrows an int constant to char implicitly, C# needs a cast
	public void Fix(ref string line, ref int start, ref int end)
	{
		string expression = line.Substring(start, end - start);
		if (TryFixArgument(ref expression, false))
		{
			line = line.Substring(0, start) + expression + line.Substring(end);
			// end moves with the new length: start 10 and end 12 around "65" become end 18 around
			// "(char)65".
			end = start + expression.Length;
		}
	}

	public bool TryFixArgument(ref string argument, bool parenthesize)
	{
		string trimmed = argument.Trim();
		// Only text that int.TryParse accepts is cast: "65" and "-1" pass, "'A'" and "65L" do not,
		// and any type other than "char" is left alone.
		if (_typeName == "char" && trimmed.Length > 0 && int.TryParse(trimmed, out _))
		{
			// With parenthesize, "65" becomes "((char)65)"; Fix always passes false and gets
			// "(char)65".
			argument = parenthesize ? "((char)" + trimmed + ")" : "(char)" + trimmed;
			return true;
		}
		return false;
	}
}
