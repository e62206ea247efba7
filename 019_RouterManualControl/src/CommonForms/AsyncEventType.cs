namespace RouterManualControl.CommonForms
{
    /// <summary>
    /// What an AsyncRequestForm asks of its manager.
    /// </summary>
    public enum AsyncEventType
    {
        None,
        LoadData,
        SaveData,
        RemoveData,
    }
}
