/*
 * Plain data holder that ties a date, a grid block, a media plan, a user, a position id and a
 * First flag to its own reference set of phonograms. The set is created once in the constructor
 * and the field is readonly, so callers can change its contents but never replace the set.
 */
using System;

namespace MediaPlanner.ObjectModel
{
    public class MediaPlanBlock
    {
        public MediaPlanBlock()
        {
            phonograms = new ReferenceSet<Phonogram>();
        }

        private DateTime date;
        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        private bool first;
        public bool First
        {
            get { return first; }
            set { first = value; }
        }

        private GridBlock gridBlock;
        public GridBlock GridBlock
        {
            get { return gridBlock; }
            set { gridBlock = value; }
        }

        private MediaPlan mediaPlan;
        public MediaPlan MediaPlan
        {
            get { return mediaPlan; }
            set { mediaPlan = value; }
        }

        private readonly ReferenceSet<Phonogram> phonograms;
        public ReferenceSet<Phonogram> Phonograms
        {
            get { return phonograms; }
        }

        private User user;
        public User User
        {
            get { return user; }
            set { user = value; }
        }



        private int positionId;
        public int PositionId
        {
            get { return positionId; }
            set { positionId = value; }
        }

    }
}
