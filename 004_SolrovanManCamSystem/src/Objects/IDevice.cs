namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// A view the switch logic can put on air (microphone, player or wide shot), with its state,
    /// timers and switch count.
    /// </summary>
    public interface IDevice
    {
        string Id { get; }

        DeviceMap DeviceMap { get; }

        DetectorState State { get; }

        DetectorPriority Priority { get; }

        double StateActiveTime { get; }

        double FullActiveTime { get; }

        long SwitchCount { get; set; }

        void CheckState(ViewLogicParam param);

        void UpdateState(DetectorState state);

        void ResetSwitchCount();

        bool DetectorExists(string detectorId);
    }
}
