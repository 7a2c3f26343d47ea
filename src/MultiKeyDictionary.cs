/*
 * Maps pairs of keys to values through nested dictionaries; reading the indexer adds an empty
 * inner dictionary for any unseen outer key.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiKeyDictionary<T1,T2,T3> : Dictionary<T1,Dictionary<T2,T3>>
{
	public new Dictionary<T2, T3> this[T1 key]
	{
		get
		{
			if(!ContainsKey(key))
				Add(key,new Dictionary<T2,T3>());
			Dictionary<T2, T3> _value;
			TryGetValue(key, out _value);
			return _value;
		}
	}
	
	public bool ContainsKey(T1 key1,T2 key2)
	{
		Dictionary<T2, T3> _value;
		TryGetValue(key1, out _value);
		
		// Checks both keys without adding any entry for a missing outer key.
		if (_value == null)
			return false;
		
		return _value.ContainsKey(key2);
	}
}
