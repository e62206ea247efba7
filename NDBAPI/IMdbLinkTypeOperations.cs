using D3Model;

namespace NDBAPI
{
    /// <summary>
    /// Link types of the media database (table ph_link_types), looked up by str_id. An item with
    /// DbIdentity 0 is inserted by UpdateLinkTypeItems, the others are updated.
    /// </summary>
    public interface IMdbLinkTypeOperations
    {
        ILinkTypeItem[] GetLinkTypeItems();
        bool ExistLinkTypeItem(string str_id);
        uint GetLinkTypeItemID(string str_id);
        bool UpdateLinkTypeItems(ILinkTypeItem[] linkTypeItems);
        bool RemoveLinkTypeItems(IDbItem[] items);
    }
}
