using System;
using System.Collections;

namespace Solrovan.AirSchedule
{
    /// <summary>
    /// The schedule of one day. Blocks yields IScheduleBlock items, which must not be used after
    /// the schedule is disposed. The XML/JSON/TXT members run on the main thread only.
    /// </summary>
    public interface ISchedule : IDisposable
    {
        DateTime Date { get; }
        string Path { get; }
        uint DbId { get; }
        uint MainScheduleId { get; }
        bool ReadOnly { get; }
        IEnumerable Blocks { get; }

        string GetAsXML();
        string GetAsXMLSimple();
        bool SetByXML(string xml);
        string GetAsJSON();
        bool SetByJSON(string str);
        bool SaveAsTXT(string path);
        void UpdateTimeValues(bool ignore_wrong_state);
        bool DeleteBlock(uint global_id, FileEditInfo editInfo);

        /// <summary>
        /// Finds a block at time_in_day, after the block with the global id find_after if given;
        /// a null type or behaviour matches any. Returns null when there is none.
        /// </summary>
        IScheduleBlock FindBlock(uint? find_after, TimeSpan time_in_day, BlockType? type, EBlockBehaviour? behaviour);
    }
}
