/*
 * Describes one Java variable's declared type in its C# form and uses that description to rewrite
 * references to the variable in converted source lines. The constructor maps the Java name and
 * type arguments, looks the type up in the class registry or type mappings, and sorts it into a
 * set of flags such as numeric, string, list, dictionary, stream or date. It does this through
 * RecordKnownType over the type, its base types and its interfaces. It also builds nested
 * instances for array elements and for the single element type of indexable generic collections.
 * FixReference then takes a span of a line, applies the FixContext and conversion items, and steps
 * through chained indexing such as a[0] or list.get(1) using those nested instances. Each step
 * applies the type-specific TypeParsing rewrite chosen by the flags. All classification happens
 * during construction, so an instance is fully set up before FixReference reads its flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JavaToCSharpLogic;

/// <summary>
/// Each instance holds nested instances for its array element and generic element type. This lets a
/// chain like x[0].get(1) be followed one step at a time, each step fixed with the details of the
/// type that step yields.
/// </summary>
internal sealed class VariableDetails_3
{
	/// <summary>
	/// Built at the end of the constructor from the final, possibly renamed, C# name, arguments and
	/// array suffix; FixReference calls its Fix before any other rewrite on every pass.
	/// </summary>
	private readonly FixContext fixContext;
	private readonly bool isGuid;
	/// <summary>
	/// Fetched only for non-array types; arrays leave it null, which FixReference checks before
	/// searching for a conversion item.
	/// </summary>
	private readonly IReadOnlyList<ConversionItem> conversionItems;
	/// <summary>
	/// True only when the UseNonGenericCollections option is on and NonGenericCollections reports a
	/// removable method for this C# type name.
	/// </summary>
	private readonly bool usesNonGenericCollection;
	/// <summary>
	/// When empty while usesNonGenericCollection is set, FixReference instead tries every name in
	/// RawCollections.RemovableMethodNames.
	/// </summary>
	private readonly string nonGenericMethodName;
	private readonly bool isOptional;
	private readonly bool isString;
	private readonly bool isNumeric;
	private readonly bool isDecimal;
	private readonly bool isBigInteger;
	private readonly bool isDate;
	private readonly bool isOtherDateTime;
	private readonly bool isLocalDateTime;
	private readonly bool isStringBuilder;
	private readonly bool isRandom;
	/// <summary>
	/// Number of '[' characters in the array suffix, e.g. "[][]" gives 2; GetNextDetails compares
	/// it with the number of indexes written so it can tell full indexing from partial indexing.
	/// </summary>
	private readonly int arrayRank;
	/// <summary>
	/// Counted from the C# type arguments, e.g. "&lt;K, V&gt;" presumably 2, and passed to the
	/// class registry lookup. It must be set before LookUpClass runs.
	/// </summary>
	private readonly int typeParameterCount;
	/// <summary>
	/// These flags are not readonly because RecordKnownType assigns them, and the language only
	/// allows readonly fields to be assigned inside the constructor itself. RecordKnownType can run
	/// for the type, its base types and its interfaces, so more than one flag can end up true;
	/// FixReference's else-if chain then decides which one applies.
	/// </summary>
	private bool isOutputStream;
	private bool isWriter;
	private bool isInputStream;
	private bool isReader;
	private bool isListInterface;
	private bool isDictionaryInterface;
	private bool isConcurrentDictionary;
	private bool isDictionary;
	private bool isSortedDictionary;
	private bool isException;
	private bool isList;
	private bool isHashSet;
	private bool isLinkedList;
	private bool isCollectionInterface;
	private bool isSetInterface;
	private bool isStack;
	private bool isSortedSet;
	private bool isThread;
	private bool isReflectionType;
	private bool isReflectionConstructor;
	private bool isBitArray;
	private bool isKeyValuePair;
	private bool isComparerInterface;
	private bool isComparableInterface;
	private bool isCollection;
	private bool isDisposable;
	private bool isCountdownEvent;
	/// <summary>
	/// Details of the single type argument of an indexable generic collection, set by
	/// SetUpElementDetails. It stays null otherwise. It is used to fix element arguments of Add,
	/// Insert, set and put.
	/// </summary>
	private VariableDetails_3 elementDetails;
	public bool IsEnum {get;}
	public JavaTypeInfo TypeInfo {get;}
	/// <summary>
	/// For arrays, a second instance of the same type with an empty suffix, so it describes what
	/// remains after every dimension has been indexed.
	/// </summary>
	public VariableDetails_3 ArrayElementDetails {get;}
	public string ArraySuffix {get;} = "";
	public string CSharpTypeArguments {get;} = "";
	/// <summary>
	/// Starts as the caller's C# name but may be replaced by a mapped generic name, the registry's
	/// C# name or a type mapping.
	/// </summary>
	public string CSharpTypeName {get; private set;} = "";
	public string JavaTypeName {get; private set;} = "";
	public string JavaTypeArguments {get; private set;} = "";
	public bool IsEnumerator {get; private set;}
	public bool HasElementType {get; private set;}
	public bool IsGenericArray {get; private set;}

	/// <summary>
	/// javaTypeArguments and arraySuffix use bracketed text such as "&lt;String&gt;" and "[][]"; an
	/// empty string means none.
	/// </summary>
	public VariableDetails_3(string javaTypeName, string csTypeName, string javaTypeArguments, string arraySuffix)
	{
		// Built from the caller's C# name and the original Java arguments, before any mapping
		// below changes them.
		TypeInfo = new JavaTypeInfo(csTypeName, javaTypeArguments);
		bool isMappedGeneric;
		string mappedTypeName;
		string mappedTypeArguments;
		// A mapped generic keeps its mapped name and arguments. It skips the argument conversion
		// and registry lookup below, so its classInfo stays null.
		isMappedGeneric = JavaGenericLogic.TryGetMappedGenericType(javaTypeName, javaTypeArguments, out mappedTypeName, out mappedTypeArguments);
		if (isMappedGeneric)
		{
			// An empty mapped part leaves the caller's value in place.
			if (mappedTypeName.Length > 0)
				csTypeName = mappedTypeName;
			if (mappedTypeArguments.Length > 0)
				CSharpTypeArguments = mappedTypeArguments;
		}
		// A raw collection with no arguments is treated as holding Object, e.g. raw "List" gets
		// "<Object>". The conversion and element lookups below then see one type argument.
		if (javaTypeArguments.Length == 0 && RawCollections.IsRawGenericCollection(javaTypeName))
			javaTypeArguments = "<Object>";
		CSharpTypeName = csTypeName;
		JavaTypeName = javaTypeName;
		JavaTypeArguments = javaTypeArguments;
		if (javaTypeArguments.Length > 0)
		{
			if (!isMappedGeneric)
			{
				// ConvertTypeArguments rewrites the copy in place; the Java arguments are kept
				// unchanged in JavaTypeArguments.
				string convertedTypeArguments = JavaTypeArguments;
				ParameterHandling.ConvertTypeArguments(ref convertedTypeArguments);
				CSharpTypeArguments = convertedTypeArguments;
			}
			// Counted on the C# arguments, whether mapped or converted, because LookUpClass needs
			// it next.
			typeParameterCount = LibraryMappings.CountTypeParameters(CSharpTypeArguments);
		}
		if (arraySuffix.Length > 0)
		{
			// For example "[][]" gives arrayRank 2.
			arrayRank = StringParsing.CountChar(arraySuffix, '[');
			ArraySuffix = arraySuffix;
		}
		// LookUpClass may rename CSharpTypeName, or through ApplyTypeMapping also JavaTypeName and
		// JavaTypeArguments, before anything below reads them.
		ClassInfo classInfo = null;
		if (!isMappedGeneric)
		{
			LookUpClass(out classInfo);
		}
		TypeReference baseType;
		if (classInfo != null)
			baseType = classInfo.BaseType;
		else
			baseType = null;
		// Classification runs only for non-array types; arrays keep every flag false and rely on
		// ArrayElementDetails and GetNextDetails instead.
		if (ArraySuffix.Length == 0)
		{
			// Registry classes and generics skip primitive detection and take the None branch,
			// which handles collections and other library types.
			JavaVariableType variableType;
			if (classInfo != null)
				variableType = JavaVariableType.None;
			else if (CSharpTypeArguments.Length > 0) // it's a generic
				variableType = JavaVariableType.None;
			else
				variableType = JavaTypeMethods.GetVariableType(CSharpTypeName);
			if (Options.Current.UseNonGenericCollections)
				usesNonGenericCollection = NonGenericCollections.TryGetRemovableMethod(CSharpTypeName, out nonGenericMethodName);
			else
				nonGenericMethodName = "";
			// A "System." prefix stops base-type walking later and also gates the fully qualified
			// BigInteger test.
			bool isSystemType = StringUtils.StartsWith(CSharpTypeName, "System.");
			// Uses the possibly remapped Java name and arguments together with the registry base
			// type.
			conversionItems = SymbolTable.GetConversionItems(JavaTypeName, JavaTypeArguments, baseType);
			if (classInfo != null && classInfo.Category == TypeCategory.EnumType)
				IsEnum = true;
			// isNumeric only routes the reference to AdjustIntegralAssignment in FixReference.
			if (variableType == JavaVariableType.SByte || variableType == JavaVariableType.Short || variableType == JavaVariableType.Int || variableType == JavaVariableType.Long)
				isNumeric = true;
			else if (variableType == JavaVariableType.Float)
				isNumeric = true;
			else if (variableType == JavaVariableType.String)
				isString = true;
			else if (CSharpTypeName == "decimal" || CSharpTypeName == "decimal?" || (CSharpTypeName == "System.Nullable" && CSharpTypeArguments == "<decimal>"))
				isDecimal = true;
			else if (CSharpTypeName == "BigInteger" || CSharpTypeName == "BigInteger?" || (isSystemType && (CSharpTypeName == "System.Numerics.BigInteger" || CSharpTypeName == "System.Numerics.BigInteger?")))
				isBigInteger = true;
			else if (CSharpTypeName == "System.DateTime" || CSharpTypeName == "System.DateTime?" || (CSharpTypeName == "System.Nullable" && CSharpTypeArguments == "<DateTime>"))
			{
				// Several Java types share the C# DateTime name, so the Java name picks the date
				// flag that decides which TypeParsing fix runs.
				if (JavaTypeName == "java.util.Date" || JavaTypeName == "Date")
					isDate = true;
				else if (JavaTypeName == "java.time.LocalDateTime" || JavaTypeName == "LocalDateTime")
					isLocalDateTime = true;
				else
					isOtherDateTime = true;
			}
			else if (CSharpTypeName == "System.Text.StringBuilder")
				isStringBuilder = true;
			else if (CSharpTypeName == "System.Guid" || CSharpTypeName == "System.Guid?")
				isGuid = true;
			else if (CSharpTypeName == "System.Random")
				isRandom = true;
			else if (variableType == JavaVariableType.None)
			{
				// Optional counts only when its single argument is a value type; the
				// primitive-specialised Optional variants always count.
				switch (CSharpTypeName)
				{
					case "Optional":
					case "java.util.Optional":
						if (JavaTypeMethods.IsValueType(LibraryMappings.GetSingleTypeArgument(CSharpTypeArguments)))
							isOptional = true;
						break;
					case "OptionalInt":
					case "java.util.OptionalInt":
					case "OptionalLong":
					case "java.util.OptionalLong":
					case "OptionalDouble":
					case "java.util.OptionalDouble":
						isOptional = true;
						break;
				}
				// Records the type itself first; base types and interfaces are recorded only for
				// names outside System and java.
				RecordKnownType(CSharpTypeName);
				if (!isSystemType && !StringUtils.StartsWith(CSharpTypeName, "java."))
				{
					CollectBaseTypes(baseType, CSharpTypeName, typeParameterCount, classInfo != null);
				}
				// Element details exist only for types that reach this branch, so primitives,
				// strings and other matched library types never get them.
				SetUpElementDetails();
			}
		}
		// Built after every rename so the fix context sees the final C# type name.
		fixContext = new FixContext(CSharpTypeName, CSharpTypeArguments, ArraySuffix);
		if (ArraySuffix.Length > 0)
		{
			// Support nested array.
			// e.g. Java: string[][] x = new string[][]{};
			ArrayElementDetails = new VariableDetails_3(JavaTypeName, CSharpTypeName, JavaTypeArguments, "");
		}
		// Recomputed after classification: a list marks an element type even when
		// SetUpElementDetails found no indexable collection.
		HasElementType = IsGenericArray || isList;
	}

	/// <summary>
	/// True for arrays, strings and types with an element type, which are the cases FixReference or
	/// GetNextDetails handle brackets for.
	/// </summary>
	public bool SupportsIndexing {get {return ArraySuffix.Length > 0 || isString || HasElementType;}}

	/// <summary>
	/// On a registry hit the registered C# name replaces the current one and classInfo is returned.
	/// On a miss, classInfo comes back from TryGetClass and the Java type mappings are tried
	/// instead.
	/// </summary>
	private void LookUpClass(out ClassInfo classInfo)
	{
		if (ClassRegistry.Instance.TryGetClass(CSharpTypeName, typeParameterCount, out classInfo))
		{
			CSharpTypeName = classInfo.CSharpName;
			return;
		}
		ApplyTypeMapping();
	}

	/// <summary>
	/// Returns true when a mapping was applied. A mapping is split into name and arguments, then
	/// ignored when its single type argument is the Java name itself; for example a mapping of "T"
	/// to "Holder&lt;T&gt;" would leave the names unchanged.
	/// </summary>
	private bool ApplyTypeMapping()
	{
		string mappedType = TypeMappings.Instance.GetMappedType(JavaTypeName);
		if (mappedType.Length > 0)
		{
			TypeNameParser.Split(mappedType, out string typeName, out string typeArgs, out _);
			if (typeArgs.Length <= 0 || JavaTypeName != LibraryMappings.GetSingleTypeArgument(typeArgs))
			{
				// The C# name is derived again from the mapped Java name; mapped arguments replace
				// the Java arguments only when present.
				JavaTypeName = typeName;
				CSharpTypeName = JavaScopeUtilities.ToCSharpTypeName(JavaTypeName);
				if (typeArgs.Length > 0)
					JavaTypeArguments = typeArgs;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Records the base type and its interfaces, then recurses up the hierarchy with the base class
	/// as the new type. Each level's own interfaces are recorded when that level is a registry
	/// class.
	/// </summary>
	private void CollectBaseTypes(TypeReference baseType, string typeName, int typeParameters, bool isKnownClass)
	{
		if (baseType != null)
		{
			string baseTypeName = JavaScopeUtilities.ToCSharpTypeName(baseType.Name);
			// A base type named like the type itself stops here, so a self-reference cannot loop.
			if (baseTypeName == typeName)
				return;
			RecordKnownType(baseTypeName);
			// Only a base found in the registry and outside System and java gets its interfaces
			// recorded and its own base followed.
			if (!StringUtils.StartsWith(baseTypeName, "System.") && !StringUtils.StartsWith(baseTypeName, "java.") && ClassRegistry.Instance.TryGetClass(baseType.Name, baseType.TypeParameterCount, out ClassInfo baseClass))
			{
				HashSet<TypeReference> baseInterfaces = new HashSet<TypeReference>();
				ClassRegistry.Instance.CollectBaseInterfaces(baseClass.CSharpName, baseClass.TypeParameterCount, baseInterfaces);
				foreach (var baseInterface in baseInterfaces)
				{
					string interfaceName = JavaScopeUtilities.ToCSharpTypeName(baseInterface.Name);
					RecordKnownType(interfaceName);
				}

				// In Java parser mode the walk stops after the first base level, and this return
				// also skips the type's own interfaces below.
				if (AppCore.IsJavaParser)
				{
					return;
				}

				// loop up its inheritance hierarchy
				CollectBaseTypes(baseClass.BaseType, baseClass.CSharpName, baseClass.TypeParameterCount, true);
			}
		}
		// The type's own interfaces are read only for registry classes, since CollectInterfaces
		// looks the name up in the registry.
		if (isKnownClass)
		{
			HashSet<TypeReference> interfaces = new HashSet<TypeReference>();
			ClassRegistry.Instance.CollectInterfaces(typeName, typeParameters, interfaces);
			foreach (var implementedInterface in interfaces)
			{
				string interfaceName = JavaScopeUtilities.ToCSharpTypeName(implementedInterface.Name);
				RecordKnownType(interfaceName);
			}
		}
	}

	/// <summary>
	/// Keys are full C# names except ByteBuffer. Both the generic and non-generic IEnumerator map
	/// to one category. Names missing here fall through to the suffix and prefix tests in
	/// RecordKnownType.
	/// </summary>
	private static readonly Dictionary<string, JavaClass> knownClasses = new Dictionary<string, JavaClass>()
{
	{"System.IDisposable", JavaClass.IDisposable},
	{"System.Collections.Generic.List", JavaClass.GenericList},
	{"System.Collections.Generic.IList", JavaClass.GenericListInterface},
	{"System.Collections.Generic.Dictionary", JavaClass.Dictionary},
	{"System.Collections.Generic.IDictionary", JavaClass.DictionaryInterface},
	{"System.Collections.Generic.SortedDictionary", JavaClass.SortedDictionary},
	{"System.Collections.Concurrent.ConcurrentDictionary", JavaClass.ConcurrentDictionary},
	{"System.Collections.Generic.KeyValuePair", JavaClass.KeyValuePair},
	{"System.Collections.Generic.HashSet", JavaClass.HashSet},
	{"System.Collections.Generic.IEnumerator", JavaClass.IEnumerator},
	{"System.Collections.IEnumerator", JavaClass.IEnumerator},
	{"System.Collections.Generic.LinkedList", JavaClass.LinkedList},
	{"System.Collections.Generic.ICollection", JavaClass.CollectionInterface},
	{"System.Collections.Generic.ISet", JavaClass.SetInterface},
	{"System.Collections.Generic.Stack", JavaClass.Stack},
	{"System.Collections.Generic.SortedSet", JavaClass.SortedSet},
	{"System.Threading.Thread", JavaClass.Thread},
	{"System.Type", JavaClass.ReflectionType},
	{"System.Reflection.ConstructorInfo", JavaClass.ReflectionConstructor},
	{"System.Collections.BitArray", JavaClass.BitArray},
	{"System.Threading.CountdownEvent", JavaClass.CountDownEvent},
	{"System.Collections.Generic.IComparer", JavaClass.ComparerInterface},
	{"System.IComparable", JavaClass.ComparableInterface},
	{"System.Collections.ObjectModel.Collection", JavaClass.Collection},
	{"ByteBuffer", JavaClass.ByteBuffer}
};
	private enum JavaClass
	{
		IDisposable,
		GenericList,
		GenericListInterface,
		Dictionary,
		DictionaryInterface,
		SortedDictionary,
		ConcurrentDictionary,
		KeyValuePair,
		HashSet,
		IEnumerator,
		LinkedList,
		CollectionInterface,
		SetInterface,
		Stack,
		SortedSet,
		Thread,
		ReflectionType,
		ReflectionConstructor,
		BitArray,
		CountDownEvent,
		ComparerInterface,
		ComparableInterface,
		Collection,
		ByteBuffer
	}
	/// <summary>
	/// Sets the flag for one C# type name. The method is called for the type, its bases and its
	/// interfaces, so it only ever sets flags to true.
	/// </summary>
	private void RecordKnownType(string typeName)
	{
		if (knownClasses.TryGetValue(typeName, out var result))
		{
			switch (result)
			{
				case JavaClass.IDisposable:
					isDisposable = true;
					break;
				case JavaClass.GenericList:
					isList = true;
					break;
				// An IList marks both list flags, so FixReference treats it as a list and passes
				// the interface flag to FixList.
				case JavaClass.GenericListInterface:
					isList = true;
					isListInterface = true;
					break;
				case JavaClass.Dictionary:
					isDictionary = true;
					break;
				case JavaClass.DictionaryInterface:
					isDictionaryInterface = true;
					break;
				case JavaClass.SortedDictionary:
					isSortedDictionary = true;
					break;
				case JavaClass.ConcurrentDictionary:
					isConcurrentDictionary = true;
					break;
				case JavaClass.KeyValuePair:
					isKeyValuePair = true;
					break;
				case JavaClass.HashSet:
					isHashSet = true;
					break;
				case JavaClass.IEnumerator:
					IsEnumerator = true;
					break;
				case JavaClass.LinkedList:
					isLinkedList = true;
					break;
				case JavaClass.CollectionInterface:
					isCollectionInterface = true;
					break;
				case JavaClass.SetInterface:
					isSetInterface = true;
					break;
				case JavaClass.Stack:
					isStack = true;
					break;
				case JavaClass.SortedSet:
					isSortedSet = true;
					break;
				case JavaClass.Thread:
					isThread = true;
					break;
				case JavaClass.ReflectionType:
					isReflectionType = true;
					break;
				case JavaClass.ReflectionConstructor:
					isReflectionConstructor = true;
					break;
				case JavaClass.BitArray:
					isBitArray = true;
					break;
				case JavaClass.CountDownEvent:
					isCountdownEvent = true;
					break;
				case JavaClass.ComparerInterface:
					isComparerInterface = true;
					break;
				case JavaClass.ComparableInterface:
					isComparableInterface = true;
					break;
				case JavaClass.Collection:
					isCollection = true;
					break;
				// ByteBuffer sets no flag; it only registers the helper class that the converted
				// code will need.
				case JavaClass.ByteBuffer:
					HelperClasses.Require(HelperClass.ByteBufferSimulation);
					break;
			}
		}
		else if (StringUtils.EndsWith(typeName, "Exception"))
			isException = true;
		else if (StringUtils.EndsWith(typeName, ".Enumerator"))
			IsEnumerator = true;
		else if (StringUtils.StartsWith(typeName, "System.IO."))
		{
			if (!isOutputStream)
			{
				if (typeName == "System.IO.FileStream_Output" || typeName == "System.IO.MemoryStream_Output" || typeName == "System.IO.Stream_Output")
				{
					isOutputStream = true;
					return;
				}
			}
			if (!isWriter)
			{
				if (typeName == "System.IO.StreamWriter_BufferedWriter" || typeName == "System.IO.StreamWriter_OutputStreamWriter" || typeName == "System.IO.StreamWriter_FileWriter")
				{
					isWriter = true;
					return;
				}
			}
			if (!isInputStream)
			{
				if (typeName == "System.IO.FileStream_Input" || typeName == "System.IO.MemoryStream_Input" || typeName == "System.IO.Stream_Input")
				{
					isInputStream = true;
					return;
				}
			}
			if (!isReader)
			{
				if (typeName == "System.IO.StreamReader_BufferedReader" || typeName == "System.IO.StreamReader_OutputStreamReader" || typeName == "System.IO.StreamReader_FileReader")
				{
					isReader = true;
					return;
				}
			}
		}
	}

	/// <summary>
	/// False for anything without element details, such as arrays, whose element is in
	/// ArrayElementDetails instead.
	/// </summary>
	public bool ElementIsEnum {get {return elementDetails != null && elementDetails.IsEnum;}}
	/// <summary>
	/// For arguments on a type that TypeNameParser calls indexable, builds a recursive instance for
	/// the single element type. For example, List&lt;String[]&gt; yields an element with name
	/// String and suffix "[]".
	/// </summary>
	private void SetUpElementDetails()
	{
		string typeArguments = JavaTypeArguments;
		if (typeArguments.Length > 0)
		{
			IsGenericArray = TypeNameParser.IsIndexableCollection(JavaTypeName);
			if (IsGenericArray)
			{
				string elementType = LibraryMappings.GetSingleTypeArgument(typeArguments);
				// No single type argument, e.g. a two-argument map, means the type is not treated
				// as a generic array.
				if (elementType.Length == 0)
				{
					IsGenericArray = false;
					return;
				}
				HasElementType = true;
				TypeNameParser.Split(elementType, out string typeName, out string typeArgs, out string typeArraySuffix);
				string csElementTypeName = JavaScopeUtilities.ToCSharpTypeName(typeName);
				elementDetails = new VariableDetails_3(typeName, csElementTypeName, typeArgs, typeArraySuffix);
			}
		}
	}

	/// <summary>
	/// Advances position past one index step after the reference, appends that step's text to
	/// reference, and returns the details of what the step yields. A null return ends the chain in
	/// FixReference.
	/// </summary>
	private VariableDetails_3 GetNextDetails(ref string line, ref string reference, ref int position, out TypeConversionCategory category)
	{
		category = TypeConversionCategory.None;
		if (ArraySuffix.Length > 0)
		{
			// Array case: the next non-space character must be '[' for an index step.
			if (position < line.Length && StringParsing.NextNonSpaceChar(line, position) == '[')
			{
				int open = line.IndexOf('[', position);
				char next = StringParsing.NextNonSpaceChar(line, open + 1);
				// A bracket opening straight onto ']', ',' or '[' is not an index expression, so
				// it is left alone.
				if (next != ']' && next != ',' && next != '[')
				{
					// Finds the end of the index brackets and counts the indexes written, e.g.
					// "[i][j]" presumably gives indexCount 2.
					int close = MiscMethods.FindArrayIndexEnd(line, open, arrayRank, out int indexCount);
					if (close > -1)
					{
						position = close + 1;
						// Full indexing yields the element. Partial indexing, such as a[0] on a
						// rank-2 array, yields a sub-array, so only a following "length" is
						// renamed and the chain ends.
						if (indexCount == arrayRank)
						{
							reference = reference + line.Substring(open, 1 + close - open);
							if (ArrayElementDetails != null)
							{
								category = TypeConversionCategory.ArrayObjectType;
								return ArrayElementDetails;
							}
							return null;
						}
						else
						{
							MemberRenamer.ReplaceMember(ref line, position, "length", "Length");
							return null;
						}
					}
				}
			}
		}
		else if (IsGenericArray)
		{
			// Without element details there is nothing to continue with.
			if (elementDetails == null)
				return null;
			if (position < line.Length)
			{
				if (StringParsing.NextNonSpaceChar(line, position) == '[')
				{
					// e.g. array index e.g. "arr[0]"
					int open = line.IndexOf('[', position);
					int close = MiscMethods.FindMatchingBracket(line, open);
					if (close > -1)
					{
						// Both "[i]" and ".get(i)" forms return the element details with category
						// GenericArray.
						reference = reference + line.Substring(position, 1 + close - position);
						position = close + 1;
						category = TypeConversionCategory.GenericArray;
						return elementDetails;
					}
				}
				else if (StringParsing.IsNextToken(line, position, ".get(", true, true))
				{
					int open = line.IndexOf('(', position);
					int close = MiscMethods.FindMatchingBracket(line, open);
					if (close > -1)
					{
						reference = reference + line.Substring(position, 1 + close - position);
						position = close + 1;
						category = TypeConversionCategory.GenericArray;
						return elementDetails;
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Entry point for a new instantiation; it runs the same fixing as a reference.
	/// </summary>
	public static void ConvertInstantiationUsageToMatchingCSharpSyntax(VariableDetails_3 details, ref string line, ref int start, ref int end) => FixReference(details, ref line, ref start, ref end);

	public void ConvertChain(ref string line, ref int start, ref int end) => FixReference(this, ref line, ref start, ref end);

	/// <summary>
	/// line is edited in place, and start and end delimit the reference text, e.g. "x" or "(x)".
	/// Both are updated as edits shift the text so callers can keep using them.
	/// </summary>
	public static void FixReference(VariableDetails_3 details, ref string line, ref int start, ref int end)
	{
		// A parenthesized reference is widened to include its parentheses while fixing, then
		// narrowed again in the finally block.
		bool isParenthesized = TypeNameParser.IsParenthesized(line, start, end);
		if (isParenthesized)
		{
			end++;
			start--;
		}
		try
		{
			// Captured before any edit; it is used to find the reference again after outer fixes
			// and as the text the TypeParsing fixes match.
			string reference = line.Substring(start, end - start);
			if (AppCore.IsJavaParser)
			{
				return;
			}

			// When the reference sits inside an enclosing reference, the outer one is fixed first.
			// This reference is then found again nearest its old start. If it moved, the span is
			// updated and fixing stops; if it did not move, fixing continues here.
			if (JavaLambdaLogic.TryGetEnclosingReference(line, start, end, out int outerStart, out int outerEnd))
			{
				int outerSetPos = outerEnd + 1;
				// changes can be made to outerSetPos (as is the case with casting)
				VariableDetails_3.FixReference(details, ref line, ref outerStart, ref outerSetPos);
				int newStart = StringParsing.IndexOfNear(line, reference, start, true);
				if (newStart != start)
				{
					if (newStart > -1)
					{
						start = newStart;
						end = start + reference.Length;
					}
					return;
				}
			}

			// The first pass fixes the reference with its own details. Later passes run only for
			// arrays and generic arrays, stepping to element details through GetNextDetails, which
			// also moves end past each index.
			bool firstPass = true;
			while (firstPass || details.IsGenericArray || details.ArraySuffix.Length > 0)
			{
				TypeConversionCategory category;
				if (firstPass)
					firstPass = false; // the first time through it uses the current fix context, otherwise a derived, etc. context is used
				else
				{
					details = details.GetNextDetails(ref line, ref reference, ref end, out category);
					if (details == null)
						return;
				}
				details.fixContext.Fix(ref line, ref start, ref end);
				// Once a mapped type has rewritten the reference, nothing else applies.
				if (details.fixContext.HasMappedType && TypeParsing.FixMappedType(ref line, details.fixContext.MappedType, reference, start, end))
					return;

				if (details.ArraySuffix.Length > 0) // it's an array
				{
					// support for Java arrays
					if (end >= line.Length)
						continue;
					// Renaming ".length" to ".Length" ends the chain, since the result is an int.
					if (MemberRenamer.ReplaceMember(ref line, end, "length", "Length"))
						return;
					// Array Clone returns object, so a cast to the array type is placed before the
					// reference, e.g. "(int[])". start moves past the cast so the span still
					// covers the reference.
					if (!MemberRenamer.ReplaceMethod(ref line, end, "clone", "Clone", 0))
						continue;
					string cast = "(" + details.CSharpTypeName + details.CSharpTypeArguments + details.ArraySuffix + ")";
					line = line.Insert(start, cast);
					start = start + cast.Length;
					return;
				}

				// A matched conversion item ends fixing after its list or dictionary arguments are
				// adjusted.
				if (details.conversionItems != null && ScopeMethods.TryFindConversionItem(ref line, details.conversionItems, reference, ref start, ref end, out ConversionItem conversionItem))
				{
					VariableDetails_3.FixConversionItemArguments(ref line, details, conversionItem, ref start);
					return;
				}
				// The Optional fix does not end fixing; the flag tests below still run.
				if (details.isOptional) // it's an Optional type
					TypeParsing.FixOptional(ref line, details.JavaTypeArguments, reference, ref start, ref end);

				if (details.isString) // it's a string
				{
					TypeParsing.FixString(ref line, reference, ref start, ref end);
					// For indexing into a string, a char fix context is applied over the reference
					// through the closing bracket. A bracket followed directly by a quote is
					// skipped.
					if (end < line.Length && StringParsing.IsNextToken(line, end, '[', true))
					{
						int bracketPos = end;
						if (line[bracketPos + 1] != '"')
						{
							int closePos = MiscMethods.FindMatchingBracket(line, bracketPos);
							if (closePos > -1)
							{
								int setPos = closePos + 1;
								int oldStart = start;
								new FixContext("char", "", "").Fix(ref line, ref start, ref setPos);
								if (oldStart != start)
								{
									// Any shift of start from that fix is applied to end as well,
									// so the span keeps its length.
									end = end + (start - oldStart);
								}
							}
						}
					}
				}
				else if (details.isNumeric)
				{
					VariableDetails_3.AdjustIntegralAssignment(ref line, details.CSharpTypeName, end);
				}
				else if (details.usesNonGenericCollection) // it's using NonGenericCollections
				{
					// Removes the dot and method name right after the reference, leaving the
					// call's parentheses attached to the reference.
					if (Options.Current.UseNonGenericCollections && end < line.Length)
					{
						if (details.nonGenericMethodName.Length > 0)
						{
							if (StringParsing.IsNextToken(line, end, "." + details.nonGenericMethodName + "(", false, true))
								line = line.Remove(end, 1 + details.nonGenericMethodName.Length);
						}
						else
						{
							foreach (string methodName in RawCollections.RemovableMethodNames)
							{
								if (StringParsing.IsNextToken(line, end, "." + methodName + "(", false, true))
								{
									line = line.Remove(end, 1 + methodName.Length);
									break;
								}
							}
						}
					}
				}
				// The IDisposable fix runs on its own and is not part of the else-if chain below.
				if (details.isDisposable) // it's IDisposable
				{
					TypeParsing.FixDisposable(ref line, end);
				}
				// Only the first matching flag in this chain applies, so the order decides the
				// rewrite for a type with several flags.
				if (details.isDecimal)
				{
					TypeParsing.FixDecimal(ref line, reference, ref start, ref end);
				}
				else if (details.isBigInteger) // BigInteger
				{
					TypeParsing.FixBigInteger(ref line, reference, ref start, ref end);
				}
				else if (details.isException) // it's an exception
				{
					TypeParsing.FixException(ref line, reference, ref start, ref end);
				}
				else if (details.isStringBuilder) // it's StringBuilder
				{
					TypeParsing.FixStringBuilder(ref line, reference, start, end);
				}
				else if (details.isList)
				{
					// After FixList, the element argument of a following Add or Insert is fixed
					// with the element's fix context.
					TypeParsing.FixList(ref line, reference, ref start, ref end, details.CSharpTypeArguments, details.isListInterface);
					if (end < line.Length && StringParsing.IsNextToken(line, end, ".Add(", false, true))
					{
						// Add
						int open = line.IndexOf('(', end);
						int close = MiscMethods.FindMatchingBracket(line, open);
						if (close > -1)
						{
							string arguments = MiscMethods.GetTextBetween(line, open, close);
							if (arguments.Length > 0)
							{
								List<string> argumentList = StringParsing.SplitTopLevel(arguments, ',', false);
								// Only a single-argument Add is fixed, and the whole argument text
								// is treated as the element.
								if (argumentList.Count == 1 && details.elementDetails != null)
								{
									string argument = arguments;
									if (argument.Length > 0 && details.elementDetails.fixContext.TryFixArgument(ref argument, false))
										line = StringUtils.ReplaceRange(line, open + 1, close - open - 1, argument);
								}
							}
						}
					}
					else if (end < line.Length && StringParsing.IsNextToken(line, end, ".Insert(", false, true))
					{
						// Insert
						int open = line.IndexOf('(', end);
						int close = MiscMethods.FindMatchingBracket(line, open);
						if (close > -1)
						{
							string arguments = MiscMethods.GetTextBetween(line, open, close);
							if (arguments.Length > 0)
							{
								List<string> argumentList = StringParsing.SplitTopLevel(arguments, ',', false);
								// Insert takes the index and then the element; only the element is
								// fixed, and the list is rebuilt as "index, element".
								if (argumentList.Count == 2 && details.elementDetails != null)
								{
									string argument = argumentList[1].Trim();
									if (argument.Length > 0 && details.elementDetails.fixContext.TryFixArgument(ref argument, false))
										line = StringUtils.ReplaceRange(line, open + 1, close - open - 1, argumentList[0].Trim() + ", " + argument);
								}
							}
						}
					}
				}
				else if (details.isDictionary || details.isDictionaryInterface || details.isSortedDictionary || details.isConcurrentDictionary)
				{
					// Dictionary : IDictionary
					// SortedDictionary
					// ConcurrentDictionary
					TypeParsing.FixDictionary(ref line, reference, ref start, ref end, (details.CSharpTypeArguments.Length > 0), details.isDictionaryInterface, details.isConcurrentDictionary);
				}
				else if (details.isCollectionInterface) // ICollection
				{
					TypeParsing.FixCollectionInterface(ref line, reference, ref start, ref end);
				}
				else if (details.isCollection) // Collection
				{
					TypeParsing.FixCollection(ref line, reference, details.CSharpTypeArguments, start, end);
				}
				else if (details.isSetInterface) // ISet
				{
					TypeParsing.FixSetInterface(ref line, reference, ref start, ref end);
				}
				else if (details.isStack) // Stack
				{
					TypeParsing.FixStack(ref line, reference, details.CSharpTypeArguments, ref start, ref end);
				}
				else if (details.isSortedSet) // SortedSet
				{
					TypeParsing.FixSortedSet(ref line, reference, details.CSharpTypeArguments, ref start, ref end);
				}
				else if (details.isLinkedList) // LinkedList
				{
					TypeParsing.FixLinkedList(ref line, reference, ref start, ref end, details.CSharpTypeArguments);
				}
				else if (details.isHashSet) // HashSet
				{
					TypeParsing.FixHashSet(ref line, reference, details.CSharpTypeArguments, ref start, ref end);
				}
				else if (details.IsEnumerator) // Iterator and Enumerator
				{
					TypeParsing.FixEnumerator(ref line, end);
				}
				else if (details.isThread) // Thread
				{
					TypeParsing.FixThread(ref line, end);
				}
				else if (details.isRandom) // Random
				{
					TypeParsing.FixRandom(ref line, end);
				}
				else if (details.isReflectionType) // ReflectionType
				{
					TypeParsing.FixReflectionType(ref line, reference, ref start, ref end);
				}
				else if (details.isReflectionConstructor) // ReflectionConstructor
				{
					TypeParsing.FixReflectionConstructor(ref line, start, end);
				}
				else if (details.isDate) // java.util.Date
				{
					TypeParsing.FixDate(ref line, end);
				}
				else if (details.isOtherDateTime)
				{
					TypeParsing.FixDateTime(ref line, reference, ref start, ref end);
				}
				else if (details.isLocalDateTime) // LocalDateTime
				{
					TypeParsing.FixLocalDateTime(ref line, reference, start, end);
				}
				else if (details.isBitArray) // BitArray
				{
					TypeParsing.FixBitArray(ref line, reference, ref start, ref end);
				}
				else if (details.isGuid) // Guid
				{
					TypeParsing.FixGuid(ref line, reference, ref start, ref end);
				}
				else if (details.isCountdownEvent) // CountdownEvent
				{
					TypeParsing.FixCountdownEvent(ref line, reference, ref start, ref end);
				}
				else if (details.isKeyValuePair) // KeyValuePair
				{
					TypeParsing.FixKeyValuePair(ref line, end);
				}
				else if (details.isComparerInterface) // IComparer
				{
					TypeParsing.FixComparer(ref line, start, end);
				}
				else if (details.isComparableInterface) // IComparable
				{
					TypeParsing.FixComparable(ref line, start, end);
				}
				else if (details.isOutputStream || details.isWriter) // Java Writer and Output classes
				{
					TypeParsing.FixOutput(ref line, start, end, details.isWriter);
				}
				else if (details.isInputStream || details.isReader) // Java Reader and Input classes
				{
					TypeParsing.FixInput(ref line, start, end, details.isReader);
				}
			}
		}
		finally
		{
			// Undoes the widening for parentheses on every exit path, including the early returns
			// above.
			if (isParenthesized)
			{
				start = start + 1;
				end = end - 1;
			}
		}
	}

	/// <summary>
	/// position is the end of the reference. This adds integral casts to the right side of a plain
	/// or compound assignment to a numeric variable.
	/// </summary>
	private static void AdjustIntegralAssignment(ref string line, string typeName, int position)
	{
		if (position == line.Length)
			return;

		if (line.IndexOf('=') == -1)
			return;

		string rest = line.Substring(position).TrimStart();
		// A plain assignment with an int cast has the cast narrowed for sbyte and short, e.g. "s =
		// (int)x" becomes "s = (short)x"; other types are left unchanged.
		if (StringUtils.StartsWith(rest, "= (int)"))
		{
			if (typeName == "sbyte" || typeName == "short")
			{
				int castPos = StringUtils.IndexOf(line, "(int)", position);
				line = StringUtils.ReplaceRange(line, castPos, "(int)".Length, "(" + typeName + ")");
			}

		return;
		}
		else if (StringUtils.StartsWith(rest, "+=") || StringUtils.StartsWith(rest, "-=") || StringUtils.StartsWith(rest, "*=") || StringUtils.StartsWith(rest, "/=") || StringUtils.StartsWith(rest, "%=") || StringUtils.StartsWith(rest, "&=") || StringUtils.StartsWith(rest, "|=") || StringUtils.StartsWith(rest, "^=") || StringUtils.StartsWith(rest, "<<=") || StringUtils.StartsWith(rest, ">>="))
		{
			// The expression is taken from the first '=' in the line, and its first occurrence
			// after that point is replaced by the cast form.
			int equalsPos = line.IndexOf('=');
			string expression = TypeNameParser.GetExpressionAfter(line, equalsPos, ExpressionScanOptions.None).Trim();
			if (expression.Length == 0)
				return;
			string castExpression = expression;
			if (VariableDetails_3.TryAddNarrowingCast(typeName, ref castExpression))
			{
				int expressionPos = StringUtils.IndexOf(line, expression, equalsPos);
				line = StringUtils.ReplaceRange(line, expressionPos, expression.Length, castExpression);
			}
		}
	}

	/// <summary>
	/// Returns true and rewrites expression when a cast to targetType is added. For non-literals, a
	/// cast is added when the expression's type is wider than the target. For literals, the
	/// decision rests on NumericLiterals.FitsType for the target.
	/// </summary>
	private static bool TryAddNarrowingCast(string targetType, ref string expression)
	{
		JavaVariableType expressionType = JavaTypeMethods.GetExpressionType(expression);
		bool needsCast = false;
		bool isLiteral = NumericLiterals.IsNumericLiteral(expression);
		if (targetType == "sbyte")
		{
			if (isLiteral)
			{
				if (NumericLiterals.FitsType(expression, JavaVariableType.SByte))
					needsCast = true;
			}
			else if (expressionType == JavaVariableType.Short || expressionType == JavaVariableType.Int || expressionType == JavaVariableType.Long || expressionType == JavaVariableType.Float || expressionType == JavaVariableType.Double)
				needsCast = true;
		}
		else if (targetType == "short")
		{
			if (isLiteral)
			{
				if (NumericLiterals.FitsType(expression, JavaVariableType.Short))
					needsCast = true;
			}
			else if (expressionType == JavaVariableType.Int || expressionType == JavaVariableType.Long || expressionType == JavaVariableType.Float || expressionType == JavaVariableType.Double)
				needsCast = true;
		}
		else if (targetType == "int")
		{
			if (isLiteral)
			{
				if (NumericLiterals.FitsType(expression, JavaVariableType.Int))
					needsCast = true;
			}
			else if (expressionType == JavaVariableType.Long || expressionType == JavaVariableType.Float || expressionType == JavaVariableType.Double)
				needsCast = true;
		}
		else if (targetType == "long")
		{
			if (isLiteral)
			{
				if (NumericLiterals.FitsType(expression, JavaVariableType.Long))
					needsCast = true;
			}
			else if (expressionType == JavaVariableType.Float || expressionType == JavaVariableType.Double)
				needsCast = true;
		}
		else if (targetType == "float")
		{
			// float only ever gets a cast when the expression is a double.
			if (expressionType == JavaVariableType.Double)
				needsCast = true;
		}
		if (needsCast)
		{
			// The expression is wrapped when NeedsParentheses says so, e.g. "a + b" would become
			// "(short)(a + b)"; otherwise the cast is put directly before it.
			if (TypeNameParser.NeedsParentheses(expression))
				expression = "(" + targetType + ")(" + expression + ")";
			else
				expression = "(" + targetType + ")" + expression;

		return true;
		}
		return false;
	}

	/// <summary>
	/// Called after a conversion item matched at position. For lists and dictionaries, it fixes the
	/// call result or the element argument.
	/// </summary>
	private static void FixConversionItemArguments(ref string line, VariableDetails_3 details, ConversionItem item, ref int position)
	{
		if (details.isList)
		{
			// A get or elementAt call is fixed again with the same details over the span through
			// its closing parenthesis.
			if (item.IsMethod && (item.JavaName == "get" || item.JavaName == "elementAt"))
			{
				int open = line.IndexOf('(', position);
				if (open > -1)
				{
					int close = MiscMethods.FindMatchingBracket(line, open);
					if (close > -1)
					{

						if (AppCore.IsJavaParser)
						{
							return;
						}

						int setPos = close + 1;
						VariableDetails_3.FixReference(details, ref line, ref position, ref setPos);
					}
				}
			}
			else if (item.IsMethod && (item.JavaName == "set" || item.JavaName == "setElementAt"))
			{
				int open = line.IndexOf('(', position);
				if (open > -1)
				{
					int close = MiscMethods.FindMatchingBracket(line, open);
					if (close > -1)
					{
						string arguments = MiscMethods.GetTextBetween(line, open, close);
						if (arguments.Length > 0)
						{
							string placeholder;
							// The placeholder marks the element in the item's C# argument pattern.
							// Its position in the comma-split pattern picks the call argument to
							// fix; e.g. a pattern "a1, a2" with placeholder a2 gives index 1.
							if (item.JavaName == "set")
								placeholder = "a2";
							else
								placeholder = "a1";
							if (item.CSharpArguments.Contains(placeholder))
							{
								int paramIndex = -1;
								// find the Nth parameter
								List<string> placeholders = StringParsing.SplitTopLevel(item.CSharpArguments, ',', false);
								for (int i = 0; i < placeholders.Count; i++)
								{
									if (placeholders[i].Trim() == placeholder)
									{
										paramIndex = i;
										break;
									}
								}
								if (paramIndex > -1)
								{
									string originalArguments = arguments;
									List<string> argumentList = StringParsing.SplitTopLevel(arguments, ',', false);
									if (argumentList.Count >= paramIndex)
									{
										string argument = argumentList[paramIndex].Trim();
										string originalArgument = argument;
										if (details.elementDetails != null && details.elementDetails.fixContext.TryFixArgument(ref argument, false))
										{
											// The fixed argument replaces its text inside the
											// argument list, then the whole old argument list is
											// replaced in the line by text match.
											arguments = arguments.Replace(originalArgument, argument);
											line = line.Replace(originalArguments, arguments);
											return;
										}
									}
								}
							}
						}
					}
				}
			}
		}
		else if (details.isDictionary || details.isDictionaryInterface || details.isSortedDictionary || details.isConcurrentDictionary)
		{
			// A dictionary get is fixed again over the span through its closing parenthesis, as
			// for lists.
			if (item.IsMethod && item.JavaName == "get")
			{
				int open = line.IndexOf('(', position);
				if (open > -1)
				{
					int close = MiscMethods.FindMatchingBracket(line, open);
					if (close > -1)
					{

						if (AppCore.IsJavaParser)
						{
							return;
						}

						int setPos = close + 1;
						VariableDetails_3.FixReference(details, ref line, ref position, ref setPos);
					}
				}
			}
			else if (item.IsMethod && item.JavaName == "put")
			{
				int open = line.IndexOf('(', position);
				if (open > -1)
				{
					int close = MiscMethods.FindMatchingBracket(line, open);
					if (close > -1)
					{
						string arguments = MiscMethods.GetTextBetween(line, open, close);
						if (arguments.Length > 0 && item.CSharpArguments.Contains("a2"))
						{
							int paramIndex = -1;
							// find the Nth parameter
							List<string> placeholders = StringParsing.SplitTopLevel(item.CSharpArguments, ',', false);
							for (int i = 0; i < placeholders.Count; i++)
							{
								if (placeholders[i].Trim() == "a2")
								{
									paramIndex = i;
									break;
								}
							}
							if (paramIndex > -1)
							{
								string originalArguments = arguments;
								List<string> argumentList = StringParsing.SplitTopLevel(arguments, ',', false);
								if (argumentList.Count >= paramIndex)
								{
									string argument = argumentList[paramIndex].Trim();
									string originalArgument = argument;
									if (details.elementDetails != null && details.elementDetails.fixContext.TryFixArgument(ref argument, false))
									{
										arguments = arguments.Replace(originalArgument, argument);
										line = line.Replace(originalArguments, arguments);
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
