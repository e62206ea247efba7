namespace Solrovan.AirSchedule
{
    /// <summary>
    /// What SaveTo of a schedule, block or media item writes. All options are off by default.
    /// </summary>
    public class ScheduleSerializeOptions : ISerializeOptions
    {
        public bool PElemSaveID;
        public bool PElemSaveSubjectText;
        public bool PElemSaveCalculatedFields;
        public bool BlkSaveFileName;
        public bool SaveBlockCalculatedFields;
        public bool SaveGainlist;
        public bool SaveRMT;
        public bool SaveChildren;
    }
}
