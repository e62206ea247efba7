/*
 * Generic helpers for comparing keyed snapshots. Diff pairs a key with its before and after
 * values, and a null side marks an addition or a removal. DiffCollection holds diffs keyed by that
 * key. Iter wraps an enumerator so a merge loop can test Valid and read Value before deciding
 * whether to advance.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Solrovan.Events;

namespace Bribenor
{
	//-------------------------------------------------------------------------
	internal class Diff<TKey,TVal>
	{
		/// <summary>
		/// Previous null means added, New null means removed, and both set means changed.
		/// </summary>
		public TKey Name;
		public TVal Previous;
		public TVal New;
		public Diff(TKey key, TVal prev, TVal cur)
		{
			Name = key ;
			Previous = prev ;
			New = cur ;
		}
	}
	//-------------------------------------------------------------------------
	internal class DiffCollection<TKey,TVal> : KeyedCollection<TKey, Diff<TKey,TVal>>
	{
		/// <summary>
		/// KeyedCollection uses Name as the key, so adding a second diff with the same Name throws.
		/// </summary>
		protected override TKey GetKeyForItem(Diff<TKey,TVal> item)
		{
			return item.Name ;
		}
		//-------------------------------------------------------------------------
		public bool IsChanged(TKey what)
		{
			// True when the collection holds a diff for that key.
			return Contains(what) ;
		}
	}
	//-------------------------------------------------------------------------
	//-------------------------------------------------------------------------
	//-------------------------------------------------------------------------
	internal class Iter<T>
	{
		public Iter(IEnumerator<T> enumer)
		{
			Enumer = enumer ;
			// Moving to the first element here lets Valid show at once whether the sequence is
			// empty.
			Next() ;
		}
		/// <summary>
		/// Meaningful only while Valid is true.
		/// </summary>
		public T Value { get {return Enumer.Current;} }
		public bool Valid { get { return _Valid ; }}
		private IEnumerator<T> Enumer ;
		private bool _Valid = false ;
		/// <summary>
		/// Rewinds the enumerator and moves to the first element, giving the same Valid result as
		/// the constructor.
		/// </summary>
		public bool First() { Enumer.Reset() ; return _Valid = Enumer.MoveNext() ; }
		public bool Next() { return _Valid = Enumer.MoveNext() ; }
	}
}
