/*
 * Keeps extension properties in a dictionary keyed by string. Reading a missing key returns null,
 * and setting a key adds or overwrites its entry.
 */
using Solrovan.ExtProperty;
using System;
using System.Collections.Generic;

internal class DictPropertyContainer : IExtPropertyContainer
{
	private Dictionary<string, object> Values;

	public DictPropertyContainer()
	{
		Values = new Dictionary<string, object>();
	}

	public virtual object GetProperty(string index)
	{
		object value = null;
		Values.TryGetValue(index, out value);
		GC.KeepAlive(this);
		return value;
	}

	public virtual void SetProperty(string index, object value)
	{
		Values[index] = value;
		GC.KeepAlive(this);
	}

	public void CopyFromOther(DictPropertyContainer other)
	{
		// Replaces the whole store with a new dictionary holding the other container's entries.
		// Later key changes on either side stay separate, but the value objects themselves are
		// shared.
		Values = new Dictionary<string, object>(other.Values);
	}
}
