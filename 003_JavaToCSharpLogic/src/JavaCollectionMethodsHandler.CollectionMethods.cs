internal static partial class JavaCollectionMethodsHandler
{
    /// <summary>
    /// Forwards to JavaFileProcessing.ConvertCollectionMethods; start and i pass by ref, so the
    /// caller gets the span it leaves.
    /// </summary>
    private static bool ConvertCollectionMethods(ref string code, string objectName, string typeName, ref int start, ref int i) => JavaToCSharpLogic.JavaFileProcessing.ConvertCollectionMethods(ref code, objectName, ref start, ref i);
    /// <summary>
    /// Reuses the shared Collection rules of CollectionMethodIfChain.
    /// </summary>
    private static bool ConvertIterableMethods(ref string code, string objectName, ref int start, ref int i) => JavaLibraryConversion.CollectionMethodIfChain(ref code, objectName, ref start, ref i);
}
