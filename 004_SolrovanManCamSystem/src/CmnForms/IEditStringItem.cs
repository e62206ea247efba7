namespace Solrovan.ManCamSystem.CmnForms
{
    /// <summary>
    /// A string being edited, as a check handler sees it.
    /// </summary>
    public interface IEditStringItem
    {
        string StringValue { get; set; }
    }
}
