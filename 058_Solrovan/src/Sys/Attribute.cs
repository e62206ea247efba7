namespace Solrovan
{
    /// <summary>
    /// Media database attribute (category, artist, author...), known by its database id.
    /// </summary>
    public class Attribute
    {
        public uint DbId;
        public string Name;

        public Attribute(uint id)
        {
            DbId = id;
        }
    }
}
