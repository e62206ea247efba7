/*
 * Stores when a page is active under one of four interval kinds and keeps its begin and end dates
 * consistent with that kind. The Type setter converts the dates when the kind changes, and the
 * BeginDate and EndDate setters normalize or clamp each new value. Every accepted change also
 * raises PropertyChanged for IntervalInfo, which formats the current interval as text.
 */
using CommonAttributes;
using NetHelpers;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace NJM.Model
{
    [DataContract(Namespace = ConstName.DataContractNamespace)]
    [JsonObject(MemberSerialization.OptIn)]
    public class PageActivityInterval : INotifyPropertyChanged
    {
        /// <summary>
        /// Year 4 is a leap year, so moving a date there keeps 29 February. IntervalOfDays dates
        /// live in this year, which leaves only month and day meaningful.
        /// </summary>
        private const int LEAP_YEAR = 4;

        /// <summary>
        /// DataMember marks only these private fields, not the properties, so loading bypasses the
        /// setters and applies no normalization, clamping or notification.
        /// </summary>
        [DataMember] private ActivityIntervalType _type;
        [DataMember] private DayOfWeekFlags _daysOfWeek;
        [DataMember] private DateTime? _beginDate;
        [DataMember] private DateTime? _endDate;

        [UndoRedoMember]
        public ActivityIntervalType Type
        {
            get { return _type; }
            set
            {
                // Assigning the current type returns early, so no date changes and no event fires.
                if (value == _type) return;

                // These flags are read from the old type before it is overwritten. IntervalOfDays
                // to FixedIntervalOfDays spreads the dates onto real years, and the reverse folds
                // them into year 4. Entering or leaving WeeklyInterval resets the dates.
                var set_default_range = (_type == ActivityIntervalType.IntervalOfDays && value == ActivityIntervalType.FixedIntervalOfDays);
                var set_leap_year = (_type == ActivityIntervalType.FixedIntervalOfDays && value == ActivityIntervalType.IntervalOfDays);
                var was_weekly = (_type == ActivityIntervalType.WeeklyInterval);
                var set_weekly = (value == ActivityIntervalType.WeeklyInterval);

                // The type is stored before the null defaults below so that the BeginDate and
                // EndDate setters apply the new type's rules. For example, a null date under
                // IntervalOfDays becomes today moved into year 4.
                _type = value;

                // RepeatingDaysOfWeek uses no dates, so switching to it leaves both dates as they
                // are.
                if (_type == ActivityIntervalType.IntervalOfDays ||
                    _type == ActivityIntervalType.FixedIntervalOfDays || 
                    _type == ActivityIntervalType.WeeklyInterval)
                {
                    if (BeginDate is null)
                        BeginDate = DateTime.Today;

                    if (EndDate is null)
                        EndDate = DateTime.Today;

                    if (set_default_range)
                    {
                        // Если переходим на интервал дат, устанавливаем дату начала в текущий год, а дату конца - в следующий,
                        // так чтобы выбранный диапазон включал сегодняшний день, но был не более года.
                        var today = DateTime.Today;
                        // AddYears turns 29 February into 28 February in a non-leap year, so 29
                        // Feb 0004 becomes 28 Feb 2025.
                        var begin = BeginDate.Value.AddYears(today.Year - BeginDate.Value.Year);
                        var end = EndDate.Value.AddYears(today.Year - EndDate.Value.Year);

                        // When begin is after end, the range wraps the new year, so one end is
                        // shifted by a year: begin back if that brings today inside, otherwise end
                        // forward; a range that does not wrap stays in the current year.
                        if (begin > end)
                        {
                            // Example: 10 Nov-20 Feb on 15 Jan 2025 first tries 10 Nov 2024-20 Feb
                            // 2025, and is accepted only if today lies within it.
                            if (begin.AddYears(-1) <= today && today <= end)
                                begin = begin.AddYears(-1);
                            else
                            {
                                end = end.AddYears(1);
                            }
                        }

                        // The fields are written directly so that the setters' clamping cannot
                        // alter the computed pair, and the notifications are raised by hand.
                        _beginDate = begin;
                        _endDate = end;

                        OnPropertyChanged(nameof(BeginDate));
                        OnPropertyChanged(nameof(EndDate));
                    }
                    else
                    {
                        if (set_leap_year)
                        {
                            // Example: 10 Nov 2024 to 20 Feb 2025 becomes 10 Nov 0004 to 20 Feb
                            // 0004, so begin after end now marks a range across the new year.
                            var begin = WithLeapYear(BeginDate.Value);
                            var end = WithLeapYear(EndDate.Value);

                            _beginDate = begin;
                            _endDate = end;

                            OnPropertyChanged(nameof(BeginDate));
                            OnPropertyChanged(nameof(EndDate));
                        }
                        else
                        {
                            if (was_weekly && !set_weekly)
                            {
                                // Leaving WeeklyInterval for a date-based kind drops the weekday
                                // and time, and both dates become today at 00:00.
                                _beginDate = DateTime.Today;
                                _endDate = DateTime.Today;

                                OnPropertyChanged(nameof(BeginDate));
                                OnPropertyChanged(nameof(EndDate));
                            }
                            else
                            {
                                if (!was_weekly && set_weekly)
                                {
                                    _beginDate = DateTime.Today;
                                    // The weekly range starts as the whole current day, from 00:00
                                    // to 23:59.
                                    _endDate = DateTime.Today.AddHours(23).AddMinutes(59);

                                    OnPropertyChanged(nameof(BeginDate));
                                    OnPropertyChanged(nameof(EndDate));
                                }
                            }
                        }
                    }
                }

                OnPropertyChanged(nameof(Type));
                // IntervalInfo is raised on every accepted type change because its format depends
                // on the type.
                OnPropertyChanged(nameof(IntervalInfo));
            }
        }

        [UndoRedoMember]
        public DayOfWeekFlags DaysOfWeek
        {
            get { return _daysOfWeek; }
            set
            {
                // Unchanged values are ignored. Otherwise IntervalInfo is also raised, since the
                // RepeatingDaysOfWeek text is built from these flags.
                if (value == _daysOfWeek) return;
                _daysOfWeek = value;
                OnPropertyChanged(nameof(DaysOfWeek));
                OnPropertyChanged(nameof(IntervalInfo));
            }
        }

        [UndoRedoMember]
        public DateTime? BeginDate
        {
            get { return _beginDate; }
            set
            {
                // Under IntervalOfDays the value is moved to year 4 before the comparison, so 5
                // May 2025 and 5 May 2026 both match a stored 5 May 0004 and raise nothing.
                if (Type == ActivityIntervalType.IntervalOfDays)
                {
                    var new_date = WithLeapYear(value);
                    if (new_date == _beginDate) return;
                    _beginDate = new_date;
                }
                else
                {
                    if (value == _beginDate) return;
                    _beginDate = value;
                }

                // In FixedIntervalOfDays a begin after the end drags the end along: with 1 to 10
                // March, setting the begin to 15 March makes both dates 15 March.
                if (Type == ActivityIntervalType.FixedIntervalOfDays &&
                    _beginDate != null && _endDate != null && _beginDate.Value > _endDate.Value)
                {
                    _endDate = _beginDate;
                    OnPropertyChanged(nameof(EndDate));
                }

                OnPropertyChanged(nameof(BeginDate));
                OnPropertyChanged(nameof(IntervalInfo));
            }
        }

        [UndoRedoMember]
        public DateTime? EndDate
        {
            get { return _endDate; }
            set
            {
                if (Type == ActivityIntervalType.IntervalOfDays)
                {
                    var new_date = WithLeapYear(value);
                    if (new_date == _endDate) return;
                    _endDate = new_date;
                }
                else
                {
                    if (value == _endDate) return;
                    _endDate = value;
                }

                // Mirror rule: an end before the begin pulls the begin to it, so once both dates
                // are set, neither date setter leaves a fixed range inverted.
                if (Type == ActivityIntervalType.FixedIntervalOfDays &&
                    _beginDate != null && _endDate != null && _beginDate.Value > _endDate.Value)
                {
                    _beginDate = _endDate;
                    OnPropertyChanged(nameof(BeginDate));
                }

                OnPropertyChanged(nameof(EndDate));
                OnPropertyChanged(nameof(IntervalInfo));
            }
        }

        public string IntervalInfo
        {
            get
            {
                switch (Type)
                {
                    case ActivityIntervalType.IntervalOfDays:
                        // Format "M" shows only month and day, which matches the year-4 storage. A
                        // missing date shows as "???".
                        return $"{(BeginDate == null ? "???" : BeginDate.Value.ToString("M", CultureInfo.CurrentUICulture))}" +
                               $" - " +
                               $"{(EndDate == null ? "???" : EndDate.Value.ToString("M", CultureInfo.CurrentUICulture))}";

                    case ActivityIntervalType.FixedIntervalOfDays:
                        var begin = $"{(BeginDate == null ? "???" : BeginDate.Value.ToString("d", CultureInfo.CurrentUICulture))}";
                        if (EndDate == null)
                            return $"{begin} - ???";
                        // DateTime.MaxValue as the end stands for no end date and is shown as an
                        // open arrow.
                        if (EndDate == DateTime.MaxValue)
                            return $"{begin} -->";
                        return $"{begin}" +
                               $" - " +
                               $"{EndDate.Value.ToString("d", CultureInfo.CurrentUICulture)}";

                    case ActivityIntervalType.RepeatingDaysOfWeek:
                        // With no day selected the text is "???". Otherwise the shared converter
                        // renders the flags in the current UI culture.
                        return DaysOfWeek == DayOfWeekFlags.None
                            ? "???"
                            : ((string)_Converter.ConvertTo(null, CultureInfo.CurrentUICulture, DaysOfWeek, typeof(string)));

                    case ActivityIntervalType.WeeklyInterval:
                        // Format "ddd HH:mm" shows the abbreviated weekday and a 24-hour time,
                        // since a weekly interval is fixed by weekday and time of day.
                        return $"{(BeginDate == null ? "???" : BeginDate.Value.ToString("ddd HH:mm", CultureInfo.CurrentUICulture))}" +
                            $" - " +
                            $"{(EndDate == null ? "???" : EndDate.Value.ToString("ddd HH:mm", CultureInfo.CurrentUICulture))}";
                    default:
                        // Reached only for a value outside the four defined kinds, such as an
                        // integer cast to the enum.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Both overloads move a date into year 4 and keep its month, day and time. The nullable
        /// overload passes null through.
        /// </summary>
        private static DateTime? WithLeapYear(DateTime? value)
        {
            if (value == null) return null;
            return value.Value.AddYears(LEAP_YEAR - value.Value.Year);
        }

        private static DateTime WithLeapYear(DateTime value)
        {
            return value.AddYears(LEAP_YEAR - value.Year);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string property_name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property_name));
        }

        /// <summary>
        /// One converter is shared by all instances and is used only to render DaysOfWeek in
        /// IntervalInfo.
        /// </summary>
        private static readonly EnumToDisplayNameConverter _Converter = new EnumToDisplayNameConverter(typeof(PageActivityInterval));
    }
}
