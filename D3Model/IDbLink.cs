namespace D3Model
{
    /// <summary>
    /// A link from one media item to another (table ph_to_ph): the linked item, the link type's
    /// str_id and the position of the link.
    /// </summary>
    public interface IDbLink
    {
        IDbItem LinkedItem { get; }
        string LinkType { get; }
        int Order { get; }
    }
}
