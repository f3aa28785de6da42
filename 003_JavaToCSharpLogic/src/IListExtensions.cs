/*
 * Extension methods that copy Stack, List, IReadOnlyList, HashSet and Dictionary collections,
 * optionally passing each element (or dictionary key and value) through a converter so callers can
 * clone the items themselves. Each overload returns null for a null source and a new container
 * otherwise; with no converter the new container holds the same element references as the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class IListExtensions
{
	/// <summary>
	/// Deep Copy
	/// </summary>
	public static Stack<T> DeepCopy<T>(this Stack<T> collection, Func<T, T> converter)
	{
		if (collection == null)
			return null;

		Stack<T> list = new Stack<T>();

		if (collection.Count > 0)
		{
			// ToArray lists items from top to bottom, so walking the array from its end pushes the
			// bottom item first and the copy keeps the same top. After pushes 1, 2, 3, arr is [3,
			// 2, 1] and the copy is pushed 1, 2, 3.
			T[] arr = collection.ToArray();

			for (int j = arr.Length - 1; j >= 0; j--)
			{
				if (converter == null)
					list.Push(arr[j]);
				else
					list.Push(converter(arr[j]));
			}
		}

		return list;
	}

	/// <summary>
	/// Deep Copy
	/// </summary>
	public static List<T> DeepCopy<T>(this List<T> collection, Func<T, T> converter)
	{
		if (collection == null)
			return null;

		if (converter == null)
			return new List<T>(collection);

		List<T> list = new List<T>();

		for (int j = 0; j < collection.Count; j++)
			list.Add(converter(collection[j]));

		return list;
	}

	/// <summary>
	/// Deep Copy
	/// </summary>
	public static IReadOnlyList<T> DeepCopy<T>(this IReadOnlyList<T> collection, Func<T, T> converter)
	{
		if (collection == null)
			return null;

		if (converter == null)
			return new List<T>(collection);

		List<T> list = new List<T>();

		for (int j = 0; j < collection.Count; j++)
			list.Add(converter(collection[j]));

		return list;
	}

	/// <summary>
	/// Deep Copy
	/// </summary>
	public static HashSet<T> DeepCopy<T>(this HashSet<T> collection, Func<T, T> converter)
	{
		if (collection == null)
			return null;

		if (converter == null)
			return new HashSet<T>(collection);

		HashSet<T> set = new HashSet<T>();

		foreach (var item in collection)
			set.Add(converter(item));

		return set;
	}

	/// <summary>
	/// Deep Copy
	/// </summary>
	public static Dictionary<TKey, TValue> DeepCopy<TKey, TValue>(this Dictionary<TKey, TValue> collection)
	{
		if (collection == null)
			return null;

		return new Dictionary<TKey, TValue>(collection);
	}

	/// <summary>
	/// Deep Copy
	/// </summary>
	public static Dictionary<TKey, TValue> DeepCopy<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, Func<TValue, TValue> valueConverter)
	{
		if (dictionary == null)
			return null;

		if (valueConverter == null)
			return new Dictionary<TKey, TValue>(dictionary);

		Dictionary<TKey, TValue> newDictionary = new Dictionary<TKey, TValue>();

		// Keys are kept as they are and only values pass through the converter; each value is
		// fetched by looking its key up again.
		foreach (var key in dictionary.Keys)
			newDictionary.Add(key, valueConverter(dictionary[key]));

		return newDictionary;
	}

	/// <summary>
	/// Deep Copy
	/// </summary>
	public static Dictionary<TKey, TValue> DeepCopy<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, Func<TKey, TKey> keyConverter, Func<TValue, TValue> valueConverter)
	{
		if (dictionary == null)
			return null;

		// Only a null valueConverter selects the plain copy; otherwise both converters run on
		// every entry, and Add throws if two keys convert to equal keys.
		if (valueConverter == null)
			return new Dictionary<TKey, TValue>(dictionary);

		Dictionary<TKey, TValue> newDictionary = new Dictionary<TKey, TValue>();

		foreach (var key in dictionary.Keys)
			newDictionary.Add(keyConverter(key), valueConverter(dictionary[key]));

		return newDictionary;
	}
}
