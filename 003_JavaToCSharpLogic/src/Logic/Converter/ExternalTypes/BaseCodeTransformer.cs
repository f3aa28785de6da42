// What the source and target languages of this converter have, as the custom type replacement asks it.
internal static class BaseCodeTransformer
{
    // source type keywords are 'class' and 'interface' only (Java)
    public static bool USING_CLASS => ProductInfo.SourceIsJava;
    // source has class, struct, interface, operator overloads and properties (C#)
    public static bool ACCOUNT_FOR_OPERATOR_OVERLOADS => ProductInfo.SourceIsCSharp;
    // source type keywords are Class, Structure and Interface (VB)
    public static bool USING_STRUCTURE_AND_INTERFACE_ONLY => ProductInfo.SourceIsVB;
    /// <summary>
    /// Source language writes '::' (C++).
    /// </summary>
    public static bool SOURCE_USES_COLON_COLON => ProductInfo.SourceIsCPlus;
    /// <summary>
    /// Target language writes '::' (C++).
    /// </summary>
    public static bool TARGET_USES_COLON_COLON => ProductInfo.TargetIsCPlus;
    // generic types are written "(Of T)"
    public static bool VB_GENERIC_SYNTAX => ProductInfo.TargetIsVB;
    /// <summary>
    /// True when C++ is either the source or the target language.
    /// </summary>
    public static bool ACCOUNT_FOR_TEMPLATE_TYPE_PARAMETERS => ProductInfo.InvolvesCPlus;
    // the target has properties
    public static bool PROPERTIES_CONVERSION => ProductInfo.TargetIsCSharp || ProductInfo.TargetIsVB;
}
