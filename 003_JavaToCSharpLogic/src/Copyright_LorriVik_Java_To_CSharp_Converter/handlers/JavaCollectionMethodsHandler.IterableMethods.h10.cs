internal static partial class JavaCollectionMethodsHandler
{
    // the methods of java.lang.Iterable on objectName (h10)
    private static bool ConvertIterableMethods(ref string code, string objectName, ref int lineStartingIndex, ref int i) =>
        JavaToCSharpLogic.JavaFileProcessing.ConvertIterableMethods(ref code, objectName, ref lineStartingIndex, ref i);

    // the methods of java.util.Collection on objectName, of type explicitScopeMemberType (h10)
    private static bool ConvertCollectionMethods(ref string code, string objectName, string explicitScopeMemberType, ref int lineStartingIndex, ref int i) =>
        JavaToCSharpLogic.JavaFileProcessing.ConvertCollectionMethods(ref code, explicitScopeMemberType, ref lineStartingIndex, ref i);
}
