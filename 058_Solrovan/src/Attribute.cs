namespace Solrovan
{
    /// <summary>
    /// A media library attribute (category, artist, author or a user attribute), known by its
    /// database id.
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
