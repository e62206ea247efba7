using Solrovan;
using System;
using System.ComponentModel;

namespace WrapperCollection
{
    public class DataWrapper<TKey, TValue> : INotifyPropertyChanged
    {
        #region NeedData
        public event Action<DataWrapper<TKey, TValue>> NeedData;
        #endregion

        #region NotNeedData
        public event Action<DataWrapper<TKey, TValue>> NotNeedData;
        #endregion

        #region PrePropertyChanged
        private event PropertyChangedEventHandler PrePropertyChanged;
        #endregion

        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Binding a view to this object is treated as a demand for data, so the load starts
            // without any explicit call.
            add 
            {
                /// indicated that the object is connect to the UI.
                _IsInUse = true;
                // NeedData fires before the handler is added, so a Data value set during the call
                // does not notify this subscriber.
                if (NeedData != null)
                    NeedData(this); 
                PrePropertyChanged += value;
            }
            remove
            {
                PrePropertyChanged -= value;
                // With more than one subscriber, one removal still clears IsInUse.
                _IsInUse = false;
                if (NotNeedData != null)
                    NotNeedData(this);
            }
        }
        #endregion

        #region Data
        private TValue _Data;
        #endregion

        #region IsInUse
        private bool _IsInUse;
        #endregion

        public DataWrapper(TKey key, int index)
        {
            this.Data = default(TValue);
            this.Index = index;
            this.Key = key;
        }

        #region Key
        public TKey Key { get; protected set; }
        #endregion

        #region Index

        public int Index { get; protected set; }
        #endregion

        #region IsLoading

        public bool IsLoading
        {
            // For value types this compares against null, which is never true, so the wrapper
            // never reports loading.
            get { return this._Data == null; }
        }
        #endregion

        #region Data
        public TValue Data
        {
            get
            {
                return _Data;
            }
            set
            {
                _Data = value;
                OnPropertyChanged("Data");
                OnPropertyChanged("IsLoading");
            }
        }
        #endregion

        #region IsInUse

        /// <summary>
        /// get when the object is connect to UI.
        /// It is invoke by UI event that report as PropertyChanged that no longer called means that.
        /// the cotainer that conatin the obejct is no longe raport on it. e.i. user scroll to another item 
        /// and the contaner is now recycled
        /// </summary>
        public bool IsInUse { get { return _IsInUse; } }
        #endregion

        #region ToString
        public override string ToString()
        {
            return string.Format("Key={0}", Key);
        }
        #endregion

        /// <summary>
        /// raise event PropertyChanged
        /// </summary>
        #region OnPropertyChanged
        /// <summary>
        /// raise event PropertyChanged
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            var handler = this.PrePropertyChanged;
            if (handler == null)
                return;

            handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }

}
