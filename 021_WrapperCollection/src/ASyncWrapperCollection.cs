using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Threading;
using System.Threading;
using Solrovan;
using System.Collections.Specialized;
using System.Threading.Tasks;
using System.Linq;

namespace WrapperCollection
{
    /// <summary>
    /// Read-only list of DataWrapper items whose keys come from ItemsProvider in sorted order and
    /// whose data is loaded a page at a time into CacheData; it must be constructed on the GUI
    /// thread so that GuiScheduler captures that thread.
    /// </summary>
    public class ASyncWrapperCollection<TKey, T> : IList<DataWrapper<TKey, T>>, IList, INotifyCollectionChanged, INotifyPropertyChanged
    {
        /// <summary>
        /// number of item on a page
        /// </summary>
        #region PageSize
        protected int PageSize;
        #endregion

        /// <summary>
        /// The real implementation of the items provider
        /// </summary>
        #region ItemsProvider

        public readonly IItemsProvider<TKey, T> ItemsProvider;
        #endregion

        /// <summary>
        /// Object that contains the cached pages
        /// </summary>
        #region CacheData

        protected CacheManager<int, Page<TKey, T>> CacheData;
        #endregion

        /// <summary>
        /// List of keys from the collection
        /// </summary>
        #region Index2Key
        protected List<TKey> Index2Key;
        #endregion

        /// <summary>
        /// GUI thread to assign the list
        /// </summary>
        #region GuiScheduler

        protected TaskScheduler GuiScheduler;
        #endregion

        /// <summary>
        /// CancellationTokenSource that indicate the the collection is being sort
        /// </summary>
        #region ctsInit

        /// <summary>
        /// CancellationTokenSource that indicate the the collection is being sort
        /// </summary>
        private CancellationTokenSource ctsInit;
        #endregion

        /// <summary>
        /// The name of the property to sort the collection
        /// </summary>
        #region SortName

        protected string SortName;
        #endregion

        /// <summary>
        /// The current order that the collections is sorted
        /// </summary>
        #region SortOrder

        protected ListSortDirection SortOrder;
        #endregion

        /// <summary>
        /// Indicate that the InitData is called for the first time
        /// </summary>
        #region initCount

        private bool initCount;
        #endregion

        #region events

        #region PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region CollectionChanged

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        #endregion
        #endregion

        #region ISynchornize
        /// <summary>
        /// use for InitData
        /// </summary>
        private object sync = new object();
        #endregion


        /// <summary>
        /// Ctor
        /// </summary>
        #region ASyncWrapperCollection

        public ASyncWrapperCollection(IItemsProvider<TKey, T> itemsProvider, int pageSize, int cacheCapacity)
            : this(itemsProvider, new CacheManager<int, Page<TKey, T>>(cacheCapacity), pageSize)
        {
            // This check runs after the chained constructor has finished, so the cache already
            // exists when a capacity of 0 or 1 is rejected.
            if (cacheCapacity < 2)
                throw new ArgumentException("Cache Capicity can not be less then 2");
        }

        /// <summary>
        /// Throws on a null provider, a null cache or a page size of 0 or less; each field is
        /// assigned inside its own check.
        /// </summary>
        public ASyncWrapperCollection(IItemsProvider<TKey, T> itemsProvider, CacheManager<int, Page<TKey, T>> cacheManager, int pageSize)
        {
            if ((this.ItemsProvider = itemsProvider) == null)
                throw new ArgumentNullException("IItemsProvider<TKey, T> can not be a null");

            if ((this.CacheData = cacheManager) == null)
                throw new ArgumentNullException("CacheManager<int, Page<T>> can not be a null");

            // The handler is attached before the page size check, so a bad page size still leaves
            // this handler on a cache passed in by the caller.
            this.CacheData.RemoveItem += CacheData_RemoveItem;
            if ((this.PageSize = pageSize) <= 0)
                throw new ArgumentException("pageSize can not be less or equal then 0");

            // Throws when the calling thread has no synchronization context; continuations that
            // touch Index2Key, the wrappers and the events all run on this scheduler.
            this.GuiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
        }
        #endregion

        /// <summary>
        /// CacheManager remove item event handler
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="page"></param>
        #region CacheData_RemoveItem

        protected virtual void CacheData_RemoveItem(int pageIndex, Page<TKey, T> page)
        {
            /// cancel the task that load the page while it still loading
            /// if the page is alraedy load
            var cts = page.Cts;
            // Cancelling the token of an evicted page makes its pending continuation skip
            // UpdateData, so data is never written into a page that has left the cache.
            if (cts != null)
                cts.Cancel();
        }
        #endregion

        /// <summary>
        /// Event that occure after the collection sort
        /// </summary>
        #region Sorted

        public event EventHandler Sorted;
        private void OnSorted()
        {
            // Copying the delegate first means a handler removed between the check and the call
            // cannot leave a null to invoke.
            var handler = this.Sorted;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
        #endregion

        /// <summary>
        /// Start the key request process
        /// </summary>
        #region InitData

        /// <summary>
        /// Start the key request process
        /// </summary>
        protected Task InitData()
        {
            /// Use CancellationTokenSource not for real cancelation but for indication a sorting process is running.
            if (this.ctsInit != null)
                this.ctsInit.Cancel();

            // Each call replaces the source, so only the newest sort's token is uncancelled and
            // earlier results get dropped even when they finish last.
            this.ctsInit = new CancellationTokenSource();
            var ct = this.ctsInit.Token;

            Task task = null;
            try
            {
                // The continuation runs on the GUI thread; a failed or cancelled key task is
                // skipped before t.Result is read.
                task = InitDataAsync(ct).ContinueWith((t) =>
                {
                    if (t.Exception != null || t.IsCanceled)
                        return;
                    var result = t.Result;
                    /// 
                    /// task was not cancel and the result of the task no null
                    /// the checks for cancel is for the rare case that task 1 finish before
                    /// the cancel command is given and task 2 is running and its get finish first
                    /// and get invode in gui thread before task 1.
                    /// 
                    if (!ct.IsCancellationRequested && result != null)
                    {
                        // Keys are stored before the thread check, so they stay assigned even when
                        // that check fails and no notification is raised.
                        this.Index2Key = result;
                        if (!this.CheckThread())
                            return;

                        // Count is raised before Reset so that views rebinding on Reset already
                        // read the new item count.
                        OnPropertyChanged("Count");
                        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                        OnSorted();
                    }
                }, this.GuiScheduler);
            }
            catch (TaskCanceledException) { }
            // Null only if ContinueWith threw; callers can await this to know when the new keys
            // are in place.
            return task;
        }
        #endregion

        /// <summary>
        /// find the item's key given is index within the collection
        /// </summary>
        /// <returns></returns>
        #region FindKeyFromIndex

        /// <summary>
        /// find the item's key given is index within the collection
        /// </summary>
        /// <returns></returns>
        public TKey FindKeyFromIndex(int index)
        {
            // Throws when the keys are not loaded yet or the index is outside 0 to Count - 1.
            return this.Index2Key[index];
        }
        #endregion

        /// <summary>
        /// find item's index using its key
        /// </summary>
        /// <returns></returns>
        #region FindIndexFromKey

        /// <summary>
        /// find item's index using its key
        /// </summary>
        /// <returns></returns>
        public int FindIndexFromKey(TKey key)
        {
            // This is a linear search, so the cost grows with the number of keys; -1 means the key
            // is absent.
            return this.Index2Key.IndexOf(key);
        }
        #endregion

        /// <summary>
        /// request the keys for the given CancellationToken and sorting
        /// </summary>
        /// <returns></returns>
        #region InitDataAsync

        /// <summary>
        /// request the keys for the given CancellationToken and sorting
        /// </summary>
        /// <returns></returns>
        protected Task<List<TKey>> InitDataAsync(CancellationToken ct)
        {
            // The token is checked before and after the provider call, so a sort superseded during
            // GetKeys yields null instead of stale keys.
            return Task<List<TKey>>.Factory.StartNew(() =>
            {
                if (ct.IsCancellationRequested)
                    return null;

                List<TKey> result = new List<TKey>(this.ItemsProvider.GetKeys(this.SortName, this.SortOrder));
                if (ct.IsCancellationRequested)
                    return null;

                return result;
            }, ct);
        }
        #endregion

        /// <summary>
        /// retrun a wrapper from an index within the collection
        /// </summary>
        /// <returns></returns>
        #region GetItem

        /// <summary>
        /// retrun a wrapper from an index within the collection
        /// </summary>
        /// <returns></returns>
        protected DataWrapper<TKey, T> GetItem(int index)
        {
            ///
            /// The index is out of range return a null DataWrapper
            /// 
            DataWrapper<TKey, T> result = null;
            // Reading Count here may start the first key load; until the keys arrive Count is 0
            // and every index returns null.
            if (index < 0 || index >= this.Count)
                return result;

            /// 
            /// There is two indexing section. first is the index if the item within the collection. second
            /// is the page index and the index within the page
            ///
            int pageIndex = index / this.PageSize;
            // With PageSize 50, index 173 maps to page 3, offset 23.
            int pageOffset = index % this.PageSize;
            
            /// Get the key for the given index
            TKey key = this.Index2Key[index];
            Page<TKey, T> page;
            // A page missing from the cache gives a null wrapper now; the binding shows the item
            // once the page exists and is asked again.
            if (!CacheData.TryGet(pageIndex, out page))
            {
                /// the page is not loaded, load it and return null DataWrapper
                LoadPage(pageIndex);
                return result;
            }
            ///
            /// The page exist. get the DataWrapper
            /// if it is null create a new instance
            /// 
            if ((result = page.Wrapper[pageOffset]) == null)
                result = page.Wrapper[pageOffset] = CreateNewItem(key, index);
            // Wrappers are cached per page, so repeated reads of one index return the same
            // instance until the page is evicted.
            return result;
        }
        #endregion

        /// <summary>
        /// create a new DataWrapper with the given key and index.
        /// </summary>
        /// <returns></returns>
        #region CreateNewItem

        /// <summary>
        /// create a new DataWrapper with the given key and index.
        /// 
        /// The DataWrapper is also connect to the OnNeedData event
        /// </summary>
        /// <returns></returns>
        protected DataWrapper<TKey, T> CreateNewItem(TKey key, int index)
        {
            // Index is fixed when the wrapper is created; a later sort clears the cache, so a
            // wrapper created under the old order is not reused.
            DataWrapper<TKey, T> wrapper = new DataWrapper<TKey, T>(key, index);
            wrapper.NeedData += OnNeedData;
            return wrapper;
        }
        #endregion

        /// <summary>
        /// find the page and return the item within the page
        /// </summary>
        /// <returns></returns>
        #region GetData

        /// <summary>
        /// find the page and return the item within the page
        /// </summary>
        /// <returns></returns>
        protected T GetData(int pageIndex, int pageOffset)
        {
            Page<TKey, T> page;
            if (this.CacheData.TryGet(pageIndex, out page))
                return page[pageOffset];
            return default(T);
        }
        #endregion

        /// <summary>
        /// OnNeedData event of DataWrapper
        /// this event is invoke when the Data property of the DataWrapper.
        /// it occure when the Data property called and no data is set to the DataWrapper
        /// </summary>
        #region OnNeedData

        /// <summary>
        /// OnNeedData event of DataWrapper
        /// this event is invoke when the Data property of the DataWrapper.
        /// it occure when the Data property called and no data is set to the DataWrapper
        /// </summary>
        protected virtual void OnNeedData(DataWrapper<TKey, T> obj)
        {
            ///
            /// Get the index of the DataWrapper within the collection
            /// 
            int index = IndexOf(obj);
            // Only a null wrapper gives a negative index, because IndexOf returns the stored
            // Index.
            if (index < 0)
                return;

            int pageIndex = index / this.PageSize;
            int pageOffset = index % this.PageSize;

            /// Try to load the page of the item
            LoadPage(pageIndex);
            // Pre-loads a neighbour page to cut scrolling gaps. With PageSize 50, offsets 26 to 49
            // load the next page and offsets 0 to 24 load the previous one; offset 25 loads
            // neither.
            if (pageOffset > PageSize / 2 && pageIndex < Count / this.PageSize)
            {
                /// 
                /// the index is at the second half of the page load the next page as well
                /// 
                LoadPage(pageIndex + 1);
            }
            else if (pageOffset < this.PageSize / 2 && pageIndex > 0)
            {
                /// 
                /// the index is at the first half of the page load the previos page as well
                /// 
                LoadPage(pageIndex - 1);
            }
            /// 
            /// find the item
            /// if the item is found is the data from the user class otherwite its null
            ///
            var data = GetData(pageIndex, pageOffset);
            // Null data means the page is still loading; the wrapper is then stored in the page so
            // that UpdateData can fill it later.
            if (data != null)
            {
                obj.Data = data;
                return;
            }

            /// Get the page the item suppose to be
            Page<TKey, T> page;
            // The page was created moments earlier by LoadPage, but it can already be gone if the
            // neighbour load made the cache evict it.
            if (!CacheData.TryGet(pageIndex, out page))
                throw new Exception("Page not found");

            /// assign the wrapper to page's wrapper array
            page.Wrapper[pageOffset] = obj;
        }
        #endregion

        /// <summary>
        /// create a new Page with the giving parameters
        /// </summary>
        /// <returns></returns>
        #region CreatePage

        /// <summary>
        /// create a new Page with the giving parameters
        /// </summary>
        /// <returns></returns>
        protected Page<TKey, T> CreatePage(int pageIndex)
        {
            Page<TKey, T> page = new Page<TKey, T>(this.PageSize, pageIndex);
            // Adding the page may trigger Compress, which can evict other pages and cancel their
            // loads.
            CacheData.Set(pageIndex, page);
            return page;
        }
        #endregion

        /// <summary>
        /// check if the page already exist if not create a new one
        /// 
        /// </summary>
        #region LoadPage

        /// <summary>
        /// check if the page already exist if not create a new one
        /// 
        /// </summary>
        protected virtual void LoadPage(int pageIndex)
        {
            Page<TKey, T> page;
            if (this.CacheData.TryGet(pageIndex, out page))
                return;

            // The page is cached before its data arrives, which stops repeated requests from
            // starting duplicate loads.
            page = CreatePage(pageIndex);
            if (page.IsLoading)
            {
                return;
            }
            page.IsLoading = true;

            // This token belongs to the page, so evicting the page cancels this load.
            var ct = page.Cts.Token;
            /// 
            /// load the data of the page and call the gui thread to assign the values
            /// 
            LoadDataAsync(pageIndex, ct).ContinueWith((task) =>
            {
                try
                {
                    var result = task.Result;
                    // A provider exception or a cancelled task surfaces as an AggregateException
                    // and is ignored, which leaves the page cached with no data.
                    if (!ct.IsCancellationRequested && result != null)
                        page.UpdateData(result);
                }
                catch (AggregateException) { }
            }, this.GuiScheduler);
        }
        #endregion

        /// <summary>
        /// Load data that asscoaiate with all the kay within the page
        /// </summary>
        /// <returns></returns>
        #region LoadDataAsync

        /// <summary>
        /// Load data that asscoaiate with all the kay within the page
        /// </summary>
        /// <returns></returns>
        protected Task<T[]> LoadDataAsync(int pageIndex, CancellationToken ct)
        {
            return Task<T[]>.Factory.StartNew(() =>
            {
                if (ct.IsCancellationRequested)
                    return null;

                // Takes one copy of the key list, because a concurrent sort may set the field to
                // null while this runs.
                var index = this.Index2Key;
                if (index == null)
                    return null;

                // The last page can hold fewer than PageSize keys; with 120 keys and PageSize 50,
                // page 2 gets 20 keys.
                TKey[] keys = index.Skip(pageIndex * this.PageSize).Take(this.PageSize).ToArray();
                return ItemsProvider.GetData(keys);
            }, ct);
        }
        #endregion

        /// <summary>
        /// Clear all the set of the collection variable
        /// 
        /// this function invoke when we want to sort the collection over again
        /// not intended to be used with the UI but within the class.
        /// otherwise method should be change to return Task object and not dispatch
        /// event that within non GUI thread
        /// </summary>
        #region _Clear

        /// <summary>
        /// Clear all the set of the collection variable
        /// 
        /// this function invoke when we want to sort the collection over again
        /// not intended to be used with the UI but within the class.
        /// otherwise method should be change to return Task object and not dispatch
        /// event that within non GUI thread
        /// </summary>
        private void _Clear()
        {
            // Clearing the cache fires RemoveItem for every page, which cancels any page loads
            // still in progress.
            this.CacheData.Clear();
            this.Index2Key = null;
        }
        #endregion

        /// <summary>
        /// Sort the collection by name and order and get the keys of the item from the defference source
        /// The function return the Task that invder the sync
        /// </summary>
        /// <param name="name">property of the generic object that the sorting suppose to perform</param>
        /// <param name="order">the sorting order of the collection, by assending, descending</param>
        /// <returns></returns>
        public Task Sort(string name, ListSortDirection order)
        {
            // Clears the cache and keys first so that no page loaded under the old order can be
            // read back under the new one.
            _Clear();
            this.SortName = name;
            this.SortOrder = order;

            return InitData();
        }

        /// <summary>
        /// convert the item look to the page index
        /// </summary>
        /// <returns></returns>
        #region GetPageIndex
        /// <summary>
        /// convert the item look to the page index
        /// </summary>
        /// <returns></returns>
        private int GetPageIndex(int index)
        {
            return index / this.PageSize;
        }
        #endregion

        /// <summary>
        /// convert the item look to the item index within page
        /// </summary>
        /// <returns></returns>
        #region GetPageOffset

        /// <summary>
        /// convert the item look to the item index within page
        /// </summary>
        /// <returns></returns>
        private int GetPageOffset(int index)
        {
            return index % this.PageSize;
        }
        #endregion

        /// <summary>
        /// raise PropertyChanged events
        /// </summary>
        #region OnPropertyChanged
        /// <summary>
        /// raise PropertyChanged events
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged == null)
                return;

            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        /// <summary>
        /// raise collection changed events
        /// </summary>
        #region OnCollectionChanged
        /// <summary>
        /// raise collection changed events
        /// </summary>
        protected void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            if (null != this.CollectionChanged)
                this.CollectionChanged(this, args);
        }
        #endregion

        /// <summary>
        /// Util function to debug that the given thread is the GUI thread and not another thread
        /// </summary>
        /// <returns></returns>
        #region CheckThread
        /// <summary>
        /// Util function to debug that the given thread is the GUI thread and not another thread
        /// </summary>
        /// <returns></returns>
        private bool CheckThread()
        {
            var result = false;
            try
            {
                // CurrentDispatcher creates a dispatcher for a thread that has none, so this only
                // returns true on a thread that already owns one.
                if (!(result = Dispatcher.CurrentDispatcher.CheckAccess()))
                    DigiException.AssertAndLog("WrapperCollection: Can not have access to UI thread");
            }
            catch (Exception ex)
            {
                DigiException.ExceptionToString(ex);
                DigiException.AssertAndLog("WrapperCollection: Can not have Dispatcher in current thread");
                return result;
            }
            return result;
        }
        #endregion

        #region members
        public virtual int Count
        {
            get
            {
                /// if first time count is request call initData
                #region initCount
                if (!this.initCount)
                {
                    // The flag is set before InitData so that Count read again during
                    // notifications does not start a second load.
                    this.initCount = true;
                    InitData();
                }
                #endregion
                if (this.Index2Key == null)
                    return 0;
                // Returns 0 until the first keys arrive.
                return this.Index2Key.Count;
            }
        }

        public DataWrapper<TKey, T> this[int index]
        {
            get { return GetItem(index); }
            set { throw new NotSupportedException();}
        }

        public IEnumerator<DataWrapper<TKey, T>> GetEnumerator()
        {
            // The enumerator captures Count when it is created, so items added later are not
            // visited.
            return new Enumerator<DataWrapper<TKey, T>>(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            set { throw new NotSupportedException(); }
        }

        void ICollection<DataWrapper<TKey, T>>.Add(DataWrapper<TKey, T> item)
        {
            throw new NotSupportedException();
        }


        int IList.Add(object value)
        {
            throw new NotSupportedException();
        }

        bool IList.Contains(object value)
        {
            return Contains((DataWrapper<TKey, T>)value);
        }

        public bool Contains(DataWrapper<TKey, T> value)
        {
            if (value == null)
                return false;
            // A linear search on the key; throws if the keys are not loaded yet.
            return Index2Key.Contains(value.Key);
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        int IList.IndexOf(object value)
        {
            return IndexOf((DataWrapper<TKey, T>)value);
        }

        public int IndexOf(DataWrapper<TKey, T> item)
        {
            if (item == null)
                return -1;
            // Returns the index stored in the wrapper, not its current position in Index2Key.
            return item.Index;
        }

        void IList<DataWrapper<TKey, T>>.Insert(int index, DataWrapper<TKey, T> item)
        {
            throw new NotSupportedException();
        }

        void IList.Insert(int index, object value)
        {
            throw new NotSupportedException();
        }

        void IList<DataWrapper<TKey, T>>.RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        void IList.RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        void IList.Remove(object value)
        {
            throw new NotSupportedException();
        }

        bool ICollection<DataWrapper<TKey, T>>.Remove(DataWrapper<TKey, T> item)
        {
            throw new NotSupportedException();
        }

        public void CopyTo(DataWrapper<TKey, T>[] array, int arrayIndex)
        {
            throw new NotSupportedException();
        }

        void ICollection.CopyTo(Array array, int index)
        {
            throw new NotSupportedException();
        }

        public object SyncRoot
        {
            get { return this.sync; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public bool IsFixedSize
        {
            get { return false; }
        }
        #endregion
    }

}
