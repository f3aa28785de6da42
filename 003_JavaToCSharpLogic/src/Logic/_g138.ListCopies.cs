using System;
using System.Collections.Generic;
using System.Linq;

// Copies of the lists a model object owns, so a clone does not share them.
internal static partial class _g138
{
	/// <summary>
	/// Null gives null; without cloneItem the new list holds the same items.
	/// </summary>
	public static List<T> _g139<T>(IEnumerable<T> items, Func<T, T> cloneItem) => items?.Select(cloneItem ?? (item => item)).ToList();
}
