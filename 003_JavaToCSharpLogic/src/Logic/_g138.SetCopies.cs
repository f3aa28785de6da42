using System.Collections.Generic;

// A copy of a set a model object owns.
internal static partial class _g138
{
	/// <summary>
	/// The copy keeps the source's comparer, so it treats the same elements as equal; null gives
	/// null.
	/// </summary>
	public static HashSet<T> _g139<T>(HashSet<T> items) => items == null ? null : new HashSet<T>(items, items.Comparer);
}
