/*
 * Models a tariff scale entity with dates, a payment type, an exchange rate and bonus and discount
 * limits. Base costs and discount values are loaded through the database accessor on first access
 * and cached on the instance. The names of linked schedules are worked out from two static lists
 * that all instances share; UpdateScheduleNames clears them so the next read reloads. Several
 * read-only properties turn flags into localized yes/no text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MediaPlanner.DataAccess;
using CommonUtils;

namespace MediaPlanner.ObjectModel
{
    public class TariffScale : BusinessEntity
    {
        public const int DEFAULT_PAYMENT_TYPE_ID = 1;//id безнала
        private List<DiscountValue> _discountValues;
        private List<BaseCost> _baseCosts;
        private readonly MediaPlanDBAccessor _dbAccessor;
        /// <summary>
        /// Static caches shared by every instance; loaded on first DefaultSchedule read and cleared
        /// by UpdateScheduleNames.
        /// </summary>
        private static List<ScheduleTariffScale> _scheduleTariffScales;
        private static List<Schedule> _schedules;
        private readonly List<MediaPlan> _mediaPlans = new List<MediaPlan>();
        /// <summary>
        /// A new scale starts today with no end date, is not default or hidden, and has exchange
        /// rate 1.
        /// </summary>
        public TariffScale(MediaPlanDBAccessor db_accessor)
        {
            DefaultPaymentTypeId = DEFAULT_PAYMENT_TYPE_ID;
            BeginDate = DateTime.Now.Date;
            EndDate = null;
            DefaultScale = false;
            ExchangeRate = 1;
            _dbAccessor = db_accessor;
            Hidden = false;
        }

        /// <summary>
        /// Only the payment type and accessor are set; BeginDate, ExchangeRate and the rest keep
        /// type defaults until assigned.
        /// </summary>
        public TariffScale(int id, MediaPlanDBAccessor db_accessor)
            : base(id)
        {
            DefaultPaymentTypeId = DEFAULT_PAYMENT_TYPE_ID;
            _dbAccessor = db_accessor;
        }

        public string Name { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime? EndDate { get; set; }

        [Browsable(false)]
        public bool InUse { get; set; }

        [Browsable(false)]
        public bool DefaultScale { get; set; }

        [Browsable(false)]
        public int DefaultPaymentTypeId { get; set; }

        [Browsable(false)]
        public bool IsActive
        {
            get
            {
                
                // No end date means always active; otherwise the scale is active through its end
                // date, e.g. an end date of today gives true.
                if (EndDate == null) return true;
                if (DateTime.Now.Date <= EndDate) return true;
                
                return false;
            }
        }
           

        [Browsable(false)]
        public bool Hidden { get; set; }
        public Network Network { get; set; }
        public decimal MaxDiscountPercent { get; set; }
        [Browsable(false)]
        public string MaxBonusSpots { get; set; }

        [Browsable(false)]
        public int MaxBonusCount
        {
            get
            {
                // Empty or null text gives 0. "10%" drops the last character and gives 10,
                // unparsable percent text gives 0, and plain "7" gives 7.
                if (string.IsNullOrEmpty(MaxBonusSpots)) return 0;

                if (IsMaxBonusCountPercentage)
                {
                    try
                    {
                        return Convert.ToInt32(MaxBonusSpots.Substring(0, MaxBonusSpots.Length - 1));
                    } 
                    catch 
                    {
                        return 0;
                    }
                }
                else
                {
                    return Convert.ToInt32(MaxBonusSpots);
                }
            }
        }

        [Browsable(false)]
        public bool IsMaxBonusCountPercentage
        {
            get { return MaxBonusSpots.Contains("%"); }
        }

        public decimal ExchangeRate { get; set; }
        public List<BaseCost> BaseCosts
        {
            get
            {
                // Loaded once and sorted by Day; later reads return the cached list, even if
                // stored data has changed since.
                if (_baseCosts == null)
                {
                    _baseCosts = _dbAccessor.GetBaseCosts(this);
                    _baseCosts.Sort((bc1, bc2) =>
                                                {
                                                    return bc1.Day.CompareTo(bc2.Day);
                                                });
                }
                return _baseCosts;
            }
        }

        private string GetDefaultScheduleName()
        {
            if (_scheduleTariffScales == null)
                _scheduleTariffScales = _dbAccessor.GetScheduleTariffScale();
            if (_schedules == null)
                _schedules = _dbAccessor.GetSchedules();

            // Picks schedules linked to this scale's Id in the schedule and tariff scale link
            // list.
            var names = from x in _schedules
                        where _scheduleTariffScales.Any(y => y.TariffScaleId == Id && y.ScheduleId == x.Id)
                        select x.Name;
            // Returns null when there are no schedules at all, and "" when schedules exist but
            // none is linked; otherwise names are joined, e.g. "A; B".
            if (!_schedules.Any())
                return null;
            return string.Join("; ", names);
        }

        public static void UpdateScheduleNames()
        {
            _scheduleTariffScales = null;
            _schedules = null;
        }

        /// <summary>
        /// Recomputed on every read from the static caches.
        /// </summary>
        public string DefaultSchedule
        {
            get { return GetDefaultScheduleName(); }
        }

        [Browsable(false)]
        public List<DiscountValue> DiscountValues
        {
            get
            {
                // Loaded once and sorted by DiscountCombinationType, then served from the cache.
                if (_discountValues != null) return _discountValues;
                _discountValues = _dbAccessor.GetDiscountValues(this);
                _discountValues.Sort((left_discount, right_discount) => left_discount.DiscountCombinationType.CompareTo(right_discount.DiscountCombinationType));
                return _discountValues;
            }
        }

        [Browsable(false)]
        public IList<MediaPlan> MediaPlans
        {
            // Starts empty; nothing in this class adds to it.
            get { return _mediaPlans; }
        }

        public string DefaultScaleUsed 
        {
            get 
            {
                if (DefaultScale == false)
                    return Properties.Resources.Str_No;
                else return Properties.Resources.Str_Yes;
            }
        }

        public string InUseString
        {
            get
            {
                if (InUse == false)
                    return Properties.Resources.Str_No;
                else return Properties.Resources.Str_Yes;
            }
        }

        public string HiddenScale
        {
            get
            {
                if (Hidden == false)
                    return Properties.Resources.Str_No;
                else return Properties.Resources.Str_Yes;
            }
        }

    }
}
