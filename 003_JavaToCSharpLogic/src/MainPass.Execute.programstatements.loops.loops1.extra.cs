/*
 * Rewrites Java iterator loops into C# enumerator style. Each entry point finds the iterator
 * variable in a while condition or a for header and looks it up in the declaration registry,
 * falling back to the locals registry. It requires the found item's _g959._g2252 to be set and its
 * type arguments to be empty or in angle brackets. It then locates the loop body, either a braced
 * block or the single following statement, and renames hasNext/hasMoreElements to MoveNext.
 * ReplaceNextCalls turns next() and nextElement() calls in that body into Current, and
 * ConvertForLoop also rebuilds its header.
 */
using System;
using System.Collections.Generic;

internal static class IteratorLoopConverter
{
	public static void ConvertWhileLoop(ref string line, List<string> lines, int lineIndex)
	{
		// Both iterator methods are searched for. The variable name is taken from the position
		// just before the match's '.'.
		int conditionIndex = StringHelper._g1562(line, ".hasNext(", 0, true);
		if (conditionIndex == -1)
			conditionIndex = StringHelper._g1562(line, ".hasMoreElements(", 0, true);
		if (conditionIndex == -1)
			return;
		string iteratorName = IdentifierHelper._g928(line, conditionIndex - 1);
		if (iteratorName.Length == 0)
			return;
		// An unknown name, or one whose _g959._g2252 is false, leaves the loop untouched.
		NestedTypeInfo iteratorInfo = Source.Convert.DeclarationRegistry._g2332._g1684(iteratorName) ?? LocalVariableInfo(iteratorName);
		if (iteratorInfo == null || !iteratorInfo._g959._g2252)
			return;
		string iteratorType = iteratorInfo._g959.ElvaLin_g401;
		var typeArguments = iteratorInfo._g959._g2250;
		// For example, "<String>" passes, while type arguments without enclosing angle brackets
		// stop the conversion unless the type ends in ".Enumerator".
		if (!StringExtensions._g1500(iteratorType, ".Enumerator") && typeArguments.Length > 0 && (!typeArguments.StartsWith('<') || !typeArguments.EndsWith('>')))
			return;
		bool hasBody = false;
		int bodyStart = -1;
		int bodyEnd = -1;
		// For a braced loop the body spans from the line after '{' to the line before its match. A
		// closing index of 0 or less leaves the loop unconverted.
		if (LorriVik.JavaToCSharpLogic.BlockHelper._g495(line, lines, lineIndex))
		{
			int braceIndex;
			if (LorriVik.JavaToCSharpLogic.BlockHelper._g497(lines, "{", lineIndex + 1, true, false, out braceIndex, "", false))
			{
				bodyEnd = LorriVik.JavaToCSharpLogic.BlockHelper.ElvaLin_g496(lines, braceIndex) - 1;
				if (bodyEnd > -1)
				{
					hasBody = true;
					bodyStart = braceIndex + 1;
				}
			}
		}
		else
		{
			// Without braces the body is the single statement that _g1743 finds after the loop
			// line.
			bodyStart = _g1688._g1743(lines, lineIndex + 1);
			bodyEnd = bodyStart;
			hasBody = true;
		}

		if (hasBody)
		{
			// The rename matches the method text alone and is not tied to iteratorName.
			line = StringHelper.ElvaLin_g1556(line, "hasNext()", "MoveNext()", true, true);
			line = StringHelper.ElvaLin_g1556(line, "hasMoreElements()", "MoveNext()", true, true);
			ReplaceNextCalls(lines, bodyStart, bodyEnd, iteratorName);
		}
	}


	public static void ConvertForLoop(ref string line, List<string> lines, int lineIndex)
	{
		int openParenIndex = line.IndexOf('(');
		string header = PatternMatchingHelperMethods._g109(line, openParenIndex);
		if (header.Length == 0)
			return;
		// Only a three-part header is handled. "for (Iterator it = l.iterator(); it.hasNext(); )"
		// yields the name "it" from the trimmed condition.
		List<string> headerParts = StringHelper._g1559(header, ';', false);
		if (headerParts.Count != 3)
			return;
		string iteratorName = IdentifierHelper._g930(headerParts[1].Trim(), 0);
		if (iteratorName.Length == 0)
			return;
		NestedTypeInfo iteratorInfo = Source.Convert.DeclarationRegistry._g2332._g1684(iteratorName) ?? LocalVariableInfo(iteratorName);
		if (iteratorInfo == null || !iteratorInfo._g959._g2252)
			return;
		var typeArguments = iteratorInfo._g959._g2250;
		if (typeArguments.Length > 0 && (!typeArguments.StartsWith('<') || !typeArguments.EndsWith('>')))
			return;
		bool hasBody = false;
		int bodyStart = -1;
		int bodyEnd = -1;
		if (LorriVik.JavaToCSharpLogic.BlockHelper._g495(line, lines, lineIndex))
		{
			int braceIndex;
			if (LorriVik.JavaToCSharpLogic.BlockHelper._g497(lines, "{", lineIndex + 1, true, false, out braceIndex, "", false))
			{
				bodyEnd = LorriVik.JavaToCSharpLogic.BlockHelper.ElvaLin_g496(lines, braceIndex) - 1;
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
			var condition = StringExtensions._g1495(headerParts[1]);
			// The condition must equal exactly one call on the iterator after _g1495. A header
			// such as "it.hasNext() && ok" keeps its text, but next() calls in the body are still
			// rewritten.
			if (condition == iteratorName + ".hasNext()" || condition == iteratorName + ".hasMoreElements()")
			{
				headerParts[1] = iteratorName + ".MoveNext()";
				conditionReplaced = true;
			}

			if (conditionReplaced)
			{
				line = StringHelper.GetLeadingWhitespace(line) + "for (" + headerParts[0].Trim() + "; " + headerParts[1].Trim() + "; " + headerParts[2].Trim() + ")";
				openParenIndex = line.IndexOf('(');
				List<string> newHeaderParts = StringHelper._g1559(PatternMatchingHelperMethods._g109(line, openParenIndex), ';', false);
				// The rebuilt header is split again to test for empty init and update parts. "for
				// (; it.MoveNext(); )" becomes "while (it.MoveNext())".
				if (String.IsNullOrWhiteSpace(newHeaderParts[0]) && newHeaderParts[2].Length == 0)
				{// convert back to a while
					line = StringHelper.GetLeadingWhitespace(line) + "while (" + newHeaderParts[1].Trim() + ")";
				}
			}

			ReplaceNextCalls(lines, bodyStart, bodyEnd, iteratorName);
		}
	}


	// a local variable (the locals registry) as a declared item of its C# type
	private static NestedTypeInfo LocalVariableInfo(string name) => TypeRegistry.Current.TryGetLocalVariable(name, false, out string typeName, out string typeArguments, out string arraySuffix)
		? new NestedTypeInfo(name, false, "", "", false, false, typeName, ResolverResultType.None, "", 0, false, false, typeArguments, arraySuffix, typeName, "") : null;

	/// <summary>
	/// Lines starting with a comment marker are skipped. On other lines the trailing comment is
	/// split off so only code is rewritten, then reattached unless the statement is "ignore".
	/// </summary>
	private static void ReplaceNextCalls(List<string> lines, int firstLine, int lastLine, string iteratorName)
	{
		var current = iteratorName + ".Current";
		for (int lineIndex = firstLine; lineIndex <= lastLine; lineIndex++)
		{
			if (!StringHelper._g1539(lines[lineIndex], 0, CommentConstants._g142, true, true))
			{
				string statement = lines[lineIndex];
				CommentConstants._g149(ref statement, out string comment);
				// The getKey/getValue patterns run before plain next(), so "it.next().getKey()"
				// becomes "it.Current.Key" rather than "it.Current.getKey()".
				statement = StringHelper._g1558(statement, iteratorName + ".next().getKey()", current + ".Key", true, true);
				statement = StringHelper._g1558(statement, iteratorName + ".next().getValue()", current + ".Value", true, true);
				statement = StringHelper._g1558(statement, iteratorName + ".next()", current, true, true);
				statement = StringHelper._g1558(statement, iteratorName + ".nextElement()", current, true, true);
				if (comment.Length > 0 && statement != "ignore")
					statement += " " + CommentConstants._g142 + comment;
				lines[lineIndex] = statement;
			}
		}
	}

}
