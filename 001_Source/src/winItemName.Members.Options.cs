namespace Dorbevo;

internal partial class winItemName
{
    /// <summary>
    /// Gives callers read-only access to the window's result.
    /// </summary>
    public DialogResult DialogOutcome => DialogResult;
}
