/*
 * An extended property carrying the media items related to one element, each wrapped with an edit
 * state. The element constructor loads them from ImagePaneModel.DbEngine. The list constructor
 * lets the view model write back the edited list, including items marked Deleted. ToString renders
 * the item paths as one comma-separated line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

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
    class ImagePanePropertyInfo : IExtPropertyInfo
    {
        #region -- private fields --

        private string _userName = Properties.Resources.RelatedImages;

        public readonly IDbItem CurrentDbItem;
        public readonly MediaType MediaType;
        /// <summary>
        /// Null when built as EmptyItem or for a non-database element; otherwise a list, possibly
        /// empty.
        /// </summary>
        public readonly IList<MediaItemWithState> Items;
        #endregion // -- private fields --

        public const string UIDProperty = "ImagePanePropertyInfo";

        public static readonly ImagePanePropertyInfo EmptyItem = new ImagePanePropertyInfo();

        private ImagePanePropertyInfo()
        {
        }

        public ImagePanePropertyInfo(IMediaElem media)
        {
            // For a null or non-database element, CurrentDbItem, Items and MediaType keep their
            // default values.
            if (!media.IsDbItem()) return;

            MediaType = media.Type;
            CurrentDbItem = new DbItem(media.DbId);

            IEnumerable<D3Model.IMediaItem> linkedItems = null;
            // A failed query is only logged and leaves linkedItems null, which ends in an empty
            // list.
            try
            {
                linkedItems = ImagePaneModel.DbEngine.GetRelatedMediaItems(new []{CurrentDbItem});
            }
            catch (Exception e)
            {
                string err = ExceptionToStringExpander.GetExpandedException(e);
                DebugLog.DoDbgLog("ImagePane", UIDProperty, err);
            }

            // A null result, as BadMdbEngine returns, and an empty result both give an empty list.
            if (linkedItems != null && linkedItems.Any())
            {
                Items = new List<MediaItemWithState>(linkedItems.Select(o => new MediaItemWithState(o)));
            }
            else
            {
                Items = new List<MediaItemWithState>();
            }
        }

        public ImagePanePropertyInfo(IList<MediaItemWithState> collection, MediaType mediaType, IDbItem currentDbItem)
        {
            MediaType = mediaType;
            CurrentDbItem = currentDbItem;
            // Keeps the caller's list reference, so later changes to that list show here.
            Items = collection;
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

        public override string ToString()
        {
            string str = string.Empty;
            if (Items != null && Items.Any())
            {
                // For example, two items at a.jpg and b.png give "a.jpg, b.png"; null or empty
                // Items give an empty string.
                str = string.Join(", ", Items.Select(o => o.Location.LocationPath));
            }

            return str;
        }
    }
}
