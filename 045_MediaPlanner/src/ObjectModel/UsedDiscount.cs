/*
 * Records one discount or margin applied in a media plan, with its value in percent and whether it
 * is enabled. The apply type can be overridden per use, and otherwise comes from the discount's
 * own type. DiscountRate turns the percent into a multiplier. The string properties give localized
 * labels for display.
 */
using System;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Представляет класс для хранения информации обо всех используемых скидках/надбавках в плане
    /// </summary>
    public class UsedDiscount : BusinessEntity, ICloneable
    {
        /// <summary>
        /// The value starts at the discount's default; the Id constructor instead leaves Discount
        /// null, so Name, CombinationType and the fallback ApplyType need Discount to be set first.
        /// </summary>
        public UsedDiscount(DiscountValue discount)
        {
            Discount = discount;
            Value = discount.DefaultValue;
        }

        public UsedDiscount(int id)
            : base(id)
        {
        }

        [System.ComponentModel.Browsable(false)]
        public DiscountValue Discount { get; set; }

        public double Value { get; set; }

        [System.ComponentModel.Browsable(false)]
        public MediaPlan MediaPlan { get; set; }

        [System.ComponentModel.Browsable(false)]
        public bool Enabled { get; set; }

        public string Name
        {
            get
            {
                return Discount.Name;
            }
        }

        public string UseDiscount
        {
            get
            {
                return Enabled ? Properties.Resources.Str_Yes : Properties.Resources.Str_No;
            }
        }

        public string DiscountType
        {
            get
            {
                switch (ApplyType)
                {
                    case DiscountApplyType.Discount:
                        return Properties.Resources.Str_Discount;
                    case DiscountApplyType.Margin:
                        return Properties.Resources.Str_Margin;
                    default:
                        return "";
                }
            }
        }

        public string CombinationType
        {
            get
            {
                switch (Discount.DiscountCombinationType)
                {
                    case DiscountCombinationType.Addition:
                        return Properties.Resources.Str_Addition;
                    case DiscountCombinationType.Multiplication:
                        return Properties.Resources.Str_Multiplication;
                    default:
                        return "";
                }
            }
        }

        private int _mediaplanId;
        public int MediaplanId
        {
            get
            {
                // While a MediaPlan is attached, its Id replaces the stored value on every read;
                // without one, the last assigned Id is returned.
                if (MediaPlan != null)                
                    _mediaplanId = MediaPlan.Id;
                
                return _mediaplanId;
            }
            set
            {
                _mediaplanId = value;
            }
        }

        public int ScheduleId { get; set; }

        protected DiscountApplyType? _applyType = null;
        public DiscountApplyType ApplyType
        {
            get 
            {
                DiscountApplyType? apply_type = _applyType;

                // The value set on this instance takes precedence, and otherwise the discount
                // type's apply type is used.
                return apply_type ?? Discount.Type.ApplyType;
            }
            set { _applyType = value; }
        }

        public decimal DiscountRate
        {
            get
            {
                // Value is in percent; for example 15 gives a multiplier of 0.85 for a discount
                // and 1.15 for a margin, and every non-Discount apply type adds the rate.
                decimal _rate = (decimal)Value / 100;

                return (ApplyType == DiscountApplyType.Discount) ? 1 - _rate : 1 + _rate;
            }
        }

        public object Clone()
        {
            // The copy shares the MediaPlan reference but gets its own clone of the discount;
            // _applyType is copied so that an override survives.
            UsedDiscount discount = new UsedDiscount(Id)
            {
                MediaPlan = MediaPlan,
                Discount = (DiscountValue)Discount.Clone(),
                Value = Value,
                Enabled = Enabled,
                MediaplanId = MediaplanId,
                ScheduleId = ScheduleId,
                _applyType = _applyType
            };

            // Sets the cloned discount's Id to the original's.
            discount.Discount.Id = Discount.Id;

            return discount;
        }
    }
}
