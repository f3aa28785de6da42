// the names the desktop's type and member replacement dialogs read a member replacement by
public sealed partial class MemberReplacement
{
    /// <summary>
    /// Each name forwards to a live property, so the dialogs always read current values. Several
    /// are pairs over one property, such as Name, ParameterCount or ReplacementName.
    /// </summary>
    public string _originalMemberName => Name;
    public string OriginalMember => Name;
    public bool OriginalInstanceMember => IsInstance;
    public bool _originalMethod => IsMethod;
    public bool _originalConstructor => IsConstructor;
    public int ExpectedArgs => ParameterCount;
    public int ExpectedArgumentCount => ParameterCount;
    /// <summary>
    /// The comment-out flag reads RequiresHelper.
    /// </summary>
    public bool _commentOutOriginalMemberCall => RequiresHelper;
    public string ReplacementMemberName => ReplacementName;
    public string ReplacementMember => ReplacementName;
    public bool ReplacementInstanceMember => ReplacementIsInstance;
    /// <summary>
    /// The replacement counts as a method exactly when it has replacement arguments.
    /// </summary>
    public bool _replacementMethod => HasReplacementArguments;
    public bool _replacementIsConstructor => ReplacementIsConstructor;
    /// <summary>
    /// The new argument ordering is the ReplacementArguments text as stored.
    /// </summary>
    public string _newArgumentOrdering => ReplacementArguments;
    public int ArgBecomingInstanceObject => InstanceArgumentIndex;
    public string NewStaticMemberClass => ReplacementClass;
}
