/*
 * Holds the type store, the per-class field and method lists and the current local variables that
 * the conversion fills in, and answers questions about them for the class named by
 * CS_ConversionState.Current. Types are stored twice: in buckets under a caller-supplied key,
 * searched by loose or exact name, and in a flat map keyed by full name plus generic parameter
 * count. Inheritance queries recurse through those lookups and stop early when AppCore.IsCancelled
 * is set. Expression queries split a member access, resolve its qualifier to a class, search
 * locals, that class and the configured base class, then resolve the declared type through
 * TypeResolution. Results are memoised in four caches keyed only by name or expression text, so
 * they are emptied only by the Clear methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Stores the types, fields, local variables and methods gathered during conversion and answers
/// lookups about names, inheritance, member types and renamed identifiers.
/// Successful and failed lookups of member references are cached by expression.
/// </summary>
internal abstract class CS_UserInput_StaticData
{
	/// <summary>
	/// Empties only the local-variable list. Expressions already cached in
	/// FieldReferenceLookupCache can still return a local variable from this list until
	/// ClearReferenceLookupCaches also runs.
	/// </summary>
	public void ClearLocalVariables()
	{
		LocalVariables.Clear();
	}

	/// <summary>
	/// Resets the type buckets, the flat type map, the per-class fields and methods and the stored
	/// objects. Local variables, the known library names and all four lookup caches are left as
	/// they are, so callers clear those separately. Derived classes may extend this reset.
	/// </summary>
	public virtual void Initialize()
	{
		CS_MigratedGeneratedObjects.Clear();
		AllMigratedGeneratedObjects.Clear();
		ClassFields.Clear();
		ClassMethods.Clear();
		CS_MigratedGeneratedStoredObjects.Clear();
	}

	/// <summary>
	/// Clears the name-keyed caches used by FindField and FindMethod. Their keys do not include the
	/// class, so an entry stays valid for every class until this runs. The expression-keyed
	/// reference caches are cleared separately.
	/// </summary>
	public virtual void ClearLookupCaches()
	{
		FieldLookupCache.Clear();
		MethodLookupCache.Clear();
	}

	/// <summary>
	/// Clears the caches used by FindFieldReference and FindMethodReference. Those caches ignore
	/// SuppressLookupCache, so this is the only way to drop their entries, including remembered
	/// misses.
	/// </summary>
	public void ClearReferenceLookupCaches()
	{
		FieldReferenceLookupCache.Clear();
		MethodReferenceLookupCache.Clear();
	}

	/// <summary>
	/// Flattens every bucket into a new list on each read, so changing the returned list does not
	/// change the store. Types stored under several keys would appear once for each key.
	/// </summary>
	public IReadOnlyList<CS_MigratedGeneratedObject> CS_MigratedGeneratedObjectList
	{
		get
		{
			List<CS_MigratedGeneratedObject> LocalResults = new List<CS_MigratedGeneratedObject>();
			foreach (string Key in CS_MigratedGeneratedObjects.Keys)
			{
				foreach (CS_MigratedGeneratedObject GeneratedObject in CS_MigratedGeneratedObjects[Key])
				{
					LocalResults.Add(GeneratedObject);
				}
			}
			return LocalResults;
		}
	}

	/// <summary>
	/// Returns null when nothing is stored or no class is current; otherwise it reads the flat map
	/// directly instead of running a fuzzy bucket search.
	/// </summary>
	public CS_MigratedGeneratedObject CurrentClass
	{
		get
		{
			if (CS_MigratedGeneratedObjects.Count == 0)
			{
				return null;
			}
			string LocalCurrentClassName = CS_ConversionState.Current.CurrentClassFullName;
			if (LocalCurrentClassName.Length == 0)
			{
				return null;
			}
			CS_MigratedGeneratedObject TempObject;
			// The key joins the full name and the generic count with no separator, e.g. class
			// "pkg.Box" with one generic parameter is looked up as "pkg.Box1"; this must match the
			// key built in CS_MigratedGeneratedObjects_Add.
			if (AllMigratedGeneratedObjects.TryGetValue(LocalCurrentClassName + CS_ConversionState.Current.CurrentClassGenericParameterCount.ToString(), out TempObject))
			{
				return TempObject;
			}
			return null;
		}
	}

	/// <summary>
	/// Appends the object to the bucket for Key and also registers it in the flat map under
	/// FullName plus GenericParameterCount. Both maps must be filled here, because CurrentClass and
	/// the exact lookup read only the flat map while the loose lookup reads only the buckets.
	/// </summary>
	public void CS_MigratedGeneratedObjects_Add(string Key, CS_MigratedGeneratedObject NewValue)
	{
		int GeneratedObjectIndex;
		List<CS_MigratedGeneratedObject> LocalGeneratedObjectList;
		if (CS_MigratedGeneratedObjects.TryGetValue(Key, out LocalGeneratedObjectList))
		{
			// Existing bucket: several types can share one key, for example the same simple name
			// with different generic counts.
			LocalGeneratedObjectList.Add(NewValue);
		}
		else
		{
			Dictionary<string, List<CS_MigratedGeneratedObject>> LocalDictionary = CS_MigratedGeneratedObjects;
			string LocalKey = Key;
			// Builds a one-element list by setting its count and writing slot 0 through the span,
			// which gives the same result as a list holding only NewValue.
			var LocalItems = new List<CS_MigratedGeneratedObject>(1);
            System.Runtime.InteropServices.CollectionsMarshal.SetCount(LocalItems, 1);
            System.Span<CS_MigratedGeneratedObject> LocalItemsArray = System.Runtime.InteropServices.CollectionsMarshal.AsSpan(LocalItems);
            GeneratedObjectIndex = 0;
			LocalItemsArray[GeneratedObjectIndex] = NewValue;
			// The key was just found absent, so this adds the new bucket.
			LocalDictionary.TryAdd(LocalKey, LocalItems);
		}

		string TempVar = NewValue.FullName;
		GeneratedObjectIndex = NewValue.GenericParameterCount;
        string GeneratedObjectKey = TempVar + GeneratedObjectIndex.ToString();
        // TryAdd keeps the first object registered under a name and count; a later object with the
        // same full name and count stays in its bucket but is not reachable through the flat map.
        AllMigratedGeneratedObjects.TryAdd(GeneratedObjectKey, NewValue);
	}
	/// <summary>
	/// Passes -1 as the generic count; what -1 means for the match is decided by
	/// CSParse_TypeFunctions.CS_Class_Keys_Match.
	/// </summary>
	public CS_MigratedGeneratedObject CS_MigratedGeneratedObjects_Lookup(string Key)
	{
		return CS_MigratedGeneratedObjects_Lookup(Key, -1);
	}
	public CS_MigratedGeneratedObject CS_MigratedGeneratedObjects_Lookup(string Key, int GenericParameterCount)
	{
		string Unused;
        return CS_MigratedGeneratedObjects_Lookup(Key, GenericParameterCount, out Unused);
	}
	/// <summary>
	/// Loose lookup: the bucket is chosen from the class name that CS_GetClassNameFromKey extracts
	/// from Key, and the choice among that bucket's entries is left to CS_Class_Keys_Match. newName
	/// receives the matched object's full name, or an empty string on a miss.
	/// </summary>
	public CS_MigratedGeneratedObject CS_MigratedGeneratedObjects_Lookup(string Key, int GenericParameterCount, out string newName)
	{
		newName = "";
		// An empty store answers null at once without parsing the key.
		if (CS_MigratedGeneratedObjects.Count == 0)
		{
			return null;
		}
		string LocalLookingForClass = CSParse_FunctionsAndVbConversions.CS_GetClassNameFromKey(Key);
		List<CS_MigratedGeneratedObject> LocalGeneratedObjectList;
		if (CS_MigratedGeneratedObjects.TryGetValue(LocalLookingForClass, out LocalGeneratedObjectList))
		{
			CS_MigratedGeneratedObject localGeneratedObject = CSParse_TypeFunctions.CS_Class_Keys_Match<CS_MigratedGeneratedObject>(Key, GenericParameterCount, LocalGeneratedObjectList);
			if (localGeneratedObject != null)
			{
				newName = localGeneratedObject.FullName;
				return localGeneratedObject;
			}
		}
		newName = "";
		return null;
	}
	public CS_MigratedGeneratedObject CS_MigratedGeneratedObjects_LookupExact(string Key)
	{
		return CS_MigratedGeneratedObjects_LookupExact(Key, -1);
	}
	/// <summary>
	/// Exact lookup with two modes: with -1 it scans the bucket for an entry whose FullName equals
	/// Key exactly and ignores generic counts; with any other count it reads the flat map.
	/// </summary>
	public CS_MigratedGeneratedObject CS_MigratedGeneratedObjects_LookupExact(string Key, int GenericParameterCount)
	{
		if (GenericParameterCount == -1)
		{
			if (CS_MigratedGeneratedObjects.Count == 0)
			{
				return null;
			}
			string LocalLookingForClass = CSParse_FunctionsAndVbConversions.CS_GetClassNameFromKey(Key);
			List<CS_MigratedGeneratedObject> LocalGeneratedObjectList;
			if (CS_MigratedGeneratedObjects.TryGetValue(LocalLookingForClass, out LocalGeneratedObjectList))
			{
				foreach (CS_MigratedGeneratedObject LocalGeneratedObject in LocalGeneratedObjectList)
				{
					// Ordinal string equality, so a short or differently qualified name never
					// matches here; the first matching entry in insertion order wins.
					if (LocalGeneratedObject.FullName == Key)
					{
						return LocalGeneratedObject;
					}
				}
			}
		}
		else
		{
			CS_MigratedGeneratedObject LocalGeneratedObject;
			// Example: Key "pkg.Box" with count 2 reads the flat-map entry "pkg.Box2"; the bucket
			// is not consulted in this mode.
			if (AllMigratedGeneratedObjects.TryGetValue(Key + GenericParameterCount.ToString(), out LocalGeneratedObject))
			{
				return LocalGeneratedObject;
			}
		}
		return null;
	}

	/// <summary>
	/// The IsKeyInStore overloads all use the loose lookup; only IsExactKeyInStore uses the exact
	/// one.
	/// </summary>
	public bool CS_MigratedGeneratedObjects_IsKeyInStore(string Key)
	{
		return CS_MigratedGeneratedObjects_Lookup(Key, -1) != null;
	}
	public bool CS_MigratedGeneratedObjects_IsKeyInStore(string Key, out CS_MigratedGeneratedObject GeneratedObject)
	{
		GeneratedObject = CS_MigratedGeneratedObjects_Lookup(Key, -1);
		return GeneratedObject != null;
	}
	public bool CS_MigratedGeneratedObjects_IsKeyInStore(string Key, int GenericParameterCount)
	{
		return CS_MigratedGeneratedObjects_Lookup(Key, GenericParameterCount) != null;
	}
	public bool CS_MigratedGeneratedObjects_IsKeyInStore(string Key, int GenericParameterCount, out CS_MigratedGeneratedObject GeneratedObject)
	{
		GeneratedObject = CS_MigratedGeneratedObjects_Lookup(Key, GenericParameterCount);
		return GeneratedObject != null;
	}
	public bool CS_MigratedGeneratedObjects_IsExactKeyInStore(string Key, int GenericParameterCount)
	{
		return CS_MigratedGeneratedObjects_LookupExact(Key, GenericParameterCount) != null;
	}

	/// <summary>
	/// Resolves the type loosely and returns its interface list, or null when the type is unknown.
	/// </summary>
	public IReadOnlyList<CS_TypeReference> GetInterfaces(string Key, int GenericParameterCount)
	{
		CS_MigratedGeneratedObject LocalGeneratedObject = CS_MigratedGeneratedObjects_Lookup(Key, GenericParameterCount);
		if (LocalGeneratedObject != null)
		{
			return LocalGeneratedObject.Interfaces;
		}
		return null;
	}

	/// <summary>
	/// Adds to Names the resolved full names of the given interfaces and, recursively, of the
	/// interfaces they extend. A null list is treated as empty. Names acts as the visited set, so a
	/// resolved interface is expanded at most once and cycles end.
	/// </summary>
	public void CollectInterfaceNames(List<CS_TypeReference> Interfaces, List<string> Names)
	{
		if (Interfaces == null)
		{
			return;
		}
		foreach (CS_TypeReference LocalReference in Interfaces)
		{
			CS_MigratedGeneratedObject LocalGeneratedObject;
			string LocalFullName;
			// Each reference is resolved with its own generic count; LocalFullName is the stored
			// full name, which can differ from the reference's key.
			LocalGeneratedObject = CS_MigratedGeneratedObjects_Lookup(LocalReference.Key, LocalReference.GenericParameterCount, out LocalFullName);
			if (LocalGeneratedObject != null)
			{
				if (!Names.Contains(LocalFullName))
				{
					Names.Add(LocalFullName);
					// Checked after adding, so on cancellation the name just found is kept but its
					// own interfaces are not expanded.
					if (AppCore.IsCancelled)
					{
						return;
					}
					CollectInterfaceNames(LocalGeneratedObject.Interfaces, Names);
				}
			}
			else
			{
				// Unresolved interfaces are kept under their raw key and are not checked against
				// Names, so the same unknown key can be added more than once.
				Names.Add(LocalReference.Key);
			}
		}
	}

	/// <summary>
	/// Tests whether the type reaches InterfaceName through its own interfaces, through interfaces
	/// they extend, or through its base class chain. A type never counts as implementing a name
	/// equal to its own key, and unknown types answer false.
	/// </summary>
	public bool ImplementsInterface(string Key, int GenericParameterCount, string InterfaceName)
	{
		if (Key == InterfaceName)
		{
			return false;
		}
		CS_MigratedGeneratedObject LocalGeneratedObject = CS_MigratedGeneratedObjects_Lookup(Key, GenericParameterCount);
		if (LocalGeneratedObject != null)
		{
			if (LocalGeneratedObject.Interfaces != null)
			{
				foreach (CS_TypeReference LocalReference in LocalGeneratedObject.Interfaces)
				{
					// Names are compared in both directions so that a qualified and an unqualified
					// spelling of the same interface can match either way round.
					if (CSParse_TypeFunctions.IsQualifiedNameMatch(InterfaceName, LocalReference.FullName) || CSParse_TypeFunctions.IsQualifiedNameMatch(LocalReference.FullName, InterfaceName))
					{
						return true;
					}
					// Recursion skips interfaces whose key equals the queried key or whose name
					// equals the type's own name, which stops the direct self-reference case.
					if (LocalReference.Key != Key)
					{
						if (AppCore.IsCancelled)
						{
							return false;
						}
						if (LocalReference.Name != LocalGeneratedObject.Name && ImplementsInterface(LocalReference.FullName, LocalReference.GenericParameterCount, InterfaceName))
						{
							return true;
						}
					}
				}
			}
			// Interfaces are tried before the base class; the base class is searched the same way,
			// so interfaces declared on any ancestor count.
			if (LocalGeneratedObject.BaseClass != null)
			{
				if (AppCore.IsCancelled)
				{
					return false;
				}
				if (LocalGeneratedObject.BaseClass.Name != LocalGeneratedObject.Name && ImplementsInterface(LocalGeneratedObject.BaseClass.FullName, LocalGeneratedObject.BaseClass.GenericParameterCount, InterfaceName))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Walks the type graph and adds each interface reference it meets to BaseTypes, recursing into
	/// those interfaces and into the base class. Base class references themselves are only walked,
	/// never added. Unknown types add nothing.
	/// </summary>
	public void CollectAllBaseTypes(string Key, int GenericParameterCount, HashSet<CS_TypeReference> BaseTypes)
	{
		CS_MigratedGeneratedObject LocalGeneratedObject = CS_MigratedGeneratedObjects_Lookup(Key, GenericParameterCount);
		if (LocalGeneratedObject != null)
		{
			if (LocalGeneratedObject.Interfaces != null)
			{
				foreach (CS_TypeReference LocalReference in LocalGeneratedObject.Interfaces)
				{
					BaseTypes.Add(LocalReference);
					if (AppCore.IsCancelled)
					{
						return;
					}
					// Recursion is skipped for a reference with the same name as the current type,
					// which ends the direct self-reference case.
					if (LocalReference.Name != LocalGeneratedObject.Name)
					{
						CollectAllBaseTypes(LocalReference.FullName, LocalReference.GenericParameterCount, BaseTypes);
					}
				}
			}
			if (LocalGeneratedObject.BaseClass != null)
			{
				if (AppCore.IsCancelled)
				{
					return;
				}
				if (LocalGeneratedObject.BaseClass.Name != LocalGeneratedObject.Name)
				{
					CollectAllBaseTypes(LocalGeneratedObject.BaseClass.FullName, LocalGeneratedObject.BaseClass.GenericParameterCount, BaseTypes);
				}
			}
		}
	}

	/// <summary>
	/// Same walk as CollectAllBaseTypes but every step uses the exact lookup, so a type is only
	/// followed when its full name, or its name and generic count, are found exactly as written.
	/// </summary>
	public void CollectAllBaseTypesExact(string Key, int GenericParameterCount, HashSet<CS_TypeReference> BaseTypes)
	{
		CS_MigratedGeneratedObject LocalGeneratedObject = CS_MigratedGeneratedObjects_LookupExact(Key, GenericParameterCount);
		if (LocalGeneratedObject != null)
		{
			if (LocalGeneratedObject.Interfaces != null)
			{
				foreach (CS_TypeReference LocalReference in LocalGeneratedObject.Interfaces)
				{
					BaseTypes.Add(LocalReference);
					if (AppCore.IsCancelled)
					{
						return;
					}
					if (LocalReference.Name != LocalGeneratedObject.Name)
					{
						CollectAllBaseTypesExact(LocalReference.FullName, LocalReference.GenericParameterCount, BaseTypes);
					}
				}
			}
			if (LocalGeneratedObject.BaseClass != null)
			{
				if (AppCore.IsCancelled)
				{
					return;
				}
				if (LocalGeneratedObject.BaseClass.Name != LocalGeneratedObject.Name)
				{
					CollectAllBaseTypesExact(LocalGeneratedObject.BaseClass.FullName, LocalGeneratedObject.BaseClass.GenericParameterCount, BaseTypes);
				}
			}
		}
	}

	/// <summary>
	/// Tests whether BaseClassName with the given generic count is a base class anywhere above the
	/// type. The first step uses the loose lookup, but the found type must still have exactly the
	/// requested generic count; every later step goes through InheritsFromExact. A type never
	/// inherits from a name equal to its own key.
	/// </summary>
	public bool InheritsFrom(string Key, int GenericParameterCount, string BaseClassName, int BaseClassGenericParameterCount)
	{
		if (Key == BaseClassName)
		{
			return false;
		}
		CS_MigratedGeneratedObject LocalGeneratedObject = CS_MigratedGeneratedObjects_Lookup(Key, GenericParameterCount);
		if (LocalGeneratedObject != null && LocalGeneratedObject.BaseClass != null && LocalGeneratedObject.GenericParameterCount == GenericParameterCount)
		{
			// A match needs equal generic counts and a qualified-name match in either direction,
			// e.g. "Base" against "pkg.Base" both with count 0.
			if (LocalGeneratedObject.BaseClass.GenericParameterCount == BaseClassGenericParameterCount && (CSParse_TypeFunctions.IsQualifiedNameMatch(BaseClassName, LocalGeneratedObject.BaseClass.FullName) || CSParse_TypeFunctions.IsQualifiedNameMatch(LocalGeneratedObject.BaseClass.FullName, BaseClassName)))
			{
				return true;
			}
			// Climbs further only when the base class key differs from the current key, avoiding
			// direct self-recursion.
			if (LocalGeneratedObject.BaseClass.Key != Key)
			{
				if (AppCore.IsCancelled)
				{
					return false;
				}
				return InheritsFromExact(LocalGeneratedObject.BaseClass.FullName, LocalGeneratedObject.BaseClass.GenericParameterCount, BaseClassName, BaseClassGenericParameterCount);
			}
		}
		return false;
	}

	/// <summary>
	/// Exact-lookup version of InheritsFrom used for every step above the first; the same rules
	/// apply at each level.
	/// </summary>
	public bool InheritsFromExact(string Key, int GenericParameterCount, string BaseClassName, int BaseClassGenericParameterCount)
	{
		if (Key == BaseClassName)
		{
			return false;
		}
		CS_MigratedGeneratedObject LocalGeneratedObject = CS_MigratedGeneratedObjects_LookupExact(Key, GenericParameterCount);
		if (LocalGeneratedObject != null && LocalGeneratedObject.BaseClass != null && LocalGeneratedObject.GenericParameterCount == GenericParameterCount)
		{
			if (LocalGeneratedObject.BaseClass.GenericParameterCount == BaseClassGenericParameterCount && (CSParse_TypeFunctions.IsQualifiedNameMatch(BaseClassName, LocalGeneratedObject.BaseClass.FullName) || CSParse_TypeFunctions.IsQualifiedNameMatch(LocalGeneratedObject.BaseClass.FullName, BaseClassName)))
			{
				return true;
			}
			if (LocalGeneratedObject.BaseClass.Key != Key)
			{
				if (AppCore.IsCancelled)
				{
					return false;
				}
				return InheritsFromExact(LocalGeneratedObject.BaseClass.FullName, LocalGeneratedObject.BaseClass.GenericParameterCount, BaseClassName, BaseClassGenericParameterCount);
			}
		}
		return false;
	}

	/// <summary>
	/// Compares two parameter lists position by position. Two null lists match, a single null list
	/// does not, and lists of different lengths do not. Two empty lists match. For each pair, array
	/// dimensions must be identical text, generic arguments must match argument by argument, and
	/// type names must be equal or one must qualify the other.
	/// </summary>
	public bool ParameterTypesMatch(IReadOnlyList<CS_TypeInfo> FirstParameters, IReadOnlyList<CS_TypeInfo> SecondParameters)
	{
		if (FirstParameters == null && SecondParameters == null)
		{
			return true;
		}
		if (FirstParameters == null || SecondParameters == null)
		{
			return false;
		}
		if (FirstParameters.Count == SecondParameters.Count)
		{
			if (FirstParameters.Count > 0)
			{
				for (int LocalIndex = 0; LocalIndex < FirstParameters.Count; LocalIndex++)
				{
					CS_TypeInfo LocalFirst = FirstParameters[LocalIndex];
					CS_TypeInfo LocalSecond = SecondParameters[LocalIndex];
					// Dimension suffixes are compared as raw strings, so "[]" and "[][]" differ.
					if (LocalFirst.ArrayDimensions != LocalSecond.ArrayDimensions)
					{
						return false;
					}
					if (LocalFirst.JavaGenericArguments != LocalSecond.JavaGenericArguments)
					{
						// One side generic and the other not is a mismatch; otherwise the
						// arguments are split at top-level commas so nested generics such as
						// "<Map<K,V>,T>" yield two arguments, each compared by TypeNamesMatch.
						if (LocalFirst.JavaGenericArguments.Length == 0 || LocalSecond.JavaGenericArguments.Length == 0)
						{
							return false;
						}
						string LocalFirstInner = GenericArgumentRoutines.GetInnerText(LocalFirst.JavaGenericArguments);
						string LocalSecondInner = GenericArgumentRoutines.GetInnerText(LocalSecond.JavaGenericArguments);
						List<string> LocalFirstArguments = StringParsing.SplitTopLevel(LocalFirstInner, ',', false);
						List<string> LocalSecondArguments = StringParsing.SplitTopLevel(LocalSecondInner, ',', false);
						if (LocalFirstArguments.Count != LocalSecondArguments.Count)
						{
							return false;
						}
						for (int LocalArgumentIndex = 0; LocalArgumentIndex < LocalFirstArguments.Count; LocalArgumentIndex++)
						{
							if (!TypeNamesMatch(LocalFirstArguments[LocalArgumentIndex].Trim(), LocalSecondArguments[LocalArgumentIndex].Trim()))
							{
								return false;
							}
						}
					}
					if (LocalFirst.JavaTypeName != LocalSecond.JavaTypeName)
					{
						// The shorter name is passed first to IsQualifiedNameMatch, e.g. "String"
						// against "java.lang.String"; that function decides whether the shorter
						// name qualifies the longer.
						if (LocalFirst.JavaTypeName.Length > LocalSecond.JavaTypeName.Length)
						{
							if (!CSParse_TypeFunctions.IsQualifiedNameMatch(LocalSecond.JavaTypeName, LocalFirst.JavaTypeName))
							{
								return false;
							}
						}
						else if (LocalSecond.JavaTypeName.Length > LocalFirst.JavaTypeName.Length)
						{
							if (!CSParse_TypeFunctions.IsQualifiedNameMatch(LocalFirst.JavaTypeName, LocalSecond.JavaTypeName))
							{
								return false;
							}
						}
						else
						{
							// Different names of equal length cannot be a qualified form of each
							// other, so they fail at once.
							return false;
						}
					}
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Compares two type strings split into name, generic part and array suffix, using the same
	/// rules as ParameterTypesMatch; it recurses into each generic argument, so nesting of any
	/// depth is compared.
	/// </summary>
	private bool TypeNamesMatch(string FirstType, string SecondType)
	{
		string LocalFirstName, LocalFirstGenerics, LocalFirstArrays;
		CSParse_FunctionsAndVbConversions.SplitTypeName(FirstType, out LocalFirstName, out LocalFirstGenerics, out LocalFirstArrays);
		string LocalSecondName, LocalSecondGenerics, LocalSecondArrays;
		CSParse_FunctionsAndVbConversions.SplitTypeName(SecondType, out LocalSecondName, out LocalSecondGenerics, out LocalSecondArrays);
		// Array suffixes must match exactly before anything else is checked.
		if (LocalFirstArrays != LocalSecondArrays)
		{
			return false;
		}
		if (LocalFirstGenerics != LocalSecondGenerics)
		{
			if (LocalFirstGenerics.Length == 0 || LocalSecondGenerics.Length == 0)
			{
				return false;
			}
			string LocalFirstInner = GenericArgumentRoutines.GetInnerText(LocalFirstGenerics);
			string LocalSecondInner = GenericArgumentRoutines.GetInnerText(LocalSecondGenerics);
			List<string> LocalFirstArguments = StringParsing.SplitTopLevel(LocalFirstInner, ',', false);
			List<string> LocalSecondArguments = StringParsing.SplitTopLevel(LocalSecondInner, ',', false);
			if (LocalFirstArguments.Count != LocalSecondArguments.Count)
			{
				return false;
			}
			for (int LocalIndex = 0; LocalIndex < LocalFirstArguments.Count; LocalIndex++)
			{
				if (!TypeNamesMatch(LocalFirstArguments[LocalIndex].Trim(), LocalSecondArguments[LocalIndex].Trim()))
				{
					return false;
				}
			}
		}
		if (LocalFirstName != LocalSecondName)
		{
			if (LocalFirstName.Length > LocalSecondName.Length)
			{
				if (!CSParse_TypeFunctions.IsQualifiedNameMatch(LocalSecondName, LocalFirstName))
				{
					return false;
				}
			}
			else if (LocalSecondName.Length > LocalFirstName.Length)
			{
				if (!CSParse_TypeFunctions.IsQualifiedNameMatch(LocalFirstName, LocalSecondName))
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Returns the loosely resolved type's base class reference, or null for an unknown type or one
	/// without a base class.
	/// </summary>
	public CS_TypeReference GetBaseClass(string Key, int GenericParameterCount)
	{
		CS_MigratedGeneratedObject LocalGeneratedObject = CS_MigratedGeneratedObjects_Lookup(Key, GenericParameterCount);
		if (LocalGeneratedObject != null)
		{
			return LocalGeneratedObject.BaseClass;
		}
		return null;
	}

	/// <summary>
	/// True only when the key resolves loosely and the stored type is an enum.
	/// </summary>
	public bool IsEnumType(string Key)
	{
		CS_MigratedGeneratedObject LocalGeneratedObject;
		return CS_MigratedGeneratedObjects_IsKeyInStore(Key, out LocalGeneratedObject) && LocalGeneratedObject.TypeKind == CS_TypeKind.EnumType;
	}
	/// <summary>
	/// Same test that also returns the enum's stored full name, or an empty string when the test
	/// fails.
	/// </summary>
	public bool IsEnumType(string Key, out string FullName)
	{
		CS_MigratedGeneratedObject LocalGeneratedObject;
		if (CS_MigratedGeneratedObjects_IsKeyInStore(Key, out LocalGeneratedObject) && LocalGeneratedObject.TypeKind == CS_TypeKind.EnumType)
		{
			FullName = LocalGeneratedObject.FullName;
			return true;
		}
		FullName = "";
		return false;
	}

	/// <summary>
	/// Returns the Java type name of a field or method expression, or an empty string. Java library
	/// names answer empty at once. A field is tried first unless the expression is a call other
	/// than a getter, in which case only the method lookup runs.
	/// </summary>
	public string GetExpressionTypeName(string Expression)
	{
		if (IsJavaLibraryName(Expression))
		{
			return "";
		}
		string LocalMethodTypeName;
		if (!IsNonGetterCall(Expression))
		{
			string LocalFieldTypeName = GetFieldTypeName(Expression);
			if (LocalFieldTypeName.Length > 0)
			{
				return LocalFieldTypeName;
			}
		}
		LocalMethodTypeName = GetMethodReturnTypeName(Expression);
		if (LocalMethodTypeName.Length > 0)
		{
			return LocalMethodTypeName;
		}
		return "";
	}

	/// <summary>
	/// True for names already recorded as library names, or for dotted names with a "java.lang." or
	/// "java.util." prefix and something after it; positive answers are remembered in
	/// KnownJavaLibraryNames, negative ones are recomputed.
	/// </summary>
	public bool IsJavaLibraryName(string Name)
	{
		if (KnownJavaLibraryNames.Contains(Name))
		{
			return true;
		}
		if (Name.IndexOf('.') > -1)
		{
			// The length check rejects the bare prefix itself, e.g. "java.lang." is not a library
			// name but "java.lang.Math" is.
			if (Name.Length > "java.lang.".Length && StringComparisons.StartsWithOrdinal(Name, "java.lang."))
			{
				KnownJavaLibraryNames.Add(Name);
				return true;
			}
			if (Name.Length > "java.util.".Length && StringComparisons.StartsWithOrdinal(Name, "java.util."))
			{
				KnownJavaLibraryNames.Add(Name);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Java-type version that returns the name, generic arguments and array suffix separately; all
	/// three are empty when it returns false.
	/// </summary>
	public bool TryGetExpressionType(string Expression, out string TypeName, out string GenericArguments, out string ArrayDimensions)
	{
		if (IsJavaLibraryName(Expression))
		{
			TypeName = "";
			GenericArguments = "";
			ArrayDimensions = "";
			return false;
		}
		if (!IsNonGetterCall(Expression) && TryGetFieldType(Expression, out TypeName, out GenericArguments, out ArrayDimensions))
		{
			return true;
		}
		if (TryGetMethodReturnType(Expression, out TypeName, out GenericArguments, out ArrayDimensions))
		{
			return true;
		}
		TypeName = "";
		GenericArguments = "";
		ArrayDimensions = "";
		return false;
	}

	/// <summary>
	/// Same as TryGetExpressionType but reports C# type names; the outputs are set up front so
	/// every return leaves them empty on failure.
	/// </summary>
	public bool TryGetExpressionCSharpType(string Expression, out string TypeName, out string GenericArguments, out string ArrayDimensions)
	{
		TypeName = "";
		GenericArguments = "";
		ArrayDimensions = "";
		if (IsJavaLibraryName(Expression))
		{
			TypeName = "";
			GenericArguments = "";
			ArrayDimensions = "";
			return false;
		}
		if (!IsNonGetterCall(Expression) && TryGetFieldCSharpType(Expression, out TypeName, out GenericArguments, out ArrayDimensions))
		{
			return true;
		}
		if (TryGetMethodCSharpReturnType(Expression, out TypeName, out GenericArguments, out ArrayDimensions))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True when the expression ends in a bracketed argument list whose opening bracket is not
	/// preceded by ".get" as judged by StringParsing.IsTextBefore. Such calls skip the field lookup
	/// in the expression-type methods.
	/// </summary>
	private bool IsNonGetterCall(string Expression)
	{
		if (Expression.EndsWith(')'))
		{
			// The matching opening bracket is searched backwards from the final ')', so inner
			// argument brackets are skipped; -1 means no match and the expression is then not
			// treated as a call.
			int LocalOpenIndex = BracketRoutines.FindOpeningBracket(Expression, Expression.Length - 1);
			if (LocalOpenIndex > -1 && !StringParsing.IsTextBefore(Expression, LocalOpenIndex - 1, ".get", false, true))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Linear search of the current local variables by original or new name, ignoring a leading '@'
	/// on either side; invalid names and an empty list return null. The first match wins.
	/// </summary>
	private CS_FieldInfo FindLocalVariable(string Name)
	{
		if (LocalVariables.Count > 0 && NameValidation.IsValidName(Name))
		{
			for (int LocalIndex = 0; LocalIndex < LocalVariables.Count; LocalIndex++)
			{
				if (LocalVariables[LocalIndex].Name.TrimStart('@') == Name.TrimStart('@') || LocalVariables[LocalIndex].NewName.TrimStart('@') == Name.TrimStart('@'))
				{
					return LocalVariables[LocalIndex];
				}
			}
		}
		return null;
	}

	public bool IsLocalVariable(string Name)
	{
		if (FindLocalVariable(Name) != null)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True only for a known local whose declared type has an array suffix.
	/// </summary>
	public bool IsLocalArrayVariable(string Name)
	{
		CS_FieldInfo LocalVariable = FindLocalVariable(Name);
		return LocalVariable != null && LocalVariable.TypeInfo.ArrayDimensions.Length > 0;
	}

	/// <summary>
	/// True when a local with this original name exists and has not been given a new name.
	/// </summary>
	public bool IsUnrenamedLocalVariable(string Name)
	{
		if (LocalVariables.Count > 0 && NameValidation.IsValidName(Name))
		{
			for (int LocalIndex = 0; LocalIndex < LocalVariables.Count; LocalIndex++)
			{
				if (LocalVariables[LocalIndex].NewName.Length == 0 && LocalVariables[LocalIndex].Name.TrimStart('@') == Name.TrimStart('@'))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// True when some local has been renamed to this name; an empty argument fails the name check
	/// first.
	/// </summary>
	public bool IsRenamedLocalVariable(string NewName)
	{
		if (LocalVariables.Count > 0 && NameValidation.IsValidName(NewName))
		{
			for (int LocalIndex = 0; LocalIndex < LocalVariables.Count; LocalIndex++)
			{
				if (LocalVariables[LocalIndex].NewName.TrimStart('@') == NewName.TrimStart('@'))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// True when another local, under a different original name, already uses NewName. The original
	/// name is compared too, so a variable's own rename does not count as a clash.
	/// </summary>
	public bool IsLocalNewNameUsedByOther(string Name, string NewName)
	{
		if (LocalVariables.Count > 0 && NameValidation.IsValidName(NewName))
		{
			for (int LocalIndex = 0; LocalIndex < LocalVariables.Count; LocalIndex++)
			{
				if (LocalVariables[LocalIndex].NewName.TrimStart('@') == NewName.TrimStart('@') && LocalVariables[LocalIndex].Name.TrimStart('@') != Name.TrimStart('@'))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Looks up a field of the current class by original or new name, stripping one leading "this."
	/// or "super." first. Both hits and misses are cached under the raw name unless
	/// SuppressLookupCache is set; because the key omits the class, a cached answer is returned for
	/// any class until ClearLookupCaches runs.
	/// </summary>
	public CS_FieldInfo FindField(string Name)
	{
		CS_FieldInfo LocalCachedField;
		if (!CS_ConversionState.Current.SuppressLookupCache && FieldLookupCache.TryGetValue(Name, out LocalCachedField))
		{
			return LocalCachedField;
		}
		if (ClassFields.Count > 0 && NameValidation.IsValidName(Name))
		{
			string LocalClassName = CS_ConversionState.Current.CurrentClassFullName;
			List<CS_FieldInfo> LocalFields;
			if (ClassFields.TryGetValue(LocalClassName, out LocalFields))
			{
				string LocalName;
				// Example: "this.count" is searched as "count". A "super." prefix is stripped the
				// same way, but only the current class's fields are searched here.
				if (StringComparisons.StartsWithOrdinal(Name, JavaKeywords.This + "."))
				{
					LocalName = Name.Substring(JavaKeywords.This.Length + 1);
				}
				else if (StringComparisons.StartsWithOrdinal(Name, JavaKeywords.Super + "."))
				{
					LocalName = Name.Substring(JavaKeywords.Super.Length + 1);
				}
				else
				{
					LocalName = Name;
				}
				for (int LocalIndex = 0; LocalIndex < LocalFields.Count; LocalIndex++)
				{
					if (LocalFields[LocalIndex].Name.TrimStart('@') == LocalName.TrimStart('@') || LocalFields[LocalIndex].NewName.TrimStart('@') == LocalName.TrimStart('@'))
					{
						if (!CS_ConversionState.Current.SuppressLookupCache)
						{
							FieldLookupCache.TryAdd(Name, LocalFields[LocalIndex]);
						}
						return LocalFields[LocalIndex];
					}
				}
			}
		}
		// A miss is cached as null, so later calls for the same name skip the search even if
		// fields are added afterwards.
		if (!CS_ConversionState.Current.SuppressLookupCache)
		{
			FieldLookupCache.TryAdd(Name, null);
		}
		return null;
	}

	/// <summary>
	/// The IsField overloads all go through FindField and therefore share its cache.
	/// </summary>
	public bool IsField(string Name, out bool IsStatic)
	{
		CS_FieldInfo LocalField = FindField(Name);
		if (LocalField != null)
		{
			IsStatic = LocalField.IsStatic;
			return true;
		}
		IsStatic = false;
		return false;
	}
	public bool IsField(string Name)
	{
		if (FindField(Name) != null)
		{
			return true;
		}
		return false;
	}
	public bool IsField(string Name, out CS_FieldInfo Field)
	{
		Field = FindField(Name);
		if (Field != null)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Searches only the current class's fields for one whose new name equals NewName, ignoring a
	/// leading '@'.
	/// </summary>
	public bool IsRenamedField(string NewName)
	{
		if (ClassFields.Count > 0 && NameValidation.IsValidName(NewName))
		{
			string LocalClassName = CS_ConversionState.Current.CurrentClassFullName;
			List<CS_FieldInfo> LocalFields;
			if (ClassFields.TryGetValue(LocalClassName, out LocalFields))
			{
				for (int LocalIndex = 0; LocalIndex < LocalFields.Count; LocalIndex++)
				{
					if (LocalFields[LocalIndex].NewName.TrimStart('@') == NewName.TrimStart('@'))
					{
						return true;
					}
				}
			}
		}
		return false;
	}
	public bool IsRenamedField(string NewName, out CS_FieldInfo Field)
	{
		if (ClassFields.Count > 0 && NameValidation.IsValidName(NewName))
		{
			string LocalClassName = CS_ConversionState.Current.CurrentClassFullName;
			List<CS_FieldInfo> LocalFields;
			if (ClassFields.TryGetValue(LocalClassName, out LocalFields))
			{
				for (int LocalIndex = 0; LocalIndex < LocalFields.Count; LocalIndex++)
				{
					if (LocalFields[LocalIndex].NewName.TrimStart('@') == NewName.TrimStart('@'))
					{
						Field = LocalFields[LocalIndex];
						return true;
					}
				}
			}
		}
		Field = null;
		return false;
	}

	/// <summary>
	/// Looks for an unrenamed field with this original name in the current class, or in a nested
	/// class when InnerClassName is given.
	/// </summary>
	public bool IsUnrenamedField(string Name, string InnerClassName)
	{
		if (ClassFields.Count > 0 && NameValidation.IsValidName(Name))
		{
			string LocalClassName = CS_ConversionState.Current.CurrentClassFullName;
			// The nested class name is appended with a dot, e.g. current "pkg.Outer" and inner
			// "Inner" give "pkg.Outer.Inner"; with no current class the inner name is used alone.
			if (InnerClassName.Length > 0)
			{
				if (LocalClassName.Length > 0)
				{
					LocalClassName = LocalClassName + "." + InnerClassName;
				}
				else
				{
					LocalClassName = InnerClassName;
				}
			}
			List<CS_FieldInfo> LocalFields;
			if (ClassFields.TryGetValue(LocalClassName, out LocalFields))
			{
				for (int LocalIndex = 0; LocalIndex < LocalFields.Count; LocalIndex++)
				{
					if (LocalFields[LocalIndex].NewName.Length == 0 && LocalFields[LocalIndex].Name.TrimStart('@') == Name.TrimStart('@'))
					{
						return true;
					}
				}
			}
		}
		return false;
	}
	public bool IsUnrenamedField(string Name)
	{
		if (ClassFields.Count > 0 && NameValidation.IsValidName(Name))
		{
			string LocalClassName = CS_ConversionState.Current.CurrentClassFullName;
			List<CS_FieldInfo> LocalFields;
			if (ClassFields.TryGetValue(LocalClassName, out LocalFields))
			{
				for (int LocalIndex = 0; LocalIndex < LocalFields.Count; LocalIndex++)
				{
					if (LocalFields[LocalIndex].NewName.Length == 0 && LocalFields[LocalIndex].Name.TrimStart('@') == Name.TrimStart('@'))
					{
						return true;
					}
				}
			}
		}
		return false;
	}
	public bool IsUnrenamedField(string Name, string InnerClassName, out CS_FieldInfo Field)
	{
		if (ClassFields.Count > 0 && NameValidation.IsValidName(Name))
		{
			string LocalClassName = CS_ConversionState.Current.CurrentClassFullName;
			if (InnerClassName.Length > 0)
			{
				if (LocalClassName.Length > 0)
				{
					LocalClassName = LocalClassName + "." + InnerClassName;
				}
				else
				{
					LocalClassName = InnerClassName;
				}
			}
			List<CS_FieldInfo> LocalFields;
			if (ClassFields.TryGetValue(LocalClassName, out LocalFields))
			{
				for (int LocalIndex = 0; LocalIndex < LocalFields.Count; LocalIndex++)
				{
					if (LocalFields[LocalIndex].NewName.Length == 0 && LocalFields[LocalIndex].Name.TrimStart('@') == Name.TrimStart('@'))
					{
						Field = LocalFields[LocalIndex];
						return true;
					}
				}
			}
		}
		Field = null;
		return false;
	}

	/// <summary>
	/// Unlike most field queries this one takes the class explicitly and checks only static fields'
	/// new names.
	/// </summary>
	public bool IsStaticFieldNewName(string ClassName, string NewName)
	{
		List<CS_FieldInfo> LocalFields;
		if (ClassFields.Count > 0 && NameValidation.IsValidName(NewName) && ClassFields.TryGetValue(ClassName, out LocalFields))
		{
			for (int LocalIndex = 0; LocalIndex < LocalFields.Count; LocalIndex++)
			{
				if (LocalFields[LocalIndex].IsStatic && LocalFields[LocalIndex].NewName.TrimStart('@') == NewName.TrimStart('@'))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Wrapper over FindAccessibleField that searches every class listed as accessible, not only
	/// the current one.
	/// </summary>
	public bool IsAccessibleField(string Name)
	{
		if (FindAccessibleField(Name) != null)
		{
			return true;
		}
		return false;
	}

	private CS_FieldInfo FindAccessibleField(string Name)
	{
		if (ClassFields.Count > 0 && NameValidation.IsValidName(Name))
		{
			// Classes are searched in the order AccessibleClassNames yields them, and the first
			// matching field wins; this search is not cached.
			foreach (string LocalClassName in CS_ConversionState.Current.AccessibleClassNames)
			{
				List<CS_FieldInfo> LocalFields;
				if (ClassFields.TryGetValue(LocalClassName, out LocalFields))
				{
					for (int LocalIndex = 0; LocalIndex < LocalFields.Count; LocalIndex++)
					{
						if (LocalFields[LocalIndex].Name.TrimStart('@') == Name.TrimStart('@') || LocalFields[LocalIndex].NewName.TrimStart('@') == Name.TrimStart('@'))
						{
							return LocalFields[LocalIndex];
						}
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Finds the current class's method whose stored signature equals the trimmed current method
	/// signature. Methods with an empty signature never match, and null is returned when no class
	/// or method is current.
	/// </summary>
	public CS_MethodInfo CurrentMethod
	{
		get
		{
			if (ClassMethods.Count > 0)
			{
				string LocalClassName = CS_ConversionState.Current.CurrentClassFullName;
				List<CS_MethodInfo> LocalMethods;
				if (ClassMethods.TryGetValue(LocalClassName, out LocalMethods))
				{
					for (int LocalIndex = 0; LocalIndex < LocalMethods.Count; LocalIndex++)
					{
						if (LocalMethods[LocalIndex].Signature.Length > 0 && LocalMethods[LocalIndex].Signature == CurrentMethodContext.CurrentMethodSignature.Trim())
						{
							return LocalMethods[LocalIndex];
						}
					}
				}
			}
			return null;
		}
	}

	/// <summary>
	/// Returns the current method's new name; false both when there is no current method and when
	/// it has not been renamed, NewName being empty in either case.
	/// </summary>
	public bool TryGetCurrentMethodNewName(out string NewName)
	{
		CS_MethodInfo LocalMethod = CurrentMethod;
		if (LocalMethod != null)
		{
			NewName = LocalMethod.NewName;
			return NewName.Length > 0;
		}
		NewName = "";
		return false;
	}
	/// <summary>
	/// Also returns the recorded rename reason; on failure the reason is None.
	/// </summary>
	public bool TryGetCurrentMethodNewName(out string NewName, out CS_RenameReason RenameReason)
	{
		CS_MethodInfo LocalMethod = CurrentMethod;
		if (LocalMethod != null && LocalMethod.NewName.Length > 0)
		{
			NewName = LocalMethod.NewName;
			RenameReason = LocalMethod.RenameReason;
			return true;
		}
		NewName = "";
		RenameReason = CS_RenameReason.None;
		return false;
	}

	/// <summary>
	/// Uses FindField, and therefore its cache and its this./super. stripping, to report a field's
	/// new name and rename reason.
	/// </summary>
	public bool TryGetFieldNewName(string Name, out string NewName, out CS_RenameReason RenameReason)
	{
		CS_FieldInfo LocalField = FindField(Name);
		if (LocalField != null)
		{
			RenameReason = LocalField.RenameReason;
			NewName = LocalField.NewName;
			return NewName.Length > 0;
		}
		RenameReason = CS_RenameReason.None;
		NewName = "";
		return false;
	}

	/// <summary>
	/// True when a static method of the named class has been renamed to NewName.
	/// </summary>
	public bool IsStaticMethodNewName(string ClassName, string NewName)
	{
		List<CS_MethodInfo> LocalMethods;
		if (ClassMethods.Count > 0 && NameValidation.IsValidName(NewName) && ClassMethods.TryGetValue(ClassName, out LocalMethods))
		{
			for (int LocalIndex = 0; LocalIndex < LocalMethods.Count; LocalIndex++)
			{
				if (LocalMethods[LocalIndex].Declaration.IsStatic && LocalMethods[LocalIndex].NewName.TrimStart('@') == NewName.TrimStart('@'))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Counts the current class's methods whose declared or new name equals Name, ignoring a
	/// leading '@'; constructors are not excluded, so overloads and constructors sharing the name
	/// all count.
	/// </summary>
	public int CountMethods(string Name)
	{
		if (ClassMethods.Count == 0)
		{
			return 0;
		}
		string LocalClassName = CS_ConversionState.Current.CurrentClassFullName;
		int LocalCount = 0;
		List<CS_MethodInfo> LocalMethods;
		if (ClassMethods.TryGetValue(LocalClassName, out LocalMethods))
		{
			for (int LocalIndex = 0; LocalIndex < LocalMethods.Count; LocalIndex++)
			{
				if (LocalMethods[LocalIndex].Declaration.Name.TrimStart('@') == Name.TrimStart('@') || LocalMethods[LocalIndex].NewName.TrimStart('@') == Name.TrimStart('@'))
				{
					LocalCount++;
				}
			}
		}
		return LocalCount;
	}

	/// <summary>
	/// Method counterpart of FindField: strips one this. or super. prefix, skips constructors,
	/// returns the first method matching by declared or new name, and caches hits and misses under
	/// the raw name unless SuppressLookupCache is set.
	/// </summary>
	public CS_MethodInfo FindMethod(string Name)
	{
		CS_MethodInfo LocalCachedMethod;
		if (!CS_ConversionState.Current.SuppressLookupCache && MethodLookupCache.TryGetValue(Name, out LocalCachedMethod))
		{
			return LocalCachedMethod;
		}
		if (ClassMethods.Count > 0 && NameValidation.IsValidName(Name))
		{
			string LocalClassName = CS_ConversionState.Current.CurrentClassFullName;
			List<CS_MethodInfo> LocalMethods;
			if (ClassMethods.TryGetValue(LocalClassName, out LocalMethods))
			{
				string LocalName;
				if (StringComparisons.StartsWithOrdinal(Name, JavaKeywords.This + "."))
				{
					LocalName = Name.Substring(JavaKeywords.This.Length + 1);
				}
				else if (StringComparisons.StartsWithOrdinal(Name, JavaKeywords.Super + "."))
				{
					LocalName = Name.Substring(JavaKeywords.Super.Length + 1);
				}
				else
				{
					LocalName = Name;
				}
				for (int LocalIndex = 0; LocalIndex < LocalMethods.Count; LocalIndex++)
				{
					// Constructors are excluded so a class name used as a method name does not
					// resolve to a constructor.
					if (!LocalMethods[LocalIndex].Declaration.IsConstructor)
					{
						if (LocalMethods[LocalIndex].Declaration.Name.TrimStart('@') == LocalName.TrimStart('@') || LocalMethods[LocalIndex].NewName.TrimStart('@') == LocalName.TrimStart('@'))
						{
							if (!CS_ConversionState.Current.SuppressLookupCache)
							{
								MethodLookupCache.TryAdd(Name, LocalMethods[LocalIndex]);
							}
							return LocalMethods[LocalIndex];
						}
					}
				}
			}
		}
		if (!CS_ConversionState.Current.SuppressLookupCache)
		{
			MethodLookupCache.TryAdd(Name, null);
		}
		return null;
	}

	public bool IsMethod(string Name)
	{
		if (FindMethod(Name) != null)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True when a property accessor of the current class exposes this property name; the
	/// this./super. stripping matches FindMethod, but nothing is cached.
	/// </summary>
	public bool IsPropertyMethod(string Name)
	{
		if (ClassMethods.Count > 0 && NameValidation.IsValidName(Name))
		{
			string LocalClassName = CS_ConversionState.Current.CurrentClassFullName;
			List<CS_MethodInfo> LocalMethods;
			if (ClassMethods.TryGetValue(LocalClassName, out LocalMethods))
			{
				string LocalName;
				if (StringComparisons.StartsWithOrdinal(Name, JavaKeywords.This + "."))
				{
					LocalName = Name.Substring(JavaKeywords.This.Length + 1);
				}
				else if (StringComparisons.StartsWithOrdinal(Name, JavaKeywords.Super + "."))
				{
					LocalName = Name.Substring(JavaKeywords.Super.Length + 1);
				}
				else
				{
					LocalName = Name;
				}
				for (int LocalIndex = 0; LocalIndex < LocalMethods.Count; LocalIndex++)
				{
					if (LocalMethods[LocalIndex].IsPropertyAccessor && LocalMethods[LocalIndex].PropertyName.TrimStart('@') == LocalName.TrimStart('@'))
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Method counterpart of IsUnrenamedField, including the optional nested class name.
	/// </summary>
	public bool IsUnrenamedMethod(string Name, string InnerClassName)
	{
		if (ClassMethods.Count > 0 && NameValidation.IsValidName(Name))
		{
			string LocalClassName = CS_ConversionState.Current.CurrentClassFullName;
			if (InnerClassName.Length > 0)
			{
				if (LocalClassName.Length > 0)
				{
					LocalClassName = LocalClassName + "." + InnerClassName;
				}
				else
				{
					LocalClassName = InnerClassName;
				}
			}
			List<CS_MethodInfo> LocalMethods;
			if (ClassMethods.TryGetValue(LocalClassName, out LocalMethods))
			{
				for (int LocalIndex = 0; LocalIndex < LocalMethods.Count; LocalIndex++)
				{
					if (LocalMethods[LocalIndex].NewName.Length == 0 && LocalMethods[LocalIndex].Declaration.Name.TrimStart('@') == Name.TrimStart('@'))
					{
						return true;
					}
				}
			}
		}
		return false;
	}
	public bool IsUnrenamedMethod(string Name, string InnerClassName, out CS_MethodInfo Method)
	{
		if (ClassMethods.Count > 0 && NameValidation.IsValidName(Name))
		{
			string LocalClassName = CS_ConversionState.Current.CurrentClassFullName;
			if (InnerClassName.Length > 0)
			{
				if (LocalClassName.Length > 0)
				{
					LocalClassName = LocalClassName + "." + InnerClassName;
				}
				else
				{
					LocalClassName = InnerClassName;
				}
			}
			List<CS_MethodInfo> LocalMethods;
			if (ClassMethods.TryGetValue(LocalClassName, out LocalMethods))
			{
				for (int LocalIndex = 0; LocalIndex < LocalMethods.Count; LocalIndex++)
				{
					if (LocalMethods[LocalIndex].NewName.Length == 0 && LocalMethods[LocalIndex].Declaration.Name.TrimStart('@') == Name.TrimStart('@'))
					{
						Method = LocalMethods[LocalIndex];
						return true;
					}
				}
			}
		}
		Method = null;
		return false;
	}

	/// <summary>
	/// True when a method of the current class has been renamed to NewName.
	/// </summary>
	public bool IsRenamedMethod(string NewName)
	{
		if (ClassMethods.Count > 0 && NameValidation.IsValidName(NewName))
		{
			string LocalClassName = CS_ConversionState.Current.CurrentClassFullName;
			List<CS_MethodInfo> LocalMethods;
			if (ClassMethods.TryGetValue(LocalClassName, out LocalMethods))
			{
				for (int LocalIndex = 0; LocalIndex < LocalMethods.Count; LocalIndex++)
				{
					if (LocalMethods[LocalIndex].NewName.TrimStart('@') == NewName.TrimStart('@'))
					{
						return true;
					}
				}
			}
		}
		return false;
	}
	public bool IsRenamedMethod(string NewName, out CS_MethodInfo Method)
	{
		if (ClassMethods.Count > 0 && NameValidation.IsValidName(NewName))
		{
			string LocalClassName = CS_ConversionState.Current.CurrentClassFullName;
			List<CS_MethodInfo> LocalMethods;
			if (ClassMethods.TryGetValue(LocalClassName, out LocalMethods))
			{
				for (int LocalIndex = 0; LocalIndex < LocalMethods.Count; LocalIndex++)
				{
					if (LocalMethods[LocalIndex].NewName.TrimStart('@') == NewName.TrimStart('@'))
					{
						Method = LocalMethods[LocalIndex];
						return true;
					}
				}
			}
		}
		Method = null;
		return false;
	}

	public bool IsAccessibleMethod(string Name)
	{
		if (FindAccessibleMethod(Name) != null)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Searches every accessible class in order for a non-constructor method by declared or new
	/// name; the first match wins and nothing is cached.
	/// </summary>
	private CS_MethodInfo FindAccessibleMethod(string Name)
	{
		if (ClassMethods.Count > 0 && NameValidation.IsValidName(Name))
		{
			foreach (string LocalClassName in CS_ConversionState.Current.AccessibleClassNames)
			{
				List<CS_MethodInfo> LocalMethods;
				if (ClassMethods.TryGetValue(LocalClassName, out LocalMethods))
				{
					for (int LocalIndex = 0; LocalIndex < LocalMethods.Count; LocalIndex++)
					{
						if (!LocalMethods[LocalIndex].Declaration.IsConstructor)
						{
							if (LocalMethods[LocalIndex].Declaration.Name.TrimStart('@') == Name.TrimStart('@') || LocalMethods[LocalIndex].NewName.TrimStart('@') == Name.TrimStart('@'))
							{
								return LocalMethods[LocalIndex];
							}
						}
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the stored method list of the named class, or null when the class is unknown.
	/// </summary>
	public IReadOnlyList<CS_MethodInfo> GetMethods(string ClassName)
	{
		List<CS_MethodInfo> LocalMethods;
		if (ClassMethods.Count > 0 && ClassMethods.TryGetValue(ClassName, out LocalMethods))
		{
			return LocalMethods;
		}
		return null;
	}

	public IReadOnlyList<CS_FieldInfo> GetFields(string ClassName)
	{
		List<CS_FieldInfo> LocalFields;
		if (ClassFields.Count > 0 && ClassFields.TryGetValue(ClassName, out LocalFields))
		{
			return LocalFields;
		}
		return null;
	}

	/// <summary>
	/// Returns the original names of non-static, non-hidden fields. The list is created only when a
	/// match is found, so null means either an unknown class or no such field.
	/// </summary>
	public IReadOnlyList<string> GetInstanceFieldNames(string ClassName)
	{
		List<CS_FieldInfo> LocalFields;
		if (ClassFields.Count > 0 && ClassFields.TryGetValue(ClassName, out LocalFields))
		{
			List<string> LocalResult = null;
			for (int LocalIndex = 0; LocalIndex < LocalFields.Count; LocalIndex++)
			{
				if (!LocalFields[LocalIndex].IsStatic && !LocalFields[LocalIndex].IsHidden)
				{
					if (LocalResult == null)
					{
						LocalResult = new List<string>();
					}
					LocalResult.Add(LocalFields[LocalIndex].Name);
				}
			}
			return LocalResult;
		}
		return null;
	}

	/// <summary>
	/// Same as GetInstanceFieldNames but for static, non-hidden fields; null also covers the
	/// no-match case.
	/// </summary>
	public IReadOnlyList<string> GetStaticFieldNames(string ClassName)
	{
		List<CS_FieldInfo> LocalFields;
		if (ClassFields.Count > 0 && ClassFields.TryGetValue(ClassName, out LocalFields))
		{
			List<string> LocalResult = null;
			for (int LocalIndex = 0; LocalIndex < LocalFields.Count; LocalIndex++)
			{
				if (LocalFields[LocalIndex].IsStatic && !LocalFields[LocalIndex].IsHidden)
				{
					if (LocalResult == null)
					{
						LocalResult = new List<string>();
					}
					LocalResult.Add(LocalFields[LocalIndex].Name);
				}
			}
			return LocalResult;
		}
		return null;
	}

	/// <summary>
	/// Returns declared names of non-constructor, virtual, non-static methods; null when the class
	/// is unknown or has none.
	/// </summary>
	public IReadOnlyList<string> GetVirtualMethodNames(string ClassName)
	{
		List<CS_MethodInfo> LocalMethods;
		if (ClassMethods.Count > 0 && ClassMethods.TryGetValue(ClassName, out LocalMethods))
		{
			List<string> LocalResult = null;
			for (int LocalIndex = 0; LocalIndex < LocalMethods.Count; LocalIndex++)
			{
				if (!LocalMethods[LocalIndex].Declaration.IsConstructor && LocalMethods[LocalIndex].Declaration.IsVirtual && !LocalMethods[LocalIndex].Declaration.IsStatic)
				{
					if (LocalResult == null)
					{
						LocalResult = new List<string>();
					}
					LocalResult.Add(LocalMethods[LocalIndex].Declaration.Name);
				}
			}
			return LocalResult;
		}
		return null;
	}

	/// <summary>
	/// True only when the expression names a field or local directly, not an element of it or its
	/// length.
	/// </summary>
	public bool IsFieldReference(string Expression)
	{
		CS_FieldInfo LocalField;
		bool LocalIsElementAccess, LocalIsLengthAccess;
		LocalField = FindFieldReference(Expression, out LocalIsElementAccess, out LocalIsLengthAccess);
		if (LocalIsElementAccess | LocalIsLengthAccess)
		{
			return false;
		}
		if (LocalField != null)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Resolves with argument checking and rejects element and length accesses, so only a direct
	/// reference to a virtual method answers true.
	/// </summary>
	public bool IsVirtualMethodReference(string Expression)
	{
		CS_MethodInfo LocalMethod;
		bool LocalIsElementAccess, LocalIsLengthAccess;
		LocalMethod = FindMethodReference(Expression, true, out LocalIsElementAccess, out LocalIsLengthAccess);
		if (LocalIsElementAccess | LocalIsLengthAccess)
		{
			return false;
		}
		if (LocalMethod != null && LocalMethod.Declaration.IsVirtual)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the Java generic argument at ArgumentIndex from the field type, or else from the
	/// method return type, of the expression. An empty expression or an unresolved one gives an
	/// empty string.
	/// </summary>
	public string GetGenericArgument(string Expression, int ArgumentIndex)
	{
		if (Expression.Length == 0)
		{
			return "";
		}
		string LocalTypeName, LocalGenericArguments, LocalArrayDimensions;
		if (TryGetFieldType(Expression, out LocalTypeName, out LocalGenericArguments, out LocalArrayDimensions) || TryGetMethodReturnType(Expression, out LocalTypeName, out LocalGenericArguments, out LocalArrayDimensions))
		{
			return GenericArgumentRoutines.GetArgument(LocalGenericArguments, ArgumentIndex);
		}
		return "";
	}

	/// <summary>
	/// C# variant; Java library names are rejected here before either lookup runs.
	/// </summary>
	public string GetCSharpGenericArgument(string Expression, int ArgumentIndex)
	{
		if (Expression.Length == 0)
		{
			return "";
		}
		if (IsJavaLibraryName(Expression))
		{
			return "";
		}
		string LocalTypeName, LocalGenericArguments, LocalArrayDimensions;
		if (TryGetFieldCSharpType(Expression, out LocalTypeName, out LocalGenericArguments, out LocalArrayDimensions) || TryGetMethodCSharpReturnType(Expression, out LocalTypeName, out LocalGenericArguments, out LocalArrayDimensions))
		{
			return GenericArgumentRoutines.GetArgument(LocalGenericArguments, ArgumentIndex);
		}
		return "";
	}

	/// <summary>
	/// Returns the whole Java generic argument text of the field or method type, or empty when
	/// neither resolves.
	/// </summary>
	public string GetGenericArguments(string Expression)
	{
		if (Expression.Length == 0)
		{
			return "";
		}
		string LocalTypeName, LocalGenericArguments, LocalArrayDimensions;
		if (TryGetFieldType(Expression, out LocalTypeName, out LocalGenericArguments, out LocalArrayDimensions) || TryGetMethodReturnType(Expression, out LocalTypeName, out LocalGenericArguments, out LocalArrayDimensions))
		{
			return LocalGenericArguments;
		}
		return "";
	}

	/// <summary>
	/// Finds the method with argument checking and, when it has a return type, reports that type in
	/// Java spelling. Element and length accesses go through ResolveElementType, other cases
	/// through ResolveType; when resolution fails the declared type is used unchanged. Void or
	/// unknown methods return false with empty outputs.
	/// </summary>
	public bool TryGetMethodReturnType(string Expression, out string TypeName, out string GenericArguments, out string ArrayDimensions)
	{
		TypeName = "";
		GenericArguments = "";
		ArrayDimensions = "";
		CS_MethodInfo LocalMethod;
		bool LocalIsElementAccess, LocalIsLengthAccess;
		LocalMethod = FindMethodReference(Expression, true, out LocalIsElementAccess, out LocalIsLengthAccess);
		if (LocalMethod != null && LocalMethod.HasReturnType)
		{
			// Both flags route here, with IsLengthAccess passed so the resolver can tell a length
			// read from an element read.
			if (LocalIsElementAccess | LocalIsLengthAccess)
			{
				string LocalTypeName, LocalGenericArguments, LocalArrayDimensions;
				if (TypeResolution.ResolveElementType(LocalMethod.TypeInfo, Expression, LocalIsLengthAccess, out LocalTypeName, out LocalGenericArguments, out LocalArrayDimensions, false))
				{
					TypeName = LocalTypeName;
					GenericArguments = LocalGenericArguments;
					ArrayDimensions = LocalArrayDimensions;
				}
				else
				{
					// Fallback keeps the declared return type as it is, without any element or
					// length adjustment.
					TypeName = LocalMethod.TypeInfo.JavaTypeName;
					GenericArguments = LocalMethod.TypeInfo.JavaGenericArguments;
					ArrayDimensions = LocalMethod.TypeInfo.ArrayDimensions;
				}
			}
			else
			{
				string LocalTypeName, LocalGenericArguments, LocalArrayDimensions;
				if (TypeResolution.ResolveType(LocalMethod.TypeInfo, Expression, out LocalTypeName, out LocalGenericArguments, out LocalArrayDimensions, false))
				{
					TypeName = LocalTypeName;
					GenericArguments = LocalGenericArguments;
					ArrayDimensions = LocalArrayDimensions;
				}
				else
				{
					TypeName = LocalMethod.TypeInfo.JavaTypeName;
					GenericArguments = LocalMethod.TypeInfo.JavaGenericArguments;
					ArrayDimensions = LocalMethod.TypeInfo.ArrayDimensions;
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// C# variant of TryGetMethodReturnType: the resolvers get true as their last argument and the
	/// fallback uses the C# names.
	/// </summary>
	public bool TryGetMethodCSharpReturnType(string Expression, out string TypeName, out string GenericArguments, out string ArrayDimensions)
	{
		TypeName = "";
		GenericArguments = "";
		ArrayDimensions = "";
		CS_MethodInfo LocalMethod;
		bool LocalIsElementAccess, LocalIsLengthAccess;
		LocalMethod = FindMethodReference(Expression, true, out LocalIsElementAccess, out LocalIsLengthAccess);
		if (LocalMethod != null && LocalMethod.HasReturnType)
		{
			if (LocalIsElementAccess | LocalIsLengthAccess)
			{
				string LocalTypeName, LocalGenericArguments, LocalArrayDimensions;
				if (TypeResolution.ResolveElementType(LocalMethod.TypeInfo, Expression, LocalIsLengthAccess, out LocalTypeName, out LocalGenericArguments, out LocalArrayDimensions, true))
				{
					TypeName = LocalTypeName;
					GenericArguments = LocalGenericArguments;
					ArrayDimensions = LocalArrayDimensions;
				}
				else
				{
					TypeName = LocalMethod.TypeInfo.CSharpTypeName;
					GenericArguments = LocalMethod.TypeInfo.CSharpGenericArguments;
					ArrayDimensions = LocalMethod.TypeInfo.ArrayDimensions;
				}
			}
			else
			{
				string LocalTypeName, LocalGenericArguments, LocalArrayDimensions;
				if (TypeResolution.ResolveType(LocalMethod.TypeInfo, Expression, out LocalTypeName, out LocalGenericArguments, out LocalArrayDimensions, true))
				{
					TypeName = LocalTypeName;
					GenericArguments = LocalGenericArguments;
					ArrayDimensions = LocalArrayDimensions;
				}
				else
				{
					TypeName = LocalMethod.TypeInfo.CSharpTypeName;
					GenericArguments = LocalMethod.TypeInfo.CSharpGenericArguments;
					ArrayDimensions = LocalMethod.TypeInfo.ArrayDimensions;
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Field and local counterpart of TryGetMethodReturnType in Java spelling. It returns true
	/// whenever the field is found, even when resolution falls back to the declared type.
	/// </summary>
	public bool TryGetFieldType(string Expression, out string TypeName, out string GenericArguments, out string ArrayDimensions)
	{
		TypeName = "";
		GenericArguments = "";
		ArrayDimensions = "";
		CS_FieldInfo LocalField;
		bool LocalIsElementAccess, LocalIsLengthAccess;
		LocalField = FindFieldReference(Expression, out LocalIsElementAccess, out LocalIsLengthAccess);
		if (LocalField != null)
		{
			if (LocalIsElementAccess | LocalIsLengthAccess)
			{
				string LocalTypeName, LocalGenericArguments, LocalArrayDimensions;
				if (TypeResolution.ResolveElementType(LocalField.TypeInfo, Expression, LocalIsLengthAccess, out LocalTypeName, out LocalGenericArguments, out LocalArrayDimensions, false))
				{
					TypeName = LocalTypeName;
					GenericArguments = LocalGenericArguments;
					ArrayDimensions = LocalArrayDimensions;
				}
				else
				{
					TypeName = LocalField.TypeInfo.JavaTypeName;
					GenericArguments = LocalField.TypeInfo.JavaGenericArguments;
					ArrayDimensions = LocalField.TypeInfo.ArrayDimensions;
					// On fallback, indexing a non-array String is reported as a char, e.g. a
					// String field s used as s[0].
					AdjustStringElementType(ref TypeName, ArrayDimensions, Expression, LocalIsElementAccess, false);
				}
			}
			else
			{
				string LocalTypeName, LocalGenericArguments, LocalArrayDimensions;
				if (TypeResolution.ResolveType(LocalField.TypeInfo, Expression, out LocalTypeName, out LocalGenericArguments, out LocalArrayDimensions, false))
				{
					TypeName = LocalTypeName;
					GenericArguments = LocalGenericArguments;
					ArrayDimensions = LocalArrayDimensions;
				}
				else
				{
					TypeName = LocalField.TypeInfo.JavaTypeName;
					GenericArguments = LocalField.TypeInfo.JavaGenericArguments;
					ArrayDimensions = LocalField.TypeInfo.ArrayDimensions;
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// C# variant of TryGetFieldType, using the C# names and passing true to the resolvers and to
	/// AdjustStringElementType.
	/// </summary>
	public bool TryGetFieldCSharpType(string Expression, out string TypeName, out string GenericArguments, out string ArrayDimensions)
	{
		TypeName = "";
		GenericArguments = "";
		ArrayDimensions = "";
		CS_FieldInfo LocalField;
		bool LocalIsElementAccess, LocalIsLengthAccess;
		LocalField = FindFieldReference(Expression, out LocalIsElementAccess, out LocalIsLengthAccess);
		if (LocalField != null)
		{
			if (LocalIsElementAccess | LocalIsLengthAccess)
			{
				string LocalTypeName, LocalGenericArguments, LocalArrayDimensions;
				if (TypeResolution.ResolveElementType(LocalField.TypeInfo, Expression, LocalIsLengthAccess, out LocalTypeName, out LocalGenericArguments, out LocalArrayDimensions, true))
				{
					TypeName = LocalTypeName;
					GenericArguments = LocalGenericArguments;
					ArrayDimensions = LocalArrayDimensions;
				}
				else
				{
					TypeName = LocalField.TypeInfo.CSharpTypeName;
					GenericArguments = LocalField.TypeInfo.CSharpGenericArguments;
					ArrayDimensions = LocalField.TypeInfo.ArrayDimensions;
					AdjustStringElementType(ref TypeName, ArrayDimensions, Expression, LocalIsElementAccess, true);
				}
			}
			else
			{
				string LocalTypeName, LocalGenericArguments, LocalArrayDimensions;
				if (TypeResolution.ResolveType(LocalField.TypeInfo, Expression, out LocalTypeName, out LocalGenericArguments, out LocalArrayDimensions, true))
				{
					TypeName = LocalTypeName;
					GenericArguments = LocalGenericArguments;
					ArrayDimensions = LocalArrayDimensions;
				}
				else
				{
					TypeName = LocalField.TypeInfo.CSharpTypeName;
					GenericArguments = LocalField.TypeInfo.CSharpGenericArguments;
					ArrayDimensions = LocalField.TypeInfo.ArrayDimensions;
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Turns a String type into a char when the expression indexes it and the declared type has no
	/// array suffix. The C# name is the literal "char"; the Java name comes from
	/// GetPrimitiveTypeName. Any other combination leaves TypeName unchanged.
	/// </summary>
	private void AdjustStringElementType(ref string TypeName, string ArrayDimensions, string Expression, bool IsElementAccess, bool UseCSharpName = false)
	{
		if (IsElementAccess && ArrayDimensions.Length == 0 && CSParse_TypeFunctions.GetPrimitiveType(TypeName) == CS_PrimitiveType.String)
		{
			if (UseCSharpName)
			{
				TypeName = "char";
				return;
			}
			TypeName = CSParse_TypeFunctions.GetPrimitiveTypeName(CS_PrimitiveType.Char);
		}
	}

	/// <summary>
	/// Resolves without argument checking and does not reject element or length accesses, so it
	/// answers for any expression whose member is a non-static method.
	/// </summary>
	public bool IsInstanceMethodReference(string Expression)
	{
		CS_MethodInfo LocalMethod;
		bool LocalIsElementAccess, LocalIsLengthAccess;
		LocalMethod = FindMethodReference(Expression, false, out LocalIsElementAccess, out LocalIsLengthAccess);
		return LocalMethod != null && !LocalMethod.Declaration.IsStatic;
	}

	public string GetMethodReturnTypeName(string Expression)
	{
		string LocalTypeName, LocalGenericArguments, LocalArrayDimensions;
		if (TryGetMethodReturnType(Expression, out LocalTypeName, out LocalGenericArguments, out LocalArrayDimensions))
		{
			return LocalTypeName;
		}
		return "";
	}

	public string GetFieldTypeName(string Expression)
	{
		string LocalTypeName, LocalGenericArguments, LocalArrayDimensions;
		if (TryGetFieldType(Expression, out LocalTypeName, out LocalGenericArguments, out LocalArrayDimensions))
		{
			return LocalTypeName;
		}
		return "";
	}

	/// <summary>
	/// True for a method found with argument checking that has no return type; element or length
	/// accesses are never void calls.
	/// </summary>
	public bool IsVoidMethodCall(string Expression)
	{
		CS_MethodInfo LocalMethod;
		bool LocalIsElementAccess, LocalIsLengthAccess;
		LocalMethod = FindMethodReference(Expression, true, out LocalIsElementAccess, out LocalIsLengthAccess);
		if (LocalIsElementAccess | LocalIsLengthAccess)
		{
			return false;
		}
		return LocalMethod != null && !LocalMethod.HasReturnType;
	}

	/// <summary>
	/// Resolves without argument checking; element and length accesses answer false.
	/// </summary>
	public bool IsMethodReference(string Expression)
	{
		CS_MethodInfo LocalMethod;
		bool LocalIsElementAccess, LocalIsLengthAccess;
		LocalMethod = FindMethodReference(Expression, false, out LocalIsElementAccess, out LocalIsLengthAccess);
		if (LocalIsElementAccess | LocalIsLengthAccess)
		{
			return false;
		}
		if (LocalMethod != null)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Same test that also hands back the method. On an element or length access the found method
	/// is still written to Method while false is returned.
	/// </summary>
	public bool IsMethodReference(string Expression, out CS_MethodInfo Method)
	{
		bool LocalIsElementAccess, LocalIsLengthAccess;
		Method = FindMethodReference(Expression, false, out LocalIsElementAccess, out LocalIsLengthAccess);
		if (LocalIsElementAccess | LocalIsLengthAccess)
		{
			return false;
		}
		if (Method != null)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True for a directly referenced static method found without argument checking.
	/// </summary>
	public bool IsStaticMethodReference(string Expression)
	{
		CS_MethodInfo LocalMethod;
		bool LocalIsElementAccess, LocalIsLengthAccess;
		LocalMethod = FindMethodReference(Expression, false, out LocalIsElementAccess, out LocalIsLengthAccess);
		if (LocalIsElementAccess | LocalIsLengthAccess)
		{
			return false;
		}
		return LocalMethod != null && LocalMethod.Declaration.IsStatic;
	}

	/// <summary>
	/// Decides whether the leading operand of the expression has an integral type or an enum cast.
	/// If text follows the operand, the next non-space character must be '|', '&amp;' or '^',
	/// otherwise the answer is false.
	/// </summary>
	public bool IsBitwiseOperand(string Expression)
	{
		string LocalOperand = CSParse_FunctionsAndVbConversions.GetLeadingOperand(Expression, -1, CS_OperandOptions.None).Trim();
		if (LocalOperand.Length == 0)
		{
			return false;
		}
		bool LocalIsElementAccess, LocalIsLengthAccess;
		CS_FieldInfo LocalField;
		CS_MethodInfo LocalMethod;
		// The operand length is used as an index into the full expression, which assumes the
		// operand starts at position 0 of it.
		if (LocalOperand.Length < Expression.Length)
		{
			int LocalOperandLength = LocalOperand.Length;
			char LocalNextChar = StringParsing.GetNextNonSpaceChar(Expression, LocalOperandLength);
			if (LocalNextChar != '|' && LocalNextChar != '&' && LocalNextChar != '^')
			{
				return false;
			}
		}
		// An operand like "(Color) value" is a cast when the closing bracket is not the last
		// character; a valid enum name inside it answers true at once.
		if (LocalOperand.StartsWith('('))
		{
			int LocalCloseIndex = BracketRoutines.FindClosingBracket(LocalOperand, 0);
			if (LocalCloseIndex > -1 && LocalCloseIndex != LocalOperand.Length - 1)
			{
				string LocalCastType = BracketRoutines.GetBracketContents(LocalOperand, 0, LocalCloseIndex);
				if (NameValidation.IsValidName(LocalCastType) && IsEnumType(LocalCastType))
				{
					return true;
				}
			}
		}
		// Fields and locals are tried first; an indexed operand uses the element type's integral
		// flag, any other use the type's own flag.
		LocalField = FindFieldReference(LocalOperand, out LocalIsElementAccess, out LocalIsLengthAccess);
		if (LocalField != null)
		{
			if (LocalIsElementAccess)
			{
				return LocalField.TypeInfo.ElementIsIntegral;
			}
			return LocalField.TypeInfo.IsIntegral;
		}
		// Methods are checked with argument matching and must return a value.
		LocalMethod = FindMethodReference(LocalOperand, true, out LocalIsElementAccess, out LocalIsLengthAccess);
		if (LocalMethod != null && LocalMethod.HasReturnType)
		{
			if (LocalIsElementAccess)
			{
				return LocalMethod.TypeInfo.ElementIsIntegral;
			}
			return LocalMethod.TypeInfo.IsIntegral;
		}
		return false;
	}

	/// <summary>
	/// Maps a qualifier to a class name and reports whether it denotes the current class family and
	/// whether it is a type name rather than an expression. this and super map to the current and
	/// super class; generic qualifiers are split into name and argument text; current and outer
	/// simple names, stored types and finally TryResolveTypeName are tried in that order. When
	/// nothing resolves, ClassName stays empty.
	/// </summary>
	private void ResolveQualifier(string Qualifier, out string ClassName, out string GenericArguments, out string ArrayDimensions, out bool IsOwnClass, out bool IsTypeName)
	{
		ClassName = "";
		GenericArguments = "";
		ArrayDimensions = "";
		IsOwnClass = false;
		IsTypeName = false;
		if (Qualifier == JavaKeywords.This)
		{
			IsOwnClass = true;
			ClassName = CS_ConversionState.Current.CurrentClassFullName;
			return;
		}
		if (Qualifier == JavaKeywords.Super)
		{
			IsOwnClass = true;
			ClassName = CS_ConversionState.Current.SuperClassFullName;
			return;
		}
		string LocalTypeName, LocalGenericArguments;
		int LocalGenericParameterCount;
		CS_MigratedGeneratedObject LocalGeneratedObject;
		// Example: "Box<String>" gives type name "Box", arguments "<String>" and the generic count
		// from CountArguments.
		if (Qualifier.EndsWith('>'))
		{
			int LocalOpenIndex = Qualifier.IndexOf('<');
			// A qualifier ending in '>' without a '<' is left unresolved with every output at its
			// default.
			if (LocalOpenIndex == -1)
			{
				return;
			}
			LocalTypeName = Qualifier.Substring(0, LocalOpenIndex).TrimEnd();
			LocalGenericArguments = Qualifier.Substring(LocalOpenIndex);
			LocalGenericParameterCount = GenericArgumentRoutines.CountArguments(LocalGenericArguments);
		}
		else
		{
			LocalTypeName = Qualifier;
			LocalGenericArguments = "";
			LocalGenericParameterCount = 0;
		}
		// Current and outer simple names are treated as type names of the own class, so static
		// members reached through them are allowed later.
		if (IsCurrentClassName(LocalTypeName))
		{
			IsOwnClass = true;
			ClassName = CS_ConversionState.Current.CurrentClassFullName;
			IsTypeName = true;
			return;
		}
		if (IsOuterClassName(LocalTypeName))
		{
			IsOwnClass = true;
			ClassName = CS_ConversionState.Current.OuterClassFullName;
			IsTypeName = true;
			return;
		}
		// A stored type keeps the qualifier's generic argument text, which the qualified method
		// branch later uses to accept or reject generic instance methods.
		if (CS_MigratedGeneratedObjects_IsKeyInStore(LocalTypeName, LocalGenericParameterCount, out LocalGeneratedObject))
		{
			IsTypeName = true;
			ClassName = LocalGeneratedObject.FullName;
			GenericArguments = LocalGenericArguments;
			return;
		}
		// Last resort: the resolved name is rewritten with its generic count, and counts as own
		// class when it is the current class or encloses it; IsTypeName stays false here.
		if (CSParse_TypeFunctions.TryResolveTypeName(Qualifier, out ClassName, out GenericArguments, out ArrayDimensions, false, false))
		{
			int LocalResolvedCount = GenericArgumentRoutines.CountArguments(GenericArguments);
			ClassName = CSParse_TypeFunctions.GetNameWithGenericCount(ClassName, LocalResolvedCount);
			string LocalCurrentClassName = CS_ConversionState.Current.CurrentClassFullName;
			if (ClassName == LocalCurrentClassName)
			{
				IsOwnClass = true;
				return;
			}
			// Example: current "pkg.Outer.Inner" and resolved "pkg.Outer" share the prefix
			// "pkg.Outer.", so the outer class counts as own.
			if (LocalCurrentClassName.IndexOf('.') > -1 && StringComparisons.StartsWithOrdinal(LocalCurrentClassName, ClassName + "."))
			{
				IsOwnClass = true;
			}
		}
	}

	/// <summary>
	/// Matches the full current class name or a dotted suffix of it, e.g. "Inner" or "Outer.Inner"
	/// for "pkg.Outer.Inner"; an undotted class name matches only itself.
	/// </summary>
	private bool IsCurrentClassName(string Name)
	{
		string LocalClassName = CS_ConversionState.Current.CurrentClassFullName;
		return Name == LocalClassName || LocalClassName.IndexOf('.') > -1 && StringComparisons.EndsWithOrdinal(LocalClassName, "." + Name);
	}

	/// <summary>
	/// Same suffix rule applied to the outer class name.
	/// </summary>
	private bool IsOuterClassName(string Name)
	{
		string LocalClassName = CS_ConversionState.Current.OuterClassFullName;
		return Name == LocalClassName || LocalClassName.IndexOf('.') > -1 && StringComparisons.EndsWithOrdinal(LocalClassName, "." + Name);
	}

	/// <summary>
	/// Finds without argument checking.
	/// </summary>
	public CS_MethodInfo FindMethodReference(string Expression)
	{
		return FindMethodReference(Expression, false);
	}
	public CS_MethodInfo FindMethodReference(string Expression, bool CheckArguments)
	{
		bool LocalIsElementAccess, LocalIsLengthAccess;
		return FindMethodReference(Expression, CheckArguments, out LocalIsElementAccess, out LocalIsLengthAccess);
	}
	/// <summary>
	/// Resolves a method expression to a stored method. Own-class candidates, from the resolved
	/// class or the current class followed by the base class, are filtered by argument count,
	/// element or length use, name, static access and argument types; other classes are searched
	/// directly with their own filters. Hits are cached by the original expression together with
	/// both flags; misses are not cached.
	/// </summary>
	public CS_MethodInfo FindMethodReference(string Expression, bool CheckArguments, out bool IsElementAccess, out bool IsLengthAccess)
	{
		IsElementAccess = false;
		IsLengthAccess = false;
		if (ClassMethods.Count == 0)
		{
			return null;
		}
		if (Expression.Length == 0)
		{
			return null;
		}
		MethodLookupResult LocalCached;
		// The cache is consulted before the library-name test and the cached flags are restored,
		// so a hit returns exactly what the first resolution produced.
		if (MethodReferenceLookupCache.TryGetValue(Expression, out LocalCached))
		{
			IsElementAccess = LocalCached.IsElementAccess;
			IsLengthAccess = LocalCached.IsLengthAccess;
			return LocalCached.Method;
		}
		if (IsJavaLibraryName(Expression))
		{
			return null;
		}
		string LocalOriginalExpression = Expression;
		string LocalMemberName, LocalQualifier;
		bool LocalIsQualified;
		// SplitMemberAccess rewrites Expression through ref, so the untouched text is kept for the
		// cache key.
		MemberAccessParsing.SplitMemberAccess(ref Expression, out LocalMemberName, out LocalQualifier, out LocalIsQualified, out IsElementAccess);
		if (LocalMemberName.Length == 0)
		{
			return null;
		}
		string LocalClassName = null;
		string LocalGenericArguments = null;
		string LocalArrayDimensions = null;
		bool LocalIsOwnClass = false;
		bool LocalIsTypeName = false;
		if (LocalIsQualified)
		{
			ResolveQualifier(LocalQualifier, out LocalClassName, out LocalGenericArguments, out LocalArrayDimensions, out LocalIsOwnClass, out LocalIsTypeName);
		}
		else
		{
			LocalIsOwnClass = true;
		}
		// Unqualified names and qualifiers resolved to the own class take this branch; a null
		// class name falls back to the current class.
		if (LocalIsOwnClass)
		{
			List<CS_MethodInfo> LocalCandidates = null;
			string LocalLookupClassName = LocalClassName ?? CS_ConversionState.Current.CurrentClassFullName;
			List<CS_MethodInfo> LocalClassMethods;
			if (ClassMethods.TryGetValue(LocalLookupClassName, out LocalClassMethods))
			{
				if (LocalCandidates == null)
				{
					LocalCandidates = new List<CS_MethodInfo>();
				}
				LocalCandidates.AddRange(LocalClassMethods);
			}
			// The base class is added after the own class, so an own method shadows a base method
			// of the same name. A base class name with qualifiers is prefixed with the package
			// name before the lookup.
			string LocalBaseClassName = CS_ConversionState.Current.BaseClassName;
			if (LocalBaseClassName.Length > 0)
			{
				if (CS_ConversionState.Current.BaseClassQualifierCount == 0)
				{
					LocalLookupClassName = LocalBaseClassName;
				}
				else
				{
					LocalLookupClassName = CS_ConversionState.Current.PackageName + "." + LocalBaseClassName;
				}
				List<CS_MethodInfo> LocalBaseClassMethods;
				if (ClassMethods.TryGetValue(LocalLookupClassName, out LocalBaseClassMethods))
				{
					if (LocalCandidates == null)
					{
						LocalCandidates = new List<CS_MethodInfo>();
					}
					LocalCandidates.AddRange(LocalBaseClassMethods);
				}
			}
			if (LocalCandidates != null)
			{
				for (int LocalIndex = 0; LocalIndex < LocalCandidates.Count; LocalIndex++)
				{
					CS_MethodInfo LocalMethod = LocalCandidates[LocalIndex];
					// A property accessor written without a trailing ')' must, when arguments are
					// checked, have no arguments at all; other methods need exactly their declared
					// parameter count, passed as both minimum and maximum.
					if (LocalMethod.IsPropertyAccessor && !Expression.EndsWith(')'))
					{
						if (CheckArguments && !MemberAccessParsing.HasNoArguments(Expression, out IsLengthAccess))
						{
							continue;
						}
					}
					else if (CheckArguments && !MemberAccessParsing.ArgumentCountMatches(Expression, LocalMethod.Declaration.ParameterCount, LocalMethod.Declaration.ParameterCount, false, out IsLengthAccess))
					{
						continue;
					}
					// Indexing or reading the length of a method's result is accepted only when
					// its return type allows it; void methods are not filtered by these two
					// checks.
					if (IsElementAccess && LocalMethod.HasReturnType && !LocalMethod.TypeInfo.AllowsElementAccess)
					{
						continue;
					}
					if (IsLengthAccess && LocalMethod.HasReturnType && !LocalMethod.TypeInfo.AllowsLengthAccess)
					{
						continue;
					}
					// A candidate matches by declared name, then property name if it is an
					// accessor, then its new name if it has one.
					bool LocalIsMatch = LocalMethod.Declaration.Name == LocalMemberName;
					if (!LocalIsMatch && LocalMethod.IsPropertyAccessor)
					{
						LocalIsMatch = LocalMethod.PropertyName == LocalMemberName;
					}
					if (!LocalIsMatch && LocalMethod.NewName.Length > 0)
					{
						LocalIsMatch = LocalMethod.NewName == LocalMemberName;
					}
					if (!LocalIsMatch)
					{
						continue;
					}
					// A static method reached through a qualifier other than the current or outer
					// class's name, such as this. or super., is skipped.
					if (LocalMethod.Declaration.IsStatic && LocalIsQualified && !IsCurrentClassName(LocalQualifier) && !IsOuterClassName(LocalQualifier))
					{
						continue;
					}
					// Argument types are checked only when the method has parameters, parameter
					// data, argument text and CheckArgumentTypes set; the argument list is located
					// by the declared name.
					if (LocalMethod.Declaration.ParameterCount > 0 && LocalMethod.Parameters != null)
					{
						int LocalArgumentsIndex = CSParse_FunctionsAndVbConversions.IndexOfArgumentList(Expression, 0, LocalMethod.Declaration.Name);
						if (LocalArgumentsIndex > -1)
						{
							string LocalArguments = BracketRoutines.GetBracketContents(Expression, LocalArgumentsIndex);
							if (LocalArguments.Length > 0 && LocalMethod.CheckArgumentTypes && ParameterMatching.ArgumentsMismatch(StringParsing.SplitTopLevel(LocalArguments, ',', false), LocalMethod.Declaration, LocalMethod.Parameters))
							{
								continue;
							}
						}
					}
					MethodReferenceLookupCache.TryAdd(LocalOriginalExpression, new MethodLookupResult(LocalMethod, IsElementAccess, IsLengthAccess));
					return LocalMethod;
				}
			}
		}
		else if (LocalIsQualified)
		{
			// An unresolved qualifier leaves an empty class name, and unknown classes also give
			// null; neither outcome is cached.
			if (LocalClassName.Length == 0)
			{
				return null;
			}
			if (!ClassMethods.ContainsKey(LocalClassName))
			{
				return null;
			}
			foreach (CS_MethodInfo LocalMethod in ClassMethods[LocalClassName])
			{
				// Through a type name only static methods are reachable.
				if (LocalIsTypeName && !LocalMethod.Declaration.IsStatic)
				{
					continue;
				}
				if (IsElementAccess && LocalMethod.HasReturnType && !LocalMethod.TypeInfo.AllowsElementAccess)
				{
					continue;
				}
				bool LocalIsMatch = LocalMemberName == LocalMethod.Declaration.Name;
				if (!LocalIsMatch && LocalMethod.IsPropertyAccessor)
				{
					LocalIsMatch = LocalMethod.PropertyName == LocalMemberName;
				}
				if (!LocalIsMatch && LocalMethod.NewName.Length > 0)
				{
					LocalIsMatch = LocalMethod.NewName == LocalMemberName;
				}
				if (!LocalIsMatch)
				{
					continue;
				}
				if (LocalMethod.IsPropertyAccessor && !Expression.EndsWith(')'))
				{
					if (CheckArguments && !MemberAccessParsing.HasNoArguments(Expression, out IsLengthAccess))
					{
						continue;
					}
				}
				else if (CheckArguments && !MemberAccessParsing.ArgumentCountMatches(Expression, LocalMethod.Declaration.ParameterCount, LocalMethod.Declaration.ParameterCount, false, out IsLengthAccess))
				{
					continue;
				}
				if (IsLengthAccess && LocalMethod.HasReturnType && !LocalMethod.TypeInfo.AllowsLengthAccess)
				{
					continue;
				}
				// An instance method with a generic count above 0 needs generic arguments on the
				// qualifier, and one with count 0 needs none, e.g. a one-parameter generic method
				// passes through "Box<String>" but not through "Box".
				if (!LocalMethod.Declaration.IsStatic && LocalClassName.Length > 0 && !((LocalMethod.GenericParameterCount <= 0 || LocalGenericArguments.Length != 0) && (LocalMethod.GenericParameterCount != 0 || LocalGenericArguments.Length <= 0)))
				{
					continue;
				}
				if (LocalMethod.Declaration.ParameterCount > 0 && LocalMethod.Parameters != null)
				{
					// Here the argument list is located after the qualified name, e.g. "obj.run".
					int LocalArgumentsIndex = CSParse_FunctionsAndVbConversions.IndexOfArgumentList(Expression, 0, LocalQualifier + "." + LocalMethod.Declaration.Name);
					if (LocalArgumentsIndex > -1)
					{
						string LocalArguments = BracketRoutines.GetBracketContents(Expression, LocalArgumentsIndex);
						if (LocalArguments.Length > 0 && LocalMethod.CheckArgumentTypes && ParameterMatching.ArgumentsMismatch(StringParsing.SplitTopLevel(LocalArguments, ',', false), LocalMethod.Declaration, LocalMethod.Parameters))
						{
							continue;
						}
					}
				}
				MethodReferenceLookupCache.TryAdd(LocalOriginalExpression, new MethodLookupResult(LocalMethod, IsElementAccess, IsLengthAccess));
				return LocalMethod;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the field or local only for a direct reference; element and length accesses give
	/// null.
	/// </summary>
	public CS_FieldInfo FindFieldReference(string Expression)
	{
		CS_FieldInfo LocalField;
		bool LocalIsElementAccess, LocalIsLengthAccess;
		LocalField = FindFieldReference(Expression, out LocalIsElementAccess, out LocalIsLengthAccess);
		if (LocalIsElementAccess | LocalIsLengthAccess)
		{
			return null;
		}
		if (LocalField != null)
		{
			return LocalField;
		}
		return null;
	}
	/// <summary>
	/// Resolves a field expression: unqualified names search local variables first, then the own
	/// class and base class; qualified names from other classes search that class. Results,
	/// including most misses, are cached by the original expression with both access flags.
	/// </summary>
	public CS_FieldInfo FindFieldReference(string Expression, out bool IsElementAccess, out bool IsLengthAccess)
	{
		IsElementAccess = false;
		IsLengthAccess = false;
		if (Expression.Length == 0)
		{
			return null;
		}
		FieldLookupResult LocalCached;
		if (FieldReferenceLookupCache.TryGetValue(Expression, out LocalCached))
		{
			IsElementAccess = LocalCached.IsElementAccess;
			IsLengthAccess = LocalCached.IsLengthAccess;
			return LocalCached.Field;
		}
		// Library names are cached as misses so later calls skip them.
		if (IsJavaLibraryName(Expression))
		{
			FieldReferenceLookupCache.TryAdd(Expression, new FieldLookupResult(null, IsElementAccess, IsLengthAccess));
			return null;
		}
		string LocalOriginalExpression = Expression;
		string LocalMemberName, LocalQualifier;
		bool LocalIsQualified;
		MemberAccessParsing.SplitMemberAccess(ref Expression, out LocalMemberName, out LocalQualifier, out LocalIsQualified, out IsElementAccess);
		if (LocalMemberName.Length == 0)
		{
			FieldReferenceLookupCache.TryAdd(LocalOriginalExpression, new FieldLookupResult(null, IsElementAccess, IsLengthAccess));
			return null;
		}
		// An expression with arguments is not a field reference; this miss is returned without
		// caching. The call also sets IsLengthAccess.
		if (!MemberAccessParsing.HasNoArguments(Expression, out IsLengthAccess))
		{
			return null;
		}
		// Locals are matched by exact name or new name, without '@' trimming, and before any class
		// field, so a local shadows a field of the same name.
		if (!LocalIsQualified && LocalVariables != null)
		{
			for (int LocalIndex = 0; LocalIndex < LocalVariables.Count; LocalIndex++)
			{
				CS_FieldInfo LocalVariable = LocalVariables[LocalIndex];
				if (IsElementAccess && !LocalVariable.TypeInfo.AllowsElementAccess)
				{
					continue;
				}
				if (IsLengthAccess && !LocalVariable.TypeInfo.AllowsLengthAccess)
				{
					continue;
				}
				if (LocalVariable.Name == LocalMemberName || LocalVariable.NewName == LocalMemberName)
				{
					FieldReferenceLookupCache.TryAdd(LocalOriginalExpression, new FieldLookupResult(LocalVariable, IsElementAccess, IsLengthAccess));
					return LocalVariable;
				}
			}
		}
		string LocalClassName = null;
		string LocalGenericArguments = null;
		string LocalArrayDimensions = null;
		bool LocalIsOwnClass = false;
		bool LocalIsTypeName = false;
		if (LocalIsQualified)
		{
			ResolveQualifier(LocalQualifier, out LocalClassName, out LocalGenericArguments, out LocalArrayDimensions, out LocalIsOwnClass, out LocalIsTypeName);
		}
		else
		{
			LocalIsOwnClass = true;
		}
		// Candidate order is own class then base class, as in FindMethodReference.
		if (LocalIsOwnClass)
		{
			List<CS_FieldInfo> LocalCandidates = null;
			string LocalLookupClassName = LocalClassName ?? CS_ConversionState.Current.CurrentClassFullName;
			List<CS_FieldInfo> LocalClassFields;
			if (ClassFields.TryGetValue(LocalLookupClassName, out LocalClassFields))
			{
				if (LocalCandidates == null)
				{
					LocalCandidates = new List<CS_FieldInfo>();
				}
				LocalCandidates.AddRange(LocalClassFields);
			}
			string LocalBaseClassName = CS_ConversionState.Current.BaseClassName;
			if (LocalBaseClassName.Length > 0)
			{
				if (CS_ConversionState.Current.BaseClassQualifierCount == 0)
				{
					LocalLookupClassName = LocalBaseClassName;
				}
				else
				{
					LocalLookupClassName = CS_ConversionState.Current.PackageName + "." + LocalBaseClassName;
				}
				List<CS_FieldInfo> LocalBaseClassFields;
				if (ClassFields.TryGetValue(LocalLookupClassName, out LocalBaseClassFields))
				{
					if (LocalCandidates == null)
					{
						LocalCandidates = new List<CS_FieldInfo>();
					}
					LocalCandidates.AddRange(LocalBaseClassFields);
				}
			}
			if (LocalCandidates != null)
			{
				for (int LocalIndex = 0; LocalIndex < LocalCandidates.Count; LocalIndex++)
				{
					CS_FieldInfo LocalField = LocalCandidates[LocalIndex];
					if (IsElementAccess && !LocalField.TypeInfo.AllowsElementAccess)
					{
						continue;
					}
					if (IsLengthAccess && !LocalField.TypeInfo.AllowsLengthAccess)
					{
						continue;
					}
					if (LocalField.Name != LocalMemberName && LocalField.NewName != LocalMemberName)
					{
						continue;
					}
					// Instance, non-hidden fields are always accepted; static or hidden ones only
					// when unqualified or qualified by the current or outer class's name, so they
					// are skipped behind this. or super.
					if (!LocalField.IsStatic && !LocalField.IsHidden || (!LocalIsQualified || IsCurrentClassName(LocalQualifier) || IsOuterClassName(LocalQualifier)))
					{
						FieldReferenceLookupCache.TryAdd(LocalOriginalExpression, new FieldLookupResult(LocalField, IsElementAccess, IsLengthAccess));
						return LocalField;
					}
				}
			}
		}
		else if (LocalIsQualified)
		{
			// These three early exits are not cached, unlike the final miss.
			if (ClassFields.Count == 0)
			{
				return null;
			}
			if (LocalClassName.Length == 0)
			{
				return null;
			}
			if (!ClassFields.ContainsKey(LocalClassName))
			{
				return null;
			}
			foreach (CS_FieldInfo LocalField in ClassFields[LocalClassName])
			{
				// Through a type name only static fields are reachable; element and length filters
				// then apply as in the own-class branch.
				if (LocalIsTypeName && !LocalField.IsStatic)
				{
					continue;
				}
				if (IsElementAccess && !LocalField.TypeInfo.AllowsElementAccess)
				{
					continue;
				}
				if (IsLengthAccess && !LocalField.TypeInfo.AllowsLengthAccess)
				{
					continue;
				}
				if (LocalMemberName == LocalField.Name || LocalMemberName == LocalField.NewName)
				{
					FieldReferenceLookupCache.TryAdd(LocalOriginalExpression, new FieldLookupResult(LocalField, IsElementAccess, IsLengthAccess));
					return LocalField;
				}
			}
		}
		// Remembers the miss with the flags computed during parsing.
		FieldReferenceLookupCache.TryAdd(LocalOriginalExpression, new FieldLookupResult(null, IsElementAccess, IsLengthAccess));
		return null;
	}

	/// <summary>
	/// Lists the exact-resolved ancestors of StartType, nearest first, excluding StartType itself,
	/// e.g. C extends B extends A gives [B, A]. A null start gives an empty list.
	/// </summary>
	public IReadOnlyList<CS_MigratedGeneratedObject> GetBaseClassChain(CS_MigratedGeneratedObject StartType)
	{
		List<CS_MigratedGeneratedObject> LocalResult = new List<CS_MigratedGeneratedObject>();
		if (StartType == null)
		{
			return LocalResult;
		}
		CS_MigratedGeneratedObject LocalCurrent = StartType;
		while (LocalCurrent.BaseClass != null)
		{
			if (AppCore.IsCancelled)
			{
				return LocalResult;
			}
			// Stops when a type names itself as its base class, or on cancellation, returning what
			// was gathered so far.
			if (LocalCurrent.FullName == LocalCurrent.BaseClass.FullName)
			{
				return LocalResult;
			}
			// Exact lookup by full name and generic count; the walk ends at the first ancestor not
			// in the store.
			LocalCurrent = CS_MigratedGeneratedObjects_LookupExact(LocalCurrent.BaseClass.FullName, LocalCurrent.BaseClass.GenericParameterCount);
			if (LocalCurrent == null)
			{
				break;
			}
			LocalResult.Add(LocalCurrent);
		}
		return LocalResult;
	}

	/// <summary>
	/// Current local variables, searched by the local-variable queries and first among candidates
	/// for unqualified field references.
	/// </summary>
	protected List<CS_FieldInfo> LocalVariables { get; } = new List<CS_FieldInfo>();

	/// <summary>
	/// Type buckets keyed by the caller-supplied key; each list can hold several types, and loose
	/// lookups pick among them.
	/// </summary>
	protected Dictionary<string, List<CS_MigratedGeneratedObject>> CS_MigratedGeneratedObjects { get; } = new Dictionary<string, List<CS_MigratedGeneratedObject>>();

	// Keyed by the full name followed by the generic parameter count
	private readonly Dictionary<string, CS_MigratedGeneratedObject> AllMigratedGeneratedObjects = new Dictionary<string, CS_MigratedGeneratedObject>();

	/// <summary>
	/// Field lists keyed by the full class name, including nested names joined with dots.
	/// </summary>
	protected Dictionary<string, List<CS_FieldInfo>> ClassFields { get; } = new Dictionary<string, List<CS_FieldInfo>>();

	/// <summary>
	/// Method lists keyed by the full class name, with constructors and property accessors kept in
	/// the same list.
	/// </summary>
	protected Dictionary<string, List<CS_MethodInfo>> ClassMethods { get; } = new Dictionary<string, List<CS_MethodInfo>>();

	/// <summary>
	/// Cleared by Initialize but not read by any query shown here.
	/// </summary>
	protected Dictionary<string, List<CS_MigratedGeneratedStoredObject>> CS_MigratedGeneratedStoredObjects { get; } = new Dictionary<string, List<CS_MigratedGeneratedStoredObject>>();

	/// <summary>
	/// Library names already seen by IsJavaLibraryName; only positive answers are added and nothing
	/// here clears it.
	/// </summary>
	private readonly HashSet<string> KnownJavaLibraryNames = new HashSet<string>();

	/// <summary>
	/// FindField cache keyed by the raw name as written; null values record misses.
	/// </summary>
	private readonly Dictionary<string, CS_FieldInfo> FieldLookupCache = new Dictionary<string, CS_FieldInfo>();

	/// <summary>
	/// FindMethod cache with the same keying and null-for-miss rule.
	/// </summary>
	private readonly Dictionary<string, CS_MethodInfo> MethodLookupCache = new Dictionary<string, CS_MethodInfo>();

	/// <summary>
	/// FindFieldReference cache keyed by the original expression; each entry also keeps the element
	/// and length flags.
	/// </summary>
	private readonly Dictionary<string, FieldLookupResult> FieldReferenceLookupCache = new Dictionary<string, FieldLookupResult>();

	/// <summary>
	/// FindMethodReference cache keyed by the original expression; only successful lookups are
	/// stored.
	/// </summary>
	private readonly Dictionary<string, MethodLookupResult> MethodReferenceLookupCache = new Dictionary<string, MethodLookupResult>();

	/// <summary>
	/// Protected so that only derived classes can create an instance.
	/// </summary>
	protected CS_UserInput_StaticData()
	{
	}

	/// <summary>
	/// Cache entry holding a field result, possibly null, together with the access flags so a cache
	/// hit can restore the out parameters.
	/// </summary>
	private sealed class FieldLookupResult
	{
		public CS_FieldInfo Field { get; }
		public bool IsElementAccess { get; }
		public bool IsLengthAccess { get; }

		public FieldLookupResult(CS_FieldInfo field, bool isElementAccess, bool isLengthAccess)
		{
			Field = field;
			IsElementAccess = isElementAccess;
			IsLengthAccess = isLengthAccess;
		}
	}

	/// <summary>
	/// Cache entry for method lookups, holding the method and the same two flags.
	/// </summary>
	private sealed class MethodLookupResult
	{
		public CS_MethodInfo Method { get; }
		public bool IsElementAccess { get; }
		public bool IsLengthAccess { get; }

		public MethodLookupResult(CS_MethodInfo method, bool isElementAccess, bool isLengthAccess)
		{
			Method = method;
			IsElementAccess = isElementAccess;
			IsLengthAccess = isLengthAccess;
		}
	}
}
