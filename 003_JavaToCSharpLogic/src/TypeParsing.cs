/*
 * Rewrites a Java member call that follows a library-typed variable into its .NET form, editing
 * the line in place. Most Fix methods pass a table of (Java member, .NET member, argument count)
 * entries to Apply, which tries them in order through MemberCallReplacer and stops at the first
 * one that changes the line. Some Fix methods first try an indexer or index-assignment rewrite for
 * get, set, put or charAt. FixOptional edits the text itself, turning presence tests into HasValue
 * or null checks, and FixMappedType only reports whether a .NET mapping exists. Each method
 * returns whether the line changed.
 */
using JavaToCSharpLogic;

// Java member calls on a variable of a library type to the members of its .NET type.
// 'reference' is the variable's text at [start, end), 'end' the index of the '.' that follows it.
internal static class TypeParsing
{
	// (Java member, .NET member, argument count): a count of -1 means the Java member is written with its
	// parentheses ("size()") and is replaced by the .NET expression ("Count")
	private static bool Apply(ref string line, int end, params (string Java, string DotNet, int Arguments)[] members)
	{
		// An end at or past the line's end means no '.' follows the reference, so no member can
		// match.
		if (end >= line.Length)
			return false;
		// The first entry that succeeds wins, so one Java name can appear with different argument
		// counts: in FixList, "add" with one argument becomes Add, and with two it becomes Insert.
		foreach (var member in members)
		{
			bool replaced = member.Arguments < 0
				? MemberCallReplacer.ReplaceMethodWithExpression(ref line, end, member.Java, member.DotNet)
				: MemberCallReplacer.ReplaceMethod(ref line, end, member.Java, member.DotNet, member.Arguments);
			if (replaced)
				return true;
		}
		return false;
	}

	/// <summary>
	/// The Object and Comparable members, shared by FixDecimal, FixBigInteger, FixDate and FixGuid.
	/// </summary>
	private static readonly (string, string, int)[] s_objectMembers = { ("equals", "Equals", 1), ("hashCode", "GetHashCode", 0), ("toString", "ToString", 0), ("compareTo", "CompareTo", 1) };

	/// <summary>
	/// .NET collections have no IsEmpty member, so isEmpty() becomes the comparison text "Count ==
	/// 0".
	/// </summary>
	private static readonly (string, string, int)[] s_collectionMembers =
	{
		("size()", "Count", -1), ("isEmpty()", "Count == 0", -1), ("add", "Add", 1), ("contains", "Contains", 1), ("remove", "Remove", 1), ("clear", "Clear", 0)
	};

	/// <summary>
	/// Java's bulk set methods map to the ISet operations: addAll to UnionWith, retainAll to
	/// IntersectWith, removeAll to ExceptWith, containsAll to IsSupersetOf. The table is used by
	/// FixSetInterface and FixHashSet, and by FixSortedSet after its own entries.
	/// </summary>
	private static readonly (string, string, int)[] s_setMembers =
	{
		("size()", "Count", -1), ("isEmpty()", "Count == 0", -1), ("add", "Add", 1), ("contains", "Contains", 1), ("remove", "Remove", 1), ("clear", "Clear", 0),
		("addAll", "UnionWith", 1), ("retainAll", "IntersectWith", 1), ("removeAll", "ExceptWith", 1), ("containsAll", "IsSupersetOf", 1)
	};

	/// <summary>
	/// Shared by FixDateTime and FixLocalDateTime: the get…() getters become DateTime properties,
	/// and the plusX calls become AddX.
	/// </summary>
	private static readonly (string, string, int)[] s_dateTimeMembers =
	{
		("getYear()", "Year", -1), ("getMonthValue()", "Month", -1), ("getDayOfMonth()", "Day", -1), ("getDayOfYear()", "DayOfYear", -1), ("getHour()", "Hour", -1),
		("getMinute()", "Minute", -1), ("getSecond()", "Second", -1), ("plusYears", "AddYears", 1), ("plusMonths", "AddMonths", 1), ("plusDays", "AddDays", 1),
		("plusHours", "AddHours", 1), ("plusMinutes", "AddMinutes", 1), ("plusSeconds", "AddSeconds", 1), ("equals", "Equals", 1)
	};

	// a type with a .NET mapping: its members are converted with the mapping
	public static bool FixMappedType(ref string line, string mappedType, string reference, int start, int end) =>
		JavaLibraryConversion.GetMappedTypeName(mappedType).Length > 0;

	// Optional<T>: a nullable value (T?) or a reference that may be null
	public static bool FixOptional(ref string line, string javaTypeArguments, string reference, ref int start, ref int end)
	{
		// With a value-type argument the C# form is T?, read through .Value and .HasValue; any
		// other argument stays a reference compared with null.
		bool isValueType = DataTypeHelperClass.IsValueDataType(GenericTypeHelper.GetTypeArgumentsContent(javaTypeArguments));
		if (StringHelper.IsNext(line, end, ".get()", false, true) || StringHelper.IsNext(line, end, ".orElseThrow()", false, true))
		{
			// Removes from the '.' through the first ')' after it: in "x = opt.get();" that is
			// ".get()", six characters, which are replaced by ".Value" or by nothing.
			int length = line.IndexOf(')', end) + 1 - end;
			line = line.Remove(end, length).Insert(end, isValueType ? ".Value" : "");
			return true;
		}
		if (StringHelper.IsNext(line, end, ".isPresent()", false, true))
		{
			// For a reference type, "opt.isPresent()" becomes "(opt != null)": the '(' goes at
			// start, or before a preceding "this.". end moves by one because the insert shifts the
			// text right.
			line = line.Remove(end, ".isPresent()".Length).Insert(end, isValueType ? ".HasValue" : " != null)");
			if (!isValueType) { line = line.Insert(line[..start].EndsWith("this.") ? start - "this.".Length : start, "("); end++; }
			return true;
		}
		if (StringHelper.IsNext(line, end, ".isEmpty()", false, true))
		{
			// Same wrapping as isPresent, with an equality test: "opt.isEmpty()" becomes "(opt ==
			// null)".
			line = line.Remove(end, ".isEmpty()".Length).Insert(end, isValueType ? ".HasValue == false" : " == null)");
			if (!isValueType) { line = line.Insert(line[..start].EndsWith("this.") ? start - "this.".Length : start, "("); end++; }
			return true;
		}
		return false;
	}

	public static bool FixString(ref string line, string reference, ref int start, ref int end)
	{
		// charAt becomes an indexer before the table is tried, so "s.charAt(i)" turns into
		// indexing on s.
		if (MemberCallReplacer.ReplaceMethodWithIndexOperator(ref line, reference, start, "charAt"))
			return true;
		// The argument count separates the two indexOf entries; isBlank() becomes the expression
		// "Trim().Length == 0", and strip maps to Trim, like trim.
		return Apply(ref line, end, ("length()", "Length", -1), ("isEmpty()", "Length == 0", -1), ("trim", "Trim", 0), ("toUpperCase", "ToUpper", 0),
			("toLowerCase", "ToLower", 0), ("indexOf", "IndexOf", 1), ("indexOf", "IndexOf", 2), ("lastIndexOf", "LastIndexOf", 1), ("startsWith", "StartsWith", 1),
			("endsWith", "EndsWith", 1), ("contains", "Contains", 1), ("replace", "Replace", 2), ("substring", "Substring", 1), ("toCharArray", "ToCharArray", 0),
			("equals", "Equals", 1), ("hashCode", "GetHashCode", 0), ("compareTo", "CompareTo", 1), ("strip", "Trim", 0), ("isBlank()", "Trim().Length == 0", -1));
	}

	public static bool FixDisposable(ref string line, int end) => Apply(ref line, end, ("close", "Dispose", 0));

	public static bool FixDecimal(ref string line, string reference, ref int start, ref int end) => Apply(ref line, end, s_objectMembers);

	public static bool FixBigInteger(ref string line, string reference, ref int start, ref int end) => Apply(ref line, end, s_objectMembers);

	public static bool FixException(ref string line, string reference, ref int start, ref int end) =>
		Apply(ref line, end, ("getMessage()", "Message", -1), ("getLocalizedMessage()", "Message", -1), ("getCause()", "InnerException", -1),
			("getStackTrace()", "StackTrace", -1), ("toString", "ToString", 0));

	public static bool FixStringBuilder(ref string line, string reference, int start, int end)
	{
		if (MemberCallReplacer.ReplaceMethodWithIndexOperator(ref line, reference, start, "charAt"))
			return true;
		// StringBuilder has no IndexOf or LastIndexOf, so those calls go through ToString() first.
		return Apply(ref line, end, ("append", "Append", 1), ("insert", "Insert", 2), ("length()", "Length", -1), ("toString", "ToString", 0),
			("indexOf", "ToString().IndexOf", 1), ("lastIndexOf", "ToString().LastIndexOf", 1));
	}

	public static bool FixList(ref string line, string reference, ref int start, ref int end, string typeArguments, bool isListInterface)
	{
		// "list.get(i)" becomes an indexer and "list.set(i, v)" an index assignment before the
		// table is tried; in the table, add with two arguments maps to Insert, matching Java's
		// add(index, element).
		if (MemberCallReplacer.ReplaceMethodWithIndexOperator(ref line, reference, start, "get"))
			return true;
		if (MemberCallReplacer.ReplaceMethodWithIndexAssignment(ref line, reference, "set"))
			return true;
		return Apply(ref line, end, ("size()", "Count", -1), ("isEmpty()", "Count == 0", -1), ("add", "Add", 1), ("add", "Insert", 2), ("addAll", "AddRange", 1),
			("contains", "Contains", 1), ("indexOf", "IndexOf", 1), ("lastIndexOf", "LastIndexOf", 1), ("clear", "Clear", 0), ("sort", "Sort", 1));
	}

	public static bool FixDictionary(ref string line, string reference, ref int start, ref int end, bool hasTypeArguments, bool isDictionaryInterface, bool isConcurrentDictionary)
	{
		if (MemberCallReplacer.ReplaceMethodWithIndexOperator(ref line, reference, start, "get"))
			return true;
		// putIfAbsent is converted to TryAdd only for a concurrent map, and this is tried before
		// put becomes an index assignment.
		if (isConcurrentDictionary && Apply(ref line, end, ("putIfAbsent", "TryAdd", 2)))
			return true;
		if (MemberCallReplacer.ReplaceMethodWithIndexAssignment(ref line, reference, "put"))
			return true;
		// keySet() and values() become the Keys and Values properties.
		return Apply(ref line, end, ("size()", "Count", -1), ("isEmpty()", "Count == 0", -1), ("containsKey", "ContainsKey", 1), ("containsValue", "ContainsValue", 1),
			("remove", "Remove", 1), ("clear", "Clear", 0), ("keySet()", "Keys", -1), ("values()", "Values", -1));
	}

	public static bool FixCollectionInterface(ref string line, string reference, ref int start, ref int end) => Apply(ref line, end, s_collectionMembers);

	public static bool FixCollection(ref string line, string reference, string typeArguments, int start, int end) => Apply(ref line, end, s_collectionMembers);

	public static bool FixSetInterface(ref string line, string reference, ref int start, ref int end) => Apply(ref line, end, s_setMembers);

	public static bool FixHashSet(ref string line, string reference, string typeArguments, ref int start, ref int end) => Apply(ref line, end, s_setMembers);

	/// <summary>
	/// first() and last() map to the sorted set's Min and Max before the general set table is
	/// tried.
	/// </summary>
	public static bool FixSortedSet(ref string line, string reference, string typeArguments, ref int start, ref int end) =>
		Apply(ref line, end, ("first()", "Min", -1), ("last()", "Max", -1)) || Apply(ref line, end, s_setMembers);

	/// <summary>
	/// Both Java forms of the emptiness test, empty() and isEmpty(), become "Count == 0".
	/// </summary>
	public static bool FixStack(ref string line, string reference, string typeArguments, ref int start, ref int end) =>
		Apply(ref line, end, ("push", "Push", 1), ("pop", "Pop", 0), ("peek", "Peek", 0), ("empty()", "Count == 0", -1), ("isEmpty()", "Count == 0", -1),
			("size()", "Count", -1), ("clear", "Clear", 0), ("contains", "Contains", 1));

	/// <summary>
	/// LinkedList&lt;T&gt;.First and Last are nodes, so getFirst() and getLast() read ".Value" from
	/// them; add appends with AddLast.
	/// </summary>
	public static bool FixLinkedList(ref string line, string reference, ref int start, ref int end, string typeArguments) =>
		Apply(ref line, end, ("addFirst", "AddFirst", 1), ("addLast", "AddLast", 1), ("add", "AddLast", 1), ("getFirst()", "First.Value", -1),
			("getLast()", "Last.Value", -1), ("removeFirst", "RemoveFirst", 0), ("removeLast", "RemoveLast", 0), ("size()", "Count", -1),
			("isEmpty()", "Count == 0", -1), ("contains", "Contains", 1), ("clear", "Clear", 0));

	// Iterator -> IEnumerator
	public static bool FixEnumerator(ref string line, int end) => Apply(ref line, end, ("hasNext", "MoveNext", 0), ("next()", "Current", -1));

	/// <summary>
	/// join is listed with and without a timeout argument; isDaemon() maps to IsBackground.
	/// </summary>
	public static bool FixThread(ref string line, int end) =>
		Apply(ref line, end, ("start", "Start", 0), ("join", "Join", 0), ("join", "Join", 1), ("interrupt", "Interrupt", 0), ("isAlive()", "IsAlive", -1),
			("getName()", "Name", -1), ("isDaemon()", "IsBackground", -1));

	/// <summary>
	/// nextInt() becomes Next(), and nextInt(bound) becomes Next(bound); nextLong maps to
	/// NextInt64.
	/// </summary>
	public static bool FixRandom(ref string line, int end) =>
		Apply(ref line, end, ("nextInt", "Next", 0), ("nextInt", "Next", 1), ("nextDouble", "NextDouble", 0), ("nextBytes", "NextBytes", 1), ("nextLong", "NextInt64", 0));

	// Class<?> -> System.Type
	public static bool FixReflectionType(ref string line, string reference, ref int start, ref int end) =>
		Apply(ref line, end, ("getName()", "FullName", -1), ("getSimpleName()", "Name", -1), ("getSuperclass()", "BaseType", -1), ("isInstance", "IsInstanceOfType", 1),
			("isInterface()", "IsInterface", -1), ("isArray()", "IsArray", -1), ("isEnum()", "IsEnum", -1));

	// Constructor<?> -> System.Reflection.ConstructorInfo
	public static bool FixReflectionConstructor(ref string line, int start, int end) =>
		Apply(ref line, end, ("newInstance()", "Invoke(null)", -1), ("getParameterTypes()", "GetParameters()", -1), ("getName()", "Name", -1));

	public static bool FixDate(ref string line, int end) => Apply(ref line, end, s_objectMembers);

	public static bool FixDateTime(ref string line, string reference, ref int start, ref int end) => Apply(ref line, end, s_dateTimeMembers);

	public static bool FixLocalDateTime(ref string line, string reference, int start, int end) => Apply(ref line, end, s_dateTimeMembers);

	// BitSet -> BitArray
	public static bool FixBitArray(ref string line, string reference, ref int start, ref int end)
	{
		if (MemberCallReplacer.ReplaceMethodWithIndexOperator(ref line, reference, start, "get"))
			return true;
		// get(i) becomes an indexer; both length() and size() become Length, and clear() becomes
		// "SetAll(false)" as a whole expression.
		return Apply(ref line, end, ("length()", "Length", -1), ("size()", "Length", -1), ("clear()", "SetAll(false)", -1));
	}

	// UUID -> Guid
	public static bool FixGuid(ref string line, string reference, ref int start, ref int end) => Apply(ref line, end, s_objectMembers);

	// CountDownLatch -> CountdownEvent
	public static bool FixCountdownEvent(ref string line, string reference, ref int start, ref int end) =>
		Apply(ref line, end, ("countDown", "Signal", 0), ("await", "Wait", 0), ("getCount()", "CurrentCount", -1));

	// Map.Entry -> KeyValuePair
	public static bool FixKeyValuePair(ref string line, int end) => Apply(ref line, end, ("getKey()", "Key", -1), ("getValue()", "Value", -1));

	public static bool FixComparer(ref string line, int start, int end) => Apply(ref line, end, ("compare", "Compare", 2));

	public static bool FixComparable(ref string line, int start, int end) => Apply(ref line, end, ("compareTo", "CompareTo", 1));

	/// <summary>
	/// print and println are converted only when isWriter is true; println works with one argument
	/// or none. The write, flush and close table applies to any output type, after the writer
	/// entries.
	/// </summary>
	public static bool FixOutput(ref string line, int start, int end, bool isWriter) =>
		(isWriter && Apply(ref line, end, ("print", "Write", 1), ("println", "WriteLine", 1), ("println", "WriteLine", 0)))
		|| Apply(ref line, end, ("write", "Write", 1), ("flush", "Flush", 0), ("close", "Close", 0));

	/// <summary>
	/// readLine and ready() are converted only for readers; ready() becomes the test "Peek() &gt;=
	/// 0". read and close apply to any input type.
	/// </summary>
	public static bool FixInput(ref string line, int start, int end, bool isReader) =>
		(isReader && Apply(ref line, end, ("readLine", "ReadLine", 0), ("ready()", "Peek() >= 0", -1)))
		|| Apply(ref line, end, ("read", "Read", 0), ("close", "Close", 0));
}
