namespace D3API
{
    /// <summary>
    /// What ITrack2Service.OpenTrack2 opens: a stream's log and the time marks of a block, the
    /// zone around it and the project around that, all as UTC file times.
    /// </summary>
    public class Track2ServiceParams
    {
        public string ScheduleName { get; set; }
        public string StreamName { get; set; }
        public string Path { get; set; }
        public long ProjectBegin { get; set; }
        public long ZoneStart { get; set; }
        public long BlockBegin { get; set; }
        public long BlockEnd { get; set; }
        public long ZoneEnd { get; set; }
        public long ProjectEnd { get; set; }
    }
}
