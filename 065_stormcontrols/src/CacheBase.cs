/*
 * Caches values made by GetValue, keeping at most capacity entries and passing each evicted or
 * discarded value to DestroyValue; the queue holds keys in insertion order for first-in, first-out
 * eviction.
 */
using System.Collections.Generic;

namespace storm.controls
{
	public abstract class CacheBase<A, B>
	{
		private readonly int capacity;
		private readonly Dictionary<A, B> data;
		private readonly Queue<A> keyQueue;

		protected abstract B GetValue(A key);
		protected abstract void DestroyValue(B value);
		
		public CacheBase(int capacity)
		{
			this.capacity = capacity;
			this.data = new Dictionary<A, B>(capacity);
			this.keyQueue = new Queue<A>(capacity);
		}

		public B this[A key]
		{
			get
			{
				B value;
				if (!data.TryGetValue(key, out value))
				{
					value = GetValue(key);
					// Eviction follows insertion order, not use: with capacity 2 holding a then b,
					// reading a and then c still evicts a.
					if (keyQueue.Count == capacity)
					{
						A firstKey = keyQueue.Dequeue();
						B firstValue = data[firstKey];
						
						data.Remove(firstKey);
						DestroyValue(firstValue);
					}

					data[key] = value;
					keyQueue.Enqueue(key);
				}
				return value;
			}
		}

		public void Discard()
		{
			foreach (B v in data.Values)
				DestroyValue(v);
			
			data.Clear();
			keyQueue.Clear();
		}
	}
}
