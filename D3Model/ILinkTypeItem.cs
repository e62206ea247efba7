namespace D3Model
{
    /// <summary>
    /// A link type (table ph_link_types): its row, its str_id (e.g. "picture") and its name.
    /// </summary>
    public interface ILinkTypeItem
    {
        IDbItem DbItem { get; }
        string Str_id { get; }
        string Name { get; }
    }
}
