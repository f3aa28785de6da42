/// <summary>
/// Comment styles a setting can pick; CStyle is the only one.
/// </summary>
public enum CommentStyle
{
    CStyle
}
