/*
 * Wraps an existing media item with an edit state and optional categories. DbItem, Location and
 * MediaInfo forward to the wrapped item, so writes go through to it. The view model uses State to
 * tell inserted, unchanged and deleted items apart when saving.
 */
using System;
using System.Collections.Generic;

using D3API.Common.Helpers;

using D3Model;
using Solrovan;

using NDB;

namespace ImagePane.Plugin.Model
{
    public class MediaItemWithState : IMediaItem
    {
        public readonly IMediaItem MediaItem;

        /// <summary>
        /// Null unless given; the view model passes a list for files added from disk.
        /// </summary>
        public readonly List<AttributeValue> Categories;

        public MediaItemWithState(IMediaItem item, MediaItemState state, List<AttributeValue> categories)
        {
            // The wrapped item is required because every forwarded property dereferences it.
            if ((MediaItem = item)==null)
                throw new ArgumentNullException("IMediaItem can not be a null");

            State = state;
            Categories = categories;
        }

        public MediaItemWithState(IMediaItem item, MediaItemState state) : this(item, state, null)
        {
        }

        public MediaItemWithState(IMediaItem item) : this(item, MediaItemState.NotChanged, null)
        {
        }

        public MediaItemState State { get; set; }
        #region -- Implementation of IMediaItem --

        public IDbItem DbItem
        {
            get
            {
                return MediaItem.DbItem;
            }
            set
            {
                MediaItem.DbItem = value;
            }
        }

        public IFileLocation Location
        {
            get
            {
                return MediaItem.Location;
            }
            set
            {
                MediaItem.Location = value;
            }
        }

        public IMediaInfo MediaInfo
        {
            get
            {
                return MediaItem.MediaInfo;
            }
        }

        #endregion // -- Implementation of IMediaItem --

        public override string ToString()
        {
            // For example, a location ending in photo.jpg yields "photo".
            return System.IO.Path.GetFileNameWithoutExtension(Location.LocationPath);
        }
    }
}
