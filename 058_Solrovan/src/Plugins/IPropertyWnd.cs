namespace Solrovan.Plugins
{
    /// <summary>
    /// A page of a host settings or properties dialog: a window that shows the object the host
    /// edits (ObjectToGui), checks it (ValidateObject) and writes the user's changes back into it
    /// (GuiToObject, false when the page refuses them).
    /// </summary>
    public interface IPropertyWnd : IWindow
    {
        string PageId { get; }
        string PageName { get; }
        bool GuiToObject(object object_to_edit);
        void ObjectToGui(object object_to_edit);
        bool ValidateObject(object object_to_edit);
    }
}
