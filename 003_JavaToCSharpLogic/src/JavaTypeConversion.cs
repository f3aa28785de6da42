internal static partial class JavaTypeConversion
{
	/// <summary>
	/// Only two Java-to-C# pairs live here: boolean becomes bool, and byte becomes sbyte because
	/// Java's byte is signed. ReplacePrimitiveTypes and ConvertTypeName both read this map.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<string, string> primitiveTypeMap = new System.Collections.Generic.Dictionary<string, string>()
		{ { "boolean", "bool" }, { "byte", "sbyte" }};

	public static string ReplacePrimitiveTypes(string text)
	{
		foreach (System.Collections.Generic.KeyValuePair<string, string> kv in primitiveTypeMap)
		{
			// Each map entry gets its own _g1558 pass over the whole text, and each pass works on
			// the result of the one before.
			text = StringHelper._g1558(text, kv.Key, kv.Value, true, true);
		}
		return text;
	}

	/// <summary>
	/// Returns false when no identifier begins the text. It also returns false when what follows
	/// the identifier and any generics fails the '[' check and does not start with a space.
	/// </summary>
	public static bool ParseTypeDeclaration(string declaration, out string typeName, out string convertedTypeName, out string genericArguments, out string arrayBrackets, out string remainder)
	{
		convertedTypeName = "";
		genericArguments = "";
		arrayBrackets = "";
		remainder = "";
		// An empty identifier means there is no declaration, and every out value then stays empty.
		typeName = IdentifierHelper.Copyright_LorriVik_g931(declaration, 0);
		if (typeName.Length == 0)
		{
			return false;
		}
		remainder = declaration.Substring(typeName.Length);

		bool explicitGenerics = false;
		if (StringHelper._g1539(remainder, 0, '<', true))
		{
			int genericsOpenBracket = StringHelper._g1562(remainder, '<', 0);
			if (genericsOpenBracket > -1)
			{
				int genericsCloseBracket = PatternMatchingHelperMethods._g130(remainder, genericsOpenBracket);
				genericArguments = "<" + PatternMatchingHelperMethods._g108(remainder, genericsOpenBracket) + ">";
				explicitGenerics = true;
				if (remainder.Length > genericsCloseBracket + 1 && remainder[genericsCloseBracket + 1] == '.')
				{
					// When the closing '>' is followed by '.', the dotted part read by _g1754 is
					// appended to genericArguments and cut from remainder together with its dot.
					// Cutting after the '>' first keeps genericsOpenBracket and
					// genericsCloseBracket valid for the Remove that follows.
					string binaryOp = _g1688._g1754(remainder, genericsCloseBracket + 1, Copyright_LorriVik_g1686.UnaryOps);
					genericArguments = genericArguments + "." + binaryOp;
					remainder = remainder.Remove(genericsCloseBracket + 1, binaryOp.Length + 1);
				}
				// Removes 1 + close - open characters: with '<' at 0 and '>' at 4 in "<K,V> m",
				// five characters go and " m" is left.
				remainder = remainder.Remove(genericsOpenBracket, 1 + genericsCloseBracket - genericsOpenBracket);
			}
		}

		if (StringHelper._g1539(remainder, 0, '[', true))
		{
			int openIndexBracket = remainder.IndexOf('[');
			int closeIndexBracket = PatternMatchingHelperMethods._g128(remainder, openIndexBracket);
			if (closeIndexBracket > -1)
			{
				// arrayBrackets keeps the span from '[' to the returned close index inclusive, and
				// remainder restarts just after it.
				arrayBrackets = remainder.Substring(openIndexBracket, 1 + closeIndexBracket - openIndexBracket);
				remainder = remainder.Substring(closeIndexBracket + 1);
			}
		}
		else if (!remainder.StartsWith(' '))
		{
			return false;
		}

		convertedTypeName = ConvertTypeName(typeName);
		// With option _g2317 on and no written generics, a type passing the registry checks is
		// wrapped. For example, typeName "Foo" becomes "System.Nullable" with genericArguments
		// "<Foo>".
		if (Options._g2284._g2317 && !explicitGenerics)
		{
			if (Source.Convert.DeclarationRegistry._g2332.IsNonStubType(typeName) || (!Options._g2284._g2315 && Source.Convert.DeclarationRegistry._g2332.IsStructType(typeName)))
			{
				genericArguments = "<" + typeName + ">";
				typeName = "System.Nullable";
				convertedTypeName = "System.Nullable";
			}
		}

		return true;
	}

	/// <summary>
	/// Tries the primitive map first, then passes the six C# spellings unchanged, then uses
	/// JavaLibraryConversion's mapping when it is not empty, and otherwise returns the name as
	/// given. For example, "boolean" gives "bool" and "int" stays "int".
	/// </summary>
	public static string ConvertTypeName(string typeName)
	{
		if (primitiveTypeMap.TryGetValue(typeName, out string trackingName))
		{
			return trackingName;
		}
		if (typeName == "int" || typeName == "long" || typeName == "short" || typeName == "double" || typeName == "float" || typeName == "char")
		{
			return typeName;
		}
		string lowerCaseForm = JavaLibraryConversion.GetMappedTypeName(typeName);
		if (lowerCaseForm.Length > 0)
		{
			return lowerCaseForm;
		}
		return typeName;
	}

	/// <summary>
	/// Tests run in order and the first _g1500 match wins, so ANNOTATION_TYPE and TYPE both map to
	/// Class. An unmatched value raises the NoAttributeTargetInDotNet note and returns
	/// "&lt;missing&gt;".
	/// </summary>
	public static string ConvertElementTypeToAttributeTarget(string elementType)
	{
		if (StringExtensions._g1500(elementType, "ElementType.ANNOTATION_TYPE") || StringExtensions._g1500(elementType, "ElementType.TYPE"))
		{
			return "System.AttributeTargets.Class";
		}
		else if (StringExtensions._g1500(elementType, "ElementType.PACKAGE"))
		{
			return "System.AttributeTargets.Assembly";
		}
		else if (StringExtensions._g1500(elementType, "ElementType.METHOD"))
		{
			return "System.AttributeTargets.Method";
		}
		else if (StringExtensions._g1500(elementType, "ElementType.CONSTRUCTOR"))
		{
			return "System.AttributeTargets.Constructor";
		}
		else if (StringExtensions._g1500(elementType, "ElementType.FIELD"))
		{
			return "System.AttributeTargets.Field";
		}
		else if (StringExtensions._g1500(elementType, "ElementType.PARAMETER"))
		{
			return "System.AttributeTargets.Parameter";
		}
		else
		{
			Sharp_Conversion_Logic.Messages._g1242(ConversionNote.NoAttributeTargetInDotNet, elementType);
			return "<missing>";
		}
	}

}
