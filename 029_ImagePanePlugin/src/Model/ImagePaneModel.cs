/*
 * Provides one shared database engine for the plugin, created on first use of DbEngine under a
 * double-checked lock. When no shared connection string is configured, BadMdbEngine is used
 * instead: every query returns an empty array, zero, false or null, and every update does nothing,
 * so callers keep working without a database. After creation the engine is made to contain the
 * "picture" link type.
 */
using D3API.Common;
using D3API.Common.Helpers;

using D3Model;

using NDBAPI;

using Solrovan;
using Solrovan.ExtProperty;
using Solrovan.Sys;
using IMdbEngine = NDBAPI.IMdbEngine;

namespace ImagePane.Plugin.Model
{
    class ImagePaneModel
    {
        /// <summary>
        /// Used as both Str_id and Name of the link type that the engine is made to contain.
        /// </summary>
        public static readonly string PictureProperty = "picture";
        private static object _lockObj = new object();

        private static IMdbEngine _dbEngine;
        public static IMdbEngine DbEngine
        {
            get
            {
                if (_dbEngine != null) return _dbEngine; // avoid locking if already initialised 

                lock (_lockObj)
                {
                    if (_dbEngine != null) return _dbEngine; // once we have the lock check if we need to do the initialization

                    // A null or empty connection string gives an inert engine rather than an
                    // exception at first use.
                    string connectionString = MdbEngine.GetDbConnectionString(DB_STR_TYPE.DB_STR_D3SHARED);
                    if (string.IsNullOrEmpty(connectionString))
                    {
                        _dbEngine = new BadMdbEngine();
                    }
                    else
                    {
                        _dbEngine = new NDB.DBEngine() { ConnectionString = connectionString };
                    }

                    // Runs once per engine; with BadMdbEngine, ExistLinkTypeItem is always false,
                    // so UpdateLinkTypeItems is called and returns false without effect.
                    if (!_dbEngine.ExistLinkTypeItem(PictureProperty))
                    {
                        ILinkTypeItem newItem = new NDB.LinkTypeItem
                        {
                            Str_id = PictureProperty,
                            Name = PictureProperty
                        };

                        _dbEngine.UpdateLinkTypeItems(new[] { newItem });
                    }
                }

                return _dbEngine;
            }
        }
    }

    /// <summary>
    /// Callers must accept null from GetRelatedMediaItems; ImagePanePropertyInfo and the view model
    /// both turn it into an empty list.
    /// </summary>
    class BadMdbEngine : IMdbEngine, IMdbLinkTypeOperations
    {
        private IDbLink[] _linkedMediaItems = new IDbLink[0];

        #region -- Implementation of IMdbEngine --

        public IDbLink[] GetLinkedMediaItems(IDbItem source_item)
        {
            return _linkedMediaItems;
        }

        public void UpdateLinkedMediaItems(IDbItem source_item, System.Collections.Generic.IEnumerable<IDbLink> linked_items)
        {
            return;
        }

        public void RemoveLinkedMediaItems(IDbItem source_item, System.Collections.Generic.IEnumerable<IDbItem> linked_items)
        {
            return;
        }
        
        public System.Collections.Generic.IEnumerable<IMediaItem> GetRelatedMediaItems(System.Collections.Generic.IEnumerable<IDbItem> source_ids)
        {
            return null;
        }

        public int GetCountRelatedMediaItems(System.Collections.Generic.IEnumerable<D3Model.IDbItem> source_ids)
        {
            return 0;
        }

        public System.Collections.Generic.IEnumerable<IMediaItem> GetMediaItems(int[] ids)
        {
            return _mediaItems;
        }
        
        private IMediaItem[] _mediaItems = new IMediaItem[0];
       
        #endregion // -- Implementation of IMdbEngine --

        #region -- Implementation of IMdbLinkTypeOperations --
        
        private ILinkTypeItem[] _linkTypeItems = new ILinkTypeItem[0];

        public ILinkTypeItem[] GetLinkTypeItems()
        {
            return _linkTypeItems;
        }
        public bool ExistLinkTypeItem(string str_id)
        {
            return false;
        }

        public uint GetLinkTypeItemID(string str_id)
        {
            return 0;
        }
        
        public bool UpdateLinkTypeItems(ILinkTypeItem[] linkTypeItems)
        {
            return false;
        }

        public bool RemoveLinkTypeItems(IDbItem[] items)
        {
            return false;
        }

        #endregion // -- Implementation of IMdbLinkTypeOperations --
    }
}
