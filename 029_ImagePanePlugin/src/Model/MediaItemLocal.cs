/*
 * A media item built from a file path alone, used for images added from disk; MediaInfo stays
 * null.
 */
using D3Model;
using NDB;

namespace ImagePane.Plugin.Model
{
    class MediaItemLocal : IMediaItem
    {
        #region -- Implementation of IMediaItem --

        public IDbItem DbItem
        {
            get;
            set;
        }

        public IFileLocation Location
        {
            get;
            set;
        }

        public IMediaInfo MediaInfo
        {
            get;
            set;
        }

        #endregion // -- Implementation of IMediaItem --

        public MediaItemLocal(string fullFilePath)
        {
            // A DbItem built without an id, unlike the id-based ones made for stored elements.
            DbItem = new DbItem();
            Location = new FileLocation{LocationPath = fullFilePath};
        }
    }
}
