/*
 * Describes one grid day as a rule made of a weekday code, month number, month day and week code,
 * together with the clocks of that day. HasAllowed is recomputed as "any clock is allowed" each
 * time the Clocks collection raises CollectionChanged. NameView turns the WeekDay and Week codes
 * into display text from resource strings. For example, WeekDay 8 with Week 7 gives the Mon and
 * Fri texts joined by "-", followed by the even-week text in parentheses.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using CommonUtils;
using CommonUtils.Collections;
using MediaIntegration.Properties;

namespace MediaIntegration.ViewModels.Dialogs.Grids
{
    public class GridDayVm : BaseNotifier
    {
        private bool _hasAllowed;

        public int Id { get; set; }

        public int GridId { get; set; }

        public int? WeekDay { get; set; }

        public int? MonthNum { get; set; }

        public int? MonthDay { get; set; }

        public int? Week { get;set; }

        /// <summary>
        /// Recomputed on every read; no change notification is raised for it.
        /// </summary>
        public string NameView => GetNameView();

        public TrulyObservableCollection<GridClockVM> Clocks { get; }

        public GridDayVm()
        {
            Clocks = new TrulyObservableCollection<GridClockVM>();
            Clocks.CollectionChanged += ClocksOnCollectionChanged;
        }

        private void ClocksOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            HasAllowed = Clocks.Any(x => x.HasAllowed);
        }

        /// <summary>
        /// Raw codes for debugging or display; a null part prints as empty, so WeekDay 1 and Week 2
        /// with the other parts null give "1, , , 2".
        /// </summary>
        public string Name => $"{WeekDay}, {MonthNum}, {MonthDay}, {Week}";

        public bool HasAllowed
        {
            get => _hasAllowed;
            set
            {
                if(value == _hasAllowed) return;

                _hasAllowed = value;
                OnPropertyChanged();
            }
        }

        public string GetNameView()
        {
            var results = GetWeekDayString();
            // No week suffix is added when the weekday text is empty, or when Week is 0 or null.
            if (string.IsNullOrEmpty(results) ||  Week == 0 || Week == null) return results;

            results += " (" + GetWeekString(Week.Value) + ")";
            return results;
        }

        private string GetWeekDayString()
        {
            // Codes: 0 means any day, 1 to 7 are Monday to Sunday, 8 is the Mon-Fri range and 9 is
            // Sat-Sun. A null or any other value falls through to an empty string.
            if (WeekDay == 0) return Resources.day_any;

            if (WeekDay >= 1 && WeekDay <= 7) return GetWeekDayName(WeekDay.Value);

            if (WeekDay == 8) return GetWeekDayName(1) + "-" + GetWeekDayName(5);

            if (WeekDay == 9) return GetWeekDayName(6) + "-" + GetWeekDayName(7);

            return "";
        }

        private string GetWeekString(int week)
        {
            switch (week)
            {
                case 1:
                    return Resources.week_1st;
                case 2:
                    return Resources.week_2nd;
                case 3:
                    return Resources.week_3rd;
                case 4:
                    return Resources.week_4th;
                case 5:
                    return Resources.week_5th;
                // Code 7 means even weeks and 6 means odd weeks; 1 to 5 are the ordinal weeks of
                // the month.
                case 7:
                    return Resources.week_Even;
                case 6:
                    return Resources.week_Odd;
                case 0:
                    return Resources.week_Any;
                default:
                    return String.Empty;
            }
        }

        private string GetWeekDayName(int week_day)
        {
            switch (week_day)
            {
                case 1:
                    return Resources.day_Mon;
                case 2:
                    return Resources.day_Tue;
                case 3:
                    return Resources.day_Wed;
                case 4:
                    return Resources.day_Thu;
                case 5:
                    return Resources.day_Fri;
                case 6:
                    return Resources.day_Sat;
                case 7:
                    return Resources.day_Sun;
                default:
                    return String.Empty;
            }
        } 
    }
}
