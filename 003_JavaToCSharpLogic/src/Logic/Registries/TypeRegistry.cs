using System.Collections.Generic;
using JavaToCSharpLogic;

/// <summary>Type look-ups of the current conversion and the local variables it declares (pattern variables ...).</summary>
internal sealed class TypeRegistry
{
	/// <summary>
	/// Method records the method that was current when the local was added.
	/// </summary>
	private sealed record LocalVariable(string Name, string TypeName, int ScopeIndex, bool IsFinal, string TypeArguments, string ArraySuffix, string JavaTypeName, string Method);

	private readonly List<LocalVariable> _localVariables = new List<LocalVariable>();
	/// <summary>
	/// This table survives Reset(), so each file of a folder keeps its locals between passes.
	/// </summary>
	private static readonly Dictionary<string, TypeRegistry> fileRegistries = new Dictionary<string, TypeRegistry>(); // the locals of each file of a folder conversion

	// the method whose locals are in scope ("Type.method"; set at each method header by the Members pass and the main pass)
	public string Method { get; private set; } = "";

	public static TypeRegistry Current { get; private set; } = new TypeRegistry();

	// a new conversion: no local variables
	public static void Reset() => Current = new TypeRegistry();

	// the file's Members pass records its locals afresh; its main pass looks them up from the file's start
	public static void Reset(string fileName) => Current = fileRegistries[fileName] = new TypeRegistry();

	/// <summary>
	/// An unknown file name keeps the current registry. Method is cleared either way, so lookups
	/// match only locals added with no method until EnterMethod runs.
	/// </summary>
	public static void Select(string fileName)
	{
		if (fileRegistries.TryGetValue(fileName, out TypeRegistry registry))
			Current = registry;
		Current.Method = "";
	}

	// the locals that follow are the method's (the methods of a snippet outside any type share theirs)
	public void EnterMethod(string typeName, string methodName) => Method = typeName.Length > 0 ? typeName + "." + methodName : "";

	public void AddLocalVariable(string name, string typeName, int scopeIndex, bool isFinal, string typeArguments, string arraySuffix, string javaTypeName)
	{
		_localVariables.Add(new LocalVariable(name, typeName, scopeIndex, isFinal, typeArguments, arraySuffix, javaTypeName, Method));
	}

	// the C# type of the latest local variable with the name in the current method
	public bool TryGetLocalVariableType(string name, out string typeName)
	{
		// The scan runs backwards, so a later declaration of the same name in the same method
		// wins.
		for (int index = _localVariables.Count - 1; index > -1; index--)
		{
			if (_localVariables[index].Name == name && _localVariables[index].Method == Method)
			{
				// For example, "List" + "<String>" + "[]" gives "List<String>[]".
				typeName = _localVariables[index].TypeName + _localVariables[index].TypeArguments + _localVariables[index].ArraySuffix;
				return true;
			}
		}
		typeName = "";
		return false;
	}

	// the latest local variable with the name in the current method: its Java (source) or C# type, type arguments and array suffix
	public bool TryGetLocalVariable(string name, bool source, out string typeName, out string typeArguments, out string arraySuffix)
	{
		LocalVariable variable = _localVariables.FindLast(local => local.Name == name && local.Method == Method);
		typeName = variable == null ? "" : source ? variable.JavaTypeName : variable.TypeName;
		typeArguments = variable?.TypeArguments ?? "";
		arraySuffix = variable?.ArraySuffix ?? "";
		return variable != null;
	}

	public bool IsPrimitive(string typeName) => DataTypeHelperClass.IsPrimitiveDataType(typeName);

	public bool IsValueType(string typeName) => JavaTypeMethods.IsValueType(typeName);

	// a class declared in the converted code or a Java library class the converter maps
	public bool IsKnownClass(string qualifiedName) => Source.Convert.DeclarationRegistry._g2332._g1614(qualifiedName) != null || JavaLibraryConversion.GetMappedTypeName(qualifiedName).Length > 0;

	// an annotation type declared in the converted code, converted to an attribute class
	public bool IsKnownAttribute(string annotationName) => Source.Convert.DeclarationRegistry._g2332._g1615(annotationName);
}
