/*
 * A generic set built on a dictionary that maps each item to itself, with membership tests, bulk
 * add and remove, set algebra and value equality. Add, Remove and Clear mark the cached hash code
 * as stale, and GetHashCode recomputes it only on the next call after such a change. The operators
 * &, | and - copy the left operand through the enumerable constructor and then run Intersect, Unit
 * or Complement on that copy, so neither operand changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MediaPlanner.Collections
{
    /// <summary>
    /// Not thread safe!
    /// </summary>
    public class HashSet<T> : IEnumerable<T>
    {
        /// <summary>
        /// Only the keys are ever read; each value repeats its key, so the dictionary's key lookup
        /// serves as the set's membership test.
        /// </summary>
        private readonly Dictionary<T, T> data;
        // It is very slow operation. _hashCode cache the first result
        private int hashCode;
        /// <summary>
        /// Starts true so the first GetHashCode call computes the value, even for an empty set,
        /// which gives 12.
        /// </summary>
        private bool needHash = true;

        #region Ctor
        public HashSet()
        {
            this.data = new Dictionary<T, T>();
        }
        #endregion

        #region Properties
        /// <summary> 
        /// Gets the number of elements contained in the 'HashSet'.
        /// </summary>
        public int Count
        {
            get { return this.data.Count; }
        }

        /// <summary> 
        /// Gets a value indicating whether the 'HashSet' is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }
        #endregion

        #region Ctor
       
        /// <summary>
        /// Chains to the parameterless constructor first, so data exists before AddMany runs; an
        /// item that appears twice in initial is added once.
        /// </summary>
        public HashSet(IEnumerable<T> initial) : this()
        {
            this.AddMany(initial);
        }
        #endregion

        #region Methods

        public bool Add(T item)
        {
            // Checking first keeps Dictionary.Add from throwing on a duplicate key; a duplicate
            // leaves the set and the cached hash untouched and returns false.
            if (!this.Contains(item))
            {
                this.data.Add(item, item);
                this.needHash = true;
                return true;
            }
            
            return false;
        }

        public void AddMany(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                this.Add(item);
            }
        }

        /// <summary> 
        /// Clears the 'HashSet<T>'.
        /// </summary>
        public void Clear()
        {
            this.data.Clear();
            this.needHash = true;
        }

        public bool Contains(T item)
        {
            return this.data.ContainsKey(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            this.data.Keys.CopyTo(array, arrayIndex);
        }
       
        public bool Remove(T item)
        {
            if (this.data.ContainsKey(item))
            {
                this.data.Remove(item);
                this.needHash = true;
                return true;
            }
            
            return false;
        }

        public void RemoveMany(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                this.Remove(item);
            }
        }

        public void Unit(HashSet<T> other)
        {
            this.AddMany(other);
        }

        /// <summary>
        /// The filter result is copied to a list before RemoveMany removes from this set.
        /// </summary>
        public void Intersect(HashSet<T> other)
        {
            // The copy matters because removing from the dictionary while the lazy filter still
            // enumerates its keys would throw InvalidOperationException.
            RemoveMany(ListUtils.Filter(this, item => !other.Contains(item)).ToList());
        }

        public void Complement(HashSet<T> other)
        {
            // Removes every item of other from this set, leaving this minus other; items of other
            // that are not present are ignored.
            this.RemoveMany(other);
        }

        public bool IntersectsWith(HashSet<T> other)
        {
            foreach (T item in this)
            {
                if (other.Contains(item))
                    return true;
            }
            return false;
        }
       
        public bool IsSubsetOf(HashSet<T> other)
        {
            // A larger set cannot fit inside a smaller one, so the scan is skipped.
            if (other.Count < this.Count)
                return false;

            foreach (T item in this)
            {
                if (!other.Contains(item))
                    return false;
            }
            return true;
        }

        public override bool Equals(object obj)
        {
            if (this == obj) return true;
            if (obj is HashSet<T>)
            {
                HashSet<T> hashsetObj = obj as HashSet<T>;
                // Equal counts plus the subset test mean both sets hold the same items, whatever
                // their enumeration order.
                return (this.Count == hashsetObj.Count) && this.IsSubsetOf(hashsetObj);
            }
            return false;
        }

        public override int GetHashCode()
        {
            if (this.needHash)
            {
                this.needHash = false;
                // XOR is order-independent, so sets with the same items get the same hash; for
                // item hashes 3 and 5, 12^3 is 15 and 15^5 is 10.
                this.hashCode = 12;
                foreach (T item in this)
                {
                    this.hashCode ^= item.GetHashCode();
                }
            }
           
            return this.hashCode;
        }

        #endregion

        #region IEnumerable<T> Members

        public IEnumerator<T> GetEnumerator()
        {
            // Enumerates the dictionary's keys, so changing the set during a foreach over it
            // throws InvalidOperationException.
            return this.data.Keys.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.data.Keys.GetEnumerator();
        }

        #endregion

        #region Operators
        public static HashSet<T> operator &(HashSet<T> a, HashSet<T> b)
        {
            // For {1,2,3} and {2,4}, & gives {2}, | gives {1,2,3,4} and - gives {1,3}.
            HashSet<T> result = new HashSet<T>(a);
            result.Intersect(b);
            return result;
        }

        public static HashSet<T> operator |(HashSet<T> a, HashSet<T> b)
        {
            HashSet<T> result = new HashSet<T>(a);
            result.Unit(b);
            return result;
        }

        public static HashSet<T> operator - (HashSet<T> a, HashSet<T> b)
        {
            HashSet<T> result = new HashSet<T>(a);
            result.Complement(b);
            return result;
        }
        #endregion
    }
}
