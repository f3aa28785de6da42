/*
 * Maps one Java type, known by its package, qualified name and short name, to a C# type name.
 * GetReplacementType picks the C# name for a type reference and may mark it nullable depending on
 * the option flags. ApplyReplacement rewrites a line in place. It replaces qualified-name matches
 * first, then short-name matches, and stops early whenever AppCore._g43 is set.
 */
using System;

internal sealed class ImportReplacement
{
	private readonly string packageName;
	private readonly string shortName;
	private readonly string csharpType;
	private readonly string qualifiedName;

	public ImportReplacement(string packageName, string qualifiedName, string shortName, string csharpType)
	{
		this.packageName = packageName;
		this.qualifiedName = qualifiedName;
		this.shortName = shortName;
		this.csharpType = csharpType;
	}

	public string GetReplacementType(string typeName)
	{
		string result;
		// A dotless name returns empty at once when the registry's _g1615 accepts it, which also
		// skips the nullable step. Otherwise it maps only for java.lang types, or when
		// ElvaLin_g1911 matches it against the qualified name.
		if (typeName.IndexOf('.') == -1)
		{// no package is indicated
			if (Source.Convert.DeclarationRegistry._g2332._g1615(typeName))
				return String.Empty;
			else if (packageName == "java.lang")
				result = csharpType;
			else if (JavaToCSharpLogic.DataTypeHelperClass.ElvaLin_g1911(typeName, qualifiedName))
				result = csharpType;
			else
				result = "";
		}
		else
		{// package is indicated, so should be fully qualified
			result = csharpType;
		}

		// For example, with _g2319 set a result of "decimal" becomes "decimal?"; an empty result
		// is returned unchanged.
		if (result == "decimal")
		{
			if (Options._g2284._g2319)
				result += "?";
		}
		else if (result == "System.DateTime")
		{
			if (Options._g2284.ElvaLin_g2321)
				result += "?";
		}
		else if (result == "System.Guid")
		{
			if (Options._g2284._g2325)
				result += "?";
		}
		else if (result == "System.Numerics.BigInteger")
		{
			if (Options._g2284._g2323)
				result += "?";
		}

		return result;
	}

	public void ApplyReplacement(ref string line)
	{
		// Lines without the short name, and mappings with no C# type, are left as they are.
		if (!line.Contains(shortName))
			return;
		if (csharpType.Length == 0)
			return;

		// Nullability is chosen from the Java qualified name, under the same four flags that
		// GetReplacementType checks.
		bool makeNullable = false;
		if (Options._g2284.ElvaLin_g2321)
		{
			if (qualifiedName == "java.util.Date" || qualifiedName == "java.time.LocalDateTime")
				makeNullable = true;
		}
		if (!makeNullable)
		{
			if (Options._g2284._g2319)
			{
				if (qualifiedName == "java.math.BigDecimal")
					makeNullable = true;
			}
		}
		if (!makeNullable)
		{
			if (Options._g2284._g2323)
			{
				if (qualifiedName == "java.math.BigInteger")
					makeNullable = true;
			}
		}
		if (!makeNullable)
		{
			if (Options._g2284._g2325)
			{
				if (qualifiedName == "java.util.UUID")
					makeNullable = true;
			}
		}

		int qualifiedIndex = -1;
		// Each search restarts one past the last match, in the already edited line. A match
		// followed, after whitespace, by '.' is not replaced, so "java.util.Date.from(x)" keeps
		// its qualified name.
		while ((qualifiedIndex = StringHelper._g1565(line, qualifiedName, qualifiedIndex + 1, true)) > -1)
		{
			if (AppCore._g43)
				return;

			int qualifiedEnd = qualifiedIndex + qualifiedName.Length;
			if (qualifiedEnd >= line.Length || StringHelper.NextNonWhitespaceChar(line, qualifiedEnd) != '.')
			{
				if (makeNullable)
					line = StringExtensions.ElvaLin_g1496(line, qualifiedIndex, qualifiedName.Length, csharpType + "?");
				else
					line = StringExtensions.ElvaLin_g1496(line, qualifiedIndex, qualifiedName.Length, csharpType);
			}
		}


		int shortIndex = -1;
		while ((shortIndex = StringHelper._g1565(line, shortName, shortIndex + 1, true)) > -1)
		{
			if (AppCore._g43)
				return;

			int shortEnd = shortIndex + shortName.Length;
			if (shortEnd >= line.Length || StringHelper.NextNonWhitespaceChar(line, shortEnd) != '.')
			{
				// A declared type with the short name ends short-name replacement for the whole
				// line. A match that IsUsedAsType accepts is skipped, and the scan goes on.
				if (Source.Convert.DeclarationRegistry._g2332._g1615(shortName))
					break;
				if (JavaToCSharpLogic.DataTypeHelperClass.IsUsedAsType(line, shortIndex, shortName, false))
					continue;

				if (makeNullable)
					line = StringExtensions.ElvaLin_g1496(line, shortIndex, shortName.Length, csharpType + "?");
				else
					line = StringExtensions.ElvaLin_g1496(line, shortIndex, shortName.Length, csharpType);
			}
		}

	}
}
