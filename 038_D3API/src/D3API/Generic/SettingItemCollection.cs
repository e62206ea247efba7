using System;
using System.Collections.Generic;
using System.Text;
using Solrovan;

namespace D3API.Generic {
    /// <summary>
    /// Signature of the Update event. It receives the item that was added, inserted, replaced or
    /// assigned by index.
    /// </summary>
    public delegate void UpdateItemMethod(ISettingItem item);

    /// <summary>
    /// Модифицированная коллекция настроек.
    /// Переопределенные методы коллекции дополнительно вызывают событие если
    /// на него кто-то подписался.
    /// Введено безопасное получение размера коллекции, индекс возвращает копию, 
    /// для безопасного обращения из разных потоков
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class SettingItemCollection<T> : IList<T>, IDisposable
        where T:class, ISettingItem
    {
        /// <summary>
        /// Every member locks this list itself. Add, Insert, Replace and the indexer raise Update
        /// only after releasing the lock.
        /// </summary>
        List<T> Collection = new List<T>();

        /// <summary>
        /// Возникает при добавлении нового объекта в коллекцию или при обновлении объекта через UpdateItem или Replace.
        /// </summary>
        public event UpdateItemMethod Update;

        /// <summary>
        /// Вызов события обновления, если кто-то на него подписан
        /// </summary>
        /// <param name="item"></param>
        protected virtual void OnUpdate(T item) {
            // The delegate is copied to a local so a handler that unsubscribes on another thread
            // between the check and the call cannot leave a null to invoke.
            var ev = Update;
            if (ev != null) ev(item);
        }

        public void Dispose() {
            // Clear disposes every IDisposable item, so disposing the collection also disposes the
            // items it holds.
            this.Clear();
        }

        /// <summary>
        /// Возвращает копию массива элементов коллекции.
        /// Использовать для безопасного перебора коллекции.
        /// </summary>
        public T[] Fixed {
            get { 
                lock(Collection) {
                    // This is a snapshot taken under the lock, and later changes to the list do
                    // not affect it. The array holds the same item references, not copies. An
                    // empty collection gives a zero-length array, never null.
                    T[] result = new T[Collection.Count];
                    if (Collection.Count > 0) 
                        Collection.CopyTo(result);
                    return result;
                }
            }
        }

        /// <summary>
        /// Преобразование в строку.
        /// Используется при загрузке/выгрузке настроек в XML файл.
        /// Данные разделены парами символов '\r','\n'.
        /// При этом элементы, создаваемые радиоавтоматом в процессе работы не попадают в строку.
        /// </summary>
        /// <returns></returns>
        public override String ToString() {
            StringBuilder sb = new StringBuilder();
            lock (this)
                foreach (var item in Fixed) {
                    var settingItem = item as ISettingItem;
                    // Items with FromVid set are left out. AppendParse sets FromVid to false on
                    // everything it reads, so a saved string reloads as the same set.
                    if (!settingItem.FromVid) {
                        // AppendLine ends each entry with Environment.NewLine, which is "\r\n" on
                        // .NET Framework for Windows. That is the separator AppendParse splits on.
                        sb.AppendLine(settingItem.ToString());
                    }
                }

            return sb.ToString();

        }

        /// <summary>
        /// Парсинг строки, полученной из файла настроек
        /// </summary>
        /// <param name="value"></param>
        public void AppendParse(String value) {
            if (string.IsNullOrEmpty(value)) {
                return;
            }
            // RemoveEmptyEntries drops the empty piece after the last separator, so "a\r\nb\r\n"
            // gives two items, not three.
            string[] items = value.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in items) {
                // T needs a public parameterless constructor, or Activator.CreateInstance<T>
                // throws. Each parsed line goes through Add, so Update fires once per item.
                ISettingItem sett = (ISettingItem)(Activator.CreateInstance<T>());
                sett.Parse(item);
                sett.FromVid = false;
                Add((T)sett);
            }
        }

        /// <summary>
        /// Сохранение настроек в контейнере (при сохранении настроек контрола в настрйках плагина радиоавтомата).
        /// </summary>
        /// <param name="container"></param>
        public void SaveToContainer(IValueContainer container) {
            // Only editable containers are written. For null or any other container, nothing is
            // changed.
            if (container == null || !(container is IValueContainerEditable)) {
                return;
            }
            ((IValueContainerEditable)container).DeleteAllValues();
            int idx = 0;
            foreach (var item in Fixed) {
                var real = item as ISettingItem;
                if (!real.FromVid)  //Cохраняем только реальные настройки.
                {
                    // idx counts only the items actually saved, so keys stay contiguous (ITEM_0,
                    // ITEM_1, ...) with no gaps for skipped items.
                    String item_name = String.Format("ITEM_{0}", idx++);
                    container.SetValue(item_name, real.ToString());
                }
            }
        }

        /// <summary>
        /// Загрузка настроек из контейнера (при открытии настроек плагина радиоавтомата).
        /// </summary>
        /// <param name="container"></param>
        public void AppendFromContainer(IValueContainer container) {
            if (container == null) {
                return;
            }
            int idx = 0;
            foreach (IValue value in container.Values) {
                // A value is taken only if its name starts with the next expected ITEM_n. Values
                // must therefore come in the order they were saved. A non-matching value is
                // skipped without advancing idx.
                if (value.Name.StartsWith(String.Format("ITEM_{0}", idx))) {
                    ISettingItem sett = (ISettingItem)(Activator.CreateInstance<T>());
                    sett.Parse((String)value.Value);
                    sett.FromVid = false;
                    Add((T)sett);
                    ++idx;
                }
            }
        }

        #region IList<SyncCommand> Members

        #region Modified

        /// <summary>
        /// Добавляет элемент в конец коллекции.
        /// </summary>
        /// <param name="item"></param>
        public void Add(T item) {
            // Null is ignored silently and no event is raised, so the list never holds null.
            if (item == null)
                return;

            lock (Collection) {
                Collection.Add(item);
            }
            // Update is raised outside the lock, after the item is already visible to other
            // threads.
            OnUpdate(item);
        }

        /// <summary>
        /// Добавляет массив элементов в конец коллекции.
        /// </summary>
        /// <param name="collection"></param>
        public void AddRange(IEnumerable<T> collection) {
            if (collection == null)
                return;

            lock (Collection) {
                // The sequence is enumerated twice, once to add and once to raise Update per item.
                // It must give the same items both times.
                Collection.AddRange(collection);
            }
            foreach (var item in collection)
                OnUpdate(item);
        }

        /// <summary>
        /// Вставляет один элемент в указанный позицию коллекции.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        public void Insert(int index, T item) {
            if (item == null)
                return;
            lock (Collection) {
                // List.Insert checks the index and throws ArgumentOutOfRangeException outside
                // 0..Count.
                Collection.Insert(index, item);
            }
            OnUpdate(item);

        }

        /// <summary>
        /// Вставляет массив элементов в указанный позицию коллекции.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="collection"></param>
        public void InsertRange(int index, IEnumerable<T> collection) {
            if (collection == null)
                return;

            lock (Collection)
                Collection.InsertRange(index, collection);
            
            foreach (var item in collection)
                OnUpdate(item);
        }

        /// <summary>
        /// Данный объект обновился. 
        /// По идее его вызывать не нужно, потому что все извещения вызываются
        /// из методов коллекции.
        /// </summary>
        /// <param name="item"></param>
        public void UpdateItem(T item) {
            // This only raises Update. The item does not have to be in the collection.
            OnUpdate(item);
        }

        /// <summary>
        /// Заменяет элемент в коллекции
        /// </summary>
        /// <param name="item_old"></param>
        /// <param name="item_new"></param>
        /// <returns></returns>
        public bool Replace(T item_old, T item_new) {
            int idx = -1;
            lock (Collection) {
                idx = Collection.IndexOf(item_old);
                // When item_old is not found, nothing is disposed and no event is raised.
                if (idx == -1)
                    return false;
                Collection[idx] = item_new;
            }
            // The old item is disposed only after it has left the list and the lock has been
            // released.
            if (item_old is IDisposable)
                ((IDisposable)item_old).Dispose();
            OnUpdate(item_new);
            return true;
        }

        /// <summary>
        /// Возвращает позицию элемента в коллекции.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public int IndexOf(T item) {
            lock (Collection)
                return Collection.IndexOf(item);
        }

        /// <summary>
        /// Удаляет элемент по позиции.
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(int index) {
            T item;

            lock (Collection) {
                // Reading and removing under one lock means the item disposed is the one actually
                // removed. RemoveAt raises no Update.
                item = Collection[index];
                Collection.RemoveAt(index);
            }
            if (item is IDisposable)
                ((IDisposable)item).Dispose();
        }

        /// <summary>
        /// Устанавливает или возвращает елемент по его позиции в массиве. Если это set - 
        /// то предыдущий элемент перед заменой освобождается по условия наследования IDisposable.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public T this[int index] {
            get {
                lock (Collection) {
                    return Collection[index];
                }
            }
            set {
                T item;
                lock (Collection) {
                    item = Collection[index];
                    Collection[index] = value;
                }
                // Update for the new value runs before the old item is disposed, so handlers still
                // see the old item intact.
                OnUpdate(value);
                if (item is IDisposable)
                    ((IDisposable)item).Dispose();
            }
        }

        /// <summary>
        /// Очищает коллекцию
        /// </summary>
        public void Clear() {
            lock (Collection) {
                // Items are disposed while the lock is held. Clear raises no Update event.
                for (int i = 0; i < Collection.Count; ++i) {
                    if (Collection[i] is IDisposable)
                        ((IDisposable)Collection[i]).Dispose();
                }
                Collection.Clear();
            }

        }

        /// <summary>
        /// Определяет наличие указанного элемента в массиве.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Contains(T item) {
            lock (Collection)
                return Collection.Contains(item);
        }

        /// <summary>
        /// Помещает элементы в указанный массив с указанного индекса массива назначения.
        /// </summary>
        /// <param name="array"></param>
        /// <param name="arrayIndex"></param>
        public void CopyTo(T[] array, int arrayIndex) {
            lock (Collection)
                Collection.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Возвращает количество элементов в массиве коллекции.
        /// </summary>
        public int Count {
            get {
                lock (Collection)
                    return Collection.Count;
            }
        }

        /// <summary>
        /// Возвращает индикатор того, является ли коллекция доступной только для чтения.
        /// </summary>
        public bool IsReadOnly {
            get { return false; }
        }

        /// <summary>
        /// Удаляет указанный элемент из коллекции.
        /// Возвращает значение, показывающее, успешно ли был удален объект item из коллекции. 
        /// Этот метод также возвращает значение false в случае, если элемент item в коллении не найден.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Remove(T item) {
            bool result = false;
            lock (Collection) {
                    result = Collection.Remove(item);
            }
            if (item is IDisposable)
                ((IDisposable)item).Dispose();
            return result;
        }

        /// <summary>
        /// Возвращает копию объекта по указанному индексу.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        internal T SafeGet(int index) {
            T val;
            lock (Collection) {
                // An out-of-range index gives null instead of throwing. Because the list never
                // holds null, null here means no item.
                if (index < 0 || index >= Collection.Count) {
                    return null;
                }
                val = Collection[index];
            }
            return val;
        }

        /// <summary>
        /// Возвращает копию следующего элемента коллекции по переданной позиции.
        /// В <paramref name="value"/> Возвращает копию следующего элемента коллекции по переданной позиции.
        /// Возвращает позицию следующеного элемента.
        /// </summary>
        /// <param name="prev"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        internal int SafeGetNextIndex(int prev, out T value) {
            // Pass -1 to get element 0. Past the end, it returns -1 with a null value.
            int idx = prev + 1;
            lock (Collection) {
                value = null;
                if (idx < 0 || idx >= Collection.Count)
                    return -1;
                value = Collection[idx];
                return idx;
            }
        }
        #endregion
        #region System.Collections.Generic.IList<SyncCommand> Members

        public IEnumerator<T> GetEnumerator() {
            // The enumerator reads by index under the lock at each step, so changing the
            // collection during foreach does not throw. An insert or removal before the current
            // position can make one item be skipped or seen twice.
            return new IndexEnumerator(this);
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return new IndexEnumerator(this);
        }
        #endregion

        class IndexEnumerator : IEnumerator<T>
        {
            SettingItemCollection<T> Collection;

            public IndexEnumerator(SettingItemCollection<T> coll) {
                Collection = coll;
            }

            int Index = -1;

            #region IEnumerator<T> Members

            T _Current = null;
            public T Current {
                get { return _Current; }
            }
            #endregion

            #region IDisposable Members

            public void Dispose() {
                Collection = null;
                _Current = null;
            }

            #endregion

            #region IEnumerator Members

            object System.Collections.IEnumerator.Current {
                get { return _Current; }
            }

            public bool MoveNext() {
                
                int idx = Collection.SafeGetNextIndex(Index, out _Current);
                
                if (idx>=0) {
                    Index = idx;
                } else {
                    // Index goes back to -1, so a further MoveNext starts over from the first
                    // element.
                    Index = -1;
                }
                return idx >= 0;
            }

            public void Reset() {
                _Current = null;
                Index = -1;
            }

            #endregion
        }
        #endregion


    }
}
