using System;
using System.Collections.Generic;

internal static class IteratorLoopConverter
{
	public static void ConvertWhileLoop(ref string line, List<string> lines, int lineIndex)
	{
		int conditionIndex = _g1523._g1562(line, ".hasNext(", 0, true);
		if (conditionIndex == -1)
			conditionIndex = _g1523._g1562(line, ".hasMoreElements(", 0, true);
		if (conditionIndex == -1)
			return;
		string iteratorName = ElvaLin_g921._g928(line, conditionIndex - 1);
		if (iteratorName.Length == 0)
			return;
		_g2433 iteratorInfo = ElvaLin_g2361._g2332._g1684(iteratorName) ?? LocalVariableInfo(iteratorName);
		if (iteratorInfo == null || !iteratorInfo._g959._g2252)
			return;
		string iteratorType = iteratorInfo._g959.ElvaLin_g401;
		var typeArguments = iteratorInfo._g959._g2250;
		if (!ElvaLin_g1491._g1500(iteratorType, ".Enumerator") && typeArguments.Length > 0 && (!typeArguments.StartsWith('<') || !typeArguments.EndsWith('>')))
			return;
		bool hasBody = false;
		int bodyStart = -1;
		int bodyEnd = -1;
		if (_g490._g495(line, lines, lineIndex))
		{
			int braceIndex;
			if (_g490._g497(lines, "{", lineIndex + 1, true, false, out braceIndex, "", false))
			{
				bodyEnd = _g490.ElvaLin_g496(lines, braceIndex) - 1;
				if (bodyEnd > -1)
				{
					hasBody = true;
					bodyStart = braceIndex + 1;
				}
			}
		}
		else
		{
			bodyStart = _g1688._g1743(lines, lineIndex + 1);
			bodyEnd = bodyStart;
			hasBody = true;
		}

		if (hasBody)
		{
			line = _g1523.ElvaLin_g1556(line, "hasNext()", "MoveNext()", true, true);
			line = _g1523.ElvaLin_g1556(line, "hasMoreElements()", "MoveNext()", true, true);
			ReplaceNextCalls(lines, bodyStart, bodyEnd, iteratorName);
		}
	}


	public static void ConvertForLoop(ref string line, List<string> lines, int lineIndex)
	{
		int openParenIndex = line.IndexOf('(');
		string header = _g107._g109(line, openParenIndex);
		if (header.Length == 0)
			return;
		List<string> headerParts = _g1523._g1559(header, ';', false);
		if (headerParts.Count != 3)
			return;
		string iteratorName = ElvaLin_g921._g930(headerParts[1].Trim(), 0);
		if (iteratorName.Length == 0)
			return;
		_g2433 iteratorInfo = ElvaLin_g2361._g2332._g1684(iteratorName) ?? LocalVariableInfo(iteratorName);
		if (iteratorInfo == null || !iteratorInfo._g959._g2252)
			return;
		var typeArguments = iteratorInfo._g959._g2250;
		if (typeArguments.Length > 0 && (!typeArguments.StartsWith('<') || !typeArguments.EndsWith('>')))
			return;
		bool hasBody = false;
		int bodyStart = -1;
		int bodyEnd = -1;
		if (_g490._g495(line, lines, lineIndex))
		{
			int braceIndex;
			if (_g490._g497(lines, "{", lineIndex + 1, true, false, out braceIndex, "", false))
			{
				bodyEnd = _g490.ElvaLin_g496(lines, braceIndex) - 1;
				if (bodyEnd > -1)
				{
					hasBody = true;
					bodyStart = braceIndex + 1;
				}
			}
		}
		else
		{
			bodyStart = _g1688._g1743(lines, lineIndex + 1);
			bodyEnd = bodyStart;
			hasBody = true;
		}

		if (hasBody)
		{
			bool conditionReplaced = false;
			var condition = ElvaLin_g1491._g1495(headerParts[1]);
			if (condition == iteratorName + ".hasNext()" || condition == iteratorName + ".hasMoreElements()")
			{
				headerParts[1] = iteratorName + ".MoveNext()";
				conditionReplaced = true;
			}

			if (conditionReplaced)
			{
				line = _g1523._g1534(line) + "for (" + headerParts[0].Trim() + "; " + headerParts[1].Trim() + "; " + headerParts[2].Trim() + ")";
				openParenIndex = line.IndexOf('(');
				List<string> newHeaderParts = _g1523._g1559(_g107._g109(line, openParenIndex), ';', false);
				if (String.IsNullOrWhiteSpace(newHeaderParts[0]) && newHeaderParts[2].Length == 0)
				{// convert back to a while
					line = _g1523._g1534(line) + "while (" + newHeaderParts[1].Trim() + ")";
				}
			}

			ReplaceNextCalls(lines, bodyStart, bodyEnd, iteratorName);
		}
	}


	// a local variable (the locals registry) as a declared item of its C# type
	private static _g2433 LocalVariableInfo(string name) => TypeRegistry.Current.TryGetLocalVariable(name, false, out string typeName, out string typeArguments, out string arraySuffix)
		? new _g2433(name, false, "", "", false, false, typeName, _g2360.None, "", 0, false, false, typeArguments, arraySuffix, typeName, "") : null;

	private static void ReplaceNextCalls(List<string> lines, int firstLine, int lastLine, string iteratorName)
	{
		var current = iteratorName + ".Current";
		for (int lineIndex = firstLine; lineIndex <= lastLine; lineIndex++)
		{
			if (!_g1523._g1539(lines[lineIndex], 0, _g140._g142, true, true))
			{
				string statement = lines[lineIndex];
				_g140._g149(ref statement, out string comment);
				statement = _g1523._g1558(statement, iteratorName + ".next().getKey()", current + ".Key", true, true);
				statement = _g1523._g1558(statement, iteratorName + ".next().getValue()", current + ".Value", true, true);
				statement = _g1523._g1558(statement, iteratorName + ".next()", current, true, true);
				statement = _g1523._g1558(statement, iteratorName + ".nextElement()", current, true, true);
				if (comment.Length > 0 && statement != "ignore")
					statement += " " + _g140._g142 + comment;
				lines[lineIndex] = statement;
			}
		}
	}

}
