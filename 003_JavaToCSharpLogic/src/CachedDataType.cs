/*
 * Holds a data type with its generic arguments and array dimensions, and a base class for named,
 * scoped declarations.
 */
namespace JavaToCSharpLogic;

internal sealed record CachedDataType(string DataType, string GenericArguments, string ArrayDimensions);

internal abstract class NamedDeclaration
{
    public string FullName { get; init; } = "";
    public int ScopeId { get; init; }
}
