using System.Collections.Generic;

/// <summary>A constructor call that a static method of a user class returns; the static method can then be mapped like the constructor.</summary>
internal sealed record ConstructorInvocation(string DeclaringClass, string MethodName, int ParameterCount, string ClassName, string TypeName, string ActualParametersList, bool NoTypeParams)
{
    /// <summary>
    /// Static, so its entries persist across lookups until a caller clears the list.
    /// </summary>
    internal static readonly List<ConstructorInvocation> UserClassConstructorInvocations = new List<ConstructorInvocation>();

    /// <summary>
    /// Matching is case-sensitive on both names. The first of several matches wins, and null comes
    /// back when none matches.
    /// </summary>
    public static ConstructorInvocation FindUserClassConstructorInvocation(string declaringClass, int parameterCount, string methodName)
    {
        return UserClassConstructorInvocations.Find(c => c.DeclaringClass == declaringClass && c.ParameterCount == parameterCount && c.MethodName == methodName);
    }
}
