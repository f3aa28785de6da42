public sealed partial class MemberReplacement
{
    // replaces the use of this member at index: for a static member, memberExpression is the whole usage ("Type.name(args)")
    // and becomes its replacement; for an instance member, it is the instance expression that the ".name" follows
    public bool TryReplace(ref string code, int index, ref string memberExpression, bool isStatic)
    {
        if (isStatic)
        {
            string usageName = memberExpression;
            int open = usageName.IndexOf('(');
            if (open > -1)
                usageName = usageName.Substring(0, open);
            // The name is compared without qualifier or arguments, e.g. "Util.max(a, b)" gives
            // "max".
            usageName = usageName.Substring(usageName.LastIndexOf('.') + 1).Trim();
            if (IsInstance || usageName != Name)
                return false;
            string original = code;
            int start = index;
            int end = index + memberExpression.Length;
            ReplaceStaticUsage(ref code, memberExpression, ref start, ref end);
            // Unchanged code means no replacement applied.
            if (code == original)
                return false;
            // memberExpression then holds the text between the updated bounds.
            memberExpression = code.Substring(start, end - start);
            return true;
        }
        int instanceStart = index;
        int dotIndex = index + memberExpression.Length;
        return TryReplaceInstanceUsage(ref code, memberExpression, ref instanceStart, ref dotIndex);
    }
}
