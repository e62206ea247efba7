/*
 * Builds the data for a media plan report: GetValue answers single header keys, and GetTable puts
 * together one XML document. That document holds a month-by-month placement grid, a full grid with
 * per-spot costs, a per-spot air list, roll and roll-type lists, and optional discount and tariff
 * tables. The constructor loads the plan, caches its schedule names, builds a MediaGridView over
 * the plan's dates and connects a Tariffication to the same plan, schedule and view. Every later
 * call reads that shared state. The hide and show flags that GetTable reads are set from the
 * report template by UpdateWindowParams, so that call has to come first for template settings to
 * take effect.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Xml;
using System.Globalization;
using System.ComponentModel;
using System.Reflection;

using MediaPlanner.ObjectModel;
using storm.controls.planningGrid;
using MediaPlanner.Properties;

namespace MediaPlanner.Reports
{
    /// <summary>
    /// Implements both IReportParams and IMediaPlanEditor, and passes itself to MediaGridView.Build
    /// as the editor of the view it builds.
    /// </summary>
    public class MediaPlanReport : IReportParams, IMediaPlanEditor
    {
        /// <summary>
        /// Media plan
        /// </summary>
        private MediaPlan _mediaplan;

        /// <summary>
        /// Tariffication object
        /// </summary>
        private Tariffication _tariffication;

        /// <summary>
        /// Grid view - matrix of grid blocks
        /// </summary>
        private MediaGridView _mediaGridView;

        /// <summary>
        /// Local culture information
        /// </summary>
        private CultureInfo _localCulture;

        /// <summary>
        /// Интерфейс выполнения транзакций
        /// </summary>
        private readonly IMediaPlannerComponent _component;
        
		/// <summary>
		/// Список всех расставленных траков по каждой позиции
		/// </summary>
		private List<Position> _positionsCache;

        #region LCID functions

        /// <summary>
        /// GetUserDefaultLCID 
        /// </summary>
        /// <returns></returns>
        [DllImport("kernel32.dll")]
        public static extern int GetUserDefaultLCID();
        #endregion

        /// <summary>
        /// All schedules from the data accessor, loaded once in Init and searched by
        /// GetScheduleUserName when a schedule has no user name of its own.
        /// </summary>
        private List<Schedule> _allSchedulesList = new List<Schedule>();
        /// <summary>
        /// Display names recomputed by SetSchedule: for a federal schedule, the names of its
        /// non-federal items joined with "; ", otherwise the schedule's own name.
        /// </summary>
        private string _schedulesNames;
        /// <summary>
        /// Joined names of every non-federal schedule item whenever the plan has any items, whether
        /// or not the schedule is federal; falls back to the schedule's own name only when the item
        /// list is empty.
        /// </summary>
        private string _allSchedulesNames;
        /// <summary>
        /// Built by the same rule as _schedulesNames, but from UserName instead of Name.
        /// </summary>
        private string _schedulesUserNames;
        /// <summary>
        /// Multiplier applied by SerializeSpotCostInfo: the number of non-federal items of a
        /// federal schedule, never less than 1, and 1 for any other schedule.
        /// </summary>
        private int _schedulesCount;

        /// <summary>
        /// One discounts period: a date range and, optionally, one phonogram whose type limits the
        /// costs. GetTable writes one Discounts table per item and tags it with PeriodId and
        /// PhTypeId.
        /// </summary>
        private class SeparateItem
        {
            public DateTime Begin;
            public DateTime End;
            public Phonogram Phonogram;

            public string PhTypeId
            {
                get
                {
                    // Items without a phonogram report the common type id "cmn", which matches the
                    // default PeriodId.
                    if (Phonogram == null)
                        return "cmn";

                    return Phonogram.Type.Id.ToString();
                }
            }

            /// <summary>
            /// Stays "cmn" for the whole-plan item and the per-type items; month items set it to
            /// the month number.
            /// </summary>
            public string PeriodId = "cmn";
        }

        /// <summary>
        /// Медиаплан
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="mediaplan_id">The mediaplan_id.</param>
        public MediaPlanReport(IMediaPlannerComponent component, int mediaplan_id)
        {
            _component = component;
            // Loads the plan by id. Both constructors store the component before Init, because
            // Init reads the component's DataAccessor.
            _mediaplan = _component.DataAccessor.GetMediaPlan(mediaplan_id, true);

            Init();
        }

        /// <summary>
        /// Медиаплан
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="mediaplan">The mediaplan.</param>
        public MediaPlanReport(IMediaPlannerComponent component, MediaPlan mediaplan)
        {
            _component = component;
            _mediaplan = mediaplan;

            Init();
        }

        /// <summary>
        /// The order of steps matters. The schedule list has to be loaded before any names are
        /// resolved. BeginDate and EndDate have to be set before RebuildMediaGridView reads their
        /// values. The view has to exist before it is handed to the tariffication.
        /// </summary>
        private void Init()
        {
            _allSchedulesList = _component.DataAccessor.GetSchedules();

            // _tariffication is still null at this point, so SetSchedule only updates the plan and
            // the cached names.
            SetSchedule(_mediaplan.Schedule);

            BeginDate = _mediaplan.BeginDate;
            EndDate = _mediaplan.EndDate;

            // Version still holds its default of 0 here, so the new view starts on version 0 until
            // ChangeVersion is called with another value.
            RebuildMediaGridView();
          
            // The tariffication shares the plan object, its schedule and the grid view. Later
            // changes to the plan's dates or schedule are therefore seen by its cost calls, which
            // GetTable relies on when it rewrites the plan's dates for each discount period.
            _tariffication = new Tariffication(_component);
            _tariffication.MediaPlan = _mediaplan;
            _tariffication.Schedule = _mediaplan.Schedule;
            _tariffication.MediaGridView = _mediaGridView;

            // Culture built from the Windows user locale id. It is used for "F" formatting of
            // money values; values formatted with plain ToString or String.Format use the thread's
            // current culture instead.
            _localCulture = new CultureInfo(GetUserDefaultLCID());
            
            // Defaults: empty cells and empty day columns hidden, discounts and roll info shown,
            // and all months shown. UpdateWindowParams may overwrite every one of these except
            // ShowRollInfo.
            HideEmptyCells = true;
            HideEmptyRows = true;
            ShowDiscounts = true;
            ShowOneMonthOnly = false;
            ShowRollInfo = true;
        }

        /// <summary>
        /// Builds a new grid for the plan's network and a view over BeginDate to EndDate; both
        /// dates must have values, or .Value throws. The current Version is then applied again to
        /// the new view.
        /// </summary>
        private void RebuildMediaGridView()
        {
            var mediaGrid = new MediaGrid(_component, _mediaplan.Network);
            _mediaGridView = MediaGridView.Build(mediaGrid, _mediaplan, this, BeginDate.Value, EndDate.Value);
            _mediaGridView.MediaGridViewType = MediaGridView.MediaGridType.MediaplanGrid;
            ChangeVersion(Version);
        }

        #region IMediaPlanEditor Members

        /// <summary>
        /// Gets the mediaplan.
        /// </summary>
        /// <value>The mediaplan.</value>
        public MediaPlan Mediaplan
        {
            get { return _mediaplan; }
        }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        public int Version { get; set; }

        /// <summary>
        /// Gets or sets the begin date.
        /// </summary>
        /// <value>The begin date.</value>
        public DateTime? BeginDate {get; set; }

        /// <summary>
        /// Gets or sets the end date.
        /// </summary>
        /// <value>The end date.</value>
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [hide empty cells].
        /// </summary>
        /// <value><c>true</c> if [hide empty cells]; otherwise, <c>false</c>.</value>
        public bool HideEmptyCells{get; set;}
 
        /// <summary>
        /// Gets or sets a value indicating whether [disable hiding empty rows].
        /// </summary>
        /// <value><c>true</c> if [hide empty rows]; otherwise, <c>false</c>.</value>
        public bool HideEmptyRows { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [shows the discounts grid].
        /// </summary>
        /// <value><c>true</c> if [shows the discounts grid]; otherwise, <c>false</c>.</value>
        public bool ShowDiscounts { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [shows one month only].
        /// </summary>
        /// <value><c>true</c> if [shows one month only]; otherwise, <c>false</c>.</value>
        public bool ShowOneMonthOnly { get; set; }
        
        /// <summary>
        /// Shows the translation order info 
        /// </summary>
        public bool ShowRollInfo { get; set; }

        #endregion

        /// <summary>
        /// Устанавливает текущую версию.
        /// </summary>
        /// <param name="version"></param>
        public void ChangeVersion(int version)
        {
            // Setting both ends of the version range to the same number limits the view to that
            // single version.
            Version = version;

            _mediaGridView.CurrentVersion = version;
            _mediaGridView.SetVersionRange(version, version);
        }

        /// <summary>
        /// Устанавливает сетку
        /// </summary>
        /// <param name="schedule">The schedule.</param>
        public void SetSchedule(Schedule schedule)
        {
            // The tariffication is updated only once it exists, which is not yet the case while
            // Init runs.
            _mediaplan.Schedule = schedule;
            if(_tariffication != null )
                _tariffication.Schedule = schedule;

            // Example: for a federal schedule with local items A and B plus one federal item,
            // _schedulesNames becomes "A; B" and _schedulesCount 2. With no local items the names
            // are empty and the count is 1.
            _schedulesNames = _mediaplan.Schedule.IsFederalSchedule
                                 ? string.Join("; ",
                                               _mediaplan.ScheduleItems.Where(x => !x.IsFederalSchedule).Select(
                                                   x => x.Name))
                                 : _mediaplan.Schedule.Name;

            _schedulesUserNames = _mediaplan.Schedule.IsFederalSchedule
                                      ? string.Join("; ",
                                                    _mediaplan.ScheduleItems.Where(x => !x.IsFederalSchedule).Select(
                                                        x => x.UserName))
                                      : _mediaplan.Schedule.UserName;

            _schedulesCount = _mediaplan.Schedule.IsFederalSchedule
                                  ? Math.Max(_mediaplan.ScheduleItems.Count(x => !x.IsFederalSchedule), 1)
                                  : 1;


            // Unlike _schedulesNames, this test is on the item count rather than on
            // IsFederalSchedule.
            _allSchedulesNames = _mediaplan.ScheduleItems.Count > 0
                                     ? string.Join("; ",
                                                   _mediaplan.ScheduleItems.Where(x => !x.IsFederalSchedule).Select(
                                                       x => x.Name))
                                     : _mediaplan.Schedule.Name;
        }
 
        /// <summary>
        /// Обновляет сетку
        /// </summary>
        public void UpdateGrid()
        {
            // Rebuilds the view from the current BeginDate and EndDate, so date changes only show
            // up in the grid after this call.
            RebuildMediaGridView();
        }

        /// <summary>
        /// Gets the phonogram.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns></returns>
        /// <exception cref="Exception">The method or operation is not implemented.</exception>
        public Phonogram GetPhonogram(int number)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Gets the phonograms.
        /// </summary>
        /// <returns></returns>
        public List<Phonogram> GetPhonograms()
        {
            // Returns a new list, so callers can add or remove entries without changing the plan's
            // own collection.
            return new List<Phonogram>(_mediaplan.Phonograms);        
        }

        /// <summary>
        /// Gets the cost.
        /// </summary>
        /// <param name="block">The block.</param>
        /// <returns></returns>
        public Decimal GetBlockPureCost(GridBlock block)
        {
            // Delegates to the shared Tariffication, which prices the block with the plan,
            // schedule and view set in Init.
            return _tariffication.GetBlockPureCost(block, false);
        }

        /// <summary>
        /// Merges release state into the plan's base positions. Each schedule position whose
        /// PositionId matches a base position copies Released and ReleaseDate onto it, and schedule
        /// positions with no match are dropped. The updated positions are then removed and
        /// appended, so the result holds the same objects with the updated ones moved to the end.
        /// </summary>
        private List<Position> GetPositions()
        {
            var mediaplan_positions = _component.DataAccessor.GetBasePositionsByMediaplan(_mediaplan.Id, _mediaplan.Version);
            var sched_positions = _component.DataAccessor.GetPositions(_mediaplan.Schedule.Id, _mediaplan.Version);
            var addition_pos = new List<Position>();

            foreach (var attr in sched_positions)
            {
                // Find returns the first base position with that id. If several base positions
                // share the id, RemoveAll below removes all of them and only the updated ones come
                // back.
                var pos = mediaplan_positions.Find(x => x.Id == attr.PositionId);
                if (pos == null)
                    continue;

                pos.Released = attr.Released;
                pos.ReleaseDate = attr.ReleaseDate;
                addition_pos.Add(pos);
            }

            mediaplan_positions.RemoveAll(x => addition_pos.Exists(y => x.Id == y.Id));
            mediaplan_positions.AddRange(addition_pos);
            
            return mediaplan_positions;
        }

        /// <summary>
        /// Returns description for keyword
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetValue(string key)
        {
            // Both dates must have values; .Value throws otherwise.
            var date_from = BeginDate.Value;
            var date_to = EndDate.Value;

            var released_count = 0;
            var not_released_count = 0;
            var total_count = 0;

            // Positions are fetched and filtered only once for each report object. Later changes
            // to BeginDate or EndDate do not filter the cache again.
            if (_positionsCache == null)
            {
                _positionsCache = GetPositions();
                //проверка на выпадание за границы периода
                var date_to_ex = date_to.AddDays(1);
                // Keeps positions from date_from up to one day past date_to, inclusive. With
                // date_to at 31 March 00:00, date_to_ex is 1 April 00:00, so every time on 31
                // March stays, and so does exactly midnight of 1 April.
                _positionsCache.RemoveAll(x => x.Date < date_from || x.Date > date_to_ex);
            }

            // The counts are rebuilt on every call, whatever the key. A null Released counts as
            // not released, so the total is always released plus not released.
            foreach (var pos in _positionsCache)
            {
                if (pos.Released.HasValue)
                {
                    if (pos.Released.Value)
                    {
                        released_count++;
                        continue;
                    }
                }
                not_released_count++;
            }
            total_count = released_count + not_released_count;

            // Text values go into XML and are escaped with SecurityElement.Escape; dates and
            // numbers are not escaped. Unknown keys fall through and return null.
            switch (key)
            {
                case "brand": return SecurityElement.Escape(_mediaplan.Schedule.Name);
                // The plan's own organization comes first. Failing that, the covenantee's default
                // organization from the data accessor is used, and failing both, an empty string
                // is returned.
                case "payer":
                    {
                        if (_mediaplan.Organization != null)
                            return SecurityElement.Escape(_mediaplan.Organization.Name);

                        var org = _component.DataAccessor.GetDefaultOrganization(_mediaplan.Covenantee);
                        if (org != null)
                            return SecurityElement.Escape(org.Name);
                        return String.Empty;
                    }
                case "manager": return SecurityElement.Escape(_mediaplan.Covenantee.ResponsibleManager.FullName);
                case "to-date": return date_to.ToShortDateString();
                case "network": return SecurityElement.Escape(_mediaplan.Network.Name);
                case "order-num": return SecurityElement.Escape(_mediaplan.Name);
                case "from-date": return date_from.ToShortDateString();
                case "covenantee": return SecurityElement.Escape(_mediaplan.Covenantee.Name);
                case "image-path": return GetImagePath();
                case "media-plan": return SecurityElement.Escape(_mediaplan.Name);
                case "released-count":
                    {
                        // Counts phonograms from the start of date_from to the start of the day
                        // after date_to, passing the plan's Version as the last argument;
                        // sum-released-count makes the same call with 1 in that place.
                        var phonogram_count = MediaGridView.GetPhonogramsCount(_mediaplan, _component, date_from.Date, date_to.Date.AddDays(1), _mediaplan.Version);
                        return phonogram_count.ToString();
                    }
                case "is-multi-local": return _mediaplan.Schedule.IsFederalSchedule ? "true" : "false";
                case "total-released": return released_count.ToString();
                case "show_discounts": return Convert.ToInt32(ShowDiscounts).ToString();
                case "sum-released-count":
                    {
                        var phonogram_count = MediaGridView.GetPhonogramsCount(_mediaplan, _component, date_from.Date, date_to.Date.AddDays(1), 1);
                        return phonogram_count.ToString();
                    }
                case "schedule_user_name": return SecurityElement.Escape(_mediaplan.Schedule.UserName);
                case "total-not-released": return not_released_count.ToString();
                case "bonus-count":
                    {
                        // CountReleasedOnly is switched on only for this count. Afterwards it is
                        // set to false, not back to its earlier value, so other cost calls run
                        // with it off.
                        _tariffication.CountReleasedOnly = true;
                        var bonus_count = _tariffication.GetBonusCount();
                        _tariffication.CountReleasedOnly = false;
                        return bonus_count.ToString();
                    }
                case "description": return SecurityElement.Escape(_mediaplan.Description);
                case "schedule": return SecurityElement.Escape(_schedulesNames);
                // VatCoeff is written with two decimals in the user culture, or 0.00 when VAT is
                // disabled.
                case "vat-size": return _component.Settings.VatEnabled ? _component.Settings.VatCoeff.ToString("F", _localCulture) : decimal.Zero.ToString("F", _localCulture);
                case "all_schedules": return SecurityElement.Escape(_allSchedulesNames);
                // A null ReleasedCost is shown as zero, formatted N2 with group separators in the
                // current culture.
                case "releases-cost": return (_mediaplan.ReleasedCost ?? 0).ToString("N2");
                case "total-phonograms": return total_count.ToString();
                case "can_hide_strings": return Convert.ToInt32(HideEmptyCells).ToString();
                case "schedule_user_names": return SecurityElement.Escape(_schedulesUserNames);
                case "show_only_month": return Convert.ToInt32(ShowOneMonthOnly).ToString();
                case "total-after-max-discount":
                {
                    var price = _tariffication.GetDetailedCost(null);
                    var spotCost = price.Cost.AfterMaxDiscount;

                    return spotCost.ToString("F", _localCulture);
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the table.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, XmlDocument> GetTable()
        {
            // These casts throw when either date is null.
            DateTime beginDate = (DateTime)BeginDate;
            DateTime endDate = (DateTime)EndDate;

            XmlDocument doc = new XmlDocument();
            // The root carries the tractt prefix in the report-template namespace. The report-data
            // children use the same prefix with an empty namespace URI.
            XmlElement root = doc.CreateElement("tractt", "tract-data", "urn:www.tract.ru:solrovan2:report-template");
            doc.AppendChild(root);
            
            XmlElement gridData = doc.CreateElement("tractt", "report-data", string.Empty);
            root.AppendChild(gridData);

            TimeSpan tsDifference = (endDate - beginDate);
            Int32 countAllDays = tsDifference.Days + 1;
            Int32 allDaysCount = countAllDays;

            if (_mediaGridView.ColumnsCount < allDaysCount)
            {
                allDaysCount = _mediaGridView.ColumnsCount;
            }
            
            Decimal summ = 0;
            DateTime dtCurBeginDate = beginDate;
            DateTime dtCurEndDate = endDate;

            // r is the sum of the percent values of the discounts shown in the report, as
            // GetDiscount builds it; each row's cost is reduced by it below.
            decimal r = GetDiscount();

            // Grid column of the first day of the current month. Column 0 of the grid is treated
            // as beginDate, and each month moves the offset on by its own day count.
            int daysTableBeginIndex = 0;
            // One pass per calendar month. GetAllowDays gives the days of this month that fall
            // inside the range: 20 January to 10 February gives 12 days, then 10.
            while (dtCurBeginDate <= dtCurEndDate)
            {
                Int32 yearAllowDays = GetAllowDays(dtCurBeginDate, dtCurEndDate);
                if (yearAllowDays <= 0)
                    break;

                // Each month gets its own year element, so a range covering two months of one year
                // produces two year elements.
                XmlNode yearDoc = CreateAttributedElement(doc, "year", "value", dtCurBeginDate.Year.ToString());
                XmlNode monthDoc = CreateAttributedElement(doc, "month", "value", dtCurBeginDate.Month.ToString());
                CreateAttribute(doc, monthDoc, "days_count", yearAllowDays.ToString());
                CreateAttribute(doc, monthDoc, "year", dtCurBeginDate.Year.ToString());

                // Header row: the time column, then one column per shown day, then the fixed total
                // columns in the same order as the cells of each data row.
                XmlNode headerDoc = doc.CreateNode(XmlNodeType.Element, "row", "urn:www.tract.ru:solrovan2:report-template");
                headerDoc.AppendChild(ReportHelper.CreateColumn(doc, "time", Resources.Str_TimeDate));

                for (int i = 0; i != yearAllowDays; i++)
                {
                    DateTime dt = dtCurBeginDate.AddDays(i);
                    // When HideEmptyRows is set, days with no spot of this plan in the current
                    // version are left out of the header. The cell loop below skips the same days,
                    // so the header and the cells stay lined up.
                    if (HideEmptyRows && ColumnIsEmpty(_mediaGridView, dt))
                        continue;
                    XmlNode headerCell = ReportHelper.CreateColumn(doc, "day", dt.ToShortDateString());
                    CreateAttribute(doc, headerCell, "day_of_week", ((int)dt.DayOfWeek).ToString());
                    CreateAttribute(doc, headerCell, "month", dt.Month.ToString());
                    CreateAttribute(doc, headerCell, "day", dt.Day.ToString());
                    headerDoc.AppendChild(headerCell);
                }

                //Вывод колонки для подсчета количества трансляций по дням
                headerDoc.AppendChild(ReportHelper.CreateColumn(doc, "translation-count", Resources.Str_TranslationCount));
                headerDoc.AppendChild(ReportHelper.CreateColumn(doc, "durations", Resources.Str_TrailersDuration));
                //Вывод стоимости одного ролика
                headerDoc.AppendChild(ReportHelper.CreateColumn(doc, "translation-price", Resources.Str_TranslationPrice));
                
                headerDoc.AppendChild(ReportHelper.CreateColumn(doc, "total", Resources.Str_Total));
                headerDoc.AppendChild(ReportHelper.CreateColumn(doc, "nds", Resources.Str_VAT));
                headerDoc.AppendChild(ReportHelper.CreateColumn(doc, "total-with-nds", Resources.Str_TotalWithVAT));
                headerDoc.AppendChild(ReportHelper.CreateColumn(doc, "one-sec-cost", Resources.Str_OneSecondCost));
                headerDoc.AppendChild(ReportHelper.CreateColumn(doc, "discount-one-sec-cost", Resources.Str_DiscountSecondCost));
                headerDoc.AppendChild(ReportHelper.CreateColumn(doc, "discount-total", Resources.Str_DiscountTotal));

                monthDoc.AppendChild(headerDoc);

                // The loop runs over Rows.Count but stops at RowsCount, so the smaller of the two
                // limits the rows.
                for (int i = 0; i != _mediaGridView.Rows.Count; i++)
                {
                    if (_mediaGridView.RowsCount <= i)
                        break;

                    // A row is hidden when it has no spot of this plan in the current version
                    // between the start of this month and the end of the whole range.
                    if (HideEmptyCells && StringsIsEmpty(_mediaGridView, dtCurBeginDate, dtCurEndDate, i))
                        continue;

                    XmlNode rowDoc = doc.CreateNode(XmlNodeType.Element, "row", "urn:www.tract.ru:solrovan2:report-template");
                    rowDoc.AppendChild(ReportHelper.CreateColumn(doc, "time", GetTimePeriod(i)));
                    
                    Decimal rowSumm = 0;
                    var translationDuration = 0;
                    decimal translationCount = 0;

                    
                    Decimal rowDocNdsSum = 0;
                    Decimal rowDocTotalWithNds = 0;
                    
                    var oneSecCost = default(decimal);
                    
                    // j is the day within the month, and j plus daysTableBeginIndex is the grid
                    // column. The loop stops once that column reaches ColumnsCount.
                    for (int j = 0; j != yearAllowDays; j++)
                    {
                        if (_mediaGridView.RowsCount <= i || _mediaGridView.ColumnsCount <= j + daysTableBeginIndex)
                            break;

                        DateTime dt = dtCurBeginDate.AddDays(j);
                        if (HideEmptyRows && ColumnIsEmpty(_mediaGridView, dt))
                            continue;

                        GridBlock block = _mediaGridView.GetBlock(j + daysTableBeginIndex, i);
                        BlockInfo blockInfo = GetBlockInfo(block);

                        translationDuration += blockInfo.iDuration;
                        translationCount += blockInfo.TranslationCount;
                        // The row's per-second cost is taken from the last block whose spots have
                        // a base cost, as the block's comes from its last such spot.
                        if (blockInfo.OneSecondCost != decimal.Zero)
                            oneSecCost = blockInfo.OneSecondCost;
						
                        XmlNode cellDoc = CreateAttributedElement(doc, "day", "duration", blockInfo.sDuration);
                        if (block != null)
                        {
                          CreateAttribute(doc, cellDoc, "day_of_week", ((int)block.Date.DayOfWeek).ToString());
                          // The cell is marked as holding a bonus when any spot of the plan's
                          // version is flagged as bonus, either in its private parameters for the
                          // plan's schedule or in its public parameters.
                          var anyBonus = block.Phonograms.Any( x => x.Version == _mediaplan.Version && 
                                    ((x.ContainsPrivateParam(_mediaplan.Schedule.Id) && x[_mediaplan.Schedule.Id].Bonus.HasValue && x[_mediaplan.Schedule.Id].Bonus.Value) ||
                                    (x.PublicParams.Bonus.HasValue && x.PublicParams.Bonus.Value)));
                          CreateAttribute(doc, cellDoc, "one_of_spot_is_bonus", anyBonus.ToString());
                        }
                        cellDoc.InnerText = blockInfo.sTrailers;
                        rowDoc.AppendChild(cellDoc);


                        // Only the days that are shown are summed; a day skipped by HideEmptyRows
                        // adds no cost to the row.
                        rowSumm += _mediaGridView.GetCost(i, j + daysTableBeginIndex);
                    }

                    // VAT per row: with rowSumm 1000 and VatCoeff 0.2, nds is 200 and
                    // total-with-nds is 1200. No rounding is applied here, unlike in the Discounts
                    // table.
                    if(_component.Settings.VatEnabled)
                    {
                        rowDocNdsSum = rowSumm * _component.Settings.VatCoeff;
                    }
                    else
                    {
                        rowDocNdsSum = default(decimal);
                    }
                    rowDocTotalWithNds = rowSumm + rowDocNdsSum;

                    rowDoc.AppendChild(ReportHelper.CreateColumn(doc, "translation-count", translationCount == decimal.Zero ? "-" : translationCount.ToString()));
                    rowDoc.AppendChild(ReportHelper.CreateColumn(doc, "durations", translationDuration.ToString()));
					

                    decimal translationPrice = default(decimal);
                    // Average price per spot in the row: 900 over 3 spots gives 300. A row without
                    // spots shows "-" instead of dividing by zero.
                    if(translationCount > decimal.Zero)
                    {
                        translationPrice = rowSumm / translationCount;
                    }

                    rowDoc.AppendChild(ReportHelper.CreateColumn(doc, "translation-price", translationCount == decimal.Zero ? "-" : translationPrice.ToString("F", _localCulture)));
                    rowDoc.AppendChild(ReportHelper.CreateColumn(doc, "total", rowSumm.ToString("F", _localCulture)));
                    rowDoc.AppendChild(ReportHelper.CreateColumn(doc, "nds", rowDocNdsSum.ToString("F", _localCulture)));
                    rowDoc.AppendChild(ReportHelper.CreateColumn(doc, "total-with-nds", rowDocTotalWithNds.ToString("F", _localCulture)));

                    // Three decimals through String.Format, so the current culture applies here
                    // rather than _localCulture.
                    rowDoc.AppendChild(ReportHelper.CreateColumn(doc, "one-sec-cost", String.Format("{0:0.000}", oneSecCost)));
                    // r is a percent sum from GetDiscount, so with oneSecCost 2.000 and r 10 the
                    // discounted value is 2 - 0.2 = 1.800.
                    rowDoc.AppendChild(ReportHelper.CreateColumn(doc, "discount-one-sec-cost", String.Format("{0:0.000}", oneSecCost - (oneSecCost * r) / 100)));
                    // The same percent is applied to the row total: 1000 with r at 15 gives 850.
                    var totalSumAfterDiscounts = rowSumm - ((rowSumm * r) / 100);

                    rowDoc.AppendChild(ReportHelper.CreateColumn(doc, "discount-total", totalSumAfterDiscounts.ToString("F", _localCulture)));

                    monthDoc.AppendChild(rowDoc);
                    
                    summ += rowSumm;
                }
                // Moving both the column offset and the date on by the month's day count keeps the
                // next month lined up with the grid columns.
                daysTableBeginIndex += yearAllowDays;
                yearDoc.AppendChild(monthDoc);
                gridData.AppendChild(yearDoc);
                dtCurBeginDate = dtCurBeginDate.AddDays(yearAllowDays);
            }


            // gridData is rebound to the aircertif table here, so the per-spot items appended
            // further down land in that table and not in the month grid.
            gridData = doc.CreateElement("tractt", "report-data", string.Empty);
            gridData.SetAttribute("tableName", "aircertif");
            root.AppendChild(gridData);

            XmlElement fullGridData = doc.CreateElement("tractt", "report-data", string.Empty);
            fullGridData.SetAttribute("tableName", "fullgrid");
            root.AppendChild(fullGridData);
            

            
            bool found = false;
            var allowDays = GetAllowDays(dtCurBeginDate, dtCurEndDate);
            // Builds the full grid. For the first column that yields items, every row with a block
            // there emits one item holding that row across all columns, with its costs. Once any
            // item is made, the column loop stops, so no row is emitted twice.
            for (var c = 0; c < _mediaGridView.ColumnsCount; c++)
            {
                for(var rowIndex = 0; rowIndex < _mediaGridView.RowsCount; rowIndex++)
                {
                    if(_mediaGridView.HasBlock(c, rowIndex))
                    {
                        var block = _mediaGridView.GetBlock(c, rowIndex);
                        if(block == null)
                        {
                            // When the cell exists but holds no block, the nearest block further
                            // right in the same row supplies the time label.
                            block = TryToGetBlockInNextColumn(c + 1, rowIndex);
                        }
                        
                        if(block == null)
                            continue;

                        // Emptiness is checked against the whole report range here, not against
                        // one month.
                        if(HideEmptyCells && StringsIsEmpty(_mediaGridView, beginDate, endDate, rowIndex))
                            continue;
                        
                        var item = doc.CreateNode(XmlNodeType.Element, "item", "urn:www.tract.ru:solrovan2:report-template");

                        item.AppendChild(ReportHelper.CreateColumn(doc, "time", ((DateTime)block.DateTime).ToShortTimeString()));
                        item.AppendChild(ReportHelper.CreateColumn(doc, "timePeriod", GetTimePeriod(rowIndex)));
                        

                        var blocks = new List<BlockInfo>();
                        
                        var row = doc.CreateNode(XmlNodeType.Element, "row", "urn:www.tract.ru:solrovan2:report-template");

                        
                        // c2 is used as a column index and runs over every column of the grid, so
                        // each row gets one day entry per column that has a block.
                        for(var c2 = 0; c2 < _mediaGridView.ColumnsCount; c2++)
                        {
                            if(_mediaGridView.HasBlock(c2, rowIndex))
                            {
                                var block2 = _mediaGridView.GetBlock(c2, rowIndex);
                                var blockInfo = GetBlockInfo(block2);
                                blocks.Add(blockInfo);

                                var day = CreateAttributedElement(doc, "day", "block_exists", (block2 != null).ToString());
                                if (block2 != null)
                                {
                                    CreateAttribute(doc, day, "spots", blockInfo.sTrailers);
                                    CreateAttribute(doc, day, "duration", blockInfo.sDuration);
                                    CreateAttribute(doc, day, "day_of_week", ((int)block2.Date.DayOfWeek).ToString());
                                    CreateAttribute(doc, day, "month", block2.Date.Month.ToString());
                                    CreateAttribute(doc, day, "day", block2.Date.Day.ToString());
                                    var anyBonus = block2.Phonograms.Any( x => x.Version == _mediaplan.Version && 
                                    ((x.ContainsPrivateParam(_mediaplan.Schedule.Id) && x[_mediaplan.Schedule.Id].Bonus.HasValue && x[_mediaplan.Schedule.Id].Bonus.Value) ||
                                    (x.PublicParams.Bonus.HasValue && x.PublicParams.Bonus.Value)));
                                    CreateAttribute(doc, day, "one_of_spot_is_bonus", anyBonus.ToString());
                                    CreateAttribute(doc, day, "spot_type", blockInfo.sType);

                                    CreateAttribute(doc, day, "is_holiday", blockInfo.IsHoliday.ToString());

                                    foreach (var tuple in blockInfo.Spots)
                                    {
                                        Tariffication.SpotCostInfo info = tuple.Item2;
                                        day.AppendChild(SerializeSpotCostInfo(doc, info, tuple.Item1));
                                    }
                                }

                                row.AppendChild(day);
                            }
                        }

                        // Totals over the row: result_cost sums every spot, bonus_cost sums only
                        // bonus spots, and cost_by_spot sums per plan number across all days.
                        XmlNode cost_info = doc.CreateNode(XmlNodeType.Element, "cost_info", "urn:www.tract.ru:solrovan2:report-template");
                        Tariffication.SpotCostInfo result_cost = new Tariffication.SpotCostInfo();
                        Tariffication.SpotCostInfo bonus_cost = new Tariffication.SpotCostInfo();
                        Dictionary<short, Tariffication.SpotCostInfo> cost_by_spot = new Dictionary<short, Tariffication.SpotCostInfo>();

                        foreach (var blockInfo in blocks)
                        {
                            foreach (var kv in blockInfo.SpotsCostInfo)
                            {
                                // The per-spot entry is created before the null check. A plan
                                // number whose costs are all null therefore still appears, with
                                // zero values.
                                if (!cost_by_spot.ContainsKey(kv.Key))
                                    cost_by_spot[kv.Key] = new Tariffication.SpotCostInfo();

                                if (kv.Value == null) continue;

                                result_cost.Cost += kv.Value.Cost;
                                result_cost.CostAfterDiscounts += kv.Value.CostAfterDiscounts;
                                result_cost.CostAfterDiscountsWithBonus += kv.Value.CostAfterDiscountsWithBonus;

                                if (kv.Value.IsBonus)
                                {
                                    bonus_cost.Cost += kv.Value.Cost;
                                    bonus_cost.CostAfterDiscounts += kv.Value.CostAfterDiscounts;
                                    bonus_cost.CostAfterDiscountsWithBonus += kv.Value.CostAfterDiscountsWithBonus;
                                }

                                cost_by_spot[kv.Key].Cost += kv.Value.Cost;
                                cost_by_spot[kv.Key].CostAfterDiscounts += kv.Value.CostAfterDiscounts;
                                cost_by_spot[kv.Key].CostAfterDiscountsWithBonus += kv.Value.CostAfterDiscountsWithBonus;
                            }
                        }

                        foreach (var kv in cost_by_spot)
                        {
                            cost_info.AppendChild(SerializeSpotCostInfo(doc, kv.Value, kv.Key));
                        }
                        
                        // The totals are serialized with plan number 0, so no plan_number child is
                        // written for them.
                        XmlNode result_info = ReportHelper.CreateColumn(doc, "spot_result_info", "");
                        result_info.AppendChild(SerializeSpotCostInfo(doc, result_cost));
                        cost_info.AppendChild(result_info);

                        XmlNode bonus_info = ReportHelper.CreateColumn(doc, "bonus_spot_result_info", "");
                        bonus_info.AppendChild(SerializeSpotCostInfo(doc, bonus_cost));
                        cost_info.AppendChild(bonus_info);

                        row.AppendChild(cost_info);
                        
                        item.AppendChild(row);
                        fullGridData.AppendChild(item);
                        found = true;
                    }
                }
                if(found)
                {
                    break;
                }
                
            }

            // aircertif table: one item per spot of this plan and version in every block of the
            // grid, together with its release state.
            for (int i = 0; i != _mediaGridView.ColumnsCount; i++)
            {
                for (int j = 0; j != _mediaGridView.RowsCount; j++)
                {
                    if (_mediaGridView.HasBlock(i, j))
                    {
                        GridBlock block = _mediaGridView.GetBlock(i, j);

                        if (block == null)
                            continue;
                        if (block.DateTime < beginDate && block.DateTime > endDate.AddDays(1).AddSeconds(-1))
                            continue;

                        string timePeriod = GetTimePeriod(j);

                        foreach (var phRef in block.Phonograms)
                        {
                            Phonogram ph = phRef.Value;

                            // Only live references whose spot belongs to this same plan object and
                            // matches the plan's version are listed. The plan match compares
                            // object references, not ids.
                            if (ph == null)
                                continue;

                            if (ph.MediaPlan != _mediaplan)
                                continue;

                            if (phRef.Version != _mediaplan.Version)
                                continue;			

                            // A local spot that replaces this spot on the plan's schedule is shown
                            // instead. It is shown under the replaced spot's plan number, which is
                            // written onto it before output.
                            var replSpot = ph.SubstSpots.Find(spot => spot.ScheduleId == _mediaplan.Schedule.Id && spot.LocalSpotUsed);
                            var currentPh = replSpot != null ? replSpot.Spot : ph;

                            //Может не быть объекта PositionAttribute, если его нет, то выполнятся не будут, но данные вывести нужно в любом случае
                            currentPh.PlanNumber = ph.PlanNumber;
                            // The attribute is looked up by the CurrentSchedule id of the spot
                            // being shown.
                            var posAttr = phRef[currentPh.CurrentSchedule.Id];
                            if (posAttr == null)
                                posAttr = new PositionAttribute();

                            // Without an attribute, released prints "null", releasedDate is empty,
                            // and placement and bonus take a fresh PositionAttribute's defaults.
                            var released = posAttr.Released;
                            var releaseDate = posAttr.ReleaseDate;

                            var item = doc.CreateNode(XmlNodeType.Element, "item", "urn:www.tract.ru:solrovan2:report-template");
                            // The plan date joins the short date and the long time of the block.
                            item.AppendChild(ReportHelper.CreateColumn(doc, "planDate", ((DateTime)block.DateTime).ToShortDateString() + " " + ((DateTime)block.DateTime).ToLongTimeString()));
                            item.AppendChild(ReportHelper.CreateColumn(doc, "blockType", Convert.ToInt32(block.Type).ToString()));
                            item.AppendChild(ReportHelper.CreateColumn(doc, "day", block.DateTime.Day.ToString()));
                            item.AppendChild(ReportHelper.CreateColumn(doc, "month", block.DateTime.Month.ToString()));
                            item.AppendChild(ReportHelper.CreateColumn(doc, "time", ((DateTime)block.DateTime).ToShortTimeString()));

                            item.AppendChild(ReportHelper.CreateColumn(doc, "roll", SecurityElement.Escape(currentPh.Text)));
                            item.AppendChild(ReportHelper.CreateColumn(doc, "rollNumber", currentPh.PlanNumber.ToString()));
                            // rollID falls back to the plan number when the spot has no DDB_ID.
                            item.AppendChild(ReportHelper.CreateColumn(doc, "rollID", currentPh.DDB_ID != null ? currentPh.DDB_ID.ToString() : currentPh.PlanNumber.ToString()));
                            item.AppendChild(ReportHelper.CreateColumn(doc, "rollRuntime", currentPh.Duration.ToString()));
                            
                            item.AppendChild(ReportHelper.CreateColumn(doc, "rollPlacementName", MediaPlannerUtils.PlacementMethodToString(posAttr.Placement)));
                            item.AppendChild(ReportHelper.CreateColumn(doc, "rollPlacementType", Convert.ToInt32(posAttr.Placement).ToString()));
                            item.AppendChild(ReportHelper.CreateColumn(doc, "bonus", posAttr.Bonus != null ? Convert.ToInt32(posAttr.Bonus.Value).ToString() : "0"));
                            item.AppendChild(ReportHelper.CreateColumn(doc, "covenantee", SecurityElement.Escape(_mediaplan.Covenantee.Name)));
                            item.AppendChild(ReportHelper.CreateColumn(doc, "mediaplan", SecurityElement.Escape(_mediaplan.Name)));
                            item.AppendChild(ReportHelper.CreateColumn(doc, "network", SecurityElement.Escape(_mediaplan.Network.Name)));
                            item.AppendChild(ReportHelper.CreateColumn(doc, "schedule", SecurityElement.Escape(_schedulesNames)));
                            item.AppendChild(ReportHelper.CreateColumn(doc, "released", released == null ? "null" : released.ToString()));
                            item.AppendChild(ReportHelper.CreateColumn(doc, "releasedDate", releaseDate != null ? releaseDate.Value.ToLongTimeString() : ""));
                            item.AppendChild(ReportHelper.CreateColumn(doc, "releaseType", currentPh.Type.ToString()));
                            item.AppendChild(ReportHelper.CreateColumn(doc, "timePeriod", timePeriod));
                            gridData.AppendChild(item);
                        }
                    }
                }
            }

            // inforoll is filled in every case but attached to the root only when ShowRollInfo is
            // set. With the flag off, its items are built and then left out of the output.
            gridData = doc.CreateElement("tractt", "report-data", string.Empty);
            gridData.SetAttribute("tableName", "inforoll");
            if (ShowRollInfo)
                root.AppendChild(gridData);

            int selectedSchedId = _mediaplan.Schedule.Id;
            // Each phonogram gives one roll item, or one item per local replacement used on the
            // selected schedule. A replacement item shows the local spot but takes its number and
            // count from the federal one.
            foreach (var ph in _mediaplan.Phonograms)
            {
                var replSpots = ph.SubstSpots.FindAll(spot => spot.ScheduleId == selectedSchedId && spot.LocalSpotUsed);
                if (replSpots.Count == 0)
                {
                    AppentRollInfo(_mediaGridView, doc, gridData, null, ph, selectedSchedId);
                }
                foreach (var replSpot in replSpots)
                {
                    AppentRollInfo(_mediaGridView, doc, gridData, ph, replSpot.Spot, replSpot.ScheduleId);
                }
            }

            gridData = doc.CreateElement("tractt", "report-data", string.Empty);
            gridData.SetAttribute("tableName", "infotyperoll");
            root.AppendChild(gridData);
           
            // infotyperoll table: one item per phonogram type of the plan.
            foreach (var ph_type in _mediaplan.PhonogramTypes)
            {
                AppentRollTypeInfo(doc, gridData, ph_type);
            }
            
            XmlElement z;
            // finalComission holds the amount the VAT rows are based on. It is set for each
            // period: in the federal branch to the summed after-max-discount cost, otherwise to
            // AfterMaxDiscount.
            var finalComission = default(decimal);
            
            if (ShowDiscounts)
            {
                // The plan's dates are saved because each period below overwrites them so the
                // shared tariffication prices that period. They are restored after the loop and
                // before the tariff table.
                DateTime savedBeginDate = Mediaplan.BeginDate;
                DateTime savedEndDate = Mediaplan.EndDate;
                List<SeparateItem> separateItems = GetSeparatePeriods();
                
                foreach (Phonogram ph in Mediaplan.Phonograms)
                {
                    // Adds one whole-plan item per phonogram type, carrying the first phonogram
                    // met of that type. The type check skips later phonograms of a type that is
                    // already present.
                    if (!separateItems.Exists(x => x.Phonogram != null && x.Phonogram.Type.Id == ph.Type.Id))
                    {
                        separateItems.Add(new SeparateItem
                                              {
                                                  Begin = savedBeginDate,
                                                  End = savedEndDate,
                                                  Phonogram = ph
                                              });
                    }
                }
                
                foreach (SeparateItem periodItem in separateItems)
                {
                    gridData = doc.CreateElement("tractt", "report-data", string.Empty);

                    XmlAttribute tableNameAttr = doc.CreateAttribute("tableName");
                    tableNameAttr.Value = "Discounts";

                    XmlAttribute monthAttr = doc.CreateAttribute("period");
                    monthAttr.Value = periodItem.PeriodId;

                    XmlAttribute typeAttr = doc.CreateAttribute("roll_type_id");
                    typeAttr.Value = periodItem.PhTypeId;

                    gridData.Attributes.Append(tableNameAttr);
                    gridData.Attributes.Append(monthAttr);
                    gridData.Attributes.Append(typeAttr);

                    root.AppendChild(gridData);

                    Mediaplan.BeginDate = periodItem.Begin;
                    Mediaplan.EndDate = periodItem.End;

                    // Period items carry no phonogram and pass null; per-type items pass a list
                    // holding their single phonogram.
                    List<Phonogram> phList = periodItem.Phonogram != null ? new List<Phonogram> { periodItem.Phonogram } : null;
                    
                    var totalCost = _tariffication.GetDetailedCost(phList);
                    var totalPureCost = default(decimal);
                    var totalPureCostAfterMaxDiscount = default(decimal);
                    
                    // For a federal schedule, costs are summed over each non-federal schedule item
                    // by pointing the tariffication at that item in turn. The saved schedule is
                    // then set back.
                    if(_mediaplan.Schedule.IsFederalSchedule)
                    {
                        Schedule savedSchedule = _tariffication.Schedule;
                        TariffScale savedTariffScale = _mediaplan.TariffScale;
                        
                        foreach (Schedule schedule in _mediaplan.ScheduleItems)
                        {
                            if(schedule.IsFederalSchedule)
                                continue;

                            _tariffication.Schedule = schedule;
                            Tariffication.DetailedCost dc = _tariffication.GetDetailedCost(phList);

                            totalPureCost += dc.FullCost.Pure;
                            totalPureCostAfterMaxDiscount += dc.Cost.AfterMaxDiscount;
                        }
                        
                        _tariffication.Schedule = savedSchedule;
                        finalComission = totalPureCostAfterMaxDiscount;

                    }
                    else
                    {
                        totalPureCost = totalCost.FullCost.Pure;
                    }
                    
                    // First row: the pure amount together with the full item count.
                    z = doc.CreateElement("item", "urn:www.tract.ru:solrovan2:report-template");
                    z.AppendChild(ReportHelper.CreateColumn(doc, "discount-name", Resources.Str_Amount));
                    z.AppendChild(ReportHelper.CreateColumn(doc, "discount-value", string.Empty));
                    z.AppendChild(ReportHelper.CreateColumn(doc, "discount-count", totalCost.FullItemsCount.ToString()));
                    z.AppendChild(ReportHelper.CreateColumn(doc, "total", totalPureCost.ToString("F", _localCulture)));
                    gridData.AppendChild(z);

                    
                    if (_mediaplan.Schedule.IsFederalSchedule)
                    {
                        z = doc.CreateElement("item", "urn:www.tract.ru:solrovan2:report-template");
                        z.AppendChild(ReportHelper.CreateColumn(doc, "discount-name", "Сумма со скидкой"));
                        z.AppendChild(ReportHelper.CreateColumn(doc, "discount-value", string.Empty));
                        z.AppendChild(ReportHelper.CreateColumn(doc, "discount-count", totalCost.FullItemsCount.ToString()));
                        z.AppendChild(ReportHelper.CreateColumn(doc, "total", totalPureCostAfterMaxDiscount.ToString("F", _localCulture)));
                        gridData.AppendChild(z);
                    }
                    else
                    {
                        // Discounts whose double percent is zero within 1e-7 are left out, so
                        // values that differ from zero only by rounding produce no row.
                        foreach (var discount in totalCost.SpotDiscounts.Where(d => Math.Abs(d.ValuePercent) > 0.0000001))
                        {
                            z = doc.CreateElement("item", "urn:www.tract.ru:solrovan2:report-template");
                            z.AppendChild(ReportHelper.CreateColumn(doc, "discount-name", discount.Name));
                            z.AppendChild(ReportHelper.CreateColumn(doc, "discount-value", discount.GetDiscountValueString(_localCulture)));
                            z.AppendChild(ReportHelper.CreateColumn(doc, "discount-count", discount.ItemsCount.ToString()));
                            z.AppendChild(ReportHelper.CreateColumn(doc, "total", discount.GetCostImpactString(_localCulture)));
                            gridData.AppendChild(z);
                        }

                        // Subtotal after the spot discounts listed above; its count is the sum of
                        // their item counts.
                        z = doc.CreateElement("item", "urn:www.tract.ru:solrovan2:report-template");
                        z.AppendChild(ReportHelper.CreateColumn(doc, "discount-name", "Итого без скидок за объём"));
                        z.AppendChild(ReportHelper.CreateColumn(doc, "discount-value", string.Empty));
                        z.AppendChild(ReportHelper.CreateColumn(doc, "discount-count", totalCost.SpotDiscounts.Sum(x => x.ItemsCount).ToString()));
                        z.AppendChild(ReportHelper.CreateColumn(doc, "total", totalCost.Cost.AfterSpecialDiscounts.ToString("F", _localCulture)));
                        gridData.AppendChild(z);

                        // Volume discounts are listed with "*" in place of a cost impact; their
                        // effect appears in the total that follows.
                        foreach (var discount in totalCost.VolumeDiscounts.Where(d => Math.Abs(d.ValuePercent) > 0.0000001))
                        {
                            z = doc.CreateElement("item", "urn:www.tract.ru:solrovan2:report-template");
                            z.AppendChild(ReportHelper.CreateColumn(doc, "discount-name", discount.Name));
                            z.AppendChild(ReportHelper.CreateColumn(doc, "discount-value", discount.GetDiscountValueString(_localCulture)));
                            z.AppendChild(ReportHelper.CreateColumn(doc, "discount-count", totalCost.FullItemsCount.ToString()));
                            z.AppendChild(ReportHelper.CreateColumn(doc, "total", "*"));
                            gridData.AppendChild(z);
                        }

                        z = doc.CreateElement("item", "urn:www.tract.ru:solrovan2:report-template");
                        z.AppendChild(ReportHelper.CreateColumn(doc, "discount-name", "Итого с учетом скидок за объем"));
                        z.AppendChild(ReportHelper.CreateColumn(doc, "discount-value", string.Empty));
                        z.AppendChild(ReportHelper.CreateColumn(doc, "discount-count", totalCost.FullItemsCount.ToString()));
                        z.AppendChild(ReportHelper.CreateColumn(doc, "total", totalCost.Cost.AfterVolumeDiscounts.ToString("F", _localCulture)));
                        gridData.AppendChild(z);

                        z = doc.CreateElement("item", "urn:www.tract.ru:solrovan2:report-template");
                        z.AppendChild(ReportHelper.CreateColumn(doc, "discount-name", "Итого с учетом максимальной скидки"));
                        z.AppendChild(ReportHelper.CreateColumn(doc, "discount-value", string.Empty));
                        z.AppendChild(ReportHelper.CreateColumn(doc, "discount-count", totalCost.FullItemsCount.ToString()));
                        z.AppendChild(ReportHelper.CreateColumn(doc, "total", totalCost.Cost.AfterMaxDiscount.ToString("F", _localCulture)));
                        gridData.AppendChild(z);
                        finalComission = totalCost.Cost.AfterMaxDiscount;
                    }

                    // VAT rows: with finalComission 1000 and VatCoeff 0.2, VAT is Round(200) and
                    // the total is Round(1200). Each is rounded on its own with the configured
                    // precision and rounding type.
                    if (_component.Settings.VatEnabled)
                    {
                        z = doc.CreateElement("item", "urn:www.tract.ru:solrovan2:report-template");
                        z.AppendChild(ReportHelper.CreateColumn(doc, "discount-name", Resources.Str_TotalWithoutVAT));
                        
                        z.AppendChild(ReportHelper.CreateColumn(doc, "discount-value", 0.ToString()));
                        z.AppendChild(ReportHelper.CreateColumn(doc, "total", finalComission.ToString("F", _localCulture)));
                        gridData.AppendChild(z);

                        z = doc.CreateElement("item", "urn:www.tract.ru:solrovan2:report-template");
                        z.AppendChild(ReportHelper.CreateColumn(doc, "discount-name", Resources.Str_VAT + @" " + _component.Settings.VatValue + @"%"));
                        z.AppendChild(ReportHelper.CreateColumn(doc, "discount-value", _component.Settings.VatValue.ToString()));

                        var nds = Tariffication.Round(finalComission * _component.Settings.VatCoeff, _component.Settings.RoundPrecission, _component.Settings.PrecissionType);
                        z.AppendChild(ReportHelper.CreateColumn(doc, "total", nds.ToString("F", _localCulture)));
                        gridData.AppendChild(z);

                        z = doc.CreateElement("item", "urn:www.tract.ru:solrovan2:report-template");
                        z.AppendChild(ReportHelper.CreateColumn(doc, "discount-name", Resources.Str_TotalWithVAT));
                        z.AppendChild(ReportHelper.CreateColumn(doc, "discount-value", @" - "));
                        var summaryWithNds = Tariffication.Round(finalComission * (1 + _component.Settings.VatCoeff), _component.Settings.RoundPrecission, _component.Settings.PrecissionType);
                        z.AppendChild(ReportHelper.CreateColumn(doc, "total", summaryWithNds.ToString("F", _localCulture)));
                        gridData.AppendChild(z);
                    }
                }

                // Restores the dates that the period loop rewrote on the shared plan.
                Mediaplan.BeginDate = savedBeginDate;
                Mediaplan.EndDate = savedEndDate;

                #region Скидки с инфой по тарифам
                // discounts-grid table: for each spot show type, its scale type, any step scale,
                // and the base costs grouped by hour and day.
                XmlElement tariffGridInfoEl = doc.CreateElement("tractt", "report-data", string.Empty);
                tariffGridInfoEl.SetAttribute("tableName", "discounts-grid");
                root.AppendChild(tariffGridInfoEl);

                List<BaseCost> baseCosts = _mediaplan.TariffScale.BaseCosts;
                foreach (var showType in _component.SpotShowTypes)
                {
                    z = doc.CreateElement("tariff-type-item", "urn:www.tract.ru:solrovan2:report-template");
                    z.AppendChild(ReportHelper.CreateColumn(doc, "show-type-id", showType.ShowType.ToString()));
                    z.AppendChild(ReportHelper.CreateColumn(doc, "show-type-name", showType.ToString()));
                    tariffGridInfoEl.AppendChild(z);

                    // Base costs of this show type, sorted by hour. The cost with the earliest
                    // hour decides the scale type written for the whole show type.
                    var typeBaseCosts = baseCosts.FindAll(x => x.ShowType == showType);
                    typeBaseCosts.Sort((baseCost1, baseCost2) => baseCost1.Hour.CompareTo(baseCost2.Hour));
                    if (typeBaseCosts.Count > 0)
                    {
                        var baseCost = typeBaseCosts[0];

                        z.AppendChild(ReportHelper.CreateColumn(doc, "scale-type-id", baseCost.TariffType.Value.ToString()));
                        z.AppendChild(ReportHelper.CreateColumn(doc, "scale-type-name", baseCost.TariffType.ToString()));

                        // For a stepping scale, every step of the plan's tariff scale is written
                        // with its duration bounds and ratio.
                        if (baseCost.TariffType == TariffScaleType.ForStepping)
                        {
                            List<StepTariffingItem> stepScaleItems = _component.DataAccessor.GetStepTariffingList(_mediaplan.TariffScale.Id);
                            XmlNode stepScaleEl = doc.CreateNode(XmlNodeType.Element, "step-scale", string.Empty);

                            foreach (StepTariffingItem scaleItem in stepScaleItems)
                            {
                                XmlNode scaleItemEl = doc.CreateNode(XmlNodeType.Element, "scale-item", string.Empty);
                                scaleItemEl.AppendChild(ReportHelper.CreateColumn(doc, "min-duration", scaleItem.MinDuration.ToString()));
                                scaleItemEl.AppendChild(ReportHelper.CreateColumn(doc, "max-duration", scaleItem.MaxDuration.ToString()));
                                scaleItemEl.AppendChild(ReportHelper.CreateColumn(doc, "ratio", scaleItem.Ratio.ToString()));
                                
                                stepScaleEl.AppendChild(scaleItemEl);
                            }

                            z.AppendChild(stepScaleEl);

                        }
                    }
                    
                    //стоимость в часах
                    var hour_daily_costs = new Dictionary<int, List<BaseCost>>();
                    // Groups the sorted base costs by hour; each hour element then lists its day
                    // entries.
                    foreach (var baseCost in typeBaseCosts)
                    {
                        if (!hour_daily_costs.ContainsKey(baseCost.Hour))
                            hour_daily_costs[baseCost.Hour] = new List<BaseCost>();
                        
                        hour_daily_costs[baseCost.Hour].Add(baseCost);
                    }

                    foreach (var hourRecord in hour_daily_costs)
                    {                                                
                        XmlNode hourEl = CreateAttributedElement(doc, "hour", "value", hourRecord.Key.ToString());
                        foreach (var dayRecord in hourRecord.Value)
                        {
                            // Day entries without a date get an empty value; the type and
                            // is_holiday attributes follow.
                            XmlNode dayEl = CreateAttributedElement(doc, "day", "value", dayRecord.Day.DateTime != null ? ((DateTime)dayRecord.Day.DateTime).ToShortDateString() : "");
                            XmlAttribute typeAttr = doc.CreateAttribute("type");
                            typeAttr.Value = dayRecord.Day.Value.ToString();
                            dayEl.Attributes.Append(typeAttr);
                            typeAttr = doc.CreateAttribute("is_holiday");
                            typeAttr.Value = dayRecord.Day.IsHoliday.ToString();
                            dayEl.Attributes.Append(typeAttr);

                            dayEl.AppendChild(ReportHelper.CreateColumn(doc, "cost", dayRecord.Cost.ToString("F", _localCulture)));
                            // Cost is per second, so min-cost is the per-minute figure: 2.50
                            // becomes 150.00.
                            dayEl.AppendChild(ReportHelper.CreateColumn(doc, "min-cost", (dayRecord.Cost * 60).ToString("F", _localCulture)));
                            hourEl.AppendChild(dayEl);
                        }
                        z.AppendChild(hourEl);
                    }
                }

                #endregion
            }
            // A single document is returned, under the empty-string key.
            var docs = new Dictionary<string, XmlDocument>();
            docs.Add(string.Empty, doc);
            return docs;
        }

        /// <summary>
        /// Updates the window params.
        /// </summary>
        /// <param name="report">The report.</param>
        public void UpdateWindowParams(Report report)
        {
            // Reads the tractt:field variables that ReportHelper.GetVars collects from the XSLT
            // template. A flag becomes true only for the value "1", and keys missing from the
            // template leave the current value unchanged.
            XmlDocument reportXslt = report.XSLTTemplate;

            Dictionary<string, string> fields = new Dictionary<string, string>();
            ReportHelper.GetVars(reportXslt.ChildNodes, "tractt:field", ref fields);
            
            foreach(KeyValuePair<string, string> de in fields)
            {         
                switch(de.Key)
                {
                    case "can_hide_strings":
                        HideEmptyCells = de.Value == "1";
                        break;
                    // can_hide_columns drives HideEmptyRows, which GetTable uses to hide day
                    // columns.
                    case "can_hide_columns":
                        HideEmptyRows = de.Value == "1";
                        break;
                    case "show_only_month":
                        ShowOneMonthOnly = de.Value == "1";
                        break;
                    case "show_discounts":
                        ShowDiscounts = de.Value == "1";
                        break;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is devided.
        /// </summary>
        /// <value><c>true</c> if this instance is devided; otherwise, <c>false</c>.</value>
        public bool IsDevided
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the name of the report.
        /// </summary>
        /// <value>The name of the report.</value>
        public string ReportName
        {
            get 
            {
                // Example: covenantee "Alpha" and plan "Spring" give "Report_Alpha_Spring". The
                // names are inserted without escaping.
                return String.Format("Report_{0}_{1}", _mediaplan.Covenantee.Name, _mediaplan.Name);
            }
        }

        /// <summary>
        /// Returns the whole-plan item first, then one item per calendar month; a new month item
        /// starts on each day whose month differs from the current start. For 20 January to 10
        /// February this gives the whole range, then 20–31 January with PeriodId "1", then 1–10
        /// February with PeriodId "2".
        /// </summary>
        private List<SeparateItem> GetSeparatePeriods()
        {
            List<SeparateItem> result = new List<SeparateItem>();
            result.Add(new SeparateItem { Begin = Mediaplan.BeginDate, End = Mediaplan.EndDate });

            DateTime begin = Mediaplan.BeginDate;
            foreach (DateTime day in MediaPlannerUtils.EachDay(Mediaplan.BeginDate, Mediaplan.EndDate))
            {
                if (begin.Month != day.Month)
                {
                    DateTime end = day.AddDays(-1);
                    result.Add(new SeparateItem { PeriodId = end.Month.ToString(), Begin = begin, End = end });
                    begin = day;
                }
            }

            // The last month is added only when its start lies before EndDate. A final month of a
            // single day therefore gets no item of its own, and a plan inside one month gets a
            // month item only when it lasts more than one day.
            if(begin < Mediaplan.EndDate)
            {
                result.Add(new SeparateItem { PeriodId = begin.Month.ToString(), Begin = begin, End = Mediaplan.EndDate });
            }

            return result;
        }

        /// <summary>
        /// Gets the image path.
        /// </summary>
        /// <returns></returns>
        private string GetImagePath()
        {
            // Returns the folder of the executing assembly by cutting the path at the last
            // backslash. A path without a backslash makes Substring throw, which is caught and
            // yields an empty string.
            Assembly assembly = Assembly.GetExecutingAssembly();
            if (assembly != null)
            {
                try
                {
                    string path = assembly.Location;
                    return path.Substring(0, path.LastIndexOf("\\"));
                }
                catch (Exception exception)
                {
                    Debug.WriteLine(exception.Message);
                }
            }
            return string.Empty;
        }    
        
        /// <summary>
        /// Creates the attributed element.
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <param name="sElemName">Name of the s elem.</param>
        /// <param name="sAttrName">Name of the s attr.</param>
        /// <param name="sAttrValue">The s attr value.</param>
        /// <returns></returns>
        private XmlNode CreateAttributedElement(XmlDocument doc, string sElemName, string sAttrName, string sAttrValue)
        {
          // Elements are created with an empty namespace URI, unlike the row and item nodes that
          // are built in the report-template namespace.
          XmlNode elem = doc.CreateNode(XmlNodeType.Element, sElemName, string.Empty);
          CreateAttribute(doc, elem, sAttrName, sAttrValue);
          return elem;
        }

        /// <summary>
        /// Creates the attribute.
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <param name="node">The node.</param>
        /// <param name="sAttrName">Name of the s attr.</param>
        /// <param name="sAttrValue">The s attr value.</param>
        private void CreateAttribute(XmlDocument doc, XmlNode node, string sAttrName, string sAttrValue)
        {
          var attr = doc.CreateAttribute(sAttrName);
          attr.Value = sAttrValue;
          node.Attributes.Append(attr);
        }


        /// <summary>
        /// Columns the is empty.
        /// </summary>
        /// <param name="mediaPlanEditor">The media plan editor.</param>
        /// <param name="date">The date.</param>
        /// <returns></returns>
        private bool ColumnIsEmpty(MediaGridView mediaPlanEditor, DateTime date)
        {
            // A day is empty when none of its blocks holds a reference of the view's current
            // version to a spot of this plan. When the view has no rows, the day counts as
            // non-empty and stays visible.
            var rows = mediaPlanEditor.Rows;

            if (rows == null) return false;

            // Blocks are looked up by calendar day through the grid, not by view column.
            GridBlockList blocks = mediaPlanEditor.MediaGrid[date.Date];
            foreach (GridBlock block in blocks)
            {
                if (block == null) continue;
                //count only 1 version of phonogram
                int count = block.Phonograms.Count(x => x.Version == _mediaGridView.CurrentVersion && x.Value.MediaPlan.Id == Mediaplan.Id);
                if (count > 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Stringses the is empty.
        /// </summary>
        /// <param name="mediaGridView">The media grid view.</param>
        /// <param name="date_from">The date_from.</param>
        /// <param name="date_to">The date_to.</param>
        /// <param name="row">The row.</param>
        /// <returns></returns>
        private bool StringsIsEmpty(MediaGridView mediaGridView, DateTime date_from, DateTime date_to, int row)
        {

            // The column index runs up to ColumnsCount, so every day of the row is checked.
            for (int i = 0; i != mediaGridView.ColumnsCount; i++)
            {
                if (mediaGridView.HasBlock(i, row))
                {
                    GridBlock block = _mediaGridView.GetBlock(i, row);
                    
                    if (block == null)
                        continue;
                    if (block.DateTime < date_from)
                        continue;
                    // The upper bound is the last second of date_to, so blocks at any time on
                    // date_to still count.
                    if (block.DateTime > date_to.AddDays(1).AddSeconds(-1))
                        continue;

                    //count only 1 version of phonogramm
                    int count = block.Phonograms.Count(x => x.Version == _mediaGridView.CurrentVersion && x.Value.MediaPlan.Id == Mediaplan.Id);
                    if (count > 0)
                        return false;
                }
            }
            return true;
        }

        private int GetAllowDays(DateTime beginDate, DateTime endDate)
        {
            int res = 0;

            if (beginDate.Month == endDate.Month && beginDate.Year == endDate.Year)
            {
                // Same month: the count is inclusive, so 10th to 15th gives 15 - 10 + 1 = 6 days;
                // this branch is taken only when the month and year both match.
                res = endDate.Day - beginDate.Day + 1;
            }
            else
            {
                // Different months: the count runs from beginDate to the end of its month when
                // that end is not after endDate, so 20 January to 10 February gives 31 - 20 + 1 =
                // 12.
                var allowDays = DateTime.DaysInMonth(beginDate.Year, beginDate.Month);
                var tempBeginDate = beginDate.AddDays(allowDays - beginDate.Day);
                res = (tempBeginDate <= endDate) ? (allowDays - beginDate.Day) + 1 : endDate.Day;
            }
            return res;
        }

        private string GetTimePeriod(int rowNum)
        {
            // Rows beyond the view give an empty label.
            if (rowNum >= _mediaGridView.Rows.Count)
                return "";

            TimeSpan timeStart = _mediaGridView.Rows[rowNum].From;

            // Whole days are taken off To, so a row ending at midnight of the next day reads
            // 00:00:00. A row from 23:00 to 1.00:00:00 gives "23:00:00 - 00:00:00".
            TimeSpan timeEnd = _mediaGridView.Rows[rowNum].To - new TimeSpan(_mediaGridView.Rows[rowNum].To.Days, 0, 0, 0);

            return string.Format("{0} - {1}", timeStart.ToString(), timeEnd.ToString());
        }

        private GridBlock TryToGetBlockInNextColumn(int column, int row)
        {
            // Scans to the right from the given column and returns the first non-null block, or
            // null when the rest of the row has none.
            while (column < _mediaGridView.ColumnsCount)
            {
                GridBlock block = _mediaGridView.GetBlock(column, row);
                if (block != null)
                    return block;
                column++;
            }
            return null;
        }

        private void AppentRollTypeInfo(XmlDocument doc, XmlElement table, SpotShowType ph_type)
        {
            XmlElement item = doc.CreateElement("item", "urn:www.tract.ru:solrovan2:report-template");
            item.AppendChild(ReportHelper.CreateColumn(doc, "roll-type-id", ph_type.Id.ToString()));
            item.AppendChild(ReportHelper.CreateColumn(doc, "roll-type", ph_type.ToString()));
            table.AppendChild(item);
        }


        /// <summary>
        /// Writes one roll item for ph. When federalSpot is given, ph is the local replacement, and
        /// the plan number and placement count are taken from the federal spot.
        /// </summary>
        private void AppentRollInfo(MediaGridView mediaPlanEditor, XmlDocument doc, XmlElement table, Phonogram federalSpot, Phonogram ph, int sheduleId)
        {
            XmlElement item = doc.CreateElement("item", "urn:www.tract.ru:solrovan2:report-template");

            item.AppendChild(ReportHelper.CreateColumn(doc, "roll-id", ph.DDB_ID != null ? ph.DDB_ID.ToString() : ph.PlanNumber.ToString()));
            item.AppendChild(ReportHelper.CreateColumn(doc, "roll-number", federalSpot != null ? federalSpot.PlanNumber.ToString() : ph.PlanNumber.ToString()));
            item.AppendChild(ReportHelper.CreateColumn(doc, "roll-name", SecurityElement.Escape(ph.Text)));
            item.AppendChild(ReportHelper.CreateColumn(doc, "roll-idnumber", ph.ID_Number));
            item.AppendChild(ReportHelper.CreateColumn(doc, "roll-length", ph.Duration.ToString()));

            item.AppendChild(ReportHelper.CreateColumn(doc, "roll-type-id", ph.Type.Id.ToString()));
            item.AppendChild(ReportHelper.CreateColumn(doc, "roll-type", ph.Type.ToString()));
            item.AppendChild(ReportHelper.CreateColumn(doc, "roll-count", federalSpot != null ? GetReleasedSpotsCount(mediaPlanEditor, federalSpot).ToString() : GetReleasedSpotsCount(mediaPlanEditor, ph).ToString()));

            item.AppendChild(ReportHelper.CreateColumn(doc, "roll-placement", ph.PlacementMethodName));

            string schemes = string.Empty;
            string schedulesUserName = string.Empty;
            Schedule sheduleOfRoll = ph.MediaPlan.Schedule;
            if (sheduleOfRoll.Id == -1) // если федеральный, то загружаем все сетки федерального графика
            {
                foreach (var sched in ph.MediaPlan.ScheduleItems)
                {
                    if (sched.Id == -1)
                        continue;

                    // A specific schedule id keeps only that schedule and stops at the first
                    // match. Id -1 lists every schedule for which ph has no replacement: with
                    // items A, B and C and a replacement on B, it gives "A;C;".
                    if (sheduleId != -1 && sheduleId == sched.Id)
                    {
                        schemes += string.Format("{0};", sched.Name);
                        schedulesUserName += string.Format("{0};", GetScheduleUserName(sched));
                        break;
                    }
                    else if (sheduleId == -1 && !ph.SubstSpots.Exists(replSpot => replSpot.ScheduleId == sched.Id))
                    {
                        schemes += string.Format("{0};", sched.Name);
                        schedulesUserName += string.Format("{0};", GetScheduleUserName(sched));
                    }                    
                }
            }
            else
            {
                schemes = sheduleOfRoll.Name;
                schedulesUserName += GetScheduleUserName(sheduleOfRoll);
            }

            item.AppendChild(ReportHelper.CreateColumn(doc, "roll-scheme", schemes));
            item.AppendChild(ReportHelper.CreateColumn(doc, "roll-scheme-user-name", schedulesUserName));

            table.AppendChild(item);
        }

        /// <summary>
        /// Fallback order: the schedule's own UserName, then the UserName of the matching schedule
        /// in the full list, then that schedule's Name. A schedule missing from the list falls back
        /// to its own Name, and null gives an empty string.
        /// </summary>
        private string GetScheduleUserName(Schedule selSched)
        {
            if (selSched == null)
                return string.Empty;

            if (!string.IsNullOrEmpty(selSched.UserName))
                return selSched.UserName;

            var sched = _allSchedulesList.FirstOrDefault(x => x.Id == selSched.Id);
            
            if (sched == null)
                return selSched.Name;

            if (!string.IsNullOrEmpty(sched.UserName))
                return sched.UserName;

            return sched.Name;
        }

        /// <summary>
        /// Counts references in the grid to the given phonogram for the plan's version, after
        /// swapping in any replacement spot for the plan's schedule. Spots of other plans are
        /// skipped.
        /// </summary>
        private int GetReleasedSpotsCount(MediaGridView gridView, Phonogram phonogram)
        {
            int count = 0;
            for (int j = 0; j != gridView.Rows.Count; j++)
            {
                for (int i = 0; i != gridView.ColumnsCount; i++)
                {
                    GridBlock block = gridView.GetBlock(i, j);
                    if (block == null)
                        continue;


                    foreach (ReferenceSet<Phonogram>.ReferenceItem refItem in block.Phonograms)
                    {
                        if (refItem == null || refItem.Value == null)
                            continue;

                        var replSpot = refItem.Value.SubstSpots.Find(s => s.ScheduleId == _mediaplan.Schedule.Id);
                        Phonogram spot = replSpot != null ? replSpot.Spot : refItem.Value;

                        if (_mediaplan.Id != spot.MediaPlan.Id)
                            continue;
                        
                        // When both spots have a DDB_ID, both it and the Id must match. When
                        // neither has one, the Id alone decides. A spot with a DDB_ID never
                        // matches one without.
                        if (spot.DDB_ID != null && phonogram.DDB_ID != null)
                        {
                            if (spot.DDB_ID == phonogram.DDB_ID && spot.Id == phonogram.Id && refItem.Version == _mediaplan.Version)
                            {
                                count++;
                                continue;
                            }
                        }
                        else if (spot.DDB_ID == null && phonogram.DDB_ID == null)
                        {
                            if (spot.Id == phonogram.Id && refItem.Version == _mediaplan.Version)
                            {
                                count++;
                                continue;
                            }
                        }
                    }
                }
            }

            return count;
        }


        /// <summary>
        /// Gets the sum of discounts.
        /// </summary>
        /// <returns>sum of discounts</returns>
        private decimal GetDiscount()
        {
            // Adds up the Value of each applied discount whose type is missing or marked
            // ShowInReport. Two shown discounts of 10 and 5 give 15, which GetTable treats as a
            // percent.
            decimal discounts = 0;
            foreach (UsedDiscount discount in _tariffication.Discounts)
            {
                if (discount.Discount.Type == null || discount.Discount.Type.ShowInReport)
                    discounts += (decimal)discount.Value;
            }

            return discounts;
        }
        
        /// <summary>
        /// Gets the block info.
        /// </summary>
        /// <param name="block">The block.</param>
        /// <returns></returns>
        private BlockInfo GetBlockInfo(GridBlock block)
        {
            // A null block yields empty strings and zero counts.
            var res = new BlockInfo();

            if (block == null)
                return res;

            // Only references of the plan's version to spots of this plan are counted.
            var phsInBlock = block.Phonograms.Where(x => x.Version == _mediaplan.Version && x.Value.MediaPlan.Id == _mediaplan.Id).ToList();
            for(int i = 0;i<phsInBlock.Count;i++)
            {                  
                var ph_ref = phsInBlock[i];
                // The base cost must match the spot's show type and the block's hour and day. With
                // several spots, the last one that finds a cost sets OneSecondCost and IsHoliday.
                BaseCost baseCost = ph_ref.Value.MediaPlan.TariffScale.BaseCosts.Find(delegate(BaseCost obj)
                {
                    return obj.ShowType == ph_ref.Value.Type && obj.Hour == block.Hour && obj.Day.IsThatDate(block.Date);
                });
                if (baseCost != null)
                {
                    res.OneSecondCost = baseCost.Cost;
                    res.IsHoliday = baseCost.Day.IsHoliday;
                }
                
                var replSpot = ph_ref.Value.SubstSpots.Find(s => s.ScheduleId == _mediaplan.Schedule.Id && s.LocalSpotUsed);
                Phonogram currentPh = replSpot != null ? replSpot.Spot : ph_ref.Value;

                // The plan number comes from the placed spot, while duration and type come from
                // its local replacement when one is used. Two spots numbered 3 and 7, of 20 and 30
                // seconds, give "3,7", "20,30", iDuration 50 and TranslationCount 2.
                res.sTrailers += ph_ref.Value.PlanNumber.ToString();
                res.sDuration += currentPh.Duration.ToString();
                res.sType += currentPh.Type != null ? currentPh.Type.Name : String.Empty;
                
                res.iDuration += currentPh.Duration;

                var spot_cost = _tariffication.GetSeparateSpotCost(block, ph_ref.Id);
                // The dictionary is keyed by plan number, so when two spots in one block share a
                // number only the last cost is kept there, while Spots keeps both.
                res.SpotsCostInfo[ph_ref.Value.PlanNumber] = spot_cost;
                res.Spots.Add(new Tuple<short, Tariffication.SpotCostInfo>(ph_ref.Value.PlanNumber, spot_cost));
                
                // Commas go between entries only, never after the last one.
                if (i != phsInBlock.Count - 1) {
                    res.sTrailers += ",";
                    res.sDuration += ",";
                    res.sType += ",";
                }
            }

            res.TranslationCount += phsInBlock.Count;
            

            return res;
        }

        /// <summary>
        /// A null info gives an empty spot_info element, and plan number 0 is left out. Costs and
        /// durations are multiplied by _schedulesCount, so with three local schedules a cost of 100
        /// is written as 300.
        /// </summary>
        private XmlNode SerializeSpotCostInfo(XmlDocument doc, Tariffication.SpotCostInfo spot_info, short plan_number = 0)
        {
            var spot_info_elem = ReportHelper.CreateColumn(doc, "spot_info", "");
            
            if (spot_info == null) return spot_info_elem;
            
            if (plan_number != 0)
                spot_info_elem.AppendChild(ReportHelper.CreateColumn(doc, "plan_number", plan_number.ToString()));

            if (spot_info.Phonogram != null)
                spot_info_elem.AppendChild(ReportHelper.CreateColumn(doc, "ph_type", spot_info.Phonogram.Type.Name));

            spot_info_elem.AppendChild(ReportHelper.CreateColumn(doc, "cost", (spot_info.Cost * _schedulesCount).ToString()));
            spot_info_elem.AppendChild(ReportHelper.CreateColumn(doc, "duration", (spot_info.Duration * _schedulesCount).ToString()));
            spot_info_elem.AppendChild(ReportHelper.CreateColumn(doc, "cost_after_discounts", (spot_info.CostAfterDiscounts * _schedulesCount).ToString()));
            spot_info_elem.AppendChild(ReportHelper.CreateColumn(doc, "final_cost", (spot_info.FinalCost * _schedulesCount).ToString()));
            spot_info_elem.AppendChild(ReportHelper.CreateColumn(doc, "cost_after_discounts_with_bonus", (spot_info.CostAfterDiscountsWithBonus * _schedulesCount).ToString()));
            
            
            return spot_info_elem;
        }
        
        /// <summary>
        /// Per-block summary built by GetBlockInfo. It holds the comma-joined plan numbers,
        /// durations and type names for display, the summed duration and spot count, and the
        /// per-spot costs used by the full grid.
        /// </summary>
        class BlockInfo
        {
            /// <summary>
            /// Стоимость 1 секунды
            /// </summary>
            public decimal OneSecondCost;
            public string sTrailers;
            public string sDuration;
            public string sType;
            public int iDuration;
            public int TranslationCount;         
            public bool IsHoliday;
            public Dictionary<short, Tariffication.SpotCostInfo> SpotsCostInfo;
            public List<Tuple<short, Tariffication.SpotCostInfo>> Spots;

            public BlockInfo() {
                sTrailers = String.Empty;
                sDuration = String.Empty;
                sType = String.Empty;
                IsHoliday = false;
                SpotsCostInfo = new Dictionary<short, Tariffication.SpotCostInfo>();
                Spots = new List<Tuple<short, Tariffication.SpotCostInfo>>();
            }
        }
    }
}
