using System.Collections.Generic;

/// <summary>
/// Counts the open blocks of each type declaration being read; a new count begins after each type header.
/// </summary>
public sealed class LeadingPart
{
	private readonly Stack<int> _blockCounts = new Stack<int>();

	/// <summary>
	/// The result is -1 until the first type header has been read.
	/// </summary>
	public int Count => _blockCounts.Count > 0 ? _blockCounts.Peek() : -1;

	public void EndClassHeader()
	{
		_blockCounts.Push(0);
	}

	public void StartBlock()
	{
		// Blocks opened before any type header are not counted.
		if (_blockCounts.Count > 0)
			_blockCounts.Push(_blockCounts.Pop() + 1);
	}

	public void EndBlock()
	{
		if (_blockCounts.Count > 0)
			_blockCounts.Push(_blockCounts.Pop() - 1);
	}

	public void EndInterfaceClass()
	{
		// Dropping the closed type's count makes the enclosing type's count current again.
		if (_blockCounts.Count > 0)
			_blockCounts.Pop();
	}
}

/// <summary>
/// The members imported by 'import static' lines, by simple name.
/// </summary>
public sealed class ImplicitStaticState
{
	public Dictionary<string, string> StaticImports { get; } = new Dictionary<string, string>();

	public void AddStaticImport(string line)
	{
		string imported = line.Trim().TrimEnd(';').Trim();
		// Keeps the text after the first "static". "import static java.lang.Math.max;" stores key
		// "max" with value "java.lang.Math". A later import of the same simple name overwrites the
		// earlier one.
		imported = imported.Substring(imported.IndexOf("static") + "static".Length).Trim();
		int lastDot = imported.LastIndexOf('.');
		if (lastDot > -1)
			StaticImports[imported.Substring(lastDot + 1)] = imported.Substring(0, lastDot);
	}
}
