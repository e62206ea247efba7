/*
 * Plain data holders used around spot handling. UpdateVersionEventArgs carries a from/to version
 * pair. RecycleSpotData snapshots a spot reference together with its grid row and column.
 * SpotStatistics holds two counters.
 */
using System;
using System.Collections.Generic;
using MediaPlanner.ObjectModel;

namespace MediaPlanner
{
    public class UpdateVersionEventArgs : EventArgs
    {
        public int fromVersion;
        public int toVersion;

        public UpdateVersionEventArgs(int fromVersion, int toVersion)
        {
            this.fromVersion = fromVersion;
            this.toVersion = toVersion;

        }
        
    }

    //удалённые из плана споты
    public class RecycleSpotData
    {
        /// <summary>
        /// Snapshot of a reference at its grid position; row and column are stored as given,
        /// without checks.
        /// </summary>
        public RecycleSpotData(int row, int column, ReferenceSet<Phonogram>.ReferenceItem spotRef)
        {
            this.Row = row;
            this.Column = column;
            // The phonogram is taken through DeepClone, and its Id is then set from the source, so
            // the snapshot carries the source Id whatever the clone holds.
            this.Spot = spotRef.Value.DeepClone();
            this.Spot.Id = spotRef.Value.Id;
            this.Id = spotRef.Id;
            this.Version = spotRef.Version;
            this.PublicParams = spotRef.PublicParams;
            Parameters = new Dictionary<int, PositionAttribute>();
            // Each private parameter key is read through the reference's indexer into a fresh
            // dictionary; Dictionary.Add throws if a key repeats.
            foreach (var key in spotRef.PrivateParameters)
                Parameters.Add(key, spotRef[key]);
        }
     
        public Phonogram Spot;
        public PositionAttribute PublicParams;
        public Dictionary<int, PositionAttribute> Parameters;
        public int Column;
        public int Row;
        public int Id;
        public int Version;
    }

    public class SpotStatistics
    {
        public SpotStatistics()
        {
            SpotsCount = 0;
            DaysCount = 0;
        }

        public int SpotsCount { get; set; }

        public int DaysCount { get; set; }
    }

}
