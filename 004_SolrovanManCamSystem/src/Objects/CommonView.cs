/*
 * Camera view with no detector behind it: a timed state machine that, after holding the camera for
 * MinHoldCmnView, becomes available for switching again.
 */
using Solrovan.Sys;

namespace Solrovan.ManCamSystem.Objects
{
    public class CommonView : IDevice
    {
        private long switchCount;
        private TimeCounter timeCounter = new TimeCounter();
        private DeviceMap deviceMap;
        private DetectorState detectorState;

        public CommonView(DeviceMap devMap)
        {
            deviceMap = devMap;
            UpdateState(DetectorState.NeedMapToCamera);
        }

        public string Id => deviceMap.Id;    public DeviceMap DeviceMap => deviceMap;    public DetectorState State => detectorState;    public DetectorPriority Priority => deviceMap.Priority;    public long SwitchCount
        {
            get => switchCount;
            set => switchCount = value;
        }
        
        public double StateActiveTime => timeCounter.GetActiveTime();    public double FullActiveTime => 0;
 
        /// <summary>
        /// MinHoldCmnView is in milliseconds and compared in seconds, e.g. 5000 moves a MapToCamera
        /// view to ActiveSwitch at 5.0 s.
        /// </summary>
        public void CheckState(ViewLogicParam param)
        {
            if (detectorState == DetectorState.MapToCamera &&
                param.IsMinHoldCmnView && StateActiveTime >= param.MinHoldCmnView / 1000d)
            {
                UpdateState(DetectorState.ActiveSwitch);
                return;
            }
        }

        public void UpdateState(DetectorState state)
        {
            // Setting the current state again is ignored, so the state timer keeps running.
            if (state == detectorState)
                return;

            timeCounter.StartTimeCounter();

            detectorState = state;
        }

        public void ResetSwitchCount()
        {
            switchCount = 0;
        }

        /// <summary>
        /// Always false, so detector reports never reach a common view.
        /// </summary>
        public bool DetectorExists(string detectorId)
        {
            return false;
        }
    }
}   
