namespace Solrovan
{
    /// <summary>
    /// One value of a media item's attribute. A value made from a name only (DbId 0) is looked up
    /// or created by name when the item is saved.
    /// </summary>
    public class AttributeValue
    {
        public string Name;
        public uint DbId;
        public int JMPosition;
        public int SchOrder;

        public AttributeValue()
        {
        }

        public AttributeValue(string name)
        {
            Name = name;
        }
    }
}
