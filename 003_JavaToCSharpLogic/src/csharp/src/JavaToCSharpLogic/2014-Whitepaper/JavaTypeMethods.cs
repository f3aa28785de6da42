using System.Globalization;
using JavaToCSharpLogic;

// The numeric kind (JavaVariableType) of type names and expressions (h10).
internal static class JavaTypeMethods
{
	public static JavaVariableType GetVariableType(string typeName) => typeName switch
	{
		"sbyte" or "byte" => JavaVariableType.SByte,
		"short" => JavaVariableType.Short,
		"int" => JavaVariableType.Int,
		"long" => JavaVariableType.Long,
		"float" => JavaVariableType.Float,
		"double" => JavaVariableType.Double,
		"string" or "String" or "java.lang.String" => JavaVariableType.String,
		_ => JavaVariableType.None
	};

	public static bool IsValueType(string typeName) => DataTypeHelperClass.IsValueDataType(typeName);

	public static JavaVariableType GetExpressionType(string expression) => DataTypeHelperClass.GetExpressionUnderlyingType(expression) switch
	{
		UnderlyingType.SByte or UnderlyingType.Byte => JavaVariableType.SByte,
		UnderlyingType.Short => JavaVariableType.Short,
		UnderlyingType.Int => JavaVariableType.Int,
		UnderlyingType.Long => JavaVariableType.Long,
		UnderlyingType.Float => JavaVariableType.Float,
		UnderlyingType.Double => JavaVariableType.Double,
		UnderlyingType.String => JavaVariableType.String,
		_ => JavaVariableType.None
	};
}

// Java integer and floating point literals (h10).
internal static class NumericLiterals
{
	public static bool IsNumericLiteral(string expression) => TryGetValue(expression, out _, out _);

	// the literal's value is within the range of the type
	public static bool FitsType(string expression, JavaVariableType type)
	{
		if (!TryGetValue(expression, out decimal value, out bool isFloatingPoint))
			return false;
		return type switch
		{
			JavaVariableType.SByte => !isFloatingPoint && value >= sbyte.MinValue && value <= sbyte.MaxValue,
			JavaVariableType.Short => !isFloatingPoint && value >= short.MinValue && value <= short.MaxValue,
			JavaVariableType.Int => !isFloatingPoint && value >= int.MinValue && value <= int.MaxValue,
			JavaVariableType.Long => !isFloatingPoint && value >= long.MinValue && value <= long.MaxValue,
			JavaVariableType.Float => (double)value >= float.MinValue && (double)value <= float.MaxValue,
			JavaVariableType.Double => true,
			_ => false
		};
	}

	// decimal, hex (0x), binary (0b) and octal literals with '_' separators and an L/F/D suffix, optionally negative
	private static bool TryGetValue(string expression, out decimal value, out bool isFloatingPoint)
	{
		value = 0;
		isFloatingPoint = false;
		string text = expression.Trim().Replace("_", "");
		bool negative = text.StartsWith('-');
		if (negative)
			text = text.Substring(1).TrimStart();
		if (text.Length == 0 || !(char.IsDigit(text[0]) || (text[0] == '.' && text.Length > 1)))
			return false;
		char suffix = char.ToLowerInvariant(text[text.Length - 1]);
		bool isHexOrBinary = text.Length > 1 && text[0] == '0' && (char.ToLowerInvariant(text[1]) == 'x' || char.ToLowerInvariant(text[1]) == 'b');
		if (suffix == 'l' || (!isHexOrBinary && (suffix == 'f' || suffix == 'd')))
		{
			isFloatingPoint = suffix != 'l';
			text = text.Substring(0, text.Length - 1);
		}
		bool parsed;
		if (isHexOrBinary)
		{
			int numberBase = char.ToLowerInvariant(text[1]) == 'x' ? 16 : 2;
			parsed = TryParseInBase(text.Substring(2), numberBase, out value);
		}
		else if (text.Length > 1 && text[0] == '0' && text.IndexOfAny(new[] { '.', 'e', 'E' }) == -1)
			parsed = TryParseInBase(text.Substring(1), 8, out value);
		else
		{
			isFloatingPoint |= text.IndexOfAny(new[] { '.', 'e', 'E' }) > -1;
			if (!isFloatingPoint)
				parsed = decimal.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out value);
			else
			{
				parsed = double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number);
				// beyond decimal's range it fits no integral type anyway
				value = number >= (double)decimal.MaxValue ? decimal.MaxValue : (decimal)number;
			}
		}
		if (negative)
			value = -value;
		return parsed;
	}

	private static bool TryParseInBase(string digits, int numberBase, out decimal value)
	{
		value = 0;
		if (digits.Length == 0)
			return false;
		foreach (char c in digits)
		{
			int digit = c <= '9' ? c - '0' : char.ToLowerInvariant(c) - 'a' + 10;
			if (digit < 0 || digit >= numberBase)
				return false;
			value = value * numberBase + digit;
		}
		return true;
	}
}
