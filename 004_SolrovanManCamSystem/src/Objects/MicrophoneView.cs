/*
 * Device fed by a microphone detector, one per device map assigned to that detector. Its state
 * moves through Activating, NeedMapToCamera, MapToCamera, ActiveSwitch, Deactivating and
 * NotActive, partly by detector reports through UpdateState and partly by hold times in
 * CheckState. Two timers track time in the current state and total active time.
 */
using Solrovan.Sys;

namespace Solrovan.ManCamSystem.Objects
{
    public class MicrophoneView : IDevice
    {
        /// <summary>
        /// Restarted on every accepted state change; CheckState compares it with the hold times.
        /// </summary>
        private TimeCounter stateTimeCounter = new TimeCounter();
        /// <summary>
        /// Started when the state climbs from below Deactivating to Deactivating or above, reset
        /// whenever a state below Deactivating is applied; it feeds FullActiveTime.
        /// </summary>
        private TimeCounter activeTimeCounter = new TimeCounter();
        private long switchCount;
        private ICustomItem activeDetector;
        private DeviceMap deviceMap;
        private DetectorState detectorState;

        public MicrophoneView(DeviceMap devMap, ICustomItem detectItem, DetectorState detectorState)
        {
            deviceMap = devMap;
            activeDetector = detectItem;
            UpdateState(detectorState);
        }

        public string Id => deviceMap.Id;    public DeviceMap DeviceMap => deviceMap;    public DetectorState State => detectorState;    public DetectorPriority Priority => deviceMap.Priority;    public double StateActiveTime => stateTimeCounter.GetActiveTime();    public double FullActiveTime => activeTimeCounter.GetActiveTime();    public long SwitchCount
        {
            get => switchCount;
            set => switchCount = value;
        }

        /// <summary>
        /// At most one transition per call; e.g. ChangeToActiveMic 1500 moves an Activating mic to
        /// NeedMapToCamera after 1.5 s.
        /// </summary>
        public void CheckState(ViewLogicParam param)
        {
            if (detectorState == DetectorState.Activating &&
                param.IsChangeToActiveMic && StateActiveTime >= param.ChangeToActiveMic / 1000d)
            {
                UpdateState(DetectorState.NeedMapToCamera);
                return;
            }

            if (detectorState == DetectorState.Deactivating &&
                param.IsSwitchToCmnView1 && StateActiveTime >= param.SwitchToCmnView1 / 1000d)
            {
                UpdateState(DetectorState.NotActive);
                return;
            }

            if (detectorState == DetectorState.MapToCamera &&
                param.IsMinHoldLargeView && StateActiveTime >= param.MinHoldLargeView / 1000d)
            {
                UpdateState(DetectorState.ActiveSwitch);
                return;
            }
        }

        public void UpdateState(DetectorState state)
        {
            if (state == detectorState)
                return;
            // A device below Deactivating cannot be put into Deactivating; such a request leaves
            // both timers untouched.
            if (state == DetectorState.Deactivating && detectorState < DetectorState.Deactivating)
                return;

            stateTimeCounter.StartTimeCounter();

            if (state >= DetectorState.Deactivating && detectorState < DetectorState.Deactivating)
            {
                activeTimeCounter.StartTimeCounter();
            }

            if (state < DetectorState.Deactivating)
            {
                activeTimeCounter.ResetTimeCounter();
            }

            // Done after the timer steps, so the timers act on the requested state while a mic
            // reactivated during Deactivating goes straight to MapToCamera.
            if (detectorState == DetectorState.Deactivating && state == DetectorState.Activating)
            {
                state = DetectorState.MapToCamera;
            }

            detectorState = state;
        }

        public void ResetSwitchCount()
        {
            switchCount = 0;
        }

        public bool DetectorExists(string detectorId)
        {
            return activeDetector != null && activeDetector.Id == detectorId;
        }
    }
}
