/*
 * Declares a three-value member processing kind and a record pairing a member name with a method
 * flag.
 */
namespace JavaToCSharpLogic;

internal enum JavaTypeMemberProcessType
{
	Unknown,
	FieldInitializers,
	Members
}

internal sealed record InheritedMember(string Name, bool IsMethod);
