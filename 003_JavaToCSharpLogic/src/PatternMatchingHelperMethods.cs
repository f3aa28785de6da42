/*
 * Text-scanning helpers that locate matching brackets, runs of adjacent bracket groups and nesting
 * levels in source code held as a string. FindClosingBracket is the central forward matcher, used
 * directly or through the group-chain and generic-bracket wrappers, and it skips string and char
 * literals as it counts. The backward searches step between the nearest opening and closing
 * characters, while the scope and balance checks walk the text left to right, jumping over
 * literals whose ends ParsingHelper finds. Angle brackets count as generic brackets only when
 * their contents pass IsGenericArgumentList or a diamond pattern. Positions are zero-based and -1
 * means not found.
 */
using System;
using System.Collections.Generic;

internal static partial class PatternMatchingHelperMethods
{
	/// <summary>
	/// Returns the text strictly between the bracket at openingPosition and its match, or an empty
	/// string when there is no opening, no match, or fewer than two characters from openingPosition
	/// to the end. For "f(a,b)" with openingPosition 1 the match is at 5, giving Substring(2, 3) =
	/// "a,b".
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	public static string GetBracketContents(string text, int openingPosition)
	{
		if (openingPosition == -1 || openingPosition > text.Length - 2)
			return "";

		int j = FindClosingBracket(text, openingPosition);

		if (j > -1)
			return text.Substring(openingPosition + 1, j - openingPosition - 1);
		else
			return "";
	}

	/// <summary>
	/// Uses a closing position the caller already found, so no matching is done; a negative index
	/// on either side yields an empty string.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	public static string GetBracketContents(string text, int openingPosition, int closingPosition)
	{
		if (openingPosition > -1 && closingPosition > -1)
			return text.Substring(openingPosition + 1, closingPosition - openingPosition - 1);
		else
			return "";
	}

	/// <summary>
	/// Like GetBracketContents but with leading and trailing spaces removed; an unmatched bracket
	/// yields an empty string.
	/// </summary>
	public static string GetTrimmedBracketContents(string text, int openingPosition)
	{
		int j = FindClosingBracket(text, openingPosition);

		if (j > -1)
			return GetTrimmedBracketContents(text, openingPosition, j);
		else
			return "";
	}

	public static string GetTrimmedBracketContents(string text, int openingPosition, int closingPosition)
	{
		if (openingPosition > -1 && closingPosition > -1)
		{
			// u and x default to the first and last inner positions, so contents made only of
			// spaces come back unchanged and "()" gives length 0. Only the space character is
			// skipped, not tabs or line breaks. For "( ab )" with positions 0 and 5, u becomes 2
			// and x 3, returning "ab".
			int u = openingPosition + 1;

			for (int k = openingPosition + 1; k < closingPosition; k++)
				if (text[k] != ' ')
				{
					u = k;
					break;
				}

			int x = closingPosition - 1;

			for (int k = closingPosition - 1; k > openingPosition; k--)
				if (text[k] != ' ')
				{
					x = k;
					break;
				}

			return text.Substring(u, 1 + x - u);
		}
		else
			return "";
	}

	/// <summary>
	/// Walks backwards from just before position and returns the nearest opening bracket of the
	/// given kind that is still open there, ignoring brackets that IsInsideLiteral reports as
	/// inside a literal. Each closing bracket seen raises endingClosingScopeCount and each opening
	/// bracket that pairs with one raises staringClosingScopeCount; the first opening bracket met
	/// while the two are equal is the enclosing one. For "f(a(b)c" at position 6, ')' at 5 raises
	/// the ending count, '(' at 3 pairs with it, and '(' at 1 is returned.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	public static int FindEnclosingOpeningBracket(string text, int position, BracketType type)
	{
		if (position < 1)
			return -1;

		PositionPredicate isInsideLiteral = ParsingHelper.IsInsideLiteral;

		int staringClosingScopeCount = 0;
		int endingClosingScopeCount = 0;

		if (type == BracketType.Round)
		{
			for (int j = position - 1; j > -1; j--)
			{
				if (text[j] == '(' && !isInsideLiteral(text, j))
				{
					if (staringClosingScopeCount == endingClosingScopeCount)
						return j;
					else
						staringClosingScopeCount++;
				}
				else if (text[j] == ')' && !isInsideLiteral(text, j))
					endingClosingScopeCount++;
			}
		}
		else if (type == BracketType.Curly)
		{
			for (int j = position - 1; j > -1; j--)
			{
				if (text[j] == '{' && !isInsideLiteral(text, j))
				{
					if (staringClosingScopeCount == endingClosingScopeCount)
						return j;
					else
						staringClosingScopeCount++;
				}
				else if (text[j] == '}' && !isInsideLiteral(text, j))
					endingClosingScopeCount++;
			}
		}
		else if (type == BracketType.Square)
		{
			for (int j = position - 1; j > -1; j--)
			{
				if (text[j] == '[' && !isInsideLiteral(text, j))
				{
					if (staringClosingScopeCount == endingClosingScopeCount)
						return j;
					else
						staringClosingScopeCount++;
				}
				else if (text[j] == ']' && !isInsideLiteral(text, j))
					endingClosingScopeCount++;
			}
		}
		else if (type == BracketType.Angle)
		{
			for (int j = position - 1; j > -1; j--)
			{
				if (text[j] == '<' && !isInsideLiteral(text, j))
				{
					if (staringClosingScopeCount == endingClosingScopeCount)
						return j;
					else
						staringClosingScopeCount++;
				}
				else if (text[j] == '>' && !isInsideLiteral(text, j))
					endingClosingScopeCount++;
			}
		}

		return -1;
	}

	/// <summary>
	/// Finds the bracket closing the one at openingPosition by scanning forward, counting
	/// parentheses, square and curly brackets and skipping string and char literals. Angle brackets
	/// are counted only when the opening is '&lt;', so a stray '&lt;' or '&gt;' cannot affect a
	/// round, square or curly match. Returns -1 when the opening is not a bracket, lies in the last
	/// character, or is never closed. For "(a[1])" from 0, '[' and ']' cancel and ')' at 5 is
	/// returned.
	/// </summary>
	public static int FindClosingBracket(string text, int openingPosition)
	{
		if (openingPosition == -1 || openingPosition > text.Length - 2)
			return -1;

		int countParentheses = 0;
		int countSquareBrackets = 0;
		int countCurlyBrackets = 0;
		int countAngleBrackets = 0;

		BracketType characterType;

		switch (text[openingPosition])
		{
			case '(':
				countParentheses++;
				characterType = BracketType.Round;
				break;
			case '[':
				countSquareBrackets++;
				characterType = BracketType.Square;
				break;
			case '{':
				countCurlyBrackets++;
				characterType = BracketType.Curly;
				break;
			case '<':
				countAngleBrackets++;
				characterType = BracketType.Angle;
				break;
			default:
				return -1;
		}

		bool isInsideString = false;
		bool isInsideChar = false;

		for (int j = openingPosition + 1; j < text.Length; j++)
		{
			char ch = text[j];

			if (isInsideString)
			{
				// A quote ends the literal unless the character before it is a backslash; when the
				// two characters before it are both backslashes, that backslash is itself escaped
				// and the quote still closes the literal.
				if (ch == '\"' && (text[j - 1] != '\\' || (j > 1 && text[j - 2] == '\\')))
					isInsideString = false;
			}
			else if (isInsideChar)
			{
				if (ch == '\'' && (text[j - 1] != '\\' || (j > 1 && text[j - 2] == '\\')))
					isInsideChar = false;
			}
			else
			{
				switch (ch)
				{
					case '\"':
						// A double quote right after a backslash outside a literal does not open a
						// string, while a single quote always opens a char literal.
						if (j <= 0 || text[j - 1] != '\\')
							isInsideString = true;
						break;
					case '\'':
						isInsideChar = true;
						break;
					case '(':
						countParentheses++;
						break;
					case ')':
						countParentheses--;

						if (characterType == BracketType.Round && countParentheses == 0 && countSquareBrackets == 0 && countCurlyBrackets == 0)
							return j;
						break;
					case '[':
						countSquareBrackets++;
						break;
					case ']':
						countSquareBrackets--;

						if (characterType == BracketType.Square && countParentheses == 0 && countSquareBrackets == 0 && countCurlyBrackets == 0)
							return j;
						break;
					case '{':
						countCurlyBrackets++;
						break;
					case '}':
						countCurlyBrackets--;

						if (characterType == BracketType.Curly && countParentheses == 0 && countSquareBrackets == 0 && countCurlyBrackets == 0)
							return j;
						break;
					case '<':
						if (characterType == BracketType.Angle)
							countAngleBrackets++;
						break;
					case '>':
						if (characterType == BracketType.Angle)
						{
							countAngleBrackets--;

							// For "<List<int>>" from 0, the inner '<' at 5 raises the count to 2,
							// '>' at 9 lowers it to 1, and '>' at 10 reaches 0 and is returned.
							if (countAngleBrackets == 0 && countParentheses == 0 && countSquareBrackets == 0 && countCurlyBrackets == 0)
								return j;
						}
						break;
				}
			}
		}

		return -1;
	}

	/// <summary>
	/// Chooses the backward matcher from the closing character at closingPosition; a position below
	/// 1 or any other character gives -1, since an opening must lie before it.
	/// </summary>
	public static int FindOpeningBracket(string text, int closingPosition)
	{
		if (closingPosition < 1)
			return -1;

		switch (text[closingPosition])
		{
			case ')':
				return FindOpeningRoundBracket(text, closingPosition);
			case ']':
				return FindOpeningSquareBracket(text, closingPosition);
			case '}':
				return FindOpeningCurlyBracket(text, closingPosition);
			case '>':
				return FindOpeningAngleBracket(text, closingPosition);
		}

		return -1;
	}

	/// <summary>
	/// count starts at 1 for the bracket at closingPosition. Each pass looks at the nearest '&lt;'
	/// and '&gt;' before u: a nearer '&gt;' adds a nested level and moves u to it, otherwise the
	/// '&lt;' closes one level and moves u to it, and the '&lt;' that brings count to 0 is the
	/// match. No earlier '&lt;', or reaching index 0 with levels still open, gives -1.
	/// </summary>
	private static int FindOpeningAngleBracket(string text, int closingPosition)
	{
		int count = 1;
		int open;
		int close;
		int u = closingPosition;

		while (true)
		{
			open = ParsingHelper.LastIndexOf(text, '<', u - 1);

			if (open == -1)
				return -1;

			close = ParsingHelper.LastIndexOf(text, '>', u - 1);

			if (close > -1 && close > open)
			{
				count++;
				u = close;
			}
			else
			{
				count--;

				if (count == 0)
					break;

				if (open == 0)
					return -1;

				u = open;
			}
		}

		return open;
	}

	/// <summary>
	/// Same search as FindOpeningAngleBracket, for square brackets.
	/// </summary>
	private static int FindOpeningSquareBracket(string text, int closingPosition)
	{
		int count = 1;
		int open;
		int close;
		int u = closingPosition;

		while (true)
		{
			open = ParsingHelper.LastIndexOf(text, '[', u - 1);

			if (open == -1)
				return -1;

			close = ParsingHelper.LastIndexOf(text, ']', u - 1);

			if (close > -1 && close > open)
			{
				count++;
				u = close;
			}
			else
			{
				count--;

				if (count == 0)
					break;

				if (open == 0)
					return -1;

				u = open;
			}
		}

		return open;
	}

	/// <summary>
	/// Same search as FindOpeningAngleBracket, for curly brackets.
	/// </summary>
	private static int FindOpeningCurlyBracket(string text, int closingPosition)
	{
		int count = 1;
		int open;
		int close;
		int u = closingPosition;

		while (true)
		{
			open = ParsingHelper.LastIndexOf(text, '{', u - 1);

			if (open == -1)
				return -1;

			close = ParsingHelper.LastIndexOf(text, '}', u - 1);

			if (close > -1 && close > open)
			{
				count++;
				u = close;
			}
			else
			{
				count--;

				if (count == 0)
					break;

				if (open == 0)
					return -1;

				u = open;
			}
		}

		return open;
	}

	/// <summary>
	/// Same search as FindOpeningAngleBracket, for parentheses. For "(a(b)c)" from 6, ')' at 4
	/// raises count to 2, '(' at 2 lowers it to 1, and '(' at 0 brings it to 0 and is returned.
	/// </summary>
	private static int FindOpeningRoundBracket(string text, int closingPosition)
	{
		int count = 1;
		int open;
		int close;
		int u = closingPosition;

		while (true)
		{
			open = ParsingHelper.LastIndexOf(text, '(', u - 1);

			if (open == -1)
				return -1;

			close = ParsingHelper.LastIndexOf(text, ')', u - 1);

			if (close > -1 && close > open)
			{
				count++;
				u = close;
			}
			else
			{
				count--;

				if (count == 0)
					break;

				if (open == 0)
					return -1;

				u = open;
			}
		}

		return open;
	}

	/// <summary>
	/// For a closing ')' or ']', returns the opening bracket of the first group in a run of
	/// adjacent groups of that kind, with whitespace allowed between groups. Any other character
	/// returns closingPosition unchanged, and a position below 1 gives -1.
	/// </summary>
	public static int FindStartOfGroupChain(string text, int closingPosition)
	{
		if (closingPosition < 1)
			return -1;

		char ch = text[closingPosition];

		switch (ch)
		{
			case ')':
			case ']':
				{
					int u = FindOpeningBracket(text, closingPosition);

					bool doWhileLoop = true;
					while (doWhileLoop)
					{
						// Keeps stepping left while the nearest non-whitespace character before
						// the current opening is the same closing character, which LastIndexOf
						// then finds since only whitespace lies between. For "a[1][2]" from 6, the
						// opening at 4 is preceded by ']' at 3, whose opening at 1 is preceded by
						// 'a', so 1 is returned.
						if (u > 0 && ParsingHelper.PreviousNonWhitespaceChar(text, u - 1) == ch)
						{
							int previousClosing = text.LastIndexOf(ch, u - 1);
							u = FindOpeningBracket(text, previousClosing);
						}
						else
							doWhileLoop = false;
					}

					return u;
				}
		}

		return closingPosition;
	}

	/// <summary>
	/// Reports whether position lies inside a bracket pair of the given kind, discarding the
	/// closing position.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	public static bool IsWithinBrackets(string text, int position, BracketType type)
	{
		int l;
		return IsWithinBrackets(text, position, type, out l);
	}

	/// <summary>
	/// Tries each opening bracket of the kind to the left of position, nearest first, and stops at
	/// the first whose match lies beyond position or that is never closed; closingPosition then
	/// receives that match, or -1 for an unclosed bracket. A bracket exactly at position is not
	/// counted, and a position below 1 is never inside. For "f(a, b)" at position 3, the '(' at 1
	/// closes at 6, so the result is true with closingPosition 6.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	public static bool IsWithinBrackets(string text, int position, BracketType type, out int closingPosition)
	{
		closingPosition = -1;

		if (position < 1)
			return false;

		switch (type)
		{
			case BracketType.Round:
				{
					int u = position;

					while (u > 0)
					{
						u = ParsingHelper.LastIndexOf(text, '(', u - 1);

						if (u == -1)
							break;

						int closing = FindClosingBracket(text, u);

						if (closing > position || closing == -1)
						{
							closingPosition = closing;
							return true;
						}
					}

					return false;
				}
			case BracketType.Square:
				{
					int u = position;

					while (u > 0)
					{
						u = ParsingHelper.LastIndexOf(text, '[', u - 1);

						if (u == -1)
							break;

						int closing = FindClosingBracket(text, u);

						if (closing > position || closing == -1)
						{
							closingPosition = closing;
							return true;
						}
					}

					return false;
				}
			case BracketType.Curly:
				{
					int u = position;

					while (u > 0)
					{
						u = ParsingHelper.LastIndexOf(text, '{', u - 1);

						if (u == -1)
							break;

						int closing = FindClosingBracket(text, u);

						if (closing > position || closing == -1)
						{
							closingPosition = closing;
							return true;
						}
					}

					return false;
				}
			case BracketType.Angle:
				{
					int u = position;

					while (u > 0)
					{
						u = ParsingHelper.LastIndexOf(text, '<', u - 1);

						if (u == -1)
							break;

						// Angle brackets go through FindClosingGenericBracket, so a '<' whose
						// contents do not read as generic, or that has no match, never counts as
						// enclosing.
						int closing = FindClosingGenericBracket(text, u);

						if (closing > position)
						{
							closingPosition = closing;
							return true;
						}
					}

					return false;
				}
		}

		return false;
	}

	/// <summary>
	/// Counts the groups in the run of adjacent groups starting at openingPosition by cutting out
	/// the run and counting its top-level groups. Only round and square openings can give a
	/// non-zero count, and an unmatched run gives 0.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	public static int CountBracketGroups(string text, int openingPosition)
	{
		int closingBracket = FindEndOfGroupChain(text, openingPosition);

		if (closingBracket > -1)
		{
			string scope = text.Substring(openingPosition, 1 + closingBracket - openingPosition);

			BracketType characterType;

			switch (text[openingPosition])
			{
				case '(':
					characterType = BracketType.Round;
					break;
				case '[':
					characterType = BracketType.Square;
					break;
				case '<':
					characterType = BracketType.Angle;
					break;
				case '{':
					characterType = BracketType.Curly;
					break;
				default:
					characterType = BracketType.None;
					break;
			}

			return CountBracketGroups(scope, characterType);
		}

		return 0;
	}

	[System.Diagnostics.DebuggerStepThrough]
	public static int CountBracketGroups(string scope, BracketType type)
	{
		char c;

		switch (type)
		{
			case BracketType.Round:
				c = '(';
				break;
			case BracketType.Square:
				c = '[';
				break;
			default:
				return 0;
		}

		int increment = 0;
		int myCounter = -1;

		// Each search starts after the previous group's closing bracket, so brackets nested inside
		// a group are not counted. For "(a(b))(c)" the groups end at 5 and 8, giving 2; an
		// unclosed opener stops the count.
		while ((myCounter = scope.IndexOf(c, myCounter + 1)) > -1)
		{
			int next = FindClosingBracket(scope, myCounter);

			if (next == -1)
				break;

			increment++;
			myCounter = next;
		}

		return increment;
	}

	/// <summary>
	/// Returns the top-level round or square groups of text, brackets included, in order; for
	/// "(a)(b(c))" that is "(a)" and "(b(c))". Other bracket kinds give null, and an unclosed
	/// opener ends the list.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	public static System.Collections.Generic.IReadOnlyList<string> GetBracketGroups(string text, BracketType type)
	{
		char c;

		switch (type)
		{
			case BracketType.Round:
				c = '(';
				break;
			case BracketType.Square:
				c = '[';
				break;
			default:
				return null;
		}

		List<string> l = new List<string>();
		int counter = -1;

		int p;

		while ((counter = text.IndexOf(c, counter + 1)) > -1)
		{
			p = FindClosingBracket(text, counter);
			if (p == -1)
				break;
			l.Add(text.Substring(counter, 1 + p - counter));
			counter = p;
		}

		return l;
	}

	/// <summary>
	/// Builds the stack of round, curly and square brackets still open before position, innermost
	/// on top. Literals are jumped over, and a closing bracket pops only when the top has the same
	/// kind, so a mismatched closer is ignored; angle brackets are not tracked. For "a({[x" at 5
	/// the stack holds Round, Curly, Square with Square on top.
	/// </summary>
	public static System.Collections.Generic.Stack<BracketType> GetOpenScopes(string text, int position)
	{
		Stack<BracketType> openScopes = new System.Collections.Generic.Stack<BracketType>();

		for (int j = 0; j < position; j++)
		{
			if (text[j] == '"')
			{
				// When no literal end is found, scanning carries on from the next character.
				int stringEnd = ParsingHelper.FindStringLiteralEnd(text, j);

				if (stringEnd > -1)
					j = stringEnd;
			}
			else if (text[j] == '\'')
			{
				int charEnd = ParsingHelper.FindCharLiteralEnd(text, j);

				if (charEnd > -1)
					j = charEnd;
			}
			else if (text[j] == '(')
				openScopes.Push(BracketType.Round);
			else if (text[j] == '{')
				openScopes.Push(BracketType.Curly);
			else if (text[j] == '[')
				openScopes.Push(BracketType.Square);
			else if (text[j] == ')')
			{
				if (openScopes.Count > 0 && openScopes.Peek() == BracketType.Round)
					openScopes.Pop();
			}
			else if (text[j] == '}')
			{
				if (openScopes.Count > 0 && openScopes.Peek() == BracketType.Curly)
					openScopes.Pop();
			}
			else if (text[j] == ']')
			{
				if (openScopes.Count > 0 && openScopes.Peek() == BracketType.Square)
					openScopes.Pop();
			}
		}

		return openScopes;
	}

	/// <summary>
	/// Counts round, curly and square openers minus closers before position without checking that
	/// their kinds match, skipping literals, and clamps a negative total to 0. For "f(a[b" at 5 the
	/// level is 2.
	/// </summary>
	public static int GetNestingLevel(string text, int position)
	{
		int number = 0;

		for (int j = 0; j < position; j++)
		{
			if (text[j] == '"')
			{
				int k = ParsingHelper.FindStringLiteralEnd(text, j);

				if (k > -1)
					j = k;
			}
			else if (text[j] == '\'')
			{
				int k = ParsingHelper.FindCharLiteralEnd(text, j);

				if (k > -1)
					j = k;
			}
			else if (text[j] == '(' || text[j] == '{' || text[j] == '[')
				number++;
			else if (text[j] == ')' || text[j] == '}' || text[j] == ']')
				number--;
		}

		if (number < 0)
			return 0;

		return number;
	}

	/// <summary>
	/// Tracks only round parentheses from firstPosition to secondPosition inclusive. A ')' that
	/// closes more than was opened in the range means the second position is outside the first's
	/// parentheses, an opening left unclosed at the end means it is nested within, and otherwise
	/// both share a scope. For "(a(b" from 0 to 3 the count ends at 2, giving
	/// SecondIsNestedWithinFirst.
	/// </summary>
	public static ScopeRelation CompareScopes(string text, int firstPosition, int secondPosition)
	{
		int baseScopeCount = 0;

		for (int j = firstPosition; j <= secondPosition; j++)
		{
			if (text[j] == '"')
			{
				int k = ParsingHelper.FindStringLiteralEnd(text, j);

				if (k > -1)
					j = k;
			}
			else if (text[j] == '\'')
			{
				int k = ParsingHelper.FindCharLiteralEnd(text, j);

				if (k > -1)
					j = k;
			}
			else if (text[j] == '(')
				baseScopeCount++;
			else if (text[j] == ')')
			{
				baseScopeCount--;

				if (baseScopeCount < 0)
					return ScopeRelation.SecondIsOutsideOfFirst;
			}
		}

		if (baseScopeCount > 0)
			return ScopeRelation.SecondIsNestedWithinFirst;
		else
			return ScopeRelation.SameScope;
	}

	/// <summary>
	/// True when round parentheses in the inclusive range pair off with none closing early; "a)(b"
	/// is false even though its totals match, because the ')' comes first.
	/// </summary>
	public static bool IsBalanced(string text, int startPosition, int endPosition)
	{
		int count = 0;

		for (int j = startPosition; j <= endPosition; j++)
		{
			if (text[j] == '"')
			{
				int k = ParsingHelper.FindStringLiteralEnd(text, j);

				if (k > -1)
					j = k;
			}
			else if (text[j] == '\'')
			{
				int k = ParsingHelper.FindCharLiteralEnd(text, j);

				if (k > -1)
					j = k;
			}
			else if (text[j] == '(')
				count++;
			else if (text[j] == ')')
			{
				count--;

				if (count == -1)
					return false;
			}
		}

		return count == 0;
	}

	/// <summary>
	/// True when the inclusive range has exactly one more ')' than '(' and the running count never
	/// drops below -1; for "a(b))" the count goes 1, 0, -1, so the result is true.
	/// </summary>
	public static bool HasSingleUnmatchedClosing(string text, int startPosition, int endPosition)
	{
		int count = 0;

		for (int j = startPosition; j <= endPosition; j++)
		{
			if (text[j] == '"')
			{
				int k = ParsingHelper.FindStringLiteralEnd(text, j);

				if (k > -1)
					j = k;
			}
			else if (text[j] == '\'')
			{
				int k = ParsingHelper.FindCharLiteralEnd(text, j);

				if (k > -1)
					j = k;
			}
			else if (text[j] == '(')
				count++;
			else if (text[j] == ')')
			{
				count--;

				if (count == -2)
					return false;
			}
		}

		return count == -1;
	}

	/// <summary>
	/// Follows a run of adjacent round or square groups from openingPosition, allowing whitespace
	/// between them, stopping after maxGroups groups or at the first group not followed by another.
	/// groupCount receives the number of groups taken and the result is the last one's closing
	/// position. For "a[1][2][3]" from 1 with maxGroups 2, groups end at 3 and 6, so 6 is returned
	/// with groupCount 2. Other openings, -1 and maxGroups below 1 give -1 with groupCount -1.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	public static int FindEndOfGroupChain(string text, int openingPosition, int maxGroups, out int groupCount)
	{
		groupCount = -1;

		if (openingPosition == -1)
			return -1;

		char opening = text[openingPosition];

		switch (opening)
		{
			case '(':
			case '[':
				int temp = openingPosition;

				for (int j = 1; j <= maxGroups; j++)
				{
					int next = FindClosingBracket(text, temp);

					if (j == maxGroups)
					{
						groupCount = j;
						return next;
					}
					else if (text.Length > next + 1)
					{
						if (ParsingHelper.NextNonWhitespaceChar(text, next + 1) == opening)
							temp = text.IndexOf(opening, next + 1);
						else
						{
							groupCount = j;
							return next;
						}
					}
					else
					{
						groupCount = j;
						return next;
					}
				}

				return -1;
		}

		return -1;
	}

	/// <summary>
	/// Same walk with no group limit: returns the closing position of the last adjacent group, or
	/// -1 if any group in the run is unclosed. For '{' or '&lt;' it returns the single match from
	/// FindClosingBracket.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	public static int FindEndOfGroupChain(string text, int openingPosition)
	{
		if (openingPosition == -1)
			return -1;

		int j;
		int howMany = FindClosingBracket(text, openingPosition);
		char opening = text[openingPosition];

		switch (opening)
		{
			case '(':
			case '[':

				bool doWhileLoop = true;

				while (doWhileLoop)
				{
					if (howMany == -1)
						return -1;

					if (text.Length > howMany + 1)
					{
						if (ParsingHelper.NextNonWhitespaceChar(text, howMany + 1) == opening)
						{
							j = text.IndexOf(opening, howMany + 1);
							howMany = FindClosingBracket(text, j);
						}
						else
							doWhileLoop = false;
					}
					else
						doWhileLoop = false;
				}

				return howMany;
		}

		return howMany;
	}

	/// <summary>
	/// Returns the match of the '&lt;' at openingPosition only when the bracketed text passes one
	/// of the checks below, and -1 otherwise, including for positions out of range or not on
	/// '&lt;'.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	public static int FindClosingGenericBracket(string text, int openingPosition)
	{
		if (openingPosition < 0)
			return -1;
		if (openingPosition >= text.Length)
			return -1;
		if (text[openingPosition] != '<')
			return -1;

		int closingBracket = FindClosingBracket(text, openingPosition);

		if (closingBracket == -1)
			return -1;

		string scope = text.Substring(openingPosition, 1 + closingBracket - openingPosition);

		// An empty "<>" followed by '(', as in "new ArrayList<>()", is accepted when
		// Tokens.OpenParenthesis also occurs somewhere in text.
		if (StringHelper.RemoveSpaces(scope) == "<>" && closingBracket + 1 < text.Length && ParsingHelper.StartsWithAt(text, closingBracket + 1, '(', true) && StringHelper.IndexOfOrdinal(text, Tokens.OpenParenthesis) > -1)
			return closingBracket;

		// With class literals handled, an empty "<>" followed by ".class" is also accepted.
		if (Settings.HandleClassLiterals && StringHelper.RemoveSpaces(scope) == "<>" && closingBracket + 1 < text.Length && ParsingHelper.StartsWithAt(text, closingBracket + 1, ".class", true, true))
			return closingBracket;

		if (StringHelper.RemoveSpaces(scope) == "<>" && closingBracket + 1 < text.Length && ParsingHelper.StartsWithAt(text, closingBracket + 1, ')', true))
			return closingBracket;

		// Otherwise the contents must read as type arguments.
		if (IsGenericArgumentList(scope))
			return closingBracket;

		return -1;
	}

	/// <summary>
	/// Mirror of FindClosingGenericBracket: finds the '&lt;' for the '&gt;' at closingPosition with
	/// the backward angle matcher and applies the same four checks to the bracketed text.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	public static int FindOpeningGenericBracket(string text, int closingPosition)
	{
		if (closingPosition < 1)
			return -1;
		if (closingPosition >= text.Length)
			return -1;
		if (text[closingPosition] != '>')
			return -1;

		int openingBracket = FindOpeningAngleBracket(text, closingPosition);

		if (openingBracket == -1)
			return -1;

		string scope = text.Substring(openingBracket, 1 + closingPosition - openingBracket);

		if (StringHelper.RemoveSpaces(scope) == "<>" && closingPosition + 1 < text.Length && ParsingHelper.StartsWithAt(text, closingPosition + 1, '(', true) && StringHelper.IndexOfOrdinal(text, Tokens.OpenParenthesis) > -1)
			return openingBracket;

		if (Settings.HandleClassLiterals && StringHelper.RemoveSpaces(scope) == "<>" && closingPosition + 1 < text.Length && ParsingHelper.StartsWithAt(text, closingPosition + 1, ".class", true, true))
			return openingBracket;

		if (StringHelper.RemoveSpaces(scope) == "<>" && closingPosition + 1 < text.Length && ParsingHelper.StartsWithAt(text, closingPosition + 1, ')', true))
			return openingBracket;

		if (IsGenericArgumentList(scope))
			return openingBracket;

		return -1;
	}

	/// <summary>
	/// Decides whether the bracketed text reads as type arguments; scope includes its brackets, so
	/// it must have at least two characters. Anything LooksLikeExpression flags is rejected, while
	/// a lone "?", text containing "extends" or the JavaToCSharpGenericWildcard marker is accepted.
	/// Otherwise every character must be a letter, digit, whitespace or one of ? _ &lt; &gt; . , [
	/// ] @ &amp;, with a single '&amp;', as in "T &amp; Comparable", passing while "&amp;&amp;"
	/// rejects. "Map&lt;String, List&lt;Integer&gt;&gt;" passes.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	private static bool IsGenericArgumentList(string scope)
	{
		scope = scope.Substring(1, scope.Length - 2).Trim();

		if (ExpressionHelper.LooksLikeExpression(scope))
			return false;

		if (scope == "?")
			return true;

		if (StringHelper.IndexOfOrdinal(scope, "extends") > -1)
			return true;

		if (StringHelper.ContainsOrdinal(scope, "JavaToCSharpGenericWildcard"))
			return true;

		for (int j = 0; j < scope.Length; j++)
			if (scope[j] == '&')
			{
				if (j + 1 < scope.Length)
				{
					if (scope[j + 1] == '&')
						return false;
				}
			}
			else if (scope[j] != '?' && !char.IsWhiteSpace(scope[j]) && !CharHelper.IsLetter(scope[j]) && !char.IsDigit(scope[j]) && scope[j] != '_' && scope[j] != '<' && scope[j] != '>' && scope[j] != '.' && scope[j] != ',' && scope[j] != '[' && scope[j] != ']' && scope[j] != '@')
				return false;

		return true;
	}

	/// <summary>
	/// Signature of a check on one position of text; FindEnclosingOpeningBracket holds
	/// ParsingHelper.IsInsideLiteral in one.
	/// </summary>
	private delegate bool PositionPredicate(string text, int position);
}
