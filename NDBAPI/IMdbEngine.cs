using System.Collections.Generic;
using D3Model;

namespace NDBAPI
{
    /// <summary>
    /// Links between media items of the media database (table ph_to_ph) and the items they link
    /// to. Callers also make sure of a link type through it, hence the link type operations.
    /// </summary>
    public interface IMdbEngine : IMdbLinkTypeOperations
    {
        IDbLink[] GetLinkedMediaItems(IDbItem source_item);
        void UpdateLinkedMediaItems(IDbItem source_item, IEnumerable<IDbLink> linked_items);
        void RemoveLinkedMediaItems(IDbItem source_item, IEnumerable<IDbItem> linked_items);
        IEnumerable<IMediaItem> GetRelatedMediaItems(IEnumerable<IDbItem> source_ids);
        int GetCountRelatedMediaItems(IEnumerable<IDbItem> source_ids);
        IEnumerable<IMediaItem> GetMediaItems(int[] ids);
    }
}
