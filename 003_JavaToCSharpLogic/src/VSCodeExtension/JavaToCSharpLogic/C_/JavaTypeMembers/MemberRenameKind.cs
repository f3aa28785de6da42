internal enum MemberRenameKind
{
	None
}
