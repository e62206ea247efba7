namespace RouterManualControl
{
    /// <summary>
    /// Which grid of the manual control window stands on the left.
    /// </summary>
    public enum MainPanelViewDirection
    {
        AxiaToSynapse,
        SynapseToAxia,
    }
}
