namespace D3API.Common.Forms
{
    /// <summary>
    /// Whether the text typed in an EditStringItemForm may be taken.
    /// </summary>
    public delegate bool CheckString(string sString, EditStringItemForm.EditType editType);
}
