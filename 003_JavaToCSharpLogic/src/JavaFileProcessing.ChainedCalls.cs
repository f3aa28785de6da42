/*
 * Gives JavaFileProcessing two forwarding entry points: one to the shared Collection rules of
 * JavaLibraryConversion and one to the converter of a call chained after arguments.
 */
namespace JavaToCSharpLogic;

internal static partial class JavaFileProcessing
{
	private static bool ConvertIterableMethods(ref string Line, string TypeOfCollection, ref int VariableStart, ref int VariableEnd) => JavaLibraryConversion.CollectionMethodIfChain(ref Line, TypeOfCollection, ref VariableStart, ref VariableEnd);
	/// <summary>
	/// JavaLibraryConversion.MethodNameConverted calls this; the span passes by ref, so callers see
	/// the positions the conversion moves.
	/// </summary>
	internal static void MethodNameConverted(ref string Line, string TypeOfCollection, ref int VariableStart, ref int VariableEnd) => ConvertChainedCallAfterArguments(ref Line, TypeOfCollection, ref VariableStart, ref VariableEnd);
}
