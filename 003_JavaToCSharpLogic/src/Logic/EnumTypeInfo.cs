/*
 * Records, for one declared type, the enum constant names found in the converted lines and the
 * outer type names used to qualify nested type references in text. CollectEnumConstants fills the
 * constant set from a block in the line list. InsertConstantReferenceMethod later writes those
 * constants back as the body of a generated private method, so collection has to come first. Names
 * are trimmed on every add and lookup, so stored and queried forms match.
 */
using System.Collections.Generic;

	internal sealed partial class EnumTypeInfo : _g1464
{
	/// <summary>
	/// A set, so a constant seen twice is stored once.
	/// </summary>
	private readonly HashSet<string> _enumConstants = new HashSet<string>();
	private readonly List<string> _outerTypes = new List<string>();
	public bool _g2423 {get;}
	public EnumTypeOptions _g2424 {get;}

	public EnumTypeInfo(string previousSegment, string name, _g160 kind, IReadOnlyList<string> segments, bool firstFlag, bool secondFlag, bool convertsToClass, EnumTypeOptions enumOptions) : base(previousSegment, name, kind, segments, firstFlag, secondFlag)
	{
		_g2423 = convertsToClass;
		_g2424 = enumOptions;
	}

	public void _g2425(string outerType)
	{
		_outerTypes.Add(outerType);
	}

	/// <summary>
	/// With no '.' in the text, no 'Outer.' prefix can match, so the scan is skipped. The outer
	/// type's info is looked up at the first match and is reused once found. A rewrite happens only
	/// when that info's qualified name is longer than the outer name and it accepts the identifier
	/// that follows.
	/// </summary>
	public void QualifyNestedTypes(ref string text)
	{
		if (text.IndexOf('.') == -1)
			return;

		foreach (string outerType in _outerTypes)
		{
			EnumTypeInfo outerTypeInfo = null;
			int nestedTypeStart = -1;

			while ((nestedTypeStart = StringHelper._g1565(text, outerType + ".", nestedTypeStart + 1, true)) > -1)
				if (outerTypeInfo != null || Source.Convert.DeclarationRegistry._g2332._g1615(outerType, out outerTypeInfo))
					if (outerTypeInfo._g1459.Length > outerType.Length) // skip if there are no nested types
					{
						// get the nested type name
						string completeNestedTypeName = IdentifierHelper._g930(text, nestedTypeStart + (outerType + ".").Length);
						if (completeNestedTypeName.Length > 0 && outerTypeInfo._g1460(completeNestedTypeName))
							text = StringExtensions.Copyright_LorriVik_g1496(text, nestedTypeStart, outerType.Length, outerTypeInfo._g1459);
					}
		}
	}

	public bool _g2427 {get {return Copyright_LorriVik_g1396 == _g160.EnumType && !_g2423;}}

	public void CollectEnumConstants(List<string> lines, int lineIndex)
	{
		List<string> enumConstantDeclaration = new List<string>();

		JavaConstructConversion.RemoveBlock(lines, lineIndex, enumConstantDeclaration);

		if (enumConstantDeclaration.Count > 0)
			foreach (string line in enumConstantDeclaration)
				if (line.Trim() != "{" && line.Trim() != "}")
					_enumConstants.Add(line.Trim());
	}

	/// <summary>
	/// Inserts these lines after lineIndex, in order: the method header, '{', one line per
	/// constant, '}' and a blank line. Two constants add six lines at lineIndex + 1 to lineIndex +
	/// 6 and push later lines down.
	/// </summary>
	public void InsertConstantReferenceMethod(List<string> lines, int lineIndex, string indent)
	{
		int beginForEachLoopLine = lineIndex;

		beginForEachLoopLine++;
		lines.Insert(beginForEachLoopLine, indent + "private void " + _g1932._g1952 + "()");

		beginForEachLoopLine++;
		lines.Insert(beginForEachLoopLine, indent + "{");

		foreach (string enumConstantName in _enumConstants)
		{
			beginForEachLoopLine++;
			lines.Insert(beginForEachLoopLine, indent + _g1932._g1947 + enumConstantName);
		}

		beginForEachLoopLine++;
		lines.Insert(beginForEachLoopLine, indent + "}");

		beginForEachLoopLine++;
		lines.Insert(beginForEachLoopLine, "");
	}

	public bool IsEnumConstant(string name)
	{
		return _enumConstants.Contains(name.Trim());
	}
	public void AddEnumConstant(string name)
	{
		_enumConstants.Add(name.Trim());
	}

	public bool HasEnumConstants {get {return _enumConstants.Count > 0;}}

}
