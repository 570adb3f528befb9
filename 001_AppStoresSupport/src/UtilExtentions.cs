/*
 * Adds a dictionary lookup that returns the stored value, or the given default (the type's default
 * if none is given) when the key is absent.
 */
using System.Collections.Generic;

/// <summary>
/// Util extentions.
/// </summary>
public static class UtilExtentions
{
	public static TValue GetValueOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default(TValue))
	{
		return dictionary.TryGetValue(key, out var value)
			   ? value
			   : defaultValue;
	}
}
