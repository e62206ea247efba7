using System;
using System.Collections.Generic;
using System.Threading;
using MediaPlanner.Properties;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Класс для представления дня недели и его свойств
    /// </summary>
    public class Day : IComparable<Day>
    {
        #region Predefined days

        /// <summary>
        /// Holds only the predefined days. Days created by FromDate are never added, so
        /// FromValue(9) throws.
        /// </summary>
        private static readonly Dictionary<int, Day> days;

        /// <summary>
        /// Любой день
        /// </summary>
        public static readonly Day AnyDay;
        /// <summary>
        /// Рабочие дни
        /// </summary>
        public static readonly Day Workday;
        /// <summary>
        /// Выходные дни
        /// </summary>
        public static readonly Day Weekend;
        /// <summary>
        /// Понедельник
        /// </summary>
        public static readonly Day Monday;
        /// <summary>
        /// Вторник
        /// </summary>
        public static readonly Day Thuesday;
        /// <summary>
        /// Среда
        /// </summary>
        public static readonly Day Wednesday;
        /// <summary>
        /// Четверг
        /// </summary>
        public static readonly Day Thursday;
        /// <summary>
        /// Пятница
        /// </summary>
        public static readonly Day Friday;
        /// <summary>
        /// Суббота
        /// </summary>
        public static readonly Day Saturday;
        /// <summary>
        /// Воскресенье
        /// </summary>
        public static readonly Day Sunday;
        /// <summary>
        /// Определенный день
        /// </summary>
        public static int SpecificDayValue;

        /// <summary>
        /// Предопределенные дни
        /// </summary>
        public static IEnumerable<Day> PredefinedDays
        {
            get
            {
                return days.Values;
            }
        }
        
        static Day()
        {
            // The third argument is a precision rank used by CompareTo: specific date 5, single
            // weekday 10, workday or weekend 50, any day 100. A lower rank means a more specific
            // day.
            AnyDay = new Day(10, Resources.Str_AnyDay, 100);
            Workday = new Day(0, Resources.Str_WorkDay, 50);
            Weekend = new Day(1, Resources.Str_Weekend, 50);
            // Weekday values run from 2 for Monday to 8 for Sunday, one above DayOfWeek for Monday
            // through Saturday. IsThatDate relies on this offset.
            Monday = new Day(2, GetDayName(DayOfWeek.Monday), 10);
            Thuesday = new Day(3, GetDayName(DayOfWeek.Tuesday), 10);
            Wednesday = new Day(4, GetDayName(DayOfWeek.Wednesday), 10);
            Thursday = new Day(5, GetDayName(DayOfWeek.Thursday), 10);
            Friday = new Day(6, GetDayName(DayOfWeek.Friday), 10);
            Saturday = new Day(7, GetDayName(DayOfWeek.Saturday), 10);
            Sunday = new Day(8, GetDayName(DayOfWeek.Sunday), 10);

            // Filled after every static field is assigned, so each day's Value is already set when
            // it is used as a key.
            days = new Dictionary<int, Day>();
            days.Add(AnyDay.Value, AnyDay);
            days.Add(Workday.Value, Workday);
            days.Add(Weekend.Value, Weekend);
            days.Add(Monday.Value, Monday);
            days.Add(Thuesday.Value, Thuesday);
            days.Add(Wednesday.Value, Wednesday);
            days.Add(Thursday.Value, Thursday);
            days.Add(Friday.Value, Friday);
            days.Add(Saturday.Value, Saturday);
            days.Add(Sunday.Value, Sunday);

            // Value 9 sits between the weekdays and AnyDay (10), so it collides with no predefined
            // day.
            SpecificDayValue = 9;
        }

        #endregion

        private readonly string description;
        private readonly int value;
        private readonly short accuracyRate;
        private DateTime? dateTime;

        private Day(int value, string description, short accuracyRate)
        {
            this.value = value;
            this.description = description;
            this.accuracyRate = accuracyRate;
        }

        /// <summary>
        /// Числовой эквивалент дня недели
        /// </summary>
        public int Value { get { return value; } }
        /// <summary>
        /// Является ли день "выходным"
        /// </summary>
        public bool IsHoliday { get { return IsHolidayDay; } set { IsHolidayDay = value; } }
        /// <summary>
        /// День недели в формате времени
        /// </summary>
        public DateTime? DateTime { get { return dateTime; } }

        /// <summary>
        /// Получить день недели на основе его числового эквивалента
        /// </summary>
        /// <param name="value">Числовой эквивалент дня недели</param>
        /// <returns>День недели</returns>
        public static Day FromValue(int value)
        {
            // An unknown value throws KeyNotFoundException.
            return days[value];
        }
        /// <summary>
        /// Создает день на основе указанного времени
        /// </summary>
        /// <param name="date">Время для конвертации в день недели</param>
        /// <returns>День недели</returns>
        public static Day FromDate(DateTime date)
        {
            // The description keeps only day and month, so the same date in different years gives
            // equal Days, and IsThatDate also ignores the year.
            var day  = new Day(SpecificDayValue, date.ToString("dd.MM"), 5);
            day.dateTime = date;
            return day;
        }
        /// <summary>
        /// Рассчитывает хэш-код
        /// </summary>
        /// <returns>Хэш-код</returns>
        public override int GetHashCode()
        {
            // Uses the description as well as the value, because every specific date shares value
            // 9 and only the "dd.MM" text tells them apart.
            return value ^ description.GetHashCode();
        }
        /// <summary>
        /// Определяет эквивалентность двух объектов
        /// </summary>
        /// <param name="obj">Объект для сравнения</param>
        /// <returns><code>true</code> - если объекты эквивалентны, иначе <code>false</code></returns>
        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != GetType()) return false;
            var d = (Day)obj;
            return d.value == this.value && d.description == this.description;
        }
        /// <summary>
        /// Описание дня
        /// </summary>
        /// <returns>Строка с именем дня</returns>
        public override string ToString()
        {
            return description;
        }
        /// <summary>
        /// Определяет, соответствует ли день указанной заданной дате
        /// </summary>
        /// <param name="date">Дата для проверки</param>
        /// <returns>Удовлетворяет дата условиям для дня или нет</returns>
        public bool IsThatDate(DateTime date)
        {
            // Works by reference equality, since Day does not overload ==.
            if (this == AnyDay) return true;

            if (dateTime.HasValue && value == SpecificDayValue)
                return (dateTime.Value.Day == date.Day) && (dateTime.Value.Month == date.Month);
            
            DayOfWeek dayOfWeek = date.DayOfWeek;
            int weekDay = (int)dayOfWeek;
            // DayOfWeek numbers Sunday as 0, so Monday through Friday are 1 to 5.
            bool isWorkday = weekDay >= 1 && weekDay <= 5;
            bool isWeekend = (dayOfWeek == DayOfWeek.Saturday) || (dayOfWeek == DayOfWeek.Sunday);

            // value-1 equals DayOfWeek for Monday (2) through Saturday (7). Sunday has value 8 but
            // DayOfWeek 0, so it needs a separate case. The workday value 0 never matches, because
            // weekDay is never -1.
            return weekDay == value - 1
                || (this == Workday && isWorkday)
                || (this == Weekend && isWeekend)
                || (value == 8 && dayOfWeek == DayOfWeek.Sunday)
                ;
        }

        #region IComparable<Day> Members
        /// <summary>
        /// Сравнивает два дня недели на основании степени приоритетности
        /// </summary>
        /// <param name="other">День для сравнения</param>
        /// <returns>Индекс больше нуля, если day1 больше day2. Индекс равен нулю, если day1 равен day2. Индекс меньше нуля, если day1 меньше day2.</returns>
        public int CompareTo(Day other)
        {
            // Throws on null. Two days with the same rank compare as equal even when they are
            // different days.
            if (other == null) throw new ArgumentNullException();
            return accuracyRate.CompareTo(other.accuracyRate);
        }

        #endregion

        /// <summary>
        /// Флаг праздничный день
        /// </summary>
        public bool IsHolidayDay;

        static string GetDayName(DayOfWeek dayOfWeek)
        {
            // Weekday names follow the culture of the thread that first touches Day and do not
            // change afterwards.
            return Thread.CurrentThread.CurrentCulture.DateTimeFormat.GetDayName(dayOfWeek);
        }
    }
}
