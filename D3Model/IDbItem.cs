namespace D3Model
{
    /// <summary>
    /// A row of the media database, known by its id (0: not stored yet).
    /// </summary>
    public interface IDbItem
    {
        uint DbIdentity { get; set; }
    }
}
