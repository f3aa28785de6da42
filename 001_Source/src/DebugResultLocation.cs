namespace Dorbevo;

// Where a changed conversion result shown in winDebugMessage comes from.
internal enum DebugResultLocation
{
	/// <summary>
	/// The underlying values are 0, 1 and 2 in declaration order, so reordering the members changes
	/// them.
	/// </summary>
	FileLocation,
	SampleLocation,
	TestLocation
}
