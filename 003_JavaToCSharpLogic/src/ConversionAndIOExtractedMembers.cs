internal static partial class ConversionAndIOExtractedMembers
{
	/// <summary>
	/// Tries, in order, to rename a Java stream call that begins at afterNameIndex. The first
	/// helper call that reports a replacement ends the method, so at most one rename happens per
	/// call. If none of the three name swaps applies, a ".read(" call is rewritten according to its
	/// argument count. nameIndex is not read in this body.
	/// </summary>
	public static void FindAndConvertAsAppropriateJavaIOClassUsage(ref string outputCSCode, int nameIndex, int afterNameIndex, bool betweenTokenMayHaveNamespaceOrArrayQualifier)
	{
		// "close" is tried first. Returning on success keeps a single token from being rewritten
		// again by the later checks.
		if (ReplacementHelper.FindAndPotentiallyReplaceOnce(ref outputCSCode, afterNameIndex, "close", "Close", 0)) // closing IO streams
		{
			return;
		}

		// Reached only when the close rename did not report a change.
		if (ReplacementHelper.FindAndPotentiallyReplaceOnce(ref outputCSCode, afterNameIndex, "read", "Read", 0)) // "read" IO methods
		{
			return;
		}

		// "readLine" is attempted only when the caller passes the flag as true and both earlier
		// renames reported nothing.
		if (betweenTokenMayHaveNamespaceOrArrayQualifier && ReplacementHelper.FindAndPotentiallyReplaceOnce(ref outputCSCode, afterNameIndex, "readLine", "ReadLine", 0)) // "readLine" IO methods
		{
			return;
		}

		// TextReader.read(char[] cbuf)
		if (afterNameIndex < outputCSCode.Length && CommonMethods.StartsWithAt(outputCSCode, afterNameIndex, ".read(", false, true))
		{
			// The match starts at afterNameIndex, so the first '(' found from there is the one
			// that ends ".read(".
			int firstParenthesis = outputCSCode.IndexOf('(', afterNameIndex);
			// A result of -1 means the parentheses are unbalanced, and the text is then left as it
			// was.
			int closingParenIndex = SyntaxReaderMethods.IndexOfClosingParenthesis(outputCSCode, firstParenthesis);
			if (closingParenIndex > -1)
			{
				// The text between the parentheses is split on top-level commas, so the count
				// tells the single-buffer overload apart from the offset/length overload.
				System.Collections.Generic.List<string> arguments = CommonMethods.SplitArguments(SyntaxReaderMethods.SubstringBetweenParentheses(outputCSCode, firstParenthesis, closingParenIndex), ',', false);
				if (arguments.Count == 1)
				{
					string firstArg = arguments[0].Trim();
					// The range starts one character past the dot and covers "read" through the
					// closing parenthesis. With ".read(buf)" at afterNameIndex 0, '(' is at 5 and
					// ')' at 9. Nine characters from index 1 ("read(buf)") become "Read(buf, 0,
					// buf.Length)", which spells out the whole-buffer offset and count.
					outputCSCode = StringHelper.ReplaceRange(outputCSCode, afterNameIndex + "(".Length, closingParenIndex - afterNameIndex, "Read(" + firstArg + ", 0, " + firstArg + ".Length)");
				}
				else if (arguments.Count == 3)
				{
					// With three arguments the call already has buffer, offset and count, so only
					// the four letters of "read" become "Read". Any other argument count leaves
					// the call unchanged.
					outputCSCode = StringHelper.ReplaceRange(outputCSCode, afterNameIndex + "(".Length, "read".Length, "Read");
				}
			}
		}
	}

	/// <summary>
	/// Rewrites Java Math calls in a fixed sequence of passes. round and rint come first, then
	/// random, expm1 and log1p go to the helper class. After that, every key of _g179 is mapped
	/// onto System.Math, and finally the helper import is added. Each loop checks
	/// AppCore.StopConversionOccurring and returns at once, which also skips the import step at the
	/// end.
	/// </summary>
	private static void ConvertMathClassMethods(ref string outputCSCode, TokenContext tokenContext)
	{
		if (tokenContext.UntranslatedOrHelperClasses)
		{
			// When the flag is set, a bare random() gets the "Math." prefix here so that the
			// Math.random() pass below picks it up.
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "random()", "Math.random()", true, true);
		}

		// Starting at -1 makes the first search begin at index 0. Each later search resumes one
		// character past the previous match.
		int lastFoundIndex = -1;
		while ((lastFoundIndex = CommonMethods.IndexOfIgnoreCase(outputCSCode, "Math.round(", lastFoundIndex + 1, true)) > -1)
		{
			if (AppCore.StopConversionOccurring)
			{
				return;
			}

			int firstParen = outputCSCode.IndexOf('(', lastFoundIndex);
			int closingParenIndex = SyntaxReaderMethods.IndexOfClosingParenthesis(outputCSCode, firstParen);
			if (closingParenIndex > -1)
			{
				// The argument text is captured before the insertion below, which shifts every
				// index after the closing parenthesis.
				string argumentsPortion = SyntaxReaderMethods.SubstringBetweenParentheses(outputCSCode, firstParen, closingParenIndex);
				// The extra argument is inserted before the ')' and before the name is replaced.
				// Because the insertion point lies after lastFoundIndex, that index stays valid
				// for the replacement. For "Math.round(x)" at index 0, ')' is at 12, and the text
				// becomes "Math.round(x, System.MidpointRounding.AwayFromZero)" before its prefix
				// is swapped.
				outputCSCode = outputCSCode.Insert(closingParenIndex, ", System.MidpointRounding.AwayFromZero");
				// Java's round returns int for a float argument and long for a double. The cast
				// chosen here follows the type that IsObjectFloat reports for the argument text.
				if (SyntaxCheckerMethods.IsObjectFloat(argumentsPortion) == VariableDeclarationType.Float)
				{
					outputCSCode = StringHelper.ReplaceRange(outputCSCode, lastFoundIndex, "Math.round".Length, "(int)Math.Round");
				}
				else
				{
					outputCSCode = StringHelper.ReplaceRange(outputCSCode, lastFoundIndex, "Math.round".Length, "(long)Math.Round");
				}
			}
		}

		// For rint only the name is replaced, and no MidpointRounding argument is added. The
		// one-argument Math.Round therefore uses its default round-half-to-even mode, which is how
		// rint treats halves.
		lastFoundIndex = -1;
		while ((lastFoundIndex = CommonMethods.IndexOfIgnoreCase(outputCSCode, "Math.rint(", lastFoundIndex + 1, true)) > -1)
		{
			if (AppCore.StopConversionOccurring)
			{
				return;
			}

			int firstParen = outputCSCode.IndexOf('(', lastFoundIndex);
			int closingParenIndex = SyntaxReaderMethods.IndexOfClosingParenthesis(outputCSCode, firstParen);
			if (closingParenIndex > -1)
			{
				outputCSCode = StringHelper.ReplaceRange(outputCSCode, lastFoundIndex, "Math.rint".Length, "Math.Round");
			}
		}

		// Records whether any pass below emitted a helper-class reference, so the import is
		// requested once at the end rather than per match.
		bool includedMathHelperFile = false;

		// Math.random() --> helper class random method
		lastFoundIndex = -1;
		while ((lastFoundIndex = CommonMethods.IndexOfIgnoreCase(outputCSCode, "Math.random()", lastFoundIndex + 1, true)) > -1)
		{
			if (AppCore.StopConversionOccurring)
			{
				return;
			}

			// The whole 13-character "Math.random()" token, parentheses included, is replaced by
			// the helper class name, a dot and the configured method name.
			outputCSCode = StringHelper.ReplaceRange(outputCSCode, lastFoundIndex, "Math.random()".Length, HelperClasses.MathHelperClassName + "." + HelperClasses.MathRandomNextDoubleMethodName);
			includedMathHelperFile = true;
		}

		// Math.expm1(arg) --> MathHelper.MathExpm1(arg)
		lastFoundIndex = -1;
		while ((lastFoundIndex = CommonMethods.IndexOfIgnoreCase(outputCSCode, "Math.expm1(", lastFoundIndex + 1, true)) > -1)
		{
			if (AppCore.StopConversionOccurring)
			{
				return;
			}

			int firstParen = outputCSCode.IndexOf('(', lastFoundIndex);
			// The name is swapped only when the call's parentheses balance. The argument list
			// itself is kept as it is.
			if (SyntaxReaderMethods.IndexOfClosingParenthesis(outputCSCode, firstParen) > -1)
			{
				outputCSCode = StringHelper.ReplaceRange(outputCSCode, lastFoundIndex, "Math.expm1".Length, HelperClasses.MathHelperClassName + "." + HelperClasses.MathExpm1MethodName);
				includedMathHelperFile = true;
			}
		}

		// Math.log1p(arg) --> MathHelper.MathLog1p(arg)
		lastFoundIndex = -1;
		while ((lastFoundIndex = CommonMethods.IndexOfIgnoreCase(outputCSCode, "Math.log1p(", lastFoundIndex + 1, true)) > -1)
		{
			if (AppCore.StopConversionOccurring)
			{
				return;
			}

			int firstParen = outputCSCode.IndexOf('(', lastFoundIndex);
			// The same balance check as for expm1. Only the "Math.log1p" prefix is replaced, so
			// the argument list is left in place.
			if (SyntaxReaderMethods.IndexOfClosingParenthesis(outputCSCode, firstParen) > -1)
			{
				outputCSCode = StringHelper.ReplaceRange(outputCSCode, lastFoundIndex, "Math.log1p".Length, HelperClasses.MathHelperClassName + "." + HelperClasses.MathLog1pMethodName);
				includedMathHelperFile = true;
			}
		}
		// Remaining Java Math methods --> System.Math methods
		if (CommonMethods.IndexOfIgnoreCase(outputCSCode, "Math.", 0, true) > -1 || tokenContext.ExpressionsContainUntranslated)
		{
			// A key k with value v turns "Math.k" into "System.Math.v". When untranslated
			// expressions are possible, bare occurrences of k are first given the "Math." prefix
			// so the second replacement reaches them as well.
			foreach (string javaMethodName in _g179.Keys)
			{
				if (tokenContext.ExpressionsContainUntranslated)
				{
					outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, javaMethodName, "Math." + javaMethodName, true, true);
				}

				outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Math." + javaMethodName, "System.Math." + _g179[javaMethodName], true, true);
			}
		}

		// Runs only if at least one helper reference was written and no early stop happened.
		if (includedMathHelperFile)
		{
			LanguageConversion.AddImportForHelperClass(HelperClassKind.MathHelper);
		}
	}
	/// <summary>
	/// Strips BigInteger.valueOf wrappers down to their single argument, and maps ZERO and ONE to
	/// System.Numerics.BigInteger's Zero and One. The package-qualified spellings are rewritten to
	/// the short ones first, so the one search loop handles both.
	/// </summary>
	internal static void ConvertBigIntegerClassMethods(ref string outputCSCode)
	{
		// Every pattern handled below contains a dot, so text without one cannot match and is
		// returned at once.
		if (outputCSCode.IndexOf('.') == -1)
		{
			return;
		}

		// Shortening the qualified name first lets the loop below search for a single pattern.
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.math.BigInteger.valueOf", "BigInteger.valueOf", true, true);
		int lastFoundIndex = -1;
		while ((lastFoundIndex = CommonMethods.IndexOfIgnoreCase(outputCSCode, "BigInteger.valueOf(", lastFoundIndex + 1, true)) > -1)
		{
			int firstParen = outputCSCode.IndexOf('(', lastFoundIndex);
			int closingParenIndex = SyntaxReaderMethods.IndexOfClosingParenthesis(outputCSCode, firstParen);
			if (closingParenIndex > -1)
			{
				string argumentsPortion = SyntaxReaderMethods.SubstringBetweenParentheses(outputCSCode, firstParen, closingParenIndex);
				// An empty argument list or one with several arguments is left unchanged. The next
				// search starts one past this match, so the unchanged call is not found again.
				if (argumentsPortion.Length > 0 && CommonMethods.SplitArguments(argumentsPortion, ',', false).Count == 1)
				{
					// The range runs from the start of "BigInteger" through ')'. For
					// "BigInteger.valueOf(5)" at index 0, '(' is at 18 and ')' is at 20, so 21
					// characters are replaced by "5".
					outputCSCode = StringHelper.ReplaceRange(outputCSCode, lastFoundIndex, closingParenIndex + 1 - lastFoundIndex, argumentsPortion);
				}
			}
		}

		// Each constant is replaced in its package-qualified spelling first. The short spelling
		// then covers uses written without the package prefix.
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.math.BigInteger.ZERO", "System.Numerics.BigInteger.Zero", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "BigInteger.ZERO", "System.Numerics.BigInteger.Zero", true, true);

		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.math.BigInteger.ONE", "System.Numerics.BigInteger.One", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "BigInteger.ONE", "System.Numerics.BigInteger.One", true, true);
	}
	/// <summary>
	/// Works like the BigInteger pass, but the target is the C# decimal type. valueOf wrappers
	/// collapse to their single argument, and the TEN, ZERO and ONE constants become decimal
	/// literals or fields.
	/// </summary>
	internal static void ConvertBigDecimalClassMethods(ref string outputCSCode)
	{
		if (outputCSCode.IndexOf('.') == -1)
		{
			return;
		}

		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.math.BigDecimal.valueOf", "BigDecimal.valueOf", true, true);
		int lastFoundIndex = -1;
		while ((lastFoundIndex = CommonMethods.IndexOfIgnoreCase(outputCSCode, "BigDecimal.valueOf(", lastFoundIndex + 1, true)) > -1)
		{
			int firstParen = outputCSCode.IndexOf('(', lastFoundIndex);
			int closingParenIndex = SyntaxReaderMethods.IndexOfClosingParenthesis(outputCSCode, firstParen);
			if (closingParenIndex > -1)
			{
				string argumentsPortion = SyntaxReaderMethods.SubstringBetweenParentheses(outputCSCode, firstParen, closingParenIndex);
				if (argumentsPortion.Length > 0 && CommonMethods.SplitArguments(argumentsPortion, ',', false).Count == 1)
				{
					// For "BigDecimal.valueOf(x)" at index 0, '(' is at 18 and ')' is at 20, so 21
					// characters are replaced by "x".
					outputCSCode = StringHelper.ReplaceRange(outputCSCode, lastFoundIndex, closingParenIndex + 1 - lastFoundIndex, argumentsPortion);
				}
			}
		}

		// "10M" is a C# decimal literal, so the value keeps the decimal type that the other mapped
		// constants use.
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.math.BigDecimal.TEN", "10M", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "BigDecimal.TEN", "10M", true, true);

		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.math.BigDecimal.ZERO", "decimal.Zero", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "BigDecimal.ZERO", "decimal.Zero", true, true);

		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.math.BigDecimal.ONE", "decimal.One", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "BigDecimal.ONE", "decimal.One", true, true);
	}
	/// <summary>
	/// Maps java.time and java.util.Calendar usages to System.DateTime, DateTimeOffset and
	/// DayOfWeek forms through a series of plain text replacements. The month constants become
	/// integer literals 1 to 12. Each group is guarded by a quick search, so the long replacement
	/// lists run only when their class name followed by a dot appears.
	/// </summary>
	internal static void ConvertDateTimeDayOfWeekMonthCalendarMethods(ref string outputCSCode)
	{
		if (outputCSCode.IndexOf('.') == -1)
		{
			return;
		}

		// As Instant has a time zone component, it is converted to DateTimeOffset; DateTime would just drop the offset.
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.time.Instant.now().getEpochSecond()", "System.DateTimeOffset.Now.ToUnixTimeSeconds()", true, true);
		// The short form is handled after the qualified one, so calls written without the package
		// are also covered.
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Instant.now().getEpochSecond()", "System.DateTimeOffset.Now.ToUnixTimeSeconds()", true, true);

		// The argument list stays in place, so the values passed to LocalDateTime.of become
		// constructor arguments of DateTime.
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.time.LocalDateTime.of(", ConversionConstants.NewKeyword + " DateTime(", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "LocalDateTime.of(", ConversionConstants.NewKeyword + " DateTime(", true, true);

		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.time.LocalDateTime.now()", "System.DateTime.Now", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "LocalDateTime.now()", "System.DateTime.Now", true, true);

		int lastFoundIndex = -1;
		// Each System.DateTime.Now produced above is passed to the instantiation converter. That
		// converter receives lastFoundIndex by reference, so the next search resumes from whatever
		// position it leaves.
		while ((lastFoundIndex = CommonMethods.IndexOfIgnoreCase(outputCSCode, "System.DateTime.Now", lastFoundIndex + 1, true)) > -1)
		{
			if (AppCore.StopConversionOccurring)
			{
				return;
			}

			// The end index points just past the 19 characters of "System.DateTime.Now".
			int objectNameEndIndex = lastFoundIndex + ("System.DateTime.Now").Length;
			// A fresh mapping from the Java LocalDateTime name to its converted C# type is built
			// for every match.
			var typeMapping = new TypeMapping("java.time.LocalDateTime", TypeConversionHelper.ConvertToCSharpType("java.time.LocalDateTime"), "", "");
			TypeMapping.ConvertInstantiationUsageToMatchingCSharpSyntax(typeMapping, ref outputCSCode, ref lastFoundIndex, ref objectNameEndIndex);
		}

		// MIN and MAX are replaced after the Now loop, so that loop never sees them.
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.time.LocalDateTime.MIN", "System.DateTime.MinValue", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "LocalDateTime.MIN", "System.DateTime.MinValue", true, true);

		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.time.LocalDateTime.MAX", "System.DateTime.MaxValue", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "LocalDateTime.MAX", "System.DateTime.MaxValue", true, true);

		// Month (enum)
		if (StringHelper.IndexOfString(outputCSCode, "Month.") > -1)
		{
			// The package prefix is removed first, so that every enum constant below needs only
			// its "Month." spelling.
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.time.Month", "Month", true, true);
			// Months become the integers 1 to 12, matching the 1-based month numbers that
			// DateTime's constructor takes.
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Month.JANUARY", "1", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Month.FEBRUARY", "2", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Month.MARCH", "3", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Month.APRIL", "4", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Month.MAY", "5", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Month.JUNE", "6", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Month.JULY", "7", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Month.AUGUST", "8", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Month.SEPTEMBER", "9", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Month.OCTOBER", "10", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Month.NOVEMBER", "11", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Month.DECEMBER", "12", true, true);
		}

		// DayOfWeek (enum)
		if (StringHelper.IndexOfString(outputCSCode, "DayOfWeek.") > -1)
		{
			// This rewrites the java.time.DayOfWeek prefix to System.DayOfWeek. The constant
			// replacements below match only text that already carries the System prefix.
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.time.DayOfWeek", "System.DayOfWeek", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "System.DayOfWeek.SUNDAY", "System.DayOfWeek.Sunday", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "System.DayOfWeek.MONDAY", "System.DayOfWeek.Monday", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "System.DayOfWeek.TUESDAY", "System.DayOfWeek.Tuesday", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "System.DayOfWeek.WEDNESDAY", "System.DayOfWeek.Wednesday", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "System.DayOfWeek.THURSDAY", "System.DayOfWeek.Thursday", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "System.DayOfWeek.FRIDAY", "System.DayOfWeek.Friday", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "System.DayOfWeek.SATURDAY", "System.DayOfWeek.Saturday", true, true);
		}

		// Calendar
		if (StringHelper.IndexOfString(outputCSCode, "Calendar.") > -1)
		{
			// The getInstance().getTime() chain is replaced before the plain getInstance() call,
			// because the plain call is its prefix. Doing the shorter one first would leave
			// ".getTime()" behind on the new expression.
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.util.Calendar.getInstance().getTime()", ConversionConstants.NewKeyword + " DateTimeFromDate()", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Calendar.getInstance().getTime()", ConversionConstants.NewKeyword + " DateTimeFromDate()", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.util.Calendar.getInstance()", ConversionConstants.NewKeyword + " DateTimeFromCalendar()", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Calendar.getInstance()", ConversionConstants.NewKeyword + " DateTimeFromCalendar()", true, true);

			// constants
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.util.Calendar.JANUARY", "1", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Calendar.JANUARY", "1", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.util.Calendar.FEBRUARY", "2", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Calendar.FEBRUARY", "2", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.util.Calendar.MARCH", "3", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Calendar.MARCH", "3", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.util.Calendar.APRIL", "4", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Calendar.APRIL", "4", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.util.Calendar.MAY", "5", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Calendar.MAY", "5", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.util.Calendar.JUNE", "6", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Calendar.JUNE", "6", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.util.Calendar.JULY", "7", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Calendar.JULY", "7", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.util.Calendar.AUGUST", "8", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Calendar.AUGUST", "8", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.util.Calendar.SEPTEMBER", "9", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Calendar.SEPTEMBER", "9", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.util.Calendar.OCTOBER", "10", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Calendar.OCTOBER", "10", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.util.Calendar.NOVEMBER", "11", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Calendar.NOVEMBER", "11", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.util.Calendar.DECEMBER", "12", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Calendar.DECEMBER", "12", true, true);

			// Calendar weekday constants map to System.DayOfWeek members, with the same order of
			// qualified spelling then short spelling.
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.util.Calendar.MONDAY", "System.DayOfWeek.Monday", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Calendar.MONDAY", "System.DayOfWeek.Monday", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.util.Calendar.TUESDAY", "System.DayOfWeek.Tuesday", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Calendar.TUESDAY", "System.DayOfWeek.Tuesday", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.util.Calendar.WEDNESDAY", "System.DayOfWeek.Wednesday", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Calendar.WEDNESDAY", "System.DayOfWeek.Wednesday", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.util.Calendar.THURSDAY", "System.DayOfWeek.Thursday", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Calendar.THURSDAY", "System.DayOfWeek.Thursday", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.util.Calendar.FRIDAY", "System.DayOfWeek.Friday", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Calendar.FRIDAY", "System.DayOfWeek.Friday", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.util.Calendar.SATURDAY", "System.DayOfWeek.Saturday", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Calendar.SATURDAY", "System.DayOfWeek.Saturday", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.util.Calendar.SUNDAY", "System.DayOfWeek.Sunday", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Calendar.SUNDAY", "System.DayOfWeek.Sunday", true, true);
		}
	}

	/// <summary>
	/// Rewrites java.util.Date constructions. The no-argument form becomes the current time and the
	/// zero-argument form becomes a DateTimeFromDate instance. The two patterns differ inside the
	/// parentheses, so their order does not change the outcome.
	/// </summary>
	internal static void ConvertObsoleteDateTimeConversionDurationUsage(ref string outputCSCode)
	{
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "new java.util.Date()", "System.DateTime.Now", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "new Date()", "System.DateTime.Now", true, true);

		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "new java.util.Date(0)", "new DateTimeFromDate()", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "new Date(0)", "new DateTimeFromDate()", true, true);
	}


	/// <summary>
	/// For each method name in _g237, every call with exactly one non-empty argument is rewritten
	/// to System.Convert.ToString(arg, 16). Convert.ToString(255, 16) yields "ff".
	/// </summary>
	internal static void ConvertToHexString(ref string outputCSCode)
	{
		foreach (string methodName in _g237)
		{
			int lastFoundIndex = -1;
			// Appending "(" means only call sites match, not other uses of the same name.
			while ((lastFoundIndex = CommonMethods.IndexOfIgnoreCase(outputCSCode, methodName + "(", lastFoundIndex + 1, true)) > -1)
			{
				if (AppCore.StopConversionOccurring)
				{
					return;
				}

				int firstParen = outputCSCode.IndexOf('(', lastFoundIndex);
				int closingParenIndex = SyntaxReaderMethods.IndexOfClosingParenthesis(outputCSCode, firstParen);
				if (closingParenIndex > -1)
				{
					string argumentsPortion = SyntaxReaderMethods.SubstringBetweenParentheses(outputCSCode, firstParen, closingParenIndex);
					// Calls with no argument or with several arguments keep their original form.
					// The search then moves one character past them.
					if (argumentsPortion.Length > 0 && CommonMethods.SplitArguments(argumentsPortion, ',', false).Count == 1)
					{
						// The replaced span runs from the first character of the name through ')'.
						// A match at index 10 with ')' at 20 replaces 1 + 20 - 10 = 11 characters.
						outputCSCode = StringHelper.ReplaceRange(outputCSCode, lastFoundIndex, 1 + closingParenIndex - lastFoundIndex, "System.Convert.ToString(" + argumentsPortion + ", 16)");
					}
				}
			}
		}
	}

	/// <summary>
	/// Same scheme as the hex pass but with radix 2, over the names in _g239. Convert.ToString(5,
	/// 2) yields "101".
	/// </summary>
	internal static void ConvertToBinaryString(ref string outputCSCode)
	{
		foreach (string methodName in _g239)
		{
			int lastFoundIndex = -1;
			while ((lastFoundIndex = CommonMethods.IndexOfIgnoreCase(outputCSCode, methodName + "(", lastFoundIndex + 1, true)) > -1)
			{
				if (AppCore.StopConversionOccurring)
				{
					return;
				}

				int firstParen = outputCSCode.IndexOf('(', lastFoundIndex);
				int closingParenIndex = SyntaxReaderMethods.IndexOfClosingParenthesis(outputCSCode, firstParen);
				if (closingParenIndex > -1)
				{
					string argumentsPortion = SyntaxReaderMethods.SubstringBetweenParentheses(outputCSCode, firstParen, closingParenIndex);
					if (argumentsPortion.Length > 0 && CommonMethods.SplitArguments(argumentsPortion, ',', false).Count == 1)
					{
						// Only single-argument calls are rewritten. The span covers the name
						// through its closing parenthesis.
						outputCSCode = StringHelper.ReplaceRange(outputCSCode, lastFoundIndex, 1 + closingParenIndex - lastFoundIndex, "System.Convert.ToString(" + argumentsPortion + ", 2)");
					}
				}
			}
		}
	}

	/// <summary>
	/// Same scheme with radix 8, over the names in the collection iterated below.
	/// Convert.ToString(8, 8) yields "10".
	/// </summary>
	internal static void ConvertToOctalString(ref string outputCSCode)
	{
		foreach (string methodName in Copyright_LorriVik_g241)
		{
			int lastFoundIndex = -1;
			while ((lastFoundIndex = CommonMethods.IndexOfIgnoreCase(outputCSCode, methodName + "(", lastFoundIndex + 1, true)) > -1)
			{
				if (AppCore.StopConversionOccurring)
				{
					return;
				}

				int firstParen = outputCSCode.IndexOf('(', lastFoundIndex);
				int closingParenIndex = SyntaxReaderMethods.IndexOfClosingParenthesis(outputCSCode, firstParen);
				if (closingParenIndex > -1)
				{
					string argumentsPortion = SyntaxReaderMethods.SubstringBetweenParentheses(outputCSCode, firstParen, closingParenIndex);
					if (argumentsPortion.Length > 0 && CommonMethods.SplitArguments(argumentsPortion, ',', false).Count == 1)
					{
						// The same span arithmetic as the hex pass: 1 + closingParenIndex -
						// lastFoundIndex characters are replaced.
						outputCSCode = StringHelper.ReplaceRange(outputCSCode, lastFoundIndex, 1 + closingParenIndex - lastFoundIndex, "System.Convert.ToString(" + argumentsPortion + ", 8)");
					}
				}
			}
		}
	}


	/// <summary>
	/// Sends LocalDateTime.parse and Date.parse to System.DateTime.Parse. Each qualified spelling
	/// is replaced before its short form, and the argument lists stay as they were.
	/// </summary>
	internal static void ConvertLocalDateTimeParseMethod(ref string outputCSCode)
	{
		if (outputCSCode.IndexOf('.') == -1)
		{
			return;
		}

		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.time.LocalDateTime.parse", "System.DateTime.Parse", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "LocalDateTime.parse", "System.DateTime.Parse", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.util.Date.parse", "System.DateTime.Parse", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Date.parse", "System.DateTime.Parse", true, true);
	}

	/// <summary>
	/// Rewrites String.valueOf(x) calls that have one argument. A char-typed declaration becomes
	/// "new string(x)", a char-array initializer becomes "(x).ToString()", and anything else
	/// becomes "x.ToString()". The qualified java.lang spelling is shortened first so that the loop
	/// needs a single pattern.
	/// </summary>
	internal static void ConvertUnusualToStringMethodsUsage(ref string outputCSCode)
	{
		if (outputCSCode.IndexOf('.') == -1)
		{
			return;
		}

		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "java.lang.String.valueOf", "String.valueOf", true, true);
		int lastFoundIndex = -1;
		while ((lastFoundIndex = CommonMethods.IndexOfIgnoreCase(outputCSCode, "String.valueOf(", lastFoundIndex + 1, true)) > -1)
		{
			if (AppCore.StopConversionOccurring)
			{
				return;
			}

			int firstParen = outputCSCode.IndexOf('(', lastFoundIndex);
			int closingParenIndex = SyntaxReaderMethods.IndexOfClosingParenthesis(outputCSCode, firstParen);
			if (closingParenIndex > -1)
			{
				string argumentsPortion = SyntaxReaderMethods.SubstringBetweenParentheses(outputCSCode, firstParen, closingParenIndex);
				if (argumentsPortion.Length > 0 && CommonMethods.SplitArguments(argumentsPortion, ',', false).Count == 1)
				{
					// This first case applies only when the helper parses the argument as a
					// declaration with a non-empty initializer whose declared type maps to Char.
					if (SyntaxCheckerMethods.IsDeclarationForInitializerValue(argumentsPortion, out string typeName, out _, out string initializerValue, false, false) && initializerValue.Length > 0 && SyntaxCheckerMethods.ConvertToVariableDeclarationType(typeName) == VariableDeclarationType.Char)
					{
						outputCSCode = StringHelper.ReplaceRange(outputCSCode, lastFoundIndex, 1 + closingParenIndex - lastFoundIndex, "new string(" + argumentsPortion + ")");
					}
					else if (CollectionConversionHelper.IsCharArrayInitializer(argumentsPortion))
					{
						// The parentheses make .ToString() apply to the whole initializer rather
						// than to its last element.
						outputCSCode = StringHelper.ReplaceRange(outputCSCode, lastFoundIndex, 1 + closingParenIndex - lastFoundIndex, "(" + argumentsPortion + ").ToString()");
					}
					else
					{
						// The default case: "String.valueOf(count)" becomes "count.ToString()".
						// The argument text is appended unchanged.
						outputCSCode = StringHelper.ReplaceRange(outputCSCode, lastFoundIndex, 1 + closingParenIndex - lastFoundIndex, argumentsPortion + ".ToString()");
					}
				}
			}
		}
	}


	/// <summary>
	/// Converts Java enum idioms in four passes that must run in this order. EnumSet.allOf(X.class)
	/// is turned into X.values(), which the second pass then rewrites. values() becomes
	/// Enum.GetValues, forValue(n).name() becomes Enum.GetName, and valueOf(s) becomes Enum.Parse.
	/// The flag lets .length on an unqualified values() call become .Length.
	/// </summary>
	private static void ConvertValueOfMethodsOnEnums(ref string outputCSCode, bool convertValuesMethodUsageToLength)
	{
		if (outputCSCode.IndexOf('.') == -1)
		{
			return;
		}

		int lastFoundIndex = -1;
		while ((lastFoundIndex = CommonMethods.IndexOfIgnoreCase(outputCSCode, "EnumSet.allOf(", lastFoundIndex + 1, true)) > -1)
		{
			if (AppCore.StopConversionOccurring)
			{
				return;
			}

			int firstParen = outputCSCode.IndexOf('(', lastFoundIndex);
			int closingParenIndex = SyntaxReaderMethods.IndexOfClosingParenthesis(outputCSCode, firstParen);
			if (closingParenIndex > -1)
			{
				string argumentsPortion = SyntaxReaderMethods.SubstringBetweenParentheses(outputCSCode, firstParen, closingParenIndex);
				if (StringHelper.EndsWith(argumentsPortion, ".class")) // may not be an enum conversion
				{
					// For "Color.class" the last dot is at index 5, so the type name is "Color".
					int lastDot = argumentsPortion.LastIndexOf('.');
					string enumTypeName = argumentsPortion.Substring(0, lastDot);
					// The generated ".values()" call is left for the next loop to convert.
					outputCSCode = StringHelper.ReplaceRange(outputCSCode, lastFoundIndex, 1 + closingParenIndex - lastFoundIndex, enumTypeName + ".values()");
				}
			}
		}

		lastFoundIndex = -1;
		// Whole-word matching keeps names that merely end in "values()" from being picked up.
		while ((lastFoundIndex = CommonMethods.IndexOfWholeWord(outputCSCode, "values()", lastFoundIndex + 1, true)) > -1)
		{
			if (AppCore.StopConversionOccurring)
			{
				return;
			}

			if (EnumConversionHelper.IsPrecededByPeriod(outputCSCode, lastFoundIndex))
			{
				// The identifier is read backwards from two positions before the match, which is
				// the character just before the dot.
				string enumTypeName = EnumConversionHelper.ReadIdentifierBackwards(outputCSCode, lastFoundIndex - 2);
				if (enumTypeName.Length > 0 && ProjectTypes.TypeChecks.IsValidIdentifier(enumTypeName))
				{
					int afterValuesIndex = lastFoundIndex + "values()".Length;
					// The .length rename comes before the larger replacement, because that
					// replacement ends at the ')' of "values()" and leaves what follows untouched.
					if (afterValuesIndex < outputCSCode.Length && CommonMethods.StartsWithAt(outputCSCode, afterValuesIndex, ".length", false, true))
					{
						outputCSCode = StringHelper.ReplaceRange(outputCSCode, afterValuesIndex, ".length".Length, ".Length");
					}

					// The conversion is skipped only when the option is on and the name is judged
					// a likely enum type. In every other case the GetValues form is written.
					if (!Options.Current.ConvertImplicitToExplicitImplementingCastsOnEnums || !ProjectTypes.TypeChecks.IsLikelyEnumType(enumTypeName))
					{
						int startReplacement = StringHelper.IndexOfPrecedingOccurrence(outputCSCode, enumTypeName, lastFoundIndex);
						int closingParen = outputCSCode.IndexOf(')', lastFoundIndex);
						// The span runs from the preceding occurrence of the type name to the ')'
						// of "values()". "Color.values()" becomes
						// "(Color[])System.Enum.GetValues(typeof(Color))", and the cast gives a
						// typed array in place of the System.Array that GetValues returns.
						outputCSCode = StringHelper.ReplaceRange(outputCSCode, startReplacement, 1 + closingParen - startReplacement, "(" + enumTypeName + "[])System.Enum.GetValues(typeof(" + enumTypeName + "))");
					}
				}
			}
			else if (convertValuesMethodUsageToLength)
			{
				// With no qualifying type before values(), only a following .length is renamed.
				int afterValuesIndex = lastFoundIndex + "values()".Length;
				if (afterValuesIndex < outputCSCode.Length && CommonMethods.StartsWithAt(outputCSCode, afterValuesIndex, ".length", false, true))
				{
					outputCSCode = StringHelper.ReplaceRange(outputCSCode, afterValuesIndex, ".length".Length, ".Length");
				}
			}
		}

		lastFoundIndex = -1;
		while ((lastFoundIndex = CommonMethods.IndexOfWholeWord(outputCSCode, "forValue(", lastFoundIndex + 1, true)) > -1)
		{
			if (AppCore.StopConversionOccurring)
			{
				return;
			}

			if (EnumConversionHelper.IsPrecededByPeriod(outputCSCode, lastFoundIndex))
			{
				int firstParen = outputCSCode.IndexOf('(', lastFoundIndex);
				int closingParenIndex = SyntaxReaderMethods.IndexOfClosingParenthesis(outputCSCode, firstParen);
				// Only the chain "forValue(...).name()" is converted. A forValue call used alone
				// is left as it is.
				if (CommonMethods.StartsWithAt(outputCSCode, closingParenIndex + 1, ".name()", false, true))
				{
					string objectName = EnumConversionHelper.ReadIdentifierBackwards(outputCSCode, lastFoundIndex - 2);

					if (objectName.Length > 0 && ProjectTypes.TypeChecks.IsValidIdentifier(objectName))
					{
						if (!Options.Current.ConvertImplicitToExplicitImplementingCastsOnEnums || !ProjectTypes.TypeChecks.IsLikelyEnumType(objectName))
						{
							string inside = SyntaxReaderMethods.SubstringBetweenParentheses(outputCSCode, firstParen, closingParenIndex);
							if (inside.Length > 0 && CommonMethods.SplitArguments(inside, ',', false).Count == 1)
							{
								int startReplacement = StringHelper.IndexOfPrecedingOccurrence(outputCSCode, objectName, lastFoundIndex);
								// This finds the ')' of "name()", so the replacement swallows the
								// whole chain. "Color.forValue(2).name()" becomes
								// "System.Enum.GetName(typeof(Color), 2)".
								int endingParen = outputCSCode.IndexOf(')', closingParenIndex + 1);
								outputCSCode = StringHelper.ReplaceRange(outputCSCode, startReplacement, 1 + endingParen - startReplacement, "System.Enum.GetName(typeof(" + objectName + "), " + inside + ")");
							}
						}
					}
				}
			}
		}

		lastFoundIndex = -1;
		while ((lastFoundIndex = CommonMethods.IndexOfWholeWord(outputCSCode, "valueOf(", lastFoundIndex + 1, true)) > -1)
		{
			if (AppCore.StopConversionOccurring)
			{
				return;
			}

			if (EnumConversionHelper.IsPrecededByPeriod(outputCSCode, lastFoundIndex))
			{
				string objectName = EnumConversionHelper.ReadIdentifierBackwards(outputCSCode, lastFoundIndex - 2);

				if (objectName.Length > 0 && ProjectTypes.TypeChecks.IsValidIdentifier(objectName))
				{
					if (!Options.Current.ConvertImplicitToExplicitImplementingCastsOnEnums || !ProjectTypes.TypeChecks.IsLikelyEnumType(objectName))
					{
						int startReplacement = StringHelper.IndexOfPrecedingOccurrence(outputCSCode, objectName, lastFoundIndex);
						int firstParen = outputCSCode.IndexOf('(', lastFoundIndex);
						int closingParenIndex = SyntaxReaderMethods.IndexOfClosingParenthesis(outputCSCode, firstParen);
						if (closingParenIndex == -1)
						{
							// An unbalanced parenthesis ends the whole valueOf pass, not just this
							// match.
							break;
						}
						string inside = SyntaxReaderMethods.SubstringBetweenParentheses(outputCSCode, firstParen, closingParenIndex);
						if (inside.Length > 0 && CommonMethods.SplitArguments(inside, ',', false).Count == 1)
						{
							// "Color.valueOf(s)" becomes "(Color)System.Enum.Parse(typeof(Color),
							// s)". The cast gives back the enum type, because Parse returns
							// object.
							outputCSCode = StringHelper.ReplaceRange(outputCSCode, startReplacement, 1 + closingParenIndex - startReplacement, "(" + objectName + ")System.Enum.Parse(typeof(" + objectName + "), " + inside + ")");
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Maps Java wrapper-class constants and checks to their C# equivalents. SIZE becomes a bit
	/// count computed from sizeof, so Integer.SIZE turns into (sizeof(int) * 8), which is 32.
	/// </summary>
	internal static void ConvertJavaPrimitivesWrapperClassConstants(ref string outputCSCode)
	{
		if (outputCSCode.IndexOf('.') == -1)
		{
			return;
		}

		// Java's byte is signed (-128 to 127), so Byte maps to sbyte and not to byte.
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Byte.SIZE", "(sizeof(sbyte) * 8)", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Byte.MAX_VALUE", "sbyte.MaxValue", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Byte.MIN_VALUE", "sbyte.MinValue", true, true);

		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Character.SIZE", "(sizeof(char) * 8)", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Character.MAX_VALUE", "char.MaxValue", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Character.MIN_VALUE", "char.MinValue", true, true);

		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Double.SIZE", "(sizeof(double) * 8)", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Double.MAX_VALUE", "double.MaxValue", true, true);
		// Java's Double.MIN_VALUE is the smallest positive double. C#'s double.MinValue is the
		// most negative double, so Epsilon is the matching value.
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Double.MIN_VALUE", "double.Epsilon", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Double.POSITIVE_INFINITY", "double.PositiveInfinity", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Double.NEGATIVE_INFINITY", "double.NegativeInfinity", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Double.isInfinite", "double.IsInfinity", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Double.isNaN", "double.IsNaN", true, true);

		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Float.SIZE", "(sizeof(float) * 8)", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Float.MAX_VALUE", "float.MaxValue", true, true);
		// The same reasoning as for Double: Java's Float.MIN_VALUE corresponds to float.Epsilon.
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Float.MIN_VALUE", "float.Epsilon", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Float.POSITIVE_INFINITY", "float.PositiveInfinity", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Float.NEGATIVE_INFINITY", "float.NegativeInfinity", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Float.isInfinite", "float.IsInfinity", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Float.isNaN", "float.IsNaN", true, true);

		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Integer.SIZE", "(sizeof(int) * 8)", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Integer.MAX_VALUE", "int.MaxValue", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Integer.MIN_VALUE", "int.MinValue", true, true);

		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Long.SIZE", "(sizeof(long) * 8)", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Long.MAX_VALUE", "long.MaxValue", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Long.MIN_VALUE", "long.MinValue", true, true);

		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Short.SIZE", "(sizeof(short) * 8)", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Short.MAX_VALUE", "short.MaxValue", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Short.MIN_VALUE", "short.MinValue", true, true);
	}

	/// <summary>
	/// Maps Thread.sleep and Thread.currentThread() to System.Threading.Thread. It returns early
	/// only when there is no dot and the context rules out unqualified calls.
	/// </summary>
	private static void ConvertThreadClassMethods(ref string outputCSCode, TokenContext tokenContext)
	{
		if (outputCSCode.IndexOf('.') == -1 && !tokenContext.UnqualifiedThreadMethodsPossible)
		{
			return;
		}

		// When unqualified calls are possible, bare sleep and currentThread() are given the full
		// System.Threading.Thread prefix directly.
		if (tokenContext.UnqualifiedThreadMethodsPossible)
		{
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "sleep", "System.Threading.Thread.Sleep", true, true);
			outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "currentThread()", "System.Threading.Thread.CurrentThread", true, true);
		}

		// The class-qualified spellings are handled in every case that reaches this point.
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Thread.sleep", "System.Threading.Thread.Sleep", true, true);
		outputCSCode = CommonMethods.SpecialReplaceOf(outputCSCode, "Thread.currentThread()", "System.Threading.Thread.CurrentThread", true, true);
	}
}
