// The samples of Samples.cs, in the order of its cases.
public enum Sample
{
	/// <summary>
	/// The values are numbered from 0 in this order. Adding or moving one changes the numbers of
	/// those after it.
	/// </summary>
	Annotations,
	AnonymousInnerClasses,
	Collections,
	Enums,
	FileHandling,
	FunctionalInterfaces,
	GenericClasses,
	GenericMethods,
	Inheritance,
	Interfaces,
	PatternMatching,
	Records,
	SwitchExpressions
}
