/*
 * Plain data holders for the types, fields, methods and generated objects met during conversion.
 * Fields and methods each carry a CS_TypeInfo for their Java type. Identity data is init-only,
 * while NewName and RenameReason stay settable so a later step can record a rename.
 */
using System.Collections.Generic;

internal enum CS_RenameReason
{
	None
}

internal sealed partial class CS_TypeInfo
{
	public string JavaTypeName { get; init; } = "";
	public string JavaGenericArguments { get; init; } = "";
	public string ArrayDimensions { get; init; } = "";
}

internal sealed record CS_TypeReference(string Name, string FullName, string Key, int GenericParameterCount);

internal sealed class CS_FieldInfo
{
	public string Name { get; init; } = "";
	public string NewName { get; set; } = "";
	public CS_TypeInfo TypeInfo { get; init; }
	public bool IsStatic { get; init; }
	public bool IsHidden { get; set; }
	public CS_RenameReason RenameReason { get; set; }
}

internal sealed class CS_MethodInfo
{
	public MethodDeclaration Declaration { get; init; }
	public string Signature { get; init; } = "";
	public IReadOnlyList<CS_TypeInfo> Parameters { get; init; }
	public CS_TypeInfo TypeInfo { get; init; }
	public string NewName { get; set; } = "";
	/// <summary>
	/// False when there is no type info, or when the Java type is empty or exactly "void", so
	/// constructors and void methods both report no return type.
	/// </summary>
	public bool HasReturnType => TypeInfo != null && TypeInfo.JavaTypeName.Length > 0 && TypeInfo.JavaTypeName != "void";
	public bool IsPropertyAccessor => PropertyName.Length > 0;
	public string PropertyName { get; set; } = "";
	public bool CheckArgumentTypes { get; set; }
	public int GenericParameterCount { get; init; }
	public CS_RenameReason RenameReason { get; set; }
}

internal class CS_MigratedGeneratedObject
{
	public string Name { get; init; } = "";
	public string FullName { get; init; } = "";
	public int GenericParameterCount { get; init; }
	public CS_TypeKind TypeKind { get; init; }
	public CS_TypeReference BaseClass { get; set; }
	/// <summary>
	/// Get-only and created empty for each instance, so callers add to it rather than replace it.
	/// </summary>
	public List<CS_TypeReference> Interfaces { get; } = new List<CS_TypeReference>();
}

internal sealed class CS_MigratedGeneratedStoredObject : CS_MigratedGeneratedObject
{
}
