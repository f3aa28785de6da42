/// <summary>
/// Kinds of code, one per language; member order sets each value from zero.
/// </summary>
public enum CodeKind
{
    CSharpCode,
    JavaCode,
    VisualBasicCode,
    CPlusCode,
    PythonCode,
    FooCode
}
