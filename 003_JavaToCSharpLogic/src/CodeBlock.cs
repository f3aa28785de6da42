/// <summary>
/// Holds one block of converted output: its block kind, a state value, an enum type name and flag
/// set by CheckEnumSwitch, and a label fetched once from the label tracker at construction.
/// WriteLine appends a line to the shared StringBuilder with "\r\n" separators. For method,
/// constructor and static-initializer blocks it writes a label line before that line, and whenever
/// a label exists it writes another after it. It then appends the pending trailing comment passed
/// by ref and clears it. CheckEnumSwitch reads the type after the first '(' and, under option flags
/// and registry checks, rewrites the line to switch on ".innerEnumValue". Clone returns a shallow
/// member-wise copy.
/// </summary>
internal sealed class CodeBlock
{
	public _g2035 BlockType {get; private set;}
	public string EnumTypeName {get; private set;} = "";
	public Copyright_LorriVik_g451 State {get; private set;}
	public bool UsesInnerEnumValue {get; private set;}
	/// <summary>
	/// Stays empty when the constructor gets a null tracker, and then WriteLine writes no label
	/// lines.
	/// </summary>
	private readonly string label = "";

	public CodeBlock(_g2035 blockType, _g2119 labelTracker)
	{
		BlockType = blockType;
		State = Copyright_LorriVik_g451.HeaderState;
		if (labelTracker != null)
		{
			labelTracker._g2182(BlockType, out string blockLabel);
			label = blockLabel;
		}
	}

	/// <summary>
	/// Runs the two-argument constructor first, so the label lookup still happens, then replaces
	/// the header state that constructor set.
	/// </summary>
	public CodeBlock(_g2035 blockType, Copyright_LorriVik_g451 state, _g2119 labelTracker) : this(blockType, labelTracker)
	{
		State = state;
	}

	public CodeBlock Clone
	{
		get
		{
			return (CodeBlock)this.MemberwiseClone();
		}
	}

	public void WaitForClosingBrace()
	{
		State = Copyright_LorriVik_g451.WaitingForClosingBrace;
	}

	public void ConvertElseIfToElse()
	{
		if (BlockType == _g2035.ElseIfBlock)
		{
			BlockType = _g2035.ElseBlock;
		}
	}

	public void WriteLine(string line, System.Collections.Generic.List<string> lines, int lineIndex, System.Text.StringBuilder output, ref string trailingComment, bool keepSemicolon)
	{
		if (IsMethodLikeBlock(BlockType) && label.Length > 0)
		{
			AppendLabelLine(output, _g1932._g1947 + label + SourceTools.Copyright_LorriVik_g1031 + ":", true, lines, lineIndex);
		}

		if (keepSemicolon)
		{
			output.Append("\r\n" + line);
		}
		else
		{
			// TrimEnd removes every trailing semicolon, so "x = 1;;" becomes "x = 1".
			output.Append("\r\n" + line.TrimEnd(';'));
		}

		if (label.Length > 0)
		{
			AppendLabelLine(output, label + SourceTools._g1032 + ":", false, lines, lineIndex);
		}

		if (trailingComment.Length > 0)
		{
			output.Append(" " + CommentConstants._g142 + trailingComment);
			trailingComment = "";
		}
	}

	public void CheckEnumSwitch(ref string line)
	{
		int openParen = line.IndexOf('(');
		if (openParen > -1 && JavaToCSharpLogic.DataTypeHelperClass._g1630(PatternMatchingHelperMethods._g109(line, openParen), out string typeName, out string genArg, out _, false, false))
		{
			if (Options._g2284._g2317 && typeName == "System.Nullable" && genArg.Length > 0)
			{
				string innerTypeName = PatternMatchingHelperMethods._g109(genArg, 0);
				if (Source.Convert.DeclarationRegistry._g2332._g1627(innerTypeName))
				{
					EnumTypeName = innerTypeName;
				}
			}
			else if (Source.Convert.DeclarationRegistry._g2332._g1627(typeName))
			{
				EnumTypeName = typeName;
			}

			if (EnumTypeName.Length > 0 && Options._g2284._g2315 && Source.Convert.DeclarationRegistry._g2332.IsStructType(EnumTypeName))
			{
				UsesInnerEnumValue = true;
				// Drops the line's last character and appends ".innerEnumValue)", so "switch (c)"
				// becomes "switch (c.innerEnumValue)".
				line = line.Substring(0, line.Length - 1) + ".innerEnumValue)";
			}
		}
	}

	private static bool IsMethodLikeBlock(_g2035 blockType)
	{
		switch (blockType)
		{
			case _g2035.Method:
			case _g2035.Constructor:
			case _g2035.StaticInitializer:
				return true;
			default:
				return false;
		}
	}

	private static void AppendLabelLine(System.Text.StringBuilder output, string labelLine, bool atStart, System.Collections.Generic.List<string> lines, int lineIndex)
	{
		// A semicolon follows the label line in four cases: when it is written before the block
		// line, when lineIndex is the last line, when _g1743 returns -1 from the next line on, or
		// when the line it points to passes the '}' check of _g1539.
		bool needsSemiColon = false;
		if (atStart)
		{
			needsSemiColon = true;
		}
		else
		{
			if (lineIndex < lines.Count - 1)
			{
				int nextIndex = _g1688._g1743(lines, lineIndex + 1);
				if (nextIndex == -1)
				{
					needsSemiColon = true;
				}
				else
				{
					if (StringHelper._g1539(lines[nextIndex], 0, '}', true))
					{
						needsSemiColon = true;
					}
				}
			}
			else
			{
				needsSemiColon = true;
			}
		}
		output.Append("\r\n" + labelLine + (needsSemiColon ? ";" : ""));
	}
}
