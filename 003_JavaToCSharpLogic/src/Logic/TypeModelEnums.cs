/// <summary>
/// Declares the converter's enumerations: bracket kinds, resolver name-clash outcomes, scope
/// relations, source pass numbers, and several more sets. None sets explicit values, so each
/// member's integer is its position, starting at zero. Field nests OriginKind, whose only member is
/// UserCode.
/// </summary>
public enum BracketType
{
	None,
	Round,
	Curly,
	Square,
	Angle
}

public enum ResolverResultType
{
	None,
	MemberSameNameAsEnclosingType,
	FieldSameNameAsClassMethod,
	MethodSameNameAsChangedMethodName
}

// where a member comes from; the files also call it CodeOrigin
public static class Field
{
	public enum OriginKind
	{
		UserCode
	}
}

public enum ScopeRelation
{
	SameScope,
	SecondIsNestedWithinFirst,
	SecondIsOutsideOfFirst
}

public enum SourcePassNumber
{
	None,
	ScopeNames,
	BaseClasses,
	TypesAndStaticMembers,
	BaseInterfaceMembers,
	Members,
	FieldInitializers
}

public enum _g2035
{
	Method,
	Constructor,
	StaticInitializer,
	ElseIfBlock,
	ElseBlock,
	EnumBlock,
	ClassBlock,
	SwitchBlock
}

public enum _g451
{
	HeaderState,
	WaitingForClosingBrace
}

public enum _g155
{
	StandardType,
	ArrayType,
	DictionaryType
}

public enum _g158
{
	Global,
	ClassLevel,
	Local
}

public enum _g160
{
	ClassType,
	InterfaceType,
	EnumType,
	RecordType
}

public enum _g162
{
	Iterable,
	Collection,
	List,
	Map,
	Comparator,
	Comparable,
	Closeable
}
