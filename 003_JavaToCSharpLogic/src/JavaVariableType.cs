// the kind of a Java token or expression: a keyword, or the type of a literal or variable
internal enum JavaVariableType
{
	/// <summary>
	/// None also covers any type that is neither primitive nor string.
	/// </summary>
	None,
	Keyword,
	SByte,
	Short,
	Int,
	Long,
	Float,
	Double,
	String
}

// the category of a type; 'any' when it cannot be told
internal enum TypeCategory
{
	any,
	ClassType,
	InterfaceType,
	EnumType
}
