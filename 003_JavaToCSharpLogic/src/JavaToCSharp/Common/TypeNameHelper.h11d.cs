namespace JavaToCSharpLogic;

/// <summary>Type names as they are compared, and the namespaces the converted file uses (h11d).</summary>
internal static class TypeNameHelper
{
    // the namespace tracking of the file being converted
    public static CSTranslator Translator { get; set; } = new CSTranslator();

    public static System.Collections.Generic.IReadOnlyList<string> UsingNamespaces => Translator.NamespaceImports;

    // "global::java.util.Map < K , V >" -> "java.util.Map<K,V>"; removeTypeArguments drops "<K,V>"
    public static void Normalize(ref string typeName, bool removeTypeArguments)
    {
        typeName = typeName.Trim();
        if (typeName.StartsWith("global::", System.StringComparison.Ordinal))
            typeName = typeName.Substring("global::".Length);
        if (removeTypeArguments && typeName.IndexOf('<') > -1)
            typeName = typeName.Substring(0, typeName.IndexOf('<'));
        typeName = typeName.Replace(" ", "");
    }
}
