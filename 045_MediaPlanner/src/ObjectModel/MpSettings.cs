/*
 * Per-plan settings that MediaPlan stores and reads back with BinaryFormatter; the Serializable
 * attribute is what allows that. A new instance uses ClockBound placement and row 0.
 */
using System;
using NetHelpers;

namespace MediaPlanner.ObjectModel
{
    [Serializable]
    public class MpSettings
    {
        public MpSettings()
        {
            placementMethod = TrailerPlacementMethod.ClockBound;
            currentRow = 0;
        }

        /// <summary>
        /// Field names and types make up the stored data, and reading it back accepts only the
        /// types listed in MediaPlan's settings binder.
        /// </summary>
        private TrailerPlacementMethod placementMethod;
        public TrailerPlacementMethod PlacementMethod
        {
            get { return placementMethod; }
            set { placementMethod = value; }
        }

        private int currentRow;
        public int CurrentRow
        {
            get { return currentRow; }
            set { currentRow = value; }
        }

        private DateTime currentBlockDate;
        public DateTime CurrentBlockDate
        {
            get { return currentBlockDate; }
            set { currentBlockDate = value; }
        }
    }
}
