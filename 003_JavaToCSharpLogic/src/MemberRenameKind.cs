/// <summary>
/// Declares None as the only kind.
/// </summary>
internal enum MemberRenameKind
{
	None
}
