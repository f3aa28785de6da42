// The help texts of the member replacement dialog.
internal static class DocumentationImages
{
    /// <summary>
    /// The two "\n\n" breaks split the help into three paragraphs. By the ordering rule, for an
    /// original call obj.f(x, y) the list "a2, instance, a1" gives the replacement the arguments y,
    /// obj, x.
    /// </summary>
    public const string MemberMapping = "Specify the original member (instance or static method, field, or a constructor, with the number of arguments it is called with) and the member replacing it."
        + "\n\nA replacement instance member is called on the original instance, or, for an original static method, on the argument at the position given in 'Argument becoming instance object'."
        + "\nA replacement static member or constructor needs the name of its class."
        + "\n\nThe new argument ordering is a comma-delimited list: 'a' + the 1-based position of an original argument (a1, a2, ...), 'instance' for the original instance; any other token is included as a literal."
        + "\nCheck 'Include commented out member call' to keep the original call as a comment above the replacement.";
}
