/// <summary>The C# type of a variable or type name.</summary>
internal static class VariableRegistry
{
	/// <summary>
	/// When the current method has no local with this name, the name itself is converted as a type
	/// name.
	/// </summary>
	public static string GetTypeOf(string name) => TypeRegistry.Current.TryGetLocalVariableType(name, out string typeName) ? typeName : JavaTypeConversion.ConvertTypeName(name);
}
