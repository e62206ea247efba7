using System;
using System.Collections.Generic;
using storm.controls.planningGrid;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// A spot as it stands in one grid block: the spot with the attributes of its position there
    /// (bonus, release state, placement, version, sort order), as the block's spot lists show it.
    /// </summary>
    public class PhonogramRelease
    {
        public PhonogramRelease(Phonogram phonogram, bool bonus, bool alphaIdentifierCheck)
        {
            Phonogram = phonogram;
            Bonus = bonus;
            PlanNumber = phonogram.PlanNumber;
            PlanIdentifier = PhonogramIdentifierHelper.GetIdentifier(alphaIdentifierCheck, PlanNumber);
        }

        public Phonogram Phonogram { get; private set; }

        public bool Bonus { get; private set; }

        public bool? Released { get; set; }

        public DateTime? ReleasedDate { get; set; }

        public TrailerPlacementMethod PlacementMethod { get; set; }

        public int Version { get; set; }

        /// <summary>
        /// Number of the spot's reference item in the block.
        /// </summary>
        public int ReferenceItemNumber { get; set; }

        /// <summary>
        /// One-based number among the block's shown spots.
        /// </summary>
        public int OrdinalNumber { get; set; }

        public int SortPosition { get; set; }

        public string Vocal { get; set; }

        public string Activity { get; set; }

        /// <summary>
        /// The spot's number in its media plan.
        /// </summary>
        public short PlanNumber { get; set; }

        /// <summary>
        /// The plan number as shown: a number, or letters where alphabetic identifiers are on.
        /// </summary>
        public string PlanIdentifier { get; set; }

        public MediaPlan MediaPlan
        {
            get { return Phonogram.MediaPlan; }
        }

        public string MediaPlanName
        {
            get { return Phonogram.MediaPlanName; }
        }

        public string MediaPlanStatus
        {
            get { return Phonogram.MediaPlanStatus; }
        }

        public string Text
        {
            get { return Phonogram.Text; }
        }

        public int Duration
        {
            get { return Phonogram.Duration; }
        }

        public SpotShowType Type
        {
            get { return Phonogram.Type; }
        }

        public string ReleasedText
        {
            get { return Released.HasValue ? (Released.Value ? Properties.Resources.Str_Yes : Properties.Resources.Str_No) : string.Empty; }
        }

        public string BonusText
        {
            get { return Bonus ? Properties.Resources.Str_Yes : Properties.Resources.Str_No; }
        }
    }
}
