/*
 * Turns a MethodInvocation into the member description that IsMethodReference takes, then returns
 * that check's result and out values unchanged.
 */
using System.Collections.Generic;

// JavaMethodInvocation.IsMethodInvocation: a method reference described by a MethodInvocation.
internal static partial class MemberReferenceMatcher
{
    public static bool IsMethodInvocation(string line, string name, int position, _g158 scope, string typeName, int typeArity, IReadOnlyList<string> typeParameters, out string qualifier, out int qualifierStart, out int endPosition, out string arguments, bool skipTypeCheck, string currentTypeName, MethodInvocation invocation, bool assignmentTarget, CodeOrigin origin, IReadOnlyList<VariableInfo> argumentTypes, bool checkArgumentTypes, bool checkUnqualifiedArgumentTypes, bool relaxedMatch = false, bool allowInvocation = false)
    {
        // A null invocation gives a null member instead of an exception. Otherwise the name, both
        // parameter counts and the varargs, static and generic flags are copied, while the second
        // to fourth constructor arguments are always false, true, false.
        _g408 member = invocation == null ? null : new _g408(invocation.MethodName, false, true, false, invocation.MinParameterCount, invocation.ActualParameterCount, invocation.IsVarArgs, invocation.IsStatic, invocation.IsGeneric);
        // Every out value comes from IsMethodReference; relaxedMatch and allowInvocation stay
        // false unless the caller passes them.
        return IsMethodReference(line, name, position, scope, typeName, typeArity, typeParameters, out qualifier, out qualifierStart, out endPosition, out arguments, skipTypeCheck, currentTypeName, member, assignmentTarget, origin, argumentTypes, checkArgumentTypes, checkUnqualifiedArgumentTypes, relaxedMatch, allowInvocation);
    }
}
