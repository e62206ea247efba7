namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// State of a detector's view in the switch logic. The order matters: states below Deactivating count as not active. A detector's status with signal is Activating, without signal Deactivating (the camera manager reads them under the ActiveWithSignal and ActiveNoSignal names).
    /// </summary>
    public enum DetectorState
    {
        None,
        NotActive,
        Activating,
        ActiveWithSignal = Activating,
        Deactivating,
        ActiveNoSignal = Deactivating,
        NeedMapToCamera,
        MapToCamera,
        ActiveSwitch
    }
}
