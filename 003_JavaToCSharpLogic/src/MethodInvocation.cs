/// <summary>
/// Describes a called method by its name, its parameter counts, and static, generic, varargs,
/// constructor, purity and chaining flags.
/// </summary>
internal sealed record MethodInvocation(string MethodName, bool IsStatic, bool IsGeneric, bool IsVarArgs, int MinParameterCount, int ActualParameterCount, bool IsConstructor, bool IsPure, bool IsChained);

/// <summary>
/// Names the class and method that a call is rewritten to, with text placed before and after it.
/// </summary>
internal sealed record TargetCode(string MethodName, string ClassName, string Prefix, string Suffix)
{
    // replaces the invocation text between the two positions by the target class and method
    public static void ReplaceInvocation(TargetCode target, ref string code, ref int startIndex, ref int endIndex)
    {
        string replacement = target.Prefix + (target.ClassName.Length > 0 ? target.ClassName + "." : "") + target.MethodName + target.Suffix;
        code = code.Substring(0, startIndex) + replacement + code.Substring(endIndex);
        // Start 4 with replacement "Math.Max" gives endIndex 12, just past the new text.
        endIndex = startIndex + replacement.Length;
    }
}
