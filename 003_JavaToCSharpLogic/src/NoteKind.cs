/// <summary>
/// Three kinds of note: Task, Note and Warning, with Task as the default value.
/// </summary>
public enum NoteKind
{
    Task,
    Note,
    Warning
}
