/*
 * Keeps a list of values per string key for use from several threads. A key's list and its lock
 * object are each created on first need. Add and RemoveAt change a list only while holding that
 * key's lock. The indexer, TryGetValue and Items hand out the stored lists themselves.
 */
using System.Collections.Generic;

namespace JavaToCSharp {
internal sealed class ConcurrentListDictionary<T>
{
	private readonly System.Collections.Concurrent.ConcurrentDictionary<string, List<T>> _lists;
	/// <summary>
	/// One lock object per key, so changes under different keys don't block each other.
	/// </summary>
	private readonly System.Collections.Concurrent.ConcurrentDictionary<string, object> _locks;

	public ConcurrentListDictionary()
	{
		_lists = new System.Collections.Concurrent.ConcurrentDictionary<string, List<T>>();
		_locks = new System.Collections.Concurrent.ConcurrentDictionary<string, object>();
	}

	public ConcurrentListDictionary(IEqualityComparer<string> comparer)
	{
		_lists = new System.Collections.Concurrent.ConcurrentDictionary<string, List<T>>(comparer);
		// Both maps share the comparer, so a key always finds the same list and the same lock.
		_locks = new System.Collections.Concurrent.ConcurrentDictionary<string, object>(comparer);
	}

	public List<T> this[string key]
	{
		get
		{
				// A missing key throws KeyNotFoundException.
				return _lists[key];
		}
	}

	public IReadOnlyDictionary<string, List<T>> Items
	{
		get
		{
				return _lists;
		}
	}

	public bool IsEmpty
	{
		get
		{
			return _lists.IsEmpty;
		}
	}

	public void Clear()
	{
		_lists.Clear();
		// Clears the locks too; a later Add creates fresh ones.
		_locks.Clear();
	}

	public bool TryGetValue(string key, out List<T> list)
	{
		return _lists.TryGetValue(key, out list);
	}
	#pragma warning disable 420

	public void Add(string key, T value)
	{
		List<T> list = _lists.GetOrAdd(key, _ =>
		{
			return new List<T>();
		});

		lock (_locks.GetOrAdd(key, _ =>
		{
			return new object();
		}))
		{
			list.Add(value);
		}
	}

	public void RemoveAt(string key, int index)
	{
		if (_lists.TryGetValue(key, out List<T> list))
		{
			if (index < list.Count)
			{
				lock (_locks.GetOrAdd(key, _ =>
				{
					return new object();
				}))
				{
					// Rechecked under the lock because another thread may have shortened the list
					// after the first check.
					if (index < list.Count) list.RemoveAt(index);
				}
			}
		}
	}

	#pragma warning restore 420

	public ICollection<string> Keys
	{
		get
		{
				return _lists.Keys;
		}
	}
}
}
