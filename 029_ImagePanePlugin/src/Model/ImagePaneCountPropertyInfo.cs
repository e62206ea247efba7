/*
 * An extended property that holds how many media items the database relates to one media element,
 * shown as a plain number. The element constructor queries the count through
 * ImagePaneModel.DbEngine at once. EmptyItem keeps zero, which ToString renders as an empty
 * string.
 */
using System;

using D3API.Common;
using D3API.Common.Helpers;

using D3Model;

using NDB;

using Solrovan;
using Solrovan.ExtProperty;
using Solrovan.Sys;
using ImagePane.Plugin.Helper;

namespace ImagePane.Plugin.Model
{
    class ImagePaneCountPropertyInfo : IExtPropertyInfo
    {
        #region -- private fields --

        private string _userName = Properties.Resources.ImagesCount;

        /// <summary>
        /// Zero both for elements without a database id and after a failed query.
        /// </summary>
        public int Count;
        #endregion // -- private fields --

        public const string UIDProperty = "ImagePaneCountPropertyInfo";

        public static readonly ImagePaneCountPropertyInfo EmptyItem = new ImagePaneCountPropertyInfo();

        private ImagePaneCountPropertyInfo()
        {
        }

       

        public ImagePaneCountPropertyInfo(IMediaElem media)
        {
            SetCount(media);
        }

        #region -- IExtPropertyInfo --

        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                _userName = value;
            }
        }

        #endregion // -- IExtPropertyInfo --

        #region -- Implementation of IUnique --

        public string UID
        {
            get
            {
                return UIDProperty;
            }
        }

        #endregion // -- Implementation of IUnique --

        public void SetCount(IMediaElem mediaElem)
        {
            Count = 0;
            // Count was already reset, so a null or non-database element leaves zero without
            // touching the database.
            if (!mediaElem.IsDbItem()) return;

            // The query runs inside a DebugLog duration scope that ends when the using block is
            // left.
            using (DebugLog.LogDuration("ImagePane", "Performance", "GetCountRelatedMediaItems",
                                                         EVT_LOG_TYPE.EVT_ALWAYS, TimeSpan.FromSeconds(10)))
            {
                IDbItem dbItem = new DbItem(mediaElem.DbId);

                try
                {
                    Count = ImagePaneModel.DbEngine.GetCountRelatedMediaItems(new[] { dbItem });
                }
                catch (Exception e)
                {
                    // Errors are only logged; Count stays zero, so the property reads as empty
                    // rather than throwing.
                    string err = ExceptionToStringExpander.GetExpandedException(e);
                    DebugLog.DoDbgLog("ImagePane", "ImagePaneCountPropertyInfo.SetCount", err);
                }
            }
        }

        public override string ToString()
        {
            // For example, a count of 3 gives "3" and a count of 0 gives "".
            return Count == 0 ? string.Empty : Count.ToString();
        }
    }
}
