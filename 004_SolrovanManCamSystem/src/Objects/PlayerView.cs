/*
 * Device for a player source with no timed logic: CheckState does nothing and UpdateState accepts
 * any state, so only callers move it.
 */
namespace Solrovan.ManCamSystem.Objects
{
    public class PlayerView : IDevice
    {
        private long switchCount;
        private DeviceMap deviceMap;
        private ICustomItem activeDetector;
        private DetectorState detectorState = DetectorState.NeedMapToCamera;

        public PlayerView(DeviceMap devMap, ICustomItem detectItem)
        {
            deviceMap = devMap;
            activeDetector = detectItem;
        }

        /// <summary>
        /// Id is the detector's Id, not the map's; without a map it ranks Low, and both times are
        /// 0, so time thresholds count it only when set to 0 or less.
        /// </summary>
        public string Id => activeDetector.Id;    public DeviceMap DeviceMap => deviceMap;    public DetectorState State => detectorState;    public DetectorPriority Priority => deviceMap == null ? DetectorPriority.Low : deviceMap.Priority;    public double StateActiveTime => 0;    public double FullActiveTime => 0;    public long SwitchCount
        {
            get => switchCount;
            set => switchCount = value;
        }

        public void CheckState(ViewLogicParam param)
        {
        }

        public void UpdateState(DetectorState state)
        {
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
