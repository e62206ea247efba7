namespace Solrovan
{
    /// <summary>
    /// One node of the data tree table: its string id and its value as XML text.
    /// </summary>
    public class DataTreeItem
    {
        public string StrId;
        public string XmlVal;
    }
}
