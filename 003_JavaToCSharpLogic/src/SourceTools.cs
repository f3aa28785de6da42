public static partial class SourceTools
{
	/// <summary>
	/// Line categories GetHeaderKind returns; None covers statements, braces and lines it cannot
	/// classify.
	/// </summary>
	public enum HeaderKind
	{
		None,
		PackageStatement,
		ImportStatement,
		ClassHeader,
		InterfaceHeader,
		EnumHeader,
		RecordHeader,
		StandardMethodHeader,
		ConstructorMethodHeader,
		FieldDeclaration,
		MemberDeclaration,
		MethodLogic
	}
}
