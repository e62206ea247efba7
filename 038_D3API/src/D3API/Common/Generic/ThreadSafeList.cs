using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace D3API.Common.Generic
{
    /// <summary>
    /// Потокобезопасный список.
    /// </summary>
    /// <typeparam name="T">Тип данных списка</typeparam>
	public class ThreadSafeList<T> : ICollection<T>
	{
        //объект списка и объект для синхронизации
		private List<T> list = new List<T>();
		/// <summary>
		/// One private lock object guards every access to the list.
		/// </summary>
		private Object sync = new Object();

        /// <summary>
        /// Добавляет элемент в список
        /// </summary>
        /// <param name="item">Элемент, для добавления в список</param>
		public void Add( T item )
		{
			lock( sync )
			{
				list.Add( item );
			}
		}

        /// <summary>
        /// Добавляет элемент в список.
        /// </summary>
        /// <param name="index">Индекс, по которому добавляется элемент в список</param>
        /// <param name="item">Элемент, для добавления в список</param>
		public void Insert( int index, T item )
		{
			lock( sync )
			{
				list.Insert( index, item );
			}
		}

        /// <returns>Возвращает первый найденный элемент списка</returns>
		public T Find( Predicate<T> predicate )
		{
			lock( sync )
			{
				// The predicate runs under the lock; a callback that takes other locks can
				// deadlock.
				return list.Find( predicate );
			}
		}

        /// <returns>Возвращает все найденные элементы списка</returns>
		public List<T> FindAll( Predicate<T> predicate )
		{
			lock( sync )
			{
				return list.FindAll( predicate );
			}
		}

        /// <summary>
        /// Возвращает первый элемент списка либо значение, заданное по умолчанию, 
        /// если последовательность не содержит элементов.
        /// </summary>
        /// <returns>Элемент списка</returns>
		public T FirstOrDefault( Func<T, bool> predicate )
		{
			lock( sync )
			{
				return list.FirstOrDefault( predicate );
			}
		}

        /// <summary>
        /// Вставляет элементы коллекции в список, начиная с указанного индекса.
        /// </summary>
        /// <param name="index">Индекс, по которому будет происходить вставка коллекции элементов в список</param>
        /// <param name="collections">Коллекция элементов, вставляемых в список</param>
		public void InsertRange( int index, IEnumerable<T> collections )
		{
			lock( sync )
			{
				list.InsertRange( index, collections );
			}
		}

        /// <summary>
        /// Вставляет в конец список коллекцию элементов.
        /// </summary>
        /// <param name="collections">Коллекция элементов</param>
		public void AddRange( IEnumerable<T> collections )
		{
			lock( sync )
			{
				list.AddRange( collections );
			}
		}

        /// <summary>
        /// Определяет, содержится ли элемент в списке.
        /// </summary>
		public bool Contains( T item )
		{
			lock( sync )
			{
				return list.Contains( item );
			}
		}

        /// <summary>
        /// Удаляет указанный элемент из списка.
        /// </summary>
        /// <param name="item">Элемент, для удаления из списка</param>
		public bool Remove( T item )
		{
			lock( sync )
			{
				return list.Remove( item );
			}
		}

        /// <summary>
        /// Удаляет элемент из списка по указанному index
        /// </summary>
        /// <param name="index">Указанный индекс, по которому удаляется элемент из списка</param>
		public void RemoveAt( int index )
		{
			lock( sync )
			{
				list.RemoveAt( index );
			}
		}

        /// <summary>
        /// Удаляет все элементы из списка по условию.
        /// </summary>
		public int RemoveAll( Predicate<T> predicate )
		{
			lock( sync )
			{
				return list.RemoveAll( predicate );
			}
		}

        /// <summary>
        /// Определяет, содержит ли список элементы, которые соответствуют условиям, 
        /// заданным указанным предикатом.
        /// </summary>
		public bool Exists( Predicate<T> predicate )
		{
			lock( sync )
			{
				return list.Exists( predicate );
			}
		}

        /// <summary>
        /// Выполняет указанное действие над каждым элементом списка.
        /// </summary>
        /// <param name="predicate">действие делегата над элементом списка, для обработки элемента</param>
		public void ForEach( Action<T> predicate )
		{
			lock( sync )
			{
				// The action runs while the lock is held, so calling this list from another thread
				// will wait until it ends.
				list.ForEach( predicate );
			}
		}

        /// <summary>
        /// Удаляет все объекты из списка
        /// </summary>
		public void Clear()
		{
			lock( sync )
			{
				list.Clear();
			}
		}

        /// <summary>
        /// Возвращает коллекцию
        /// </summary>
        /// <returns>Коллекция элементов</returns>
		public IEnumerable<T> Collections()
		{
			lock (sync)
			{
				// Returns a copy taken under the lock, so later enumeration or changes do not
				// touch the internal list.
				return new List<T>(list);
			}
		}

        /// <summary>
        /// Индексатор
        /// </summary>
        /// <param name="key">ключ</param>
        /// <returns>Возвращаемый элемент по указанному ключу</returns>
		public T this[int key]
		{
			get
			{
				lock( sync )
				{
					return list[key];
				}
			}
			set
			{
				lock( sync )
				{
					list[key] = value;
				}
			}
		}

        /// <summary>
        /// Количество элементов
        /// </summary>
		public int Count
		{
			get
			{
				lock( sync )
				{
					return list.Count;
				}
			}
		}

        /// <summary>
        /// Сортирует элементы в списке с помощью указанного средства сравнения.
        /// </summary>
        /// <param name="comparer">Средство сравнения, сортирующее список элементов</param>
		public void Sort( IComparer<T> comparer )
		{
			lock( sync )
			{
				list.Sort( comparer );
			}
		}

        /// <summary>
        /// Сортирует список с помощью делегата, реализующего алгоритм сравнения.
        /// </summary>
        /// <param name="comparison">Делегат, реализующий алгоритм сравнения</param>
		public void Sort( Comparison<T> comparison )
		{
			lock( sync )
			{
				list.Sort( comparison );
			}
		}

        /// <summary>
        /// Возвращает индекс указанного элемента.
        /// </summary>
        /// <param name="item">Указанный элемент, для определения индекса</param>
		public int IndexOf( T item )
		{
			lock( sync )
			{
				return list.IndexOf( item );
			}
		}
        
        /// <summary>
        /// Возвращает массив элементов из списка
        /// </summary>
		public T[] ToArray()
		{
			lock( sync )
			{
				return list.ToArray();
			}
		}

        /// <summary>
        /// Копирует содержимое списка в заранее созданный массив
        /// </summary>
        /// <param name="array">Предварительно созданный массив, в который происходит копирование</param>
        /// <param name="arrayIndex">Индекс в массиве, с которого начинается копирование</param>
		public void CopyTo( T[] array, int arrayIndex )
		{
			// Copies while holding the lock.
			lock( sync )
			{
				list.CopyTo( array, arrayIndex );
			}
		}

        /// <summary>
        /// Обменивает содержимое двух списков.
        /// </summary>
        /// <param name="other">Второй список объектов, с которым происходит обмен.</param>
		public void Swap( List<T> other )
		{
			lock( sync )
			{
                // The other list gets this list's items and this list gets the other's; only this
                // list is guarded by the lock.
                T[] arr = other.ToArray();
                other.Clear();
                other.InsertRange(0,list);
                list.Clear();
                list.InsertRange(0, arr);
			}
		}

        /// <summary>
        /// Возвращает список, который обменивается с этим списком.
        /// </summary>
        /// <returns>Список элементов</returns>
        public List<T> Extract()
        {
            // Takes all items out under one lock and leaves this list empty, so no item added in
            // between is lost.
            List<T> other = new List<T>();
            Swap(other);
            return other;
        }

        #region ICollection<T> Members

        /// <summary>
        /// Коллекцию можно изменить.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        #endregion

        #region IEnumerable<T> Members

        private IEnumerator<T> _GetEnumerator()
        {
            // Enumerates a snapshot, so changes made during a foreach do not throw.
            List<T> list = new List<T>();

            lock (sync)
            {
                // copy list
                list.AddRange(this.list);
            }
            // The enumerator receives the lock object but iterates over the copy.
            return new ThreadSafeEnumerator<T>(list.GetEnumerator(), sync);
        }

        /// <summary>
        /// Возвращает потокобезопасный перечислитель для списка.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return _GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Возвращает итератор для списка.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _GetEnumerator();
        }

        #endregion
    }
}
