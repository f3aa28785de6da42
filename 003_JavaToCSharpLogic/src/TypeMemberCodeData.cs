using System.Collections.Generic;

namespace JavaToCSharpLogic;

/// <summary>Initialization code of the type being converted: field initializers moved into its constructors, and its static fields.</summary>
internal sealed class TypeMemberCodeData
{
	public List<string> ConstructorInitializationCode { get; } = new List<string>();
	public List<(string Name, bool HasInitializer, CodeOrigin Origin, bool IsPrivate)> StaticFields { get; } = new List<(string Name, bool HasInitializer, CodeOrigin Origin, bool IsPrivate)>();

	/// <summary>
	/// Unlike TryAddInitializationCode, this adds a statement even if it is already there.
	/// Statements keep the order they were added in.
	/// </summary>
	public void AddToInitializationCodeInConstructor(string statement)
	{
		ConstructorInitializationCode.Add(statement);
	}

	// adds the statement unless it is already there
	public bool TryAddInitializationCode(string statement)
	{
		// The duplicate check is ordinal equality on the whole statement, so the same assignment
		// with different spacing is added twice.
		if (ConstructorInitializationCode.Contains(statement))
		{
			return false;
		}
		ConstructorInitializationCode.Add(statement);
		return true;
	}

	public void RegisterStaticField(string name, bool hasInitializer, CodeOrigin origin, bool isPrivate)
	{
		StaticFields.Add((name, hasInitializer, origin, isPrivate));
	}
}
