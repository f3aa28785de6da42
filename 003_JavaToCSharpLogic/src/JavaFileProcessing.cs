/*
 * Rewrites Java list, collection and Optional usages in one line of source text into C# text. Each
 * public or private converter gets the line by reference plus the start and end positions of a
 * variable occurrence in it, tests the text just after or just before that variable against Java
 * call patterns, and rewrites the first one that fits, mostly returning at once. When a rewrite
 * moves the variable, VariableStart and VariableEnd are recomputed so the caller can keep tracking
 * it. Some rewrites also record side requirements such as the System.Linq using directive,
 * conversion notes or a helper class. ConvertOptionalTypes turns Optional type names into
 * System.Nullable, and AddNullableValueAccess appends .Value where a nullable variable is used as
 * a plain operand.
 */
using System.Collections.Generic;

namespace JavaToCSharpLogic;

internal static partial class JavaFileProcessing
{
	/// <summary>
	/// Converts list calls on the variable that ends at VariableEnd. The simple renames and the two
	/// Collections rewrites return true. A rewritten remove does not return by itself: control
	/// continues to the Collections.reverse and Collections.sort checks, and the result stays false
	/// unless one of them matches. PreviousVariableName is read only for its generic-argument text,
	/// which decides how remove is translated.
	/// </summary>
	private static bool ConvertListMethods(ref string Line, string CurrentVariableName, string PreviousVariableName, ref int VariableStart, ref int VariableEnd)
	{
		// The plain renames come first, and each returns as soon as its pattern matches.
		if (MethodConversion.ReplaceMethod(ref Line, VariableEnd, "indexOf", "IndexOf", 1))
		{
			return true;
		}

		if (MethodConversion.ReplaceMethod(ref Line, VariableEnd, "lastIndexOf", "LastIndexOf", 1))
		{
			return true;
		}

		// Java list equals compares elements in order, so it becomes LINQ SequenceEqual. That
		// needs the System.Linq using, and a note is recorded because the two are not identical.
		if (MethodConversion.ReplaceMethod(ref Line, VariableEnd, "equals", "SequenceEqual", 1))
		{
			UsingDirectives.RequireSystemLinq();
			ConversionNotes.Add(ConversionNoteKind.ListEqualsNotIdenticalToSequenceEqual);
			return true;
		}

		if (MethodConversion.ReplaceMethod(ref Line, VariableEnd, "sort", "Sort", 1))
		{
			return true;
		}

		// Set only when remove is rewritten to the helper that removes and returns; it is checked
		// after the remove block so the helper class is registered at most once for this call.
		var HelperMethodUsed = false;

		// Java overloads remove as remove(index) and remove(value), while C# uses RemoveAt and
		// Remove, so the argument decides which name the call gets.
		if (VariableEnd < Line.Length && StringSearch.MatchesAt(Line, VariableEnd, ".remove(", false, true))
		{
			int OpenParenthesisPosition = Line.IndexOf('(', VariableEnd);
			string SingleArgument = BracketMatching.GetContentsOfParentheses(Line, OpenParenthesisPosition);
			// Only a call with one top-level argument is handled; remove(f(a, b)) counts as one
			// argument because the comma is nested, while an empty argument list is left
			// untouched.
			if (SingleArgument.Length > 0 && StringSearch.SplitTopLevel(SingleArgument, ',', false).Count == 1)
			{
				if (PreviousVariableName.Length > 0)
				{
					string VariableType = TextUtilities.GetGenericArguments(PreviousVariableName);
					// With nullable integer elements an integral argument could be either an index
					// or an element value, so its form and type are inspected before choosing.
					if (VariableType == "<Nullable<int>>" || VariableType == "<Nullable<short>>" || VariableType == "<Nullable<long>>")
					{
						// An argument that starts with a Convert.To call or with the boxed-value
						// prefix is treated as an element value, so the call becomes Remove.
						if (TextUtilities.StartsWithText(SingleArgument, "Convert.To") || TextUtilities.StartsWithText(SingleArgument, "System.Convert.To") || TextUtilities.StartsWithText(SingleArgument, ConversionConstants.BoxedValuePrefix + " "))
						{
							Line = TextUtilities.ReplaceRange(Line, VariableEnd, ".remove".Length, ".Remove");
						}
						else if (TypeAnalysis.TryGetExpressionType(SingleArgument, out string ArgumentType, out string ArgumentGenericPart, out string ArgumentArrayPart, false, false))
						{
							// A generic or array part means the argument is not a primitive index,
							// so the call removes by value.
							if (ArgumentGenericPart.Length > 0 || ArgumentArrayPart.Length > 0)
							{
								Line = TextUtilities.ReplaceRange(Line, VariableEnd, ".remove".Length, ".Remove");
							}
							else if (ArgumentType == "int" || ArgumentType == "short")
							{
								// Non-space text before the variable means the call's result is
								// used, as in "x = list.remove(i)", so the helper that returns the
								// removed element is used. For "    list.remove(i);" the trimmed
								// prefix is empty and the call becomes RemoveAt.
								HelperMethodUsed = Line.Substring(0, VariableStart).TrimStart().Length > 0;
								if (HelperMethodUsed)
								{
									Line = TextUtilities.ReplaceRange(Line, VariableEnd, ".remove".Length, "." + HelperClasses.ListRemoveAndReturnHelperMethodName);
								}
								else
								{
									Line = TextUtilities.ReplaceRange(Line, VariableEnd, ".remove".Length, ".RemoveAt");
								}
							}
							else
							{
								Line = TextUtilities.ReplaceRange(Line, VariableEnd, ".remove".Length, ".Remove");
							}
						}
						else
						{
							// When the argument's type cannot be found, remove is left as written
							// and a note is recorded so the choice is made by hand.
							ConversionNotes.Add(ConversionNoteKind.CannotDetermineWhichOverloadOfRemoveMethodIsUsed);
						}
					}
					else if (IsIndexArgument(SingleArgument))
					{
						HelperMethodUsed = Line.Substring(0, VariableStart).TrimStart().Length > 0;
						if (HelperMethodUsed)
						{
							Line = TextUtilities.ReplaceRange(Line, VariableEnd, ".remove".Length, "." + HelperClasses.ListRemoveAndReturnHelperMethodName);
						}
						else
						{
							Line = TextUtilities.ReplaceRange(Line, VariableEnd, ".remove".Length, ".RemoveAt");
						}
					}
					else
					{
						Line = TextUtilities.ReplaceRange(Line, VariableEnd, ".remove".Length, ".Remove");
					}
				}
				else if (IsIndexArgument(SingleArgument))
				{
					HelperMethodUsed = Line.Substring(0, VariableStart).TrimStart().Length > 0;
					if (HelperMethodUsed)
					{
						Line = TextUtilities.ReplaceRange(Line, VariableEnd, ".remove".Length, "." + HelperClasses.ListRemoveAndReturnHelperMethodName);
					}
					else
					{
						Line = TextUtilities.ReplaceRange(Line, VariableEnd, ".remove".Length, ".RemoveAt");
					}
				}
				else
				{
					Line = TextUtilities.ReplaceRange(Line, VariableEnd, ".remove".Length, ".Remove");
				}
			}
		}

		// Registers the list helper class only when some branch above rewrote remove to the
		// helper.
		if (HelperMethodUsed)
		{
			HelperClassUsage.Require(HelperClassKind.ListHelper);
		}

		// Handles Collections.reverse(x) where x is exactly this variable, turning the static call
		// into an instance call. For "java.util.Collections.reverse(items);" the span from "java"
		// through ")" becomes "items.Reverse()" and the semicolon stays.
		if (VariableStart > 0 && StringSearch.MatchesEndingAt(Line, VariableStart - 1, "Collections.reverse(", false, true))
		{
			int OpenParenthesisPosition = Line.LastIndexOf('(', VariableStart);
			int CloseParenthesisPosition = BracketMatching.FindClosingParenthesis(Line, OpenParenthesisPosition);
			if (CloseParenthesisPosition > -1 && BracketMatching.GetContentsOfParentheses(Line, OpenParenthesisPosition, CloseParenthesisPosition) == CurrentVariableName)
			{
				int DecoratorAtBeginningOfMethodName;
				// The replaced span starts at the qualified prefix: "java" when the fully
				// qualified form is written, otherwise "Collections".
				if (StringSearch.MatchesEndingAt(Line, VariableStart - 1, "java.util.Collections.reverse(", false, true))
				{
					DecoratorAtBeginningOfMethodName = TextUtilities.LastIndexOfBefore(Line, "java", VariableStart);
				}
				else
				{
					DecoratorAtBeginningOfMethodName = TextUtilities.LastIndexOfBefore(Line, "Collections", VariableStart);
				}

				Line = TextUtilities.ReplaceRange(Line, DecoratorAtBeginningOfMethodName, 1 + CloseParenthesisPosition - DecoratorAtBeginningOfMethodName, CurrentVariableName + ".Reverse()");

				// The variable now starts at the beginning of the replacement, so its position is
				// searched again from that offset and the end is set from the name length.
				VariableStart = StringSearch.IndexOfWord(Line, CurrentVariableName, DecoratorAtBeginningOfMethodName, true);
				VariableEnd = VariableStart + CurrentVariableName.Length;
				return true;
			}
		}

		// Collections.sort takes the list and an optional comparator. "Collections.sort(names)"
		// becomes "names.Sort()" and "Collections.sort(names, cmp)" becomes "names.Sort(cmp)",
		// carrying the trimmed second argument over unchanged.
		if (VariableStart > 0 && StringSearch.MatchesEndingAt(Line, VariableStart - 1, "Collections.sort(", false, true))
		{
			int OpenParenthesisPosition = Line.LastIndexOf('(', VariableStart);
			int CloseParenthesisPosition = BracketMatching.FindClosingParenthesis(Line, OpenParenthesisPosition);
			if (CloseParenthesisPosition > -1)
			{
				List<string> SortArguments = StringSearch.SplitTopLevel(BracketMatching.GetContentsOfParentheses(Line, OpenParenthesisPosition, CloseParenthesisPosition), ',', false);
				if (SortArguments.Count == 1 || SortArguments.Count == 2)
				{
					// The first argument must be this variable exactly after trimming; otherwise
					// the call is left for another occurrence.
					if (SortArguments[0].Trim() == CurrentVariableName)
					{
						int DecoratorAtBeginningOfMethodName;
						if (StringSearch.MatchesEndingAt(Line, VariableStart - 1, "java.util.Collections.sort(", false, true))
						{
							DecoratorAtBeginningOfMethodName = TextUtilities.LastIndexOfBefore(Line, "java", VariableStart);
						}
						else
						{
							DecoratorAtBeginningOfMethodName = TextUtilities.LastIndexOfBefore(Line, "Collections", VariableStart);
						}

						if (SortArguments.Count == 1)
						{
							Line = TextUtilities.ReplaceRange(Line, DecoratorAtBeginningOfMethodName, 1 + CloseParenthesisPosition - DecoratorAtBeginningOfMethodName, CurrentVariableName + ".Sort()");
						}
						else
						{
							Line = TextUtilities.ReplaceRange(Line, DecoratorAtBeginningOfMethodName, 1 + CloseParenthesisPosition - DecoratorAtBeginningOfMethodName, CurrentVariableName + ".Sort(" + SortArguments[1].Trim() + ")");
						}

						VariableStart = StringSearch.IndexOfWord(Line, CurrentVariableName, DecoratorAtBeginningOfMethodName, true);
						VariableEnd = VariableStart + CurrentVariableName.Length;
						return true;
					}
				}
			}
		}

		return false;
	}

	// an integral argument of remove(...) is an index, but a long one is a value to remove (Java has no remove(long))
	private static bool IsIndexArgument(string argument) =>
		TypeAnalysis.IsIntegerExpression(argument) && !(TypeAnalysis.TryGetExpressionType(argument, out string type, out _, out _, false, false) && type == "long");

	/// <summary>
	/// Converts calls shared by collections. TypeOfCollection is compared with the parenthesised
	/// text and searched as a word to relocate the variable, so it must hold the variable's text as
	/// written in the line. Returns true once any rewrite applies.
	/// </summary>
	public static bool ConvertCollectionMethods(ref string Line, string TypeOfCollection, ref int VariableStart, ref int VariableEnd)
	{
		if (MethodConversion.ReplaceMethod(ref Line, VariableEnd, "toArray", "ToArray", 0))
		{
			return true;
		}

		// The iterable conversions are tried before the collection-specific ones below, and a
		// match there ends this method.
		if (ConvertIterableMethods(ref Line, TypeOfCollection, ref VariableStart, ref VariableEnd))
		{
			return true;
		}

		// "list.isEmpty()" becomes "list.Count == 0". The result is a comparison rather than a
		// call, so the line and positions are then passed to NegationAdjustment.Apply.
		if (MethodConversion.ReplaceMethodWithExpression(ref Line, VariableEnd, "isEmpty()", "Count == 0"))
		{
			NegationAdjustment.Apply(ref Line, ref VariableStart, ref VariableEnd);
			return true;
		}

		// size() becomes the Count property, with no parentheses.
		if (MethodConversion.ReplaceMethodWithExpression(ref Line, VariableEnd, "size()", "Count"))
		{
			return true;
		}

		if (MethodConversion.ReplaceMethod(ref Line, VariableEnd, "add", "Add", 1))
		{
			return true;
		}

		if (MethodConversion.ReplaceMethod(ref Line, VariableEnd, "clear", "Clear", 0))
		{
			return true;
		}

		if (MethodConversion.ReplaceMethod(ref Line, VariableEnd, "contains", "Contains", 1))
		{
			return true;
		}

		// The guard keeps the three prefix tests inside the line; each bulk operation maps to a
		// helper method, and the collection helper class is registered when it is used.
		if (VariableEnd < Line.Length)
		{
			if (StringSearch.MatchesAt(Line, VariableEnd, ".retainAll(", false, true) && MethodConversion.ReplaceMethod(ref Line, VariableEnd, "retainAll", HelperClasses.CollectionRetainAllHelperMethodName, 1))
			{
				HelperClassUsage.Require(HelperClassKind.CollectionHelper);
				return true;
			}

			if (StringSearch.MatchesAt(Line, VariableEnd, ".removeAll(", false, true) && MethodConversion.ReplaceMethod(ref Line, VariableEnd, "removeAll", HelperClasses.CollectionRemoveAllHelperMethodName, 1))
			{
				HelperClassUsage.Require(HelperClassKind.CollectionHelper);
				return true;
			}

			if (StringSearch.MatchesAt(Line, VariableEnd, ".containsAll(", false, true) && MethodConversion.ReplaceMethod(ref Line, VariableEnd, "containsAll", HelperClasses.CollectionContainsAllHelperMethodName, 1))
			{
				HelperClassUsage.Require(HelperClassKind.CollectionHelper);
				return true;
			}
		}

		// Collections.min(x) with exactly this variable as argument becomes "x.Min()", and
		// Collections.max below becomes "x.Max()" the same way; the replaced span again starts at
		// "java" or "Collections", and the positions are recomputed afterwards.
		if (VariableStart > 0 && StringSearch.MatchesEndingAt(Line, VariableStart - 1, "Collections.min(", false, true))
		{
			int OpenParenthesisPosition = Line.LastIndexOf('(', VariableStart);
			int CloseParenthesisPosition = BracketMatching.FindClosingParenthesis(Line, OpenParenthesisPosition);
			if (CloseParenthesisPosition > -1 && BracketMatching.GetContentsOfParentheses(Line, OpenParenthesisPosition, CloseParenthesisPosition) == TypeOfCollection)
			{
				int DecoratorAtBeginningOfMethodName;
				if (StringSearch.MatchesEndingAt(Line, VariableStart - 1, "java.util.Collections.min(", false, true))
				{
					DecoratorAtBeginningOfMethodName = TextUtilities.LastIndexOfBefore(Line, "java", VariableStart);
				}
				else
				{
					DecoratorAtBeginningOfMethodName = TextUtilities.LastIndexOfBefore(Line, "Collections", VariableStart);
				}

				Line = TextUtilities.ReplaceRange(Line, DecoratorAtBeginningOfMethodName, 1 + CloseParenthesisPosition - DecoratorAtBeginningOfMethodName, TypeOfCollection + ".Min()");

				VariableStart = StringSearch.IndexOfWord(Line, TypeOfCollection, DecoratorAtBeginningOfMethodName, true);
				VariableEnd = VariableStart + TypeOfCollection.Length;
				return true;
			}
		}

		if (VariableStart > 0 && StringSearch.MatchesEndingAt(Line, VariableStart - 1, "Collections.max(", false, true))
		{
			int OpenParenthesisPosition = Line.LastIndexOf('(', VariableStart);
			int CloseParenthesisPosition = BracketMatching.FindClosingParenthesis(Line, OpenParenthesisPosition);
			if (CloseParenthesisPosition > -1 && BracketMatching.GetContentsOfParentheses(Line, OpenParenthesisPosition, CloseParenthesisPosition) == TypeOfCollection)
			{
				int DecoratorAtBeginningOfMethodName;
				if (StringSearch.MatchesEndingAt(Line, VariableStart - 1, "java.util.Collections.max(", false, true))
				{
					DecoratorAtBeginningOfMethodName = TextUtilities.LastIndexOfBefore(Line, "java", VariableStart);
				}
				else
				{
					DecoratorAtBeginningOfMethodName = TextUtilities.LastIndexOfBefore(Line, "Collections", VariableStart);
				}

				Line = TextUtilities.ReplaceRange(Line, DecoratorAtBeginningOfMethodName, 1 + CloseParenthesisPosition - DecoratorAtBeginningOfMethodName, TypeOfCollection + ".Max()");

				VariableStart = StringSearch.IndexOfWord(Line, TypeOfCollection, DecoratorAtBeginningOfMethodName, true);
				VariableEnd = VariableStart + TypeOfCollection.Length;
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Finds the first "(" after the variable and its matching ")"; if more text follows that ")",
	/// the rest is treated as a chained call and handed to ChainedCallConverter starting just after
	/// it. VariableEnd moves by the same amount as VariableStart so the span keeps its length.
	/// </summary>
	private static void ConvertChainedCallAfterArguments(ref string Line, string TypeOfCollection, ref int VariableStart, ref int VariableEnd)
	{
		int OpenParenthesisPosition = Line.IndexOf('(', VariableEnd);
		if (OpenParenthesisPosition > -1)
		{
			int CloseParenthesisPosition = BracketMatching.FindClosingParenthesis(Line, OpenParenthesisPosition);
			if (CloseParenthesisPosition > -1)
			{
				int NextPosition = CloseParenthesisPosition + 1;
				// For "list.get(0);" the next character is ";" so nothing happens; for
				// "list.get(0).size()" the "." sends the chain on for conversion.
				if (NextPosition == Line.Length || Line[NextPosition] == ';' || Line[NextPosition] == ')')
				{
					return;
				}

				int LengthBefore = VariableStart;
				new ChainedCallConverter(TypeOfCollection, VariableRegistry.GetTypeOf(TypeOfCollection), "", "").ConvertChain(ref Line, ref VariableStart, ref NextPosition);
				VariableEnd += VariableStart - LengthBefore;
			}
		}
	}

	private static void ConvertChainedCallAfterVariable(ref string Line, string TypeOfCollection, string VariableName, ref int VariableStart, ref int VariableEnd)
	{
		// The chain is taken to start at VariableEnd plus the length of VariableName plus one;
		// with VariableEnd 10 and VariableName "get" that is 14. End of line, ";" or ")" there
		// means there is no chain to convert.
		int NextPosition = VariableEnd + VariableName.Length + 1;
		if (NextPosition == Line.Length || Line[NextPosition] == ';' || Line[NextPosition] == ')')
		{ 
			return;
		}

		int LengthBefore = VariableStart;
		new ChainedCallConverter(TypeOfCollection, VariableRegistry.GetTypeOf(TypeOfCollection), "", "").ConvertChain(ref Line, ref VariableStart, ref NextPosition);
		VariableEnd += VariableStart - LengthBefore;
	}

	/// <summary>
	/// Maps Optional method calls on the variable to Nullable members and returns after the first
	/// rewrite. Calls that match none of the patterns leave the line unchanged.
	/// </summary>
	public static void ConvertOptionalMethods(ref string Line, string OptionalType, string VariableName, ref int VariableStart, ref int VariableEnd)
	{
		// compareTo works on the wrapped value, so it becomes Value.CompareTo.
		if (MethodConversion.ReplaceMethod(ref Line, VariableEnd, "compareTo", "Value.CompareTo", 1))
		{
			return;
		}

		// IndexOfWord checks for "float" or "double" as a whole word in the optional's type; isNaN
		// and isInfinite then become the matching static methods through ReplaceStaticMethod,
		// which does not use the variable's position.
		if (StringSearch.IndexOfWord(OptionalType, "float", 0, true) > -1)
		{
			if (MethodConversion.ReplaceStaticMethod(ref Line, "isNaN", "float.IsNaN"))
			{
				return;
			}

			if (MethodConversion.ReplaceStaticMethod(ref Line, "isInfinite", "float.IsInfinity"))
			{
				return;
			}
		}
		else if (StringSearch.IndexOfWord(OptionalType, "double", 0, true) > -1)
		{
			if (MethodConversion.ReplaceStaticMethod(ref Line, "isNaN", "double.IsNaN"))
			{
				return;
			}

			if (MethodConversion.ReplaceStaticMethod(ref Line, "isInfinite", "double.IsInfinity"))
			{
				return;
			}
		}

		if (VariableEnd < Line.Length)
		{
			if (StringSearch.MatchesAt(Line, VariableEnd, ".isPresent()", false, true))
			{
				Line = TextUtilities.ReplaceRange(Line, VariableEnd, ".isPresent()".Length, ".HasValue");
				return;
			}

			// Unlike the other rewrites this replaces from VariableStart, so the name is written
			// again: "opt.isEmpty()" becomes " ! opt.HasValue".
			if (StringSearch.MatchesAt(Line, VariableEnd, ".isEmpty()", false, true))
			{
				Line = TextUtilities.ReplaceRange(Line, VariableStart, VariableName.Length + ".isEmpty()".Length, " ! " + VariableName + ".HasValue");
				return;
			}

			if (StringSearch.MatchesAt(Line, VariableEnd, ".get()", false, true))
			{
				Line = TextUtilities.ReplaceRange(Line, VariableEnd, ".get()".Length, ".Value");
				return;
			}

			// The primitive Optional getters getAsInt, getAsLong and getAsDouble all read the
			// underlying value, so each becomes .Value.
			if (StringSearch.MatchesAt(Line, VariableEnd, ".getAsInt()", false, true))
			{
				Line = TextUtilities.ReplaceRange(Line, VariableEnd, ".getAsInt()".Length, ".Value");
				return;
			}

			if (StringSearch.MatchesAt(Line, VariableEnd, ".getAsLong()", false, true))
			{
				Line = TextUtilities.ReplaceRange(Line, VariableEnd, ".getAsLong()".Length, ".Value");
				return;
			}

			if (StringSearch.MatchesAt(Line, VariableEnd, ".getAsDouble()", false, true))
			{
				Line = TextUtilities.ReplaceRange(Line, VariableEnd, ".getAsDouble()".Length, ".Value");
				return;
			}

			// when orElse is used with the optional variable, in Java the syntax looks like: name.orElse("value") 
			if (StringSearch.MatchesAt(Line, VariableEnd, ".orElse(", false, true))
			{
				Line = TextUtilities.ReplaceRange(Line, VariableEnd, ".orElse(".Length, ".GetValueOrDefault(");
			}
		}
	}

	/// <summary>
	/// Replaces Optional type names in the line with System.Nullable. Optional&lt;T&gt; is replaced
	/// only when T is a value type name, so "Optional&lt;X&gt;" becomes "System.Nullable&lt;X&gt;"
	/// for such an X and stays Optional otherwise. The primitive Optional classes map to fixed
	/// nullable types afterwards.
	/// </summary>
	public static void ConvertOptionalTypes(ref string Line)
	{
		Line = StringSearch.ReplaceWord(Line, "java.util.Optional", "Optional", true, true);

		//C# does not have the Optional types - only the Nullable value type and Nullable<> generic.
		int OptionalPosition = -1;
		// The search resumes one character after the last hit, so an Optional that is not replaced
		// is skipped; the loop returns early when a cancel is requested.
		while ((OptionalPosition = StringSearch.IndexOfWord(Line, "Optional", OptionalPosition + 1, true)) > -1)
		{
			if (AppCore.CancelRequested)
			{
				return;
			}

			int LengthOfOptional = OptionalPosition + "Optional".Length;
			// NextNonSpaceChar allows spaces between Optional and "<", as in "Optional <T>".
			if (LengthOfOptional < Line.Length && StringSearch.NextNonSpaceChar(Line, LengthOfOptional) == '<')
			{
				int GenericOpeningBracketPosition = Line.IndexOf('<', LengthOfOptional);

				int GenericClosingBracketPosition = BracketMatching.FindClosingAngleBracket(Line, GenericOpeningBracketPosition);

				if (GenericClosingBracketPosition > -1)
				{
					// The whole bracketed generic text is passed to GetTypeArgument, and the
					// replaced span runs from the start of Optional through the closing ">".
					string OptionalType = GenericTypeText.GetTypeArgument(Line.Substring(GenericOpeningBracketPosition, 1 + GenericClosingBracketPosition - GenericOpeningBracketPosition));

					if (TypeAnalysis.IsValueTypeName(OptionalType))
					{
						Line = TextUtilities.ReplaceRange(Line, OptionalPosition, 1 + GenericClosingBracketPosition - OptionalPosition, "System.Nullable<" + OptionalType + ">");
					}
				}
			}
		}

		// Each primitive Optional class, qualified or not, becomes one fixed nullable type.
		Line = StringSearch.ReplaceWord(Line, "OptionalInt", "System.Nullable<int>", true, true);
		Line = StringSearch.ReplaceWord(Line, "java.util.OptionalInt", "System.Nullable<int>", true, true);

		Line = StringSearch.ReplaceWord(Line, "OptionalLong", "System.Nullable<long>", true, true);
		Line = StringSearch.ReplaceWord(Line, "java.util.OptionalLong", "System.Nullable<long>", true, true);

		Line = StringSearch.ReplaceWord(Line, "OptionalDouble", "System.Nullable<double>", true, true);
		Line = StringSearch.ReplaceWord(Line, "java.util.OptionalDouble", "System.Nullable<double>", true, true);
	}

    /// <summary>
    /// Appends .Value after a nullable variable used as an operand and returns true only when that
    /// insertion happens. The increment and compound-assignment rewrites below change Line but then
    /// reach the final return false.
    /// </summary>
    public static bool AddNullableValueAccess(ref string Line, OptionalType TypeOfOptional, string VariableName, int VariableStart, int VariableEnd)
	{
		// No insertion when .Value is already there, when the variable is compared with == or !=,
		// or when a member call follows it.
		if (VariableEnd < Line.Length)
		{
			string NextSegment = Line.Substring(VariableEnd).TrimStart();

			if (TextUtilities.StartsWithText(NextSegment, ".Value"))
			{
				return false;
			}

			if (TextUtilities.StartsWithText(NextSegment, "==") || TextUtilities.StartsWithText(NextSegment, "!="))
			{
				return false;
			}

			if (NextSegment.StartsWith('.') && StartsWithMemberCall(NextSegment))
			{
				return false;
			}
		}

		// A boolean nullable needs .Value beside && or ||. "a && flag" becomes "a && flag.Value",
		// and so does "flag || b".
		if (TypeOfOptional == OptionalType.Boolean)
		{
			if (VariableStart > 0)
			{
				if (StringSearch.MatchesEndingAt(Line, VariableStart - 1, "&&", true, true) || StringSearch.MatchesEndingAt(Line, VariableStart - 1, "||", true, true))
				{
					Line = Line.Insert(VariableEnd, ".Value");
					return true;
				}

				if (StringSearch.PreviousNonSpaceChar(Line, VariableStart - 1) == '!')
				{
					// Covers a negated operand: for "a || !flag" the "!" is found and the text
					// before it is checked, giving "a || !flag.Value".
					int ExclamationPointPosition = Line.LastIndexOf('!', VariableStart - 1);
					if (ExclamationPointPosition > 0)
					{
						if (StringSearch.MatchesEndingAt(Line, ExclamationPointPosition - 1, "&&", true, true) || StringSearch.MatchesEndingAt(Line, ExclamationPointPosition - 1, "||", true, true))
						{
							Line = Line.Insert(VariableEnd, ".Value");
							return true;
						}
					}
				}
			}

			if (VariableEnd < Line.Length && (StringSearch.MatchesAt(Line, VariableEnd, "&&", true, true) || StringSearch.MatchesAt(Line, VariableEnd, "||", true, true)))
			{
				Line = Line.Insert(VariableEnd, ".Value");
				return true;
			}
		}
		else if (TypeAnalysis.IsNumeric(TypeOfOptional))
		{
			if (VariableStart > 0)
			{
				// A "+" before the variable may be string concatenation, so the operand left of it
				// is read at multiplicative level. "total + count" gets .Value, while a string
				// literal on the left leaves the variable as it is.
				string PreviousSegment = Line.Substring(0, VariableStart).TrimEnd();

				if (PreviousSegment.EndsWith('+'))
				{
					string ValidCharacterAtEndOfValue = ExpressionBoundaries.GetValueBefore(PreviousSegment, PreviousSegment.Length - 1, OperatorLevel.Multiplicative);

					if (ValidCharacterAtEndOfValue.Length == 0 || !TypeAnalysis.IsStringValue(ValidCharacterAtEndOfValue))
					{
						Line = Line.Insert(VariableEnd, ".Value");
						return true;
					}
				}
				else if (PreviousSegment.EndsWith('-') || PreviousSegment.EndsWith('*') || PreviousSegment.EndsWith('/') || (PreviousSegment.EndsWith('&') && !TextUtilities.EndsWithText(PreviousSegment, "&&")) || (PreviousSegment.EndsWith('|') && !TextUtilities.EndsWithText(PreviousSegment, "||")))
				{
					Line = Line.Insert(VariableEnd, ".Value");
					return true;
				}
			}

			if (VariableEnd < Line.Length)
			{
				//assignment
				string NextSegment = Line.Substring(VariableEnd).TrimStart();

				// Increments become explicit assignments: "count++" turns into "count =
				// count.Value + 1", and "--" does the same with minus.
				if (TextUtilities.StartsWithText(NextSegment, "++"))
				{
					int OperatorPosition = TextUtilities.IndexOfText(Line, "++", VariableEnd) + "++".Length;

					Line = TextUtilities.ReplaceRange(Line, VariableEnd, OperatorPosition - VariableEnd, " = " + VariableName + ".Value + 1");
				}
				else if (TextUtilities.StartsWithText(NextSegment, "--"))
				{
					int OperatorPosition = TextUtilities.IndexOfText(Line, "--", VariableEnd) + "--".Length;

					Line = TextUtilities.ReplaceRange(Line, VariableEnd, OperatorPosition - VariableEnd, " = " + VariableName + ".Value - 1");
				}
				else if (TextUtilities.StartsWithText(NextSegment, "+="))
				{
					int OperatorPosition = TextUtilities.IndexOfText(Line, "+=", VariableEnd) + "+=".Length;

					// The right-hand value is read at OperatorLevel.None, and the replaced span
					// runs to its end. "count += step" becomes "count = count.Value + step"; when
					// no value is found the line is left unchanged.
					string ValueAfterOperator = ExpressionBoundaries.GetValueAfter(Line, OperatorPosition, OperatorLevel.None);
					if (ValueAfterOperator.Length > 0)
					{
						int ValueEndPosition = TextUtilities.IndexOfText(Line, ValueAfterOperator, OperatorPosition) + ValueAfterOperator.Length;

						Line = TextUtilities.ReplaceRange(Line, VariableEnd, ValueEndPosition - VariableEnd, " = " + VariableName + ".Value + " + ValueAfterOperator);
					}
				}
				else if (TextUtilities.StartsWithText(NextSegment, "-="))
				{
					int OperatorPosition = TextUtilities.IndexOfText(Line, "-=", VariableEnd) + "-=".Length;

					string ValueAfterOperator = ExpressionBoundaries.GetValueAfter(Line, OperatorPosition, OperatorLevel.None);
					if (ValueAfterOperator.Length > 0)
					{
						int ValueEndPosition = TextUtilities.IndexOfText(Line, ValueAfterOperator, OperatorPosition) + ValueAfterOperator.Length;

						Line = TextUtilities.ReplaceRange(Line, VariableEnd, ValueEndPosition - VariableEnd, " = " + VariableName + ".Value - " + ValueAfterOperator);
					}
				}
				else if (TextUtilities.StartsWithText(NextSegment, "*="))
				{
					int OperatorPosition = TextUtilities.IndexOfText(Line, "*=", VariableEnd) + "*=".Length;

					string ValueAfterOperator = ExpressionBoundaries.GetValueAfter(Line, OperatorPosition, OperatorLevel.None);
					if (ValueAfterOperator.Length > 0)
					{
						int ValueEndPosition = TextUtilities.IndexOfText(Line, ValueAfterOperator, OperatorPosition) + ValueAfterOperator.Length;

						Line = TextUtilities.ReplaceRange(Line, VariableEnd, ValueEndPosition - VariableEnd, " = " + VariableName + ".Value * " + ValueAfterOperator);
					}
				}
				else if (TextUtilities.StartsWithText(NextSegment, "/="))
				{
					int OperatorPosition = TextUtilities.IndexOfText(Line, "/=", VariableEnd) + "/=".Length;

					string ValueAfterOperator = ExpressionBoundaries.GetValueAfter(Line, OperatorPosition, OperatorLevel.None);
					if (ValueAfterOperator.Length > 0)
					{
						int ValueEndPosition = TextUtilities.IndexOfText(Line, ValueAfterOperator, OperatorPosition) + ValueAfterOperator.Length;

						Line = TextUtilities.ReplaceRange(Line, VariableEnd, ValueEndPosition - VariableEnd, " = " + VariableName + ".Value / " + ValueAfterOperator);
					}
				}
				else if (TextUtilities.StartsWithText(NextSegment, "%="))
				{
					int OperatorPosition = TextUtilities.IndexOfText(Line, "%=", VariableEnd) + "%=".Length;

					string ValueAfterOperator = ExpressionBoundaries.GetValueAfter(Line, OperatorPosition, OperatorLevel.None);
					if (ValueAfterOperator.Length > 0)
					{
						int ValueEndPosition = TextUtilities.IndexOfText(Line, ValueAfterOperator, OperatorPosition) + ValueAfterOperator.Length;

						Line = TextUtilities.ReplaceRange(Line, VariableEnd, ValueEndPosition - VariableEnd, " = " + VariableName + ".Value % " + ValueAfterOperator);
					}
				}
				else if (TextUtilities.StartsWithText(NextSegment, "|="))
				{
					int OperatorPosition = TextUtilities.IndexOfText(Line, "|=", VariableEnd) + "|=".Length;

					string ValueAfterOperator = ExpressionBoundaries.GetValueAfter(Line, OperatorPosition, OperatorLevel.None);
					if (ValueAfterOperator.Length > 0)
					{
						int ValueEndPosition = TextUtilities.IndexOfText(Line, ValueAfterOperator, OperatorPosition) + ValueAfterOperator.Length;

						Line = TextUtilities.ReplaceRange(Line, VariableEnd, ValueEndPosition - VariableEnd, " = " + VariableName + ".Value | " + ValueAfterOperator);
					}
				}
				else if (TextUtilities.StartsWithText(NextSegment, "&="))
				{
					int OperatorPosition = TextUtilities.IndexOfText(Line, "&=", VariableEnd) + "&=".Length;

					string ValueAfterOperator = ExpressionBoundaries.GetValueAfter(Line, OperatorPosition, OperatorLevel.None);
					if (ValueAfterOperator.Length > 0)
					{
						int ValueEndPosition = TextUtilities.IndexOfText(Line, ValueAfterOperator, OperatorPosition) + ValueAfterOperator.Length;

						Line = TextUtilities.ReplaceRange(Line, VariableEnd, ValueEndPosition - VariableEnd, " = " + VariableName + ".Value & " + ValueAfterOperator);
					}
				}
				else if (TextUtilities.StartsWithText(NextSegment, "^="))
				{
					int OperatorPosition = TextUtilities.IndexOfText(Line, "^=", VariableEnd) + "^=".Length;

					string ValueAfterOperator = ExpressionBoundaries.GetValueAfter(Line, OperatorPosition, OperatorLevel.None);
					if (ValueAfterOperator.Length > 0)
					{
						int ValueEndPosition = TextUtilities.IndexOfText(Line, ValueAfterOperator, OperatorPosition) + ValueAfterOperator.Length;

						Line = TextUtilities.ReplaceRange(Line, VariableEnd, ValueEndPosition - VariableEnd, " = " + VariableName + ".Value ^ " + ValueAfterOperator);
					}
				}
				else if (NextSegment.StartsWith('+'))
				{
					string ValidCharacterAtBeginningOfValue = ExpressionBoundaries.GetValueAfter(NextSegment, 0, OperatorLevel.Multiplicative);

					if (ValidCharacterAtBeginningOfValue.Length == 0 || !TypeAnalysis.IsStringValue(ValidCharacterAtBeginningOfValue))
					{
						Line = Line.Insert(VariableEnd, ".Value");
						return true;
					}
				}
				else if (NextSegment.StartsWith('-') || NextSegment.StartsWith('*') || NextSegment.StartsWith('/') || (NextSegment.StartsWith('&') && !TextUtilities.StartsWithText(NextSegment, "&&")) || (NextSegment.StartsWith('|') && !TextUtilities.StartsWithText(NextSegment, "||")))
				{
					Line = Line.Insert(VariableEnd, ".Value");
					return true;
				}
			}
		}

		// Reached when no .Value was inserted, including after any increment or
		// compound-assignment rewrite.
		return false;
	}
}
