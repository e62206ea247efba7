using System;
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// The attributes of a spot's position, public or kept for one schedule: placement in the
    /// block, bonus, sort order, release state and the discounts applied to it (rows of
    /// mp_positions and mp_position_replacement). A new one has Id -1, so it is inserted on save.
    /// </summary>
    public class PositionAttribute
    {
        public PositionAttribute()
            : this(-1)
        {
        }

        public PositionAttribute(int id)
        {
            Id = id;
            PositionId = -1;
            Placement = TrailerPlacementMethod.Unbound;
            Bonus = false;
            DiscountsIdentifiers = new List<int>();
        }

        /// <summary>
        /// A copy of every value; the discount list is copied too, so the two do not share it.
        /// </summary>
        public PositionAttribute(PositionAttribute source)
        {
            Id = source.Id;
            PositionId = source.PositionId;
            ScheduleId = source.ScheduleId;
            Placement = source.Placement;
            Bonus = source.Bonus;
            SortPosition = source.SortPosition;
            Released = source.Released;
            ReleaseDate = source.ReleaseDate;
            DiscountsIdentifiers = new List<int>(source.DiscountsIdentifiers);
        }

        public int Id { get; set; }

        public int PositionId { get; set; }

        public int ScheduleId { get; set; }

        public TrailerPlacementMethod Placement { get; set; }

        public bool? Bonus { get; set; }

        public int SortPosition { get; set; }

        public bool? Released { get; set; }

        public DateTime? ReleaseDate { get; set; }

        /// <summary>
        /// Ids of the discount types applied to the spot.
        /// </summary>
        public List<int> DiscountsIdentifiers { get; set; }

        public bool DiscountExists(int discountId)
        {
            return DiscountsIdentifiers.Contains(discountId);
        }
    }
}
