using System.Collections.Generic;

// What the source information passes record on a declared type (UserDefinedType): its names, bases, nested types and methods.
internal sealed partial class EnumTypeInfo
{
	/// <summary>
	/// Created on first use of NestedTypes and then reused.
	/// </summary>
	private NestedTypeList _nestedTypes;

	public string Name => _g704;
	public string PackageAndTypeName => _g1459;
	public _g160 TypeOrigin => Copyright_LorriVik_g1396;

	/// <summary>The methods recorded for the type.</summary>
	public List<_g408> Members {get;} = new List<_g408>();

	/// <summary>Line index of the '{' of the type's static initializer (-1 for none).</summary>
	public int StaticInitializerIndex {get; private set;} = -1;

	/// <summary>The nested type names; Add records one.</summary>
	public NestedTypeList NestedTypes => _nestedTypes ??= new NestedTypeList(this);

	internal sealed class NestedTypeList
	{
		private readonly EnumTypeInfo _owner;

		public NestedTypeList(EnumTypeInfo owner) => _owner = owner;

		public void Add(string typeName)
		{
			// Only a name for which the owner's _g1460 is false is added. It is always recorded as
			// a user-code "class", whatever kind the nested type really is.
			if (!_owner._g1460(typeName))
				_owner._g1463("class " + typeName, false, CodeOrigin.UserCode, false);
		}
	}

	/// <summary>A type declared inside this one.</summary>
	public void FoundProgClassOrStructOrInterface(string typeName) => NestedTypes.Add(typeName);

	/// <summary>Records the base class and the implemented (or, for an interface, extended) interfaces of the type's header.</summary>
	public void AddName(string header, string baseClassTypeWithArgs, string baseClassTypeName)
	{
		// An empty base class name adds no base, but the interfaces of the header are still read.
		if (baseClassTypeName.Length > 0)
			AddBase(baseClassTypeWithArgs, baseClassTypeName);
		// The second result is not needed here.
		SourceTools.SetInterfaceBaseTypes(header, out List<string> interfaces, out _);
		foreach (string interfaceType in interfaces)
		{
			TypeTools.SplitAngledPart(interfaceType, out string typeWithArgs, out string typeName);
			AddBase(typeWithArgs, typeName);
		}
	}

	private void AddBase(string typeWithArgs, string typeName)
	{
		// A base already recorded under the same full name is not added twice, so repeated headers
		// add nothing new.
		foreach (_g424 parent in Copyright_LorriVik_g1471)
		{
			if (parent.Copyright_LorriVik_g426 == typeName)
				return;
		}
		int argumentsStart = typeWithArgs.IndexOf('<');
		// With no '.', LastIndexOf gives -1, so the whole name is kept. For example,
		// "java.util.List" gives "List".
		string simpleName = typeName.Substring(typeName.LastIndexOf('.') + 1);
		// Type arguments start at the first '<'. For example, "List<String>" gives "<String>", and
		// a type without '<' gives "".
		Copyright_LorriVik_g1476(new _g424(simpleName, typeName, simpleName, argumentsStart > -1 ? typeWithArgs.Substring(argumentsStart) : ""));
	}

	/// <summary>The nested types of the declared base classes can be named in this type without qualification.</summary>
	public void AddPartNames() => SourceTools.ResolveBaseClass(this);

	/// <summary>Records a static method (the types pass records them so): name and parameter counts (fewer when the last is varargs).</summary>
	public void AddMethod(string name, bool returnsValue, int minParameterCount, int parameterCount, bool returnsArray, CodeOrigin origin, bool isDefault, int blockNetCount)
	{
		// Methods are keyed by name and parameter count. A second overload with the same count is
		// not recorded.
		foreach (_g408 member in Members)
		{
			if (member._g409 == name && member.ElvaLin_g416 == parameterCount)
				return;
		}
		// minParameterCount below parameterCount marks a varargs last parameter. For example,
		// "(int a, String... rest)" gives 1 and 2.
		Members.Add(new _g408(name, false, true, false, parameterCount, minParameterCount, minParameterCount < parameterCount, true, false));
	}

	/// <summary>Copies methods not yet recorded (an interface takes the members of the interfaces it extends).</summary>
	public void AddMembers(IEnumerable<_g408> members)
	{
		foreach (_g408 member in members)
		{
			// Same key as AddMethod: name and parameter count. A method already recorded keeps its
			// entry.
			if (!Members.Exists(existing => existing._g409 == member._g409 && existing.ElvaLin_g416 == member.ElvaLin_g416))
				Members.Add(member);
		}
	}

	/// <summary>The '{' at lineIndex opens the type's static initializer.</summary>
	public void StaticInitializerCommenceParagraph(List<string> lines, int lineIndex) => StaticInitializerIndex = lineIndex;

	/// <summary>A member header inside the type: false when it opens a body here (the pass then skips that body).</summary>
	public bool CommenceType(string line, List<string> lines, int lineIndex) => !LineTools.IsFollowedByBlock(line, lines, lineIndex);

	/// <summary>End of the type in the members pass: the static initializer position belongs to this file's pass only.</summary>
	public void HandleClassExitInMembersPass() => StaticInitializerIndex = -1;
}
