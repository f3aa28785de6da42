/// <summary>
/// Converter product identifiers, numbered from 0 in declaration order because no values are
/// assigned.
/// </summary>
public enum ConverterProduct
{
    InstantCSharp,
    InstantVB,
    CPlusToCSharpConverter,
    CPlusToJavaConverter,
    CPlusToPythonConverter,
    JavaToCSharpConverter,
    JavaToCPlusConverter,
    JavaToPythonConverter,
    CSharpToJavaConverter,
    CSharpToCPlusConverter,
    CSharpToPythonConverter
}
