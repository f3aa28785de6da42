/*
 * Holds the tables that map Java library types, Math and Character methods, and BigInteger and
 * BigDecimal methods to .NET forms, and rewrites code strings with them. The static constructor
 * fills these tables through AddTypeMappings and direct adds, and GetMappedTypeName and
 * ConvertJavaTypeNames then read javaTypeMappings and shortTypeNames. The BigInteger and
 * BigDecimal converters turn a method call after an expression into an operator, cast or static
 * call. They pass any call chained after it back to _g290, through ConvertCallChainedOntoOperation
 * for the operator forms. Java stream classes are first mapped to suffixed placeholder names,
 * which RestoreStreamTypeNames later collapses, and the scanning loops return early once
 * AppCore._g43 is set.
 */
using System.Collections.Generic;
using System.Reflection;

static partial class JavaLibraryConversion
{
	public const string TempDotNetByte = "Temp_DotNet_Byte";
	/// <summary>
	/// These placeholder names match the ones in AddTypeMappings. RestoreStreamTypeNames maps each
	/// back to its base .NET name, so FileStream_Output and FileStream_Input both become
	/// FileStream.
	/// </summary>
	public const string FileStreamOutput = "FileStream_Output";
	public const string FileStreamInput = "FileStream_Input";
	public const string MemoryStreamOutput = "MemoryStream_Output";
	public const string MemoryStreamInput = "MemoryStream_Input";
	public const string StreamOutput = "Stream_Output";
	public const string StreamInput = "Stream_Input";
	public const string StreamWriterBufferedWriter = "StreamWriter_BufferedWriter";
	public const string StreamWriterOutputStreamWriter = "StreamWriter_OutputStreamWriter";
	public const string StreamWriterFileWriter = "StreamWriter_FileWriter";
	public const string StreamReaderBufferedReader = "StreamReader_BufferedReader";
	public const string StreamReaderOutputStreamReader = "StreamReader_OutputStreamReader";
	public const string StreamReaderFileReader = "StreamReader_FileReader";

	/// <summary>
	/// Keyed by full Java name. shortTypeNames maps the part after the package to the full name
	/// registered first with it, e.g. "Map.Entry" to "java.util.Map.Entry", and GetMappedTypeName
	/// falls back on it.
	/// </summary>
	private static readonly Dictionary<string, _g2109> javaTypeMappings = new Dictionary<string, _g2109>();
	private static readonly Dictionary<string, string> shortTypeNames = new Dictionary<string, string>();
	private static readonly Dictionary<string, string> mathMethodNames = new Dictionary<string, string>();
	private static readonly Dictionary<string, string> characterMethodNames = new Dictionary<string, string>();
	/// <summary>
	/// Both operation lists are tried in list order on each call. The number given with each
	/// operator equals the Java method's argument count: 0 for negate and not, 1 for every other
	/// entry.
	/// </summary>
	private static readonly List<JavaLibraryConversion._g183> bigDecimalOperations = new List<JavaLibraryConversion._g183>();
	private static readonly List<JavaLibraryConversion._g188> bigIntegerOperations = new List<JavaLibraryConversion._g188>();

	public static void ConvertBigDecimalMethodCall(ref string line, string expression, ref int expressionStart, ref int expressionEnd)
	{
		// compareTo takes one argument and is only renamed in place to CompareTo, which ends the
		// call; otherwise every BigDecimal operation gets a chance to rewrite the call.
		if (ObjectInvocations.ReplaceMethodAt(ref line, expressionEnd, "compareTo", "CompareTo", 1))
			return;
		// The line and positions are captured before the operations run. This lets
		// ConvertCallChainedOntoOperation tell whether one fired and find where the original call
		// ended.
		var unconverted = line;
		var operationStart = expressionStart;
		var memberStart = expressionEnd;
		foreach (var operation in bigDecimalOperations)
			operation._g187(ref line, expression, ref expressionStart, ref expressionEnd);
		ConvertCallChainedOntoOperation(ref line, unconverted, "java.math.BigDecimal", operationStart, memberStart);
	}

	public static void ConvertBigIntegerMethodCall(ref string line, string expression, ref int expressionStart, ref int expressionEnd)
	{
		int memberStart;
		// Without a '.' right after the expression there is no method call, and the method returns
		// at once.
		if (expressionEnd < line.Length && line[expressionEnd] == '.')
		{
			// With Options._g2284._g2323 set, ".Value" is inserted after the expression unless it
			// is already there, and member matching starts after it. expressionEnd still points
			// before the inserted text.
			if (Options._g2284._g2323 && !StringHelper._g1539(line, expressionEnd, ".Value", includeSubstrings: false, treatLettersAsCaseSensitive: true))
			{
				line = line.Insert(expressionEnd, ".Value");
				memberStart = expressionEnd + ".Value".Length;
			}
			else
				memberStart = expressionEnd;
		}
		else
			return;
		// These two calls are renamed in place, and nothing else is tried.
		if (ObjectInvocations.ReplaceMethodAt(ref line, memberStart, "toByteArray", "ToByteArray", 0))
			return;
		if (ObjectInvocations.ReplaceMethodAt(ref line, memberStart, "toString", "ToString", 0))
			return;
		// Masking with uint.MaxValue keeps the low 32 bits, and the casts then read them as
		// signed. A value of -1 gives 4294967295 after the mask, then (uint) 4294967295, then
		// (int) -1.
		if (StringHelper._g1539(line, memberStart, ".intValue()", includeSubstrings: false, treatLettersAsCaseSensitive: true))
		{
			// The first ')' after the expression closes the empty intValue() argument list, so the
			// replacement runs from expressionStart through it.
			var closeIndex = line.IndexOf(')', expressionEnd);
			line = StringExtensions.Copyright_LorriVik_g1496(line, expressionStart, 1 + closeIndex - expressionStart, "(int)(uint)(" + expression + " & uint.MaxValue)");
		}
		else if (StringHelper._g1539(line, memberStart, ".longValue()", includeSubstrings: false, treatLettersAsCaseSensitive: true))
		{
			// Same scheme as intValue, with 64 bits through ulong.MaxValue.
			var closeIndex = line.IndexOf(')', expressionEnd);
			line = StringExtensions.Copyright_LorriVik_g1496(line, expressionStart, 1 + closeIndex - expressionStart, "(long)(ulong)(" + expression + " & ulong.MaxValue)");
		}
		else if (StringHelper._g1539(line, memberStart, ".modPow(", includeSubstrings: false, treatLettersAsCaseSensitive: true))
		{
			var openIndex = line.IndexOf('(', expressionEnd);
			var argumentsEnd = PatternMatchingHelperMethods.FindClosingBracket(line, openIndex);
			// A -1 means the argument list is not closed in this line, and the call is left
			// unconverted.
			if (argumentsEnd > -1)
			{
				var arguments = PatternMatchingHelperMethods._g109(line, openIndex, argumentsEnd);
				// Only arguments that split into exactly two comma-separated parts are converted;
				// any other count leaves the call as it is.
				if (arguments.Length > 0 && StringHelper._g1559(arguments, ',', false).Count == 2)
				{
					line = StringExtensions.Copyright_LorriVik_g1496(line, expressionStart, 1 + argumentsEnd - expressionStart, "System.Numerics.BigInteger.ModPow(" + expression + ", " + arguments + ")");
					// _g290 starts at the end of the type name and steps over ".ModPow(...)" as a
					// C# call. It then converts any Java call chained after that call's ')'.
					var typeNameEnd = expressionStart + "System.Numerics.BigInteger".Length;
					_g290(ref line, "java.math.BigInteger", ref expressionStart, ref typeNameEnd);
					// The rewrite moved the operand, so its position is looked up again after the
					// ModPow name, and expressionEnd follows from its length.
					expressionStart = StringExtensions._g1502(line, expression, expressionStart + "System.Numerics.BigInteger.ModPow".Length);
					expressionEnd = expressionStart + expression.Length;
				}
			}
		}
		else if (StringHelper._g1539(line, memberStart, ".mod(", includeSubstrings: false, treatLettersAsCaseSensitive: true))
		{
			var openIndex = line.IndexOf('(', expressionEnd);
			var argumentsEnd = PatternMatchingHelperMethods.FindClosingBracket(line, openIndex);
			if (argumentsEnd > -1)
			{
				var arguments = PatternMatchingHelperMethods._g109(line, openIndex, argumentsEnd);
				if (arguments.Length > 0)
				{
					// A compound argument is parenthesized so that % and + bind to it whole.
					if (Expressions.NeedsParentheses(arguments))
						arguments = "(" + arguments + ")";
					// Java's mod is never negative; C#'s % takes the sign of the dividend
					var modulus = "(" + expression + " % " + arguments + " + " + arguments + ") % " + arguments;
					line = StringExtensions.Copyright_LorriVik_g1496(line, expressionStart, 1 + argumentsEnd - expressionStart, modulus);
					var modulusEnd = expressionStart + modulus.Length;
					_g290(ref line, "java.math.BigInteger", ref expressionStart, ref modulusEnd);
					// The operand now sits after the opening '(' of the modulus, hence the search
					// from expressionStart + 1.
					expressionStart = StringExtensions._g1502(line, expression, expressionStart + 1);
					expressionEnd = expressionStart + expression.Length;
				}
			}
		}
		else if (StringHelper._g1539(line, memberStart, ".max(", includeSubstrings: false, treatLettersAsCaseSensitive: true))
		{
			var openIndex = line.IndexOf('(', expressionEnd);
			var argumentsEnd = PatternMatchingHelperMethods.FindClosingBracket(line, openIndex);
			if (argumentsEnd > -1)
			{
				var arguments = PatternMatchingHelperMethods._g109(line, openIndex, argumentsEnd);
				if (arguments.Length > 0)
				{
					// Same scheme as modPow, with BigInteger.Max; min below uses BigInteger.Min.
					line = StringExtensions.Copyright_LorriVik_g1496(line, expressionStart, 1 + argumentsEnd - expressionStart, "System.Numerics.BigInteger.Max(" + expression + ", " + arguments + ")");
					var typeNameEnd = expressionStart + "System.Numerics.BigInteger".Length;
					_g290(ref line, "java.math.BigInteger", ref expressionStart, ref typeNameEnd);
					expressionStart = StringExtensions._g1502(line, expression, expressionStart + "System.Numerics.BigInteger.Max".Length);
					expressionEnd = expressionStart + expression.Length;
				}
			}
		}
		else if (StringHelper._g1539(line, memberStart, ".min(", includeSubstrings: false, treatLettersAsCaseSensitive: true))
		{
			var openIndex = line.IndexOf('(', expressionEnd);
			var argumentsEnd = PatternMatchingHelperMethods.FindClosingBracket(line, openIndex);
			if (argumentsEnd > -1)
			{
				var arguments = PatternMatchingHelperMethods._g109(line, openIndex, argumentsEnd);
				if (arguments.Length > 0)
				{
					line = StringExtensions.Copyright_LorriVik_g1496(line, expressionStart, 1 + argumentsEnd - expressionStart, "System.Numerics.BigInteger.Min(" + expression + ", " + arguments + ")");
					var typeNameEnd = expressionStart + "System.Numerics.BigInteger".Length;
					_g290(ref line, "java.math.BigInteger", ref expressionStart, ref typeNameEnd);
					expressionStart = StringExtensions._g1502(line, expression, expressionStart + "System.Numerics.BigInteger.Min".Length);
					expressionEnd = expressionStart + expression.Length;
				}
			}
		}
		// The operation list runs after the specific cases, again with a snapshot for
		// ConvertCallChainedOntoOperation. Each operation receives memberStart.
		var unconverted = line;
		var operationStart = expressionStart;
		foreach (var operation in bigIntegerOperations)
			operation._g189(ref line, memberStart, expression, ref expressionStart, ref expressionEnd);
		ConvertCallChainedOntoOperation(ref line, unconverted, "java.math.BigInteger", operationStart, memberStart);
	}

	/// <summary>The method call at memberStart became an operation: a call chained onto it takes the whole operation, parenthesized, as its operand.</summary>
	private static void ConvertCallChainedOntoOperation(ref string line, string unconverted, string javaTypeName, int operationStart, int memberStart)
	{
		// An unchanged line means no operation matched, so there is no chained call to handle.
		if (line == unconverted)
			return;
		// This is the original call's closing bracket plus one, shifted by the change in line
		// length, so it assumes all of that change lies before the call's end. E.g. if the call
		// closed at 7 in the unconverted line and the line became 3 characters shorter,
		// operationEnd is 8 - 3 = 5.
		var operationEnd = line.Length - unconverted.Length + 1 + PatternMatchingHelperMethods.FindClosingBracket(unconverted, unconverted.IndexOf('(', memberStart));
		// Only a '.' right after the operation means a call is chained onto its result.
		if (operationEnd < line.Length && line[operationEnd] == '.')
		{
			// ")" goes in first because it lies after operationStart, so inserting it leaves
			// operationStart valid. The +2 covers both new characters and lands on the '.' again.
			line = line.Insert(operationEnd, ")").Insert(operationStart, "(");
			operationEnd += 2;
			_g290(ref line, javaTypeName, ref operationStart, ref operationEnd);
		}
	}

	/// <summary>
	/// Type mappings are registered before the method and operation tables. Dictionary.Add throws
	/// on a repeated key, so each key may appear only once here; a throw in a static constructor
	/// surfaces as a TypeInitializationException.
	/// </summary>
	static JavaLibraryConversion()
	{
		AddTypeMappings();
		mathMethodNames.Add("abs", "Abs");
		mathMethodNames.Add("acos", "Acos");
		mathMethodNames.Add("asin", "Asin");
		mathMethodNames.Add("atan", "Atan");
		mathMethodNames.Add("atan2", "Atan2");
		mathMethodNames.Add("cbrt", "Cbrt");
		// ceil, signum, scalb and IEEEremainder get names that differ by more than capitalizing
		// the first letter.
		mathMethodNames.Add("ceil", "Ceiling");
		mathMethodNames.Add("copySign", "CopySign");
		mathMethodNames.Add("cos", "Cos");
		mathMethodNames.Add("cosh", "Cosh");
		mathMethodNames.Add("exp", "Exp");
		mathMethodNames.Add("floor", "Floor");
		mathMethodNames.Add("IEEEremainder", "IEEERemainder");
		mathMethodNames.Add("log", "Log");
		mathMethodNames.Add("log10", "Log10");
		mathMethodNames.Add("max", "Max");
		mathMethodNames.Add("min", "Min");
		mathMethodNames.Add("pow", "Pow");
		mathMethodNames.Add("scalb", "ScaleB");
		mathMethodNames.Add("signum", "Sign");
		mathMethodNames.Add("sin", "Sin");
		mathMethodNames.Add("sinh", "Sinh");
		mathMethodNames.Add("sqrt", "Sqrt");
		mathMethodNames.Add("tan", "Tan");
		mathMethodNames.Add("tanh", "Tanh");
		characterMethodNames.Add("isDigit", "IsDigit");
		characterMethodNames.Add("isHighSurrogate", "IsHighSurrogate");
		// isISOControl maps to IsControl, and the case tests drop "Case".
		characterMethodNames.Add("isISOControl", "IsControl");
		characterMethodNames.Add("isLetter", "IsLetter");
		characterMethodNames.Add("isLetterOrDigit", "IsLetterOrDigit");
		characterMethodNames.Add("isLowerCase", "IsLower");
		characterMethodNames.Add("isLowSurrogate", "IsLowSurrogate");
		characterMethodNames.Add("isSurrogatePair", "IsSurrogatePair");
		characterMethodNames.Add("isUpperCase", "IsUpper");
		characterMethodNames.Add("isWhitespace", "IsWhiteSpace");
		characterMethodNames.Add("toLowerCase", "ToLower");
		characterMethodNames.Add("toString", "ToString");
		characterMethodNames.Add("toUpperCase", "ToUpper");
		bigDecimalOperations.Add(new JavaLibraryConversion._g183("add", "+", 1));
		bigDecimalOperations.Add(new JavaLibraryConversion._g183("multiply", "*", 1));
		bigDecimalOperations.Add(new JavaLibraryConversion._g183("divide", "/", 1));
		bigDecimalOperations.Add(new JavaLibraryConversion._g183("subtract", "-", 1));
		bigDecimalOperations.Add(new JavaLibraryConversion._g183("negate", "-", 0));
		bigIntegerOperations.Add(new JavaLibraryConversion._g188("add", "+", 1));
		bigIntegerOperations.Add(new JavaLibraryConversion._g188("multiply", "*", 1));
		bigIntegerOperations.Add(new JavaLibraryConversion._g188("divide", "/", 1));
		bigIntegerOperations.Add(new JavaLibraryConversion._g188("subtract", "-", 1));
		bigIntegerOperations.Add(new JavaLibraryConversion._g188("negate", "-", 0));
		// andNot becomes "& ~", so the argument is complemented before the and.
		bigIntegerOperations.Add(new JavaLibraryConversion._g188("andNot", "& ~", 1));
		bigIntegerOperations.Add(new JavaLibraryConversion._g188("shiftLeft", "<<", 1));
		bigIntegerOperations.Add(new JavaLibraryConversion._g188("shiftRight", ">>", 1));
		bigIntegerOperations.Add(new JavaLibraryConversion._g188("not", "~", 0));
		bigIntegerOperations.Add(new JavaLibraryConversion._g188("and", "&", 1));
		bigIntegerOperations.Add(new JavaLibraryConversion._g188("or", "|", 1));
		bigIntegerOperations.Add(new JavaLibraryConversion._g188("xor", "^", 1));
		bigIntegerOperations.Add(new JavaLibraryConversion._g188("mod", "%", 1));
	}

	/// <summary>
	/// Tries the full Java name first, then a simple name through shortTypeNames, and passes the
	/// name as given to the mapping's _g2113. An unknown name gives "". E.g. "ArrayList" resolves
	/// to the java.util.ArrayList entry.
	/// </summary>
	public static string GetMappedTypeName(string javaTypeName)
	{
		if (javaTypeMappings.ContainsKey(javaTypeName))
			return javaTypeMappings[javaTypeName]._g2113(javaTypeName);
		else if (shortTypeNames.ContainsKey(javaTypeName))
		{
			return javaTypeMappings[shortTypeNames[javaTypeName]]._g2113(javaTypeName);
		}
		return "";
	}

	/// <summary>
	/// Splits at the first dot followed by an uppercase letter, so "java.util.Map.Entry" gives
	/// package "java.util" and class "Map.Entry". A name with no such dot is not registered. A
	/// repeated full name keeps its first mapping, and a repeated class name keeps the full name
	/// added first.
	/// </summary>
	private static void AddTypeMapping(string javaFullName, string dotNetName)
	{
		var packageName = "";
		var className = "";
		var dotIndex = -1;
		while ((dotIndex = javaFullName.IndexOf('.', dotIndex + 1)) > -1)
		{
			if (char.IsUpper(javaFullName[dotIndex + 1]))
			{
				packageName = javaFullName.Substring(0, dotIndex);
				className = javaFullName.Substring(dotIndex + 1);
				break;
			}
		}
		// Both parts must be non-empty; a name in which a lowercase letter follows every dot is
		// skipped.
		if (packageName.Length > 0 && className.Length > 0 && !javaTypeMappings.ContainsKey(javaFullName))
		{
			javaTypeMappings.Add(javaFullName, new _g2109(packageName, javaFullName, className, dotNetName));
			shortTypeNames.TryAdd(className, javaFullName);
		}
	}

	/// <summary>
	/// Several Java types share one .NET name: Queue, LinkedList, Deque and ArrayDeque all map to
	/// LinkedList, so the mapping cannot be reversed. java.util.Map.Entry is added before
	/// java.util.Map, the order the comment in ConvertJavaTypeNames refers to.
	/// </summary>
	private static void AddTypeMappings()
	{
		AddTypeMapping("java.lang.Object", "object");
		AddTypeMapping("java.lang.String", "string");
		AddTypeMapping("java.math.BigDecimal", "decimal");
		AddTypeMapping("java.util.Date", "System.DateTime");
		AddTypeMapping("java.lang.Class", "System.Type");
		AddTypeMapping("java.math.BigInteger", "System.Numerics.BigInteger");
		AddTypeMapping("java.util.UUID", "System.Guid");
		AddTypeMapping("java.util.Calendar", "System.DateTime");
		AddTypeMapping("java.time.LocalDateTime", "System.DateTime");
		AddTypeMapping("java.io.Closeable", "System.IDisposable");
		AddTypeMapping("java.lang.reflect.Field", "System.Reflection.FieldInfo");
		AddTypeMapping("java.lang.reflect.Method", "System.Reflection.MethodInfo");
		AddTypeMapping("java.lang.reflect.Constructor", "System.Reflection.ConstructorInfo");
		AddTypeMapping("java.util.Random", "System.Random");
		AddTypeMapping("java.util.BitSet", "System.Collections.BitArray");
		AddTypeMapping("java.lang.Cloneable", "System.ICloneable");
		AddTypeMapping("java.lang.Comparable", "System.IComparable");
		AddTypeMapping("java.util.HashMap", "System.Collections.Generic.Dictionary");
		AddTypeMapping("java.util.Hashtable", "System.Collections.Generic.Dictionary");
		AddTypeMapping("java.util.EnumMap", "System.Collections.Generic.Dictionary");
		AddTypeMapping("java.util.Map.Entry", "System.Collections.Generic.KeyValuePair");
		AddTypeMapping("java.util.ArrayList", "System.Collections.Generic.List");
		AddTypeMapping("java.util.Vector", "System.Collections.Generic.List");
		AddTypeMapping("java.util.SortedSet", "System.Collections.Generic.SortedSet");
		AddTypeMapping("java.util.TreeSet", "System.Collections.Generic.SortedSet");
		AddTypeMapping("java.util.SortedMap", "System.Collections.Generic.SortedDictionary");
		AddTypeMapping("java.util.TreeMap", "System.Collections.Generic.SortedDictionary");
		AddTypeMapping("java.util.Collection", "System.Collections.Generic.ICollection");
		AddTypeMapping("java.util.Comparator", "System.Collections.Generic.IComparer");
		AddTypeMapping("java.util.Map", "System.Collections.Generic.IDictionary");
		AddTypeMapping("java.lang.Iterable", "System.Collections.Generic.IEnumerable");
		AddTypeMapping("java.util.Iterator", "System.Collections.Generic.IEnumerator");
		AddTypeMapping("java.util.ListIterator", "System.Collections.Generic.IEnumerator");
		AddTypeMapping("java.util.List", "System.Collections.Generic.IList");
		AddTypeMapping("java.util.Stack", "System.Collections.Generic.Stack");
		AddTypeMapping("java.util.Set", "System.Collections.Generic.ISet");
		AddTypeMapping("java.util.Enumeration", "System.Collections.IEnumerator");
		AddTypeMapping("java.util.Queue", "System.Collections.Generic.LinkedList");
		AddTypeMapping("java.util.LinkedList", "System.Collections.Generic.LinkedList");
		AddTypeMapping("java.util.Deque", "System.Collections.Generic.LinkedList");
		AddTypeMapping("java.util.ArrayDeque", "System.Collections.Generic.LinkedList");
		AddTypeMapping("java.util.concurrent.CountDownLatch", "System.Threading.CountdownEvent");
		AddTypeMapping("java.util.HashSet", "System.Collections.Generic.HashSet");
		AddTypeMapping("java.util.concurrent.ConcurrentHashMap", "System.Collections.Concurrent.ConcurrentDictionary");
		AddTypeMapping("java.lang.StringBuffer", "System.Text.StringBuilder");
		AddTypeMapping("java.lang.StringBuilder", "System.Text.StringBuilder");
		AddTypeMapping("java.lang.Thread", "System.Threading.Thread");
		AddTypeMapping("java.lang.Runnable", "System.Threading.ThreadStart");
		AddTypeMapping("java.util.AbstractList", "System.Collections.ObjectModel.Collection");
		AddTypeMapping("java.lang.Throwable", "System.Exception");
		AddTypeMapping("java.lang.Exception", "System.Exception");
		AddTypeMapping("java.lang.RuntimeException", "System.Exception");
		AddTypeMapping("java.lang.Error", "System.Exception");
		AddTypeMapping("java.lang.IndexOutOfBoundsException", "System.IndexOutOfRangeException");
		AddTypeMapping("java.lang.ArrayIndexOutOfBoundsException", "System.IndexOutOfRangeException");
		AddTypeMapping("java.lang.NumberFormatException", "System.FormatException");
		AddTypeMapping("java.lang.IllegalStateException", "System.InvalidOperationException");
		AddTypeMapping("java.lang.ClassCastException", "System.InvalidCastException");
		AddTypeMapping("java.lang.NullPointerException", "System.NullReferenceException");
		AddTypeMapping("java.lang.UnsupportedOperationException", "System.NotSupportedException");
		AddTypeMapping("java.lang.IllegalArgumentException", "System.ArgumentException");
		AddTypeMapping("java.lang.OutOfMemoryError", "System.OutOfMemoryException");
		AddTypeMapping("java.lang.NoSuchMethodError", "System.MissingMethodException");
		// Stream classes map to placeholder names, so their input and output kinds stay separate
		// strings until RestoreStreamTypeNames runs.
		AddTypeMapping("java.io.FileOutputStream", "System.IO.FileStream_Output");
		AddTypeMapping("java.io.FileInputStream", "System.IO.FileStream_Input");
		AddTypeMapping("java.io.ByteArrayOutputStream", "System.IO.MemoryStream_Output");
		AddTypeMapping("java.io.ByteArrayInputStream", "System.IO.MemoryStream_Input");
		AddTypeMapping("java.io.OutputStream", "System.IO.Stream_Output");
		AddTypeMapping("java.io.InputStream", "System.IO.Stream_Input");
		AddTypeMapping("java.io.BufferedWriter", "System.IO.StreamWriter_BufferedWriter");
		AddTypeMapping("java.io.OutputStreamWriter", "System.IO.StreamWriter_OutputStreamWriter");
		AddTypeMapping("java.io.FileWriter", "System.IO.StreamWriter_FileWriter");
		AddTypeMapping("java.io.BufferedReader", "System.IO.StreamReader_BufferedReader");
		AddTypeMapping("java.io.InputStreamReader", "System.IO.StreamReader_OutputStreamReader");
		AddTypeMapping("java.io.FileReader", "System.IO.StreamReader_FileReader");
	}

	public static void RestoreStreamTypeNames(ref string code)
	{
		// Each placeholder becomes its base name, so after this call the input and output kinds
		// can no longer be told apart in the code.
		code = StringHelper._g1558(code, "FileStream_Output", "FileStream", ignoreCase: true, treatLettersAsCaseSensitive: true);
		code = StringHelper._g1558(code, "FileStream_Input", "FileStream", ignoreCase: true, treatLettersAsCaseSensitive: true);
		code = StringHelper._g1558(code, "MemoryStream_Output", "MemoryStream", ignoreCase: true, treatLettersAsCaseSensitive: true);
		code = StringHelper._g1558(code, "MemoryStream_Input", "MemoryStream", ignoreCase: true, treatLettersAsCaseSensitive: true);
		code = StringHelper._g1558(code, "Stream_Output", "Stream", ignoreCase: true, treatLettersAsCaseSensitive: true);
		code = StringHelper._g1558(code, "Stream_Input", "Stream", ignoreCase: true, treatLettersAsCaseSensitive: true);
		code = StringHelper._g1558(code, "StreamWriter_BufferedWriter", "StreamWriter", ignoreCase: true, treatLettersAsCaseSensitive: true);
		code = StringHelper._g1558(code, "StreamWriter_OutputStreamWriter", "StreamWriter", ignoreCase: true, treatLettersAsCaseSensitive: true);
		code = StringHelper._g1558(code, "StreamWriter_FileWriter", "StreamWriter", ignoreCase: true, treatLettersAsCaseSensitive: true);
		code = StringHelper._g1558(code, "StreamReader_BufferedReader", "StreamReader", ignoreCase: true, treatLettersAsCaseSensitive: true);
		code = StringHelper._g1558(code, "StreamReader_OutputStreamReader", "StreamReader", ignoreCase: true, treatLettersAsCaseSensitive: true);
		code = StringHelper._g1558(code, "StreamReader_FileReader", "StreamReader", ignoreCase: true, treatLettersAsCaseSensitive: true);
	}

	public static void ConvertJavaTypeNames(ref string code)
	{
		foreach (var javaTypeName in javaTypeMappings.Keys)
		{
			if (AppCore._g43)
				return;
			// The mapping's own rewrite runs for every key; the simple-name rewrite below runs
			// only when the import checks pass.
			javaTypeMappings[javaTypeName]._g2114(ref code);
			// Every key passed AddTypeMapping's check, so this match always succeeds. For
			// "java.util.Map.Entry", lastDot is 9, which gives package "java.util" and simple name
			// "Map.Entry".
			int lastDot = System.Text.RegularExpressions.Regex.Match(javaTypeName, @"\.(?=[A-Z])").Index; // the package's end: a nested type is named through its outer type ("Map.Entry"), mapped before the outer type alone
			// For java.lang.Object, lastDot is 9, the length of "java.lang", so the simple name
			// Object is replaced. java.lang.reflect.Field has lastDot 17 and needs a known
			// namespace or an import. A simple name for which DeclarationRegistry._g2332._g1615
			// returns true is left alone.
			if ((javaTypeName.StartsWith("java.lang.") && lastDot == "java.lang".Length || KnownNamespaces.Contains(javaTypeName.Substring(0, lastDot)) || ConversionState.Current.Imports.Contains(javaTypeName.Substring(0, javaTypeName.LastIndexOf('.')))) && !Source.Convert.DeclarationRegistry._g2332._g1615(javaTypeName.Substring(lastDot + 1))) // java.lang is imported implicitly, a package by "import package.*;", an outer type by its import (Map.Entry)
				code = StringHelper.ReplaceNonMemberWord(code, javaTypeName.Substring(lastDot + 1), javaTypeMappings[javaTypeName]._g2113(javaTypeName), true, true);
		}
		// These run after all names are mapped, since they look for the mapped .NET names.
		ConvertRawCollectionTypes(ref code);
		AddObjectTypeArgumentToSets(ref code);
		// Catches a generic IDictionary.Entry left in the mapped code, with or without a space
		// before '<'.
		code = StringHelper._g1558(code, "System.Collections.Generic.IDictionary.Entry<", "System.Collections.Generic.KeyValuePair<", ignoreCase: true, treatLettersAsCaseSensitive: true);
		code = StringHelper._g1558(code, "System.Collections.Generic.IDictionary.Entry <", "System.Collections.Generic.KeyValuePair<", ignoreCase: true, treatLettersAsCaseSensitive: true);
	}

	public static void ConvertClassLiterals(ref string code)
	{
		// Code without a dot cannot hold a ".class" literal.
		if (code.IndexOf('.') == -1)
			return;
		var classIndex = -1;
		while ((classIndex = StringHelper._g1562(code, ".class", classIndex + 1, ignoreCase: true)) > -1)
		{
			if (AppCore._g43)
				return;
			var afterClass = classIndex + ".class".Length;
			// A ".class" followed by '(' is a call, not a literal, and is skipped.
			if (StringHelper.NextNonWhitespaceChar(code, afterClass) != '(')
			{
				// The type name is the trimmed text that _g1688._g1753 returns before classIndex.
				// From its start through ".class" is replaced, so "String.class" becomes
				// "typeof(String)".
				var typeName = _g1688._g1753(code, classIndex, Copyright_LorriVik_g1686.None).Trim();
				if (typeName.Length > 0)
				{
					var typeStart = StringExtensions._g1507(code, typeName, classIndex);
					code = StringExtensions.Copyright_LorriVik_g1496(code, typeStart, afterClass - typeStart, "typeof(" + typeName + ")");
				}
			}
		}
	}

	public static bool IsSetType(string typeName)
	{
		// Matches only the exact mapped full names listed below.
		return setTypeNames.Contains(typeName);
	}

	private static readonly HashSet<string> setTypeNames = new HashSet<string>() {
		"System.Collections.Generic.HashSet",
		"System.Collections.Generic.ISet"
	};
	private static void AddObjectTypeArgumentToSets(ref string code)
	{
		// Runs after name mapping, so it finds raw mapped set types and gives them <object>:
		// "System.Collections.Generic.HashSet s" becomes
		// "System.Collections.Generic.HashSet<object> s".
		foreach (var setTypeName in setTypeNames)
		{
			var index = -1;
			while ((index = StringHelper._g1565(code, setTypeName, index + 1, treatLettersAsCaseSensitive: true)) > -1)
			{
				if (AppCore._g43)
					return;
				var afterName = index + setTypeName.Length;
				// A name at the very end of the code has nothing after it to insert before, so
				// "<object>" is appended.
				if (afterName == code.Length)
					code = code + "<object>";
				if (!StringHelper._g1539(code, afterName, '<', includeSubstrings: true))
					code = code.Insert(afterName, "<object>");
			}
		}
	}

	private static void ConvertRawCollectionTypes(ref string code)
	{
		// Mapped generic names used without type arguments become non-generic types, so a raw
		// "System.Collections.Generic.List x" becomes "System.Collections.ArrayList x".
		ReplaceRawGenericType(ref code, "System.Collections.Generic.List", "System.Collections.ArrayList");
		ReplaceRawGenericType(ref code, "System.Collections.Generic.IList", "System.Collections.IList");
		ReplaceRawGenericType(ref code, "System.Collections.Generic.Dictionary", "System.Collections.Hashtable");
		ReplaceRawGenericType(ref code, "System.Collections.Generic.IDictionary", "System.Collections.IDictionary");
		ReplaceRawGenericType(ref code, "System.Collections.Generic.KeyValuePair", "System.Collections.DictionaryEntry");
		ReplaceRawGenericType(ref code, "System.Collections.Generic.ICollection", "System.Collections.ICollection");
		ReplaceRawGenericType(ref code, "System.Collections.Generic.IComparer", "System.Collections.IComparer");
		ReplaceRawGenericType(ref code, "System.Collections.Generic.IEnumerable", "System.Collections.IEnumerable");
		ReplaceRawGenericType(ref code, "System.Collections.Generic.IEnumerator", "System.Collections.IEnumerator");
		ReplaceRawGenericType(ref code, "System.Collections.Generic.Stack", "System.Collections.Stack");
	}

	private static void ReplaceRawGenericType(ref string code, string genericTypeName, string nonGenericTypeName)
	{
		var index = -1;
		while ((index = StringHelper._g1565(code, genericTypeName, index + 1, treatLettersAsCaseSensitive: true)) > -1)
		{
			if (AppCore._g43)
				return;
			var afterName = index + genericTypeName.Length;
			// A name at the code's end, or one whose next non-space character is not '<', is raw.
			// "List <T>" with a space still counts as generic.
			if (afterName == code.Length)
				code = code.Substring(0, index) + nonGenericTypeName;
			else if (StringHelper.NextNonWhitespaceChar(code, afterName) != '<')
				code = code.Substring(0, index) + nonGenericTypeName + code.Substring(afterName);
		}
	}

	/// <summary>
	/// hashCode maps to GetHashCode; the other names only change case.
	/// </summary>
	private static readonly Dictionary<string, string> objectMethodNames = new Dictionary<string, string>() {
		{"toString", "ToString"},
		{"equals", "Equals"},
		{"hashCode", "GetHashCode"}
	};
	/// <summary>
	/// toLowerCase and toUpperCase shorten to ToLower and ToUpper; the rest only change case.
	/// </summary>
	private static readonly Dictionary<string, string> stringMethodNames = new Dictionary<string, string>() {
		{"endsWith", "EndsWith"},
		{"indexOf", "IndexOf"},
		{"lastIndexOf", "LastIndexOf"},
		{"split", "Split"},
		{"startsWith", "StartsWith"},
		{"substring", "Substring"},
		{"toCharArray", "ToCharArray"},
		{"toLowerCase", "ToLower"},
		{"toUpperCase", "ToUpper"},
		{"trim", "Trim"}
	};
	public static void ConvertReflectionCalls(ref string code)
	{
		// The member form ".getClass()" is handled before the bare "getClass()", which gets
		// Keywords._g1140 put in front.
		code = StringHelper.Copyright_LorriVik_g1556(code, ".getClass()", ".GetType()", ignoreCase: true, treatLettersAsCaseSensitive: true);
		code = StringHelper._g1558(code, "getClass()", Keywords._g1140 + ".GetType()", ignoreCase: true, treatLettersAsCaseSensitive: true);
		code = StringHelper.Copyright_LorriVik_g1556(code, ".getSuperclass()", ".BaseType", ignoreCase: true, treatLettersAsCaseSensitive: true);
		// Order matters here. getPackage() becomes .Assembly first, so the next line turns
		// "x.getPackage().getName()" into "x.Assembly.GetName().Name".
		code = StringHelper.Copyright_LorriVik_g1556(code, ".getPackage()", ".Assembly", ignoreCase: true, treatLettersAsCaseSensitive: true);
		code = StringHelper.Copyright_LorriVik_g1556(code, ".Assembly.getName()", ".Assembly.GetName().Name", ignoreCase: true, treatLettersAsCaseSensitive: true);
		// The qualified Class.forName form goes first, before the shorter pattern could match
		// inside it.
		code = StringHelper._g1558(code, "java.lang.Class.forName(", "System.Type.GetType(", ignoreCase: true, treatLettersAsCaseSensitive: true);
		code = StringHelper._g1558(code, "Class.forName(", "System.Type.GetType(", ignoreCase: true, treatLettersAsCaseSensitive: true);
		code = StringHelper.Copyright_LorriVik_g1556(code, ".getAnnotations()", ".GetCustomAttributes(true)", ignoreCase: true, treatLettersAsCaseSensitive: true);
		code = StringHelper.Copyright_LorriVik_g1556(code, ".getDeclaredAnnotations()", ".GetCustomAttributes(false)", ignoreCase: true, treatLettersAsCaseSensitive: true);
		var index = -1;
		// Only a one-argument isAssignableFrom called on a typeof(...) expression is rewritten, so
		// "typeof(A).isAssignableFrom(b)" becomes "typeof(A).IsAssignableFrom(b)". Other receivers
		// are left as they are.
		while ((index = StringHelper._g1562(code, ".isAssignableFrom(", index + 1, ignoreCase: true)) > -1)
		{
			if (AppCore._g43)
				return;
			var openIndex = code.IndexOf('(', index);
			var closeIndex = PatternMatchingHelperMethods.FindClosingBracket(code, openIndex);
			if (closeIndex > -1)
			{
				var argument = PatternMatchingHelperMethods._g109(code, openIndex, closeIndex);
				if (argument.Length > 0 && StringHelper._g1559(argument, ',', false).Count == 1)
				{
					var preceding = code.Substring(0, index);
					if (preceding.EndsWith(')'))
					{
						// The bracket matching the final ')' must directly follow the word typeof.
						var typeofOpenIndex = PatternMatchingHelperMethods.FindOpeningBracket(preceding, preceding.Length - 1);
						if (typeofOpenIndex > -1 && StringHelper._g1540(preceding, typeofOpenIndex - 1, "typeof", ignoreCase: true, treatLettersAsCaseSensitive: true))
						{
							var typeExpression = _g1688._g1753(code, index, Copyright_LorriVik_g1686.None).Trim();
							var typeStart = StringExtensions._g1507(code, typeExpression, index);
							code = StringExtensions.Copyright_LorriVik_g1496(code, typeStart, 1 + closeIndex - typeStart, typeExpression + ".IsAssignableFrom(" + argument + ")");
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Maps Java Character category constant names to System.Globalization.UnicodeCategory member
	/// names. Several differ in wording, e.g. START_PUNCTUATION is OpenPunctuation and UNASSIGNED
	/// is OtherNotAssigned.
	/// </summary>
	private static readonly Dictionary<string, string> unicodeCategoryNames = new Dictionary<string, string>() {
		{"COMBINING_SPACING_MARK", "SpacingCombiningMark"},
		{"CONNECTOR_PUNCTUATION", "ConnectorPunctuation"},
		{"CONTROL", "Control"},
		{"CURRENCY_SYMBOL", "CurrencySymbol"},
		{"DASH_PUNCTUATION", "DashPunctuation"},
		{"DECIMAL_DIGIT_NUMBER", "DecimalDigitNumber"},
		{"ENCLOSING_MARK", "EnclosingMark"},
		{"END_PUNCTUATION", "ClosePunctuation"},
		{"FINAL_QUOTE_PUNCTUATION", "FinalQuotePunctuation"},
		{"FORMAT", "Format"},
		{"INITIAL_QUOTE_PUNCTUATION", "InitialQuotePunctuation"},
		{"LETTER_NUMBER", "LetterNumber"},
		{"LINE_SEPARATOR", "LineSeparator"},
		{"LOWERCASE_LETTER", "LowercaseLetter"},
		{"MATH_SYMBOL", "MathSymbol"},
		{"MODIFIER_LETTER", "ModifierLetter"},
		{"MODIFIER_SYMBOL", "ModifierSymbol"},
		{"NON_SPACING_MARK", "NonSpacingMark"},
		{"OTHER_LETTER", "OtherLetter"},
		{"OTHER_NUMBER", "OtherNumber"},
		{"OTHER_PUNCTUATION", "OtherPunctuation"},
		{"OTHER_SYMBOL", "OtherSymbol"},
		{"PARAGRAPH_SEPARATOR", "ParagraphSeparator"},
		{"PRIVATE_USE", "PrivateUse"},
		{"SPACE_SEPARATOR", "SpaceSeparator"},
		{"START_PUNCTUATION", "OpenPunctuation"},
		{"SURROGATE", "Surrogate"},
		{"TITLECASE_LETTER", "TitlecaseLetter"},
		{"UNASSIGNED", "OtherNotAssigned"},
		{"UPPERCASE_LETTER", "UppercaseLetter"}
	};

	private static readonly IReadOnlyList<string> wrapperTypeNames = new b<string>(new string[] { "Byte", "Short", "Integer", "Long", "Double", "Float", "Character", "Boolean" });
	/// <summary>
	/// The numeric subset leaves out Character and Boolean.
	/// </summary>
	private static readonly IReadOnlyList<string> numericWrapperTypeNames = new b<string>(new string[] { "Byte", "Short", "Integer", "Long", "Double", "Float" });
	private static readonly IReadOnlyList<string> monitorMethodNames = new b<string>(new string[] { "notify", "notifyAll", "wait" });
	/// <summary>
	/// Each of these pairs holds the Integer and Long forms of one conversion.
	/// </summary>
	private static readonly IReadOnlyList<string> hexStringMethods = new b<string>(new string[] { "Integer.toHexString", "Long.toHexString" });
	private static readonly IReadOnlyList<string> binaryStringMethods = new b<string>(new string[] { "Integer.toBinaryString", "Long.toBinaryString" });
	private static readonly IReadOnlyList<string> octalStringMethods = new b<string>(new string[] { "Integer.toOctalString", "Long.toOctalString" });
	private static readonly IReadOnlyList<string> emptyCollectionMethods = new b<string>(new string[] { "emptySet", "emptyList", "emptyMap" });
	private static readonly IReadOnlyList<string> durationUnitNames = new b<string>(new string[] { "Years", "Months", "Days", "Hours", "Minutes", "Seconds" });
	/// <summary>
	/// Instance sources start with '.', and static ones end with '(' because their arguments
	/// follow. Each static source is listed both qualified and unqualified.
	/// </summary>
	private static readonly IReadOnlyList<string> streamSourceExpressions = new b<string>(new string[] { ".stream()", ".parallelStream()", "java.util.Arrays.stream(", "Arrays.stream(", "java.util.stream.IntStream.range(", "IntStream.range(", "java.util.stream.DoubleStream.range(", "DoubleStream.range(", "java.util.stream.LongStream.range(", "LongStream.range(" });
	/// <summary>
	/// As a HashSet, checking whether a name is listed takes a single lookup.
	/// </summary>
	private static readonly HashSet<string> streamOperationNames = new HashSet<string>() {
		"allMatch", "anyMatch", "average", "collect", "concat", "count", "distinct", "filter", "findAny", "findFirst", "forEach", "limit", "map", "mapToInt", "mapToLong", "mapToDouble", "max", "min", "noneMatch", "parallel", "reduce", "skip", "sorted", "sum", "toArray"
	};
}
