namespace Dorbevo;

internal partial class winCustomStringReplacementItem
{
    public DialogResult OKOrCancel => DialogResult;
}
