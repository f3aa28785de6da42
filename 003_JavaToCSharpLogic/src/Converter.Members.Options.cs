using System.Collections.Generic;

public static partial class Converter
{
    // the desktop's member replacement dialog: is this member of the class already replaced?
    public static bool MemberMappingWasAlreadyUsed(Dictionary<string, List<MemberReplacement>> membersByClass, string className, string name, bool isInstance, bool isMethod, bool isConstructor, int argumentCount) => MemberReplacements.ContainsMember(membersByClass, className, name, isInstance, isMethod, isConstructor, argumentCount);
}
