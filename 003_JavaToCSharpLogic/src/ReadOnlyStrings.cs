/*
 * A read-only view over a list; changes made to the list show through.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

internal sealed class b<T> : ReadOnlyCollection<T>
{
	public b(IList<T> items) : base(items)
	{
	}
}
