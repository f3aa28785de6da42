internal static partial class JavaCollectionMethodsHandler
{
    // the methods of java.lang.Iterable on objectName (h10)
    private static bool ConvertIterableMethods(ref string code, string objectName, ref int lineStartingIndex, ref int i) =>
        JavaToCSharpLogic.JavaFileProcessing.ConvertIterableMethods(ref code, objectName, ref lineStartingIndex, ref i);
}
