public static partial class MemberReplacements
{
    // CustomMethodInvocationReplacer.GetExternalMethodReplacements: the member replacements of a type
    public static System.Collections.Generic.IReadOnlyList<MemberReplacement> GetExternalMethodReplacements(string className, string typeArguments) => FindMembers(className, typeArguments);
}
