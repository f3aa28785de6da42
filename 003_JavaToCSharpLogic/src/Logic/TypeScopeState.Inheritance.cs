using System.Collections.Generic;
using System.Linq;

/// <summary>The same type scopes under the readable names the source information pass uses (Inheritance.Instance).</summary>
internal sealed partial class _g2331
{
	private readonly Dictionary<string, List<string>> _implementedTypes = new Dictionary<string, List<string>>();
	private readonly Dictionary<string, int> _baseClassIds = new Dictionary<string, int>();

	public static _g2331 Instance => _g2332;

	public string PackageName => _g1430;
	public int TypeCount => _g1415;
	public string OuterTypeName => _g1427;
	public string OuterTypeArguments => _g1453;

	/// <summary>Package-qualified name of the current type.</summary>
	public string FullName => _g1430.Length > 0 && _scopes.Count > 0 ? _g1430 + "." + _g1425 : _g1430 + _g1425;

	/// <summary>Package-qualified name of the type enclosing the current one.</summary>
	public string ParentFullName => string.Join(".", new[] {_g1430}.Concat(_scopes.Take(_scopes.Count - 1).Select(scope => scope.Name)).Where(part => part.Length > 0));

	/// <summary>Type parameters of the current type ("K", "V extends Number"), as the declared type records them.</summary>
	public IReadOnlyList<string> ParentType => _g629.SplitTypeList(_g2344);

	/// <summary>Kind of the current type (a class outside any type).</summary>
	public _g160 TargetProgBaseClassType => _scopes.Count > 0 ? _scopes[^1].Kind : _g160.ClassType;

	/// <summary>Braces opened minus braces closed by the member lines checked since the last CloseParagraph.</summary>
	public int BlockNetCount {get; private set;}

	public void ResetPackage(bool isSnippet, string fileName)
	{
		_g1445(isSnippet, fileName);
		// Both dictionaries are keyed by FullName, so they are emptied together with the scopes.
		_implementedTypes.Clear();
		_baseClassIds.Clear();
		BlockNetCount = 0;
	}

	public void SetPackage(string packageName) => _g1430 = packageName;

	public string CurrentTypeName() => _g1424();

	public void EndType() => _g1419();

	/// <summary>Enters a class, interface or record declaration with the type parameters that follow its name in the header line being read.</summary>
	public void RecordHeader(string name, List<string> interfaces, Dictionary<string, List<string>> permittedClasses, _g160 kind)
	{
		string header = gCurrentInputLine.ExcludingComments;
		// The open >= name.Length test rejects a negative result from Find.
		int open = gUtil.Find(header, name, 0, true) + name.Length;
		// Type parameters are taken only when '<' follows the name directly, so "Box <T>" records
		// none. The substring keeps both brackets.
		int close = open >= name.Length && open < header.Length && header[open] == '<' ? AngleBracket.FindClosing(header, open) : -1;
		// The base type starts as ""; RecordBaseClass sets it later.
		_g1455(name, close > -1 ? header.Substring(open, close - open + 1) : "", "", kind);
	}

	public void RecordBaseClass(string baseTypeWithArguments, string baseTypeName)
	{
		// Ignored while no type is open.
		if (_scopes.Count > 0)
			_scopes[^1].BaseTypeName = baseTypeName;
	}

	/// <summary>
	/// The key is FullName at call time, so this must run while the type is the innermost scope. A
	/// repeated call overwrites the earlier value.
	/// </summary>
	public void RecordBaseClassId(string baseTypeWithArguments, int baseTypeId) => _baseClassIds[FullName] = baseTypeId;

	public void RecordParameters(List<string> implementedTypes) => _implementedTypes[FullName] = implementedTypes;

	/// <summary>Adds the braces of a line, outside comments and literals, to BlockNetCount.</summary>
	public void CheckLineExcludingComments(string line)
	{
		for (int index = 0; index < line.Length; index++)
		{
			char c = line[index];
			if (c == '/' && index + 1 < line.Length && line[index + 1] == '/')
				return;
			if (c == '/' && index + 1 < line.Length && line[index + 1] == '*')
			{
				int end = line.IndexOf("*/", index + 2, System.StringComparison.Ordinal);
				// With an unterminated block comment, the rest of this line is ignored.
				if (end < 0)
					return;
				// This lands on the closing '/', and the loop increment then moves past it.
				index = end + 1;
			}
			else if (c == '"' || c == '\'')
			{
				// A backslash skips the next character, so an escaped quote does not end the
				// literal. An unterminated literal runs to the end of the line.
				for (index++; index < line.Length && line[index] != c; index++)
				{
					if (line[index] == '\\')
						index++;
				}
			}
			else if (c == '{')
				BlockNetCount++;
			else if (c == '}')
				BlockNetCount--;
		}
	}

	public void CloseParagraph() => BlockNetCount = 0;
}
