/*
 * Turns one media plan into a multi-page report written to the file path in the config, and
 * returns that path. CreateReport loads the plan, builds a single grid view and a Tariffication
 * for it, and shares them across every page. The pages are a summary for the whole configured
 * range, one page per calendar month, and one page per spot type. Each page comes from
 * GeneratePage, which runs in a fixed order: collect the in-range grid blocks, group the spots
 * into rows, build the per-row value columns from those rows, then derive the bottom totals from
 * the net cost column's sum.
 */
using MediaPlanner;
using MediaPlanner.ObjectModel;
using MediaPlanner.ReportProcessors;
using ReportService;
using ReportService.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace EltaLix
{
    /// <summary>
    /// Has no fields that change, so one instance can serve several reports; all per-report data
    /// lives in locals and the page models.
    /// </summary>
    public class Processor : IReportProcessor
    {
        /// <summary>
        /// Twelve seasonal-coefficient discount names, one per month in calendar order, so index
        /// month - 1 gives a block's month. GetSpotSeasonDiscount looks names up by that index, and
        /// GenerateDiscountColumns compares used discount names against the whole list.
        /// </summary>
        private static readonly List<string> _customSeasonDiscounts = new List<string> 
        { 
            "Сезонный коэффициент январь",
            "Сезонный коэффициент февраль",
            "Сезонный коэффициент март",
            "Сезонный коэффициент апрель",
            "Сезонный коэффициент май",
            "Сезонный коэффициент июнь",
            "Сезонный коэффициент июль",
            "Сезонный коэффициент август",
            "Сезонный коэффициент сентябрь",
            "Сезонный коэффициент октябрь",
            "Сезонный коэффициент ноябрь",
            "Сезонный коэффициент декабрь"
        };

        /// <summary>
        /// Cancellation is checked only once, after the plan, grid and tariffication are loaded.
        /// Later, the token is passed only to PrintReport, so page building itself cannot be
        /// cancelled. The page order in the output is the summary page, then the month pages, then
        /// the spot-type pages.
        /// </summary>
        public string CreateReport(IMediaPlannerComponent component, int mediaplan_id, ReportProcessorConfig config, CancellationToken token)
        {
            MediaPlan mediaplan = component.DataAccessor.GetMediaPlan(mediaplan_id, true);

            // The grid view covers the plan's own begin and end dates. Narrowing to the report
            // range happens later, per page, in GeneratePage.
            MediaGridView media_grid_view = MediaGridView.Build(new MediaGrid(component, mediaplan.Network), mediaplan, null, mediaplan.BeginDate, mediaplan.EndDate);

            Tariffication tariffication = new Tariffication(component) { MediaPlan = mediaplan, MediaGridView = media_grid_view, Schedule = mediaplan.Schedule };

            if (token.IsCancellationRequested) 
            {
                throw new OperationCanceledException(token);
            }

            FennovikXDocumentBuilder report = new FennovikXDocumentBuilder();
            List<IReportModel> report_models = new List<IReportModel>();

            // The summary page uses the configured range and a null spot type, so it includes
            // spots of every type.
            var main_report_page = GeneratePage(component, config, media_grid_view, mediaplan, tariffication, "Отчет медиаплана", config.BeginDate, config.EndDate, null);
            report_models.Add(main_report_page);

            var month_pages = GenerateMonthPages(component, config, media_grid_view, mediaplan, tariffication);
            report_models.AddRange(month_pages);

            var positions_pages = GeneratePositionPages(component, config, mediaplan, media_grid_view, tariffication);
            report_models.AddRange(positions_pages);

            report.PrintReport(report_models, config.TemplateFolder, config.ReportFilePath, token);
            return config.ReportFilePath;
        }

        /// <summary>
        /// Scans the grid row by row and column by column, keeping blocks that have at least one
        /// phonogram and a date inside the inclusive range. media_info starts empty and is filled
        /// by GenerateRows as a side effect, so it lists exactly the spots counted on this page.
        /// GenerateAdditionalColumns must run after GenerateRows, since every column has one value
        /// per row. Its net total then feeds GenerateBottomTableInfo.
        /// </summary>
        private FennovikReportModel GeneratePage(IMediaPlannerComponent component, ReportProcessorConfig config, MediaGridView media_grid_view, MediaPlan mediaplan, Tariffication tariffication,
            string page_name, DateTime config_begin_date, DateTime config_end_date, int? show_type_id)
        {
            var sorted_blocks = new List<GridBlock>();
            for (int row_index = 0; row_index != media_grid_view.Rows.Count; row_index++)
            {
                for (int column_index = 0; column_index != media_grid_view.ColumnsCount; column_index++)
                {
                    var block = media_grid_view.GetBlock(column_index, row_index);
                    if (block == null || block.Phonograms == null || !block.Phonograms.Any())
                    {
                        continue;
                    }
                    // Both bounds are inclusive, so a block dated exactly on the begin or end date
                    // is kept.
                    if (block.Date < config_begin_date || block.Date > config_end_date)
                    {
                        continue;
                    }
                    sorted_blocks.Add(block);
                }
            }

            var media_info = new List<MediaInfo>();

            var rows = GenerateRows(config, mediaplan, tariffication, sorted_blocks, media_info, show_type_id);
            var additional_columns = GenerateAdditionalColumns(rows, mediaplan, tariffication, out decimal total_net_cost);
            var bottom_table_info = GenerateBottomTableInfo(component, mediaplan, tariffication, total_net_cost);

            return new FennovikReportModel
            {
                Name = page_name,
                ContractNum = "             ",
                ContractDate = config.BeginDate,
                CovenanteeName = mediaplan.Covenantee == null ? string.Empty : mediaplan.Covenantee.Name,
                TM = "",
                Reading = "",
                MediaList = media_info.OrderBy(x => x.LiveNumber).ThenBy(x => x.Position).ToList(),
                BeginDate = config_begin_date,
                EndDate = config_end_date,
                Position = mediaplan.Schedule.Name,
                Rows = rows,
                AdditionalColumns = additional_columns,
                BottomTableInfo = bottom_table_info,
                Regions = GetRegions(config, mediaplan)
            };
        }

        /// <summary>
        /// For a schedule-type plan this gives just the schedule's name. Otherwise it gives the
        /// names of schedule items with a positive Id, skipping null or empty names.
        /// </summary>
        private static List<string> GetRegions(ReportProcessorConfig config, MediaPlan mediaplan)
        {
            if (mediaplan.PlanType == MediaPlanType.Schedule)
            {
                return new List<string> { mediaplan.Schedule.Name };
            }

            return mediaplan.ScheduleItems.Where(x => x.Id > 0).Select(x => x.Name).Where(x => !string.IsNullOrEmpty(x)).ToList();
        }

        /// <summary>
        /// Makes one page per calendar month touched by the configured range. The first page starts
        /// on the configured begin date; each later page starts on the first of the next month.
        /// Each page ends on its month's last day, clamped to the configured end. For example, a
        /// begin on day 15 of month 3 and an end on day 10 of month 5 give three pages: days 15 to
        /// the end of month 3, all of month 4, and days 1 to 10 of month 5. The exit check comes
        /// after the page is added, so at least one page is always produced.
        /// </summary>
        private List<IReportModel> GenerateMonthPages(IMediaPlannerComponent component, ReportProcessorConfig config, MediaGridView media_grid_view, MediaPlan mediaplan, Tariffication tariffication)
        {
            List<IReportModel> report_models = new List<IReportModel>();

            int i = 0;
            while (true)
            {
                // Adding (month + i - 1) months to January 1 of the begin year gives the first of
                // the month i months after the begin month. The year rolls over on its own, so
                // month 12 plus one step gives January of the next year.
                var begin_month_date = i == 0 ? config.BeginDate : (new DateTime(config.BeginDate.Year, 1, 1)).AddMonths(config.BeginDate.Month + i - 1);
                // Adding the begin month's number of months to January 1 gives the first day of
                // the following month. The next line steps back one day to get the month's last
                // day.
                var begin_date = new DateTime(begin_month_date.Year, 1, 1).AddMonths(begin_month_date.Month);
                var end_date = begin_date.AddDays(-1);
                end_date = end_date > config.EndDate ? config.EndDate : end_date;

                var page = GeneratePage(component, config, media_grid_view, mediaplan, tariffication, begin_month_date.ToString("MMMM yyyy"), begin_month_date, end_date, null);
                report_models.Add(page);

                i++;
                if (end_date >= config.EndDate)
                {
                    break;
                }
            }

            return report_models;
        }

        /// <summary>
        /// Makes one page per phonogram type in the plan, each over the full configured range. The
        /// type id is passed on so that GenerateRows keeps only spots of that type.
        /// </summary>
        private List<IReportModel> GeneratePositionPages(IMediaPlannerComponent component, ReportProcessorConfig config, MediaPlan mediaplan, MediaGridView media_grid_view, Tariffication tariffication)
        {
            List<IReportModel> report_models = new List<IReportModel>();

            foreach (var spot_type in mediaplan.PhonogramTypes)
            {
                var page = GeneratePage(component, config, media_grid_view, mediaplan, tariffication, spot_type.Name, config.BeginDate, config.EndDate, spot_type.Id);
                report_models.Add(page);
            }

            return report_models;
        }

        /// <summary>
        /// Collects enabled discounts of the Cmn base type, excluding type ids 9 and 10, ordered by
        /// combination type and then Id. Each one is listed with its Value divided by 100. The same
        /// ordered list goes to Tariffication.GetCmnDiscountRatio, whose result r makes
        /// FinalDiscount equal to 1 - r and the pre-VAT total equal to the page net total times r.
        /// For example, r = 0.9 gives a FinalDiscount of 0.1 and a pre-VAT total of 900 from a net
        /// of 1000.
        /// </summary>
        private static BottomTableInfo GenerateBottomTableInfo(IMediaPlannerComponent component, MediaPlan mediaplan, Tariffication tariffication, decimal total_net_cost)
        {
            var ret_val = new BottomTableInfo();

            var usedDiscounts = mediaplan.UsedDiscounts.Where(x => x.Enabled
                && x.Discount != null
                && x.Discount.Type != null
                && x.Discount.Type.BaseDiscountType == BaseDiscountType.Cmn
                && x.Discount.Type.Id != 9
                && x.Discount.Type.Id != 10)
                .OrderBy(x => x.Discount.DiscountCombinationType)
                .ThenBy(x => x.Id)
                .ToList();

            foreach (var cmn_discount in usedDiscounts)
            {
                ret_val.Discounts.Add(new VolumeDiscountInfo {Title = cmn_discount.Discount.Name, Value = cmn_discount.Value / 100 });
            }

            var final_discount = Decimal.One - Tariffication.GetCmnDiscountRatio(usedDiscounts, null, 0, 0);
            ret_val.FinalDiscount = (double)final_discount;
            var total_cost_wo_vat = total_net_cost * (Decimal.One - final_discount);
            ret_val.TotalCostWoVat = (double)total_cost_wo_vat;
            ret_val.VatRate = (double)component.Settings.VatCoeff;
            // The VAT amount and the VAT-inclusive total are each rounded on their own from the
            // unrounded pre-VAT total. The pre-VAT total itself is not rounded.
            ret_val.VatPrice = (double)Tariffication.Round(total_cost_wo_vat * (component.Settings.VatCoeff), component.Settings.RoundPrecission, component.Settings.PrecissionType);
            ret_val.TotalCostWithVat = (double)Tariffication.Round(total_cost_wo_vat * ((Decimal.One + component.Settings.VatCoeff)), component.Settings.RoundPrecission, component.Settings.PrecissionType);

            return ret_val;
        }

        /// <summary>
        /// Groups a page's spots into report rows. Only spots of this media plan and the configured
        /// version are kept, plus the requested type if one is given. Two spots share a row only
        /// when they match on weekend flag, bonus flag, day offset, base cost id, position label
        /// and the same season-discount object. Each spot adds one cell to its row, and its media
        /// info count goes up. Every row gets a cell when it is created, so the First() calls in
        /// the final sort always find one.
        /// </summary>
        private static List<ReportRow> GenerateRows(
            ReportProcessorConfig report_config,
            MediaPlan mediaplan,
            Tariffication tariffication,
            List<GridBlock> blocks,
            List<MediaInfo> media_list, 
            int? show_type_id)
        {
            var schedule_id = mediaplan.Schedule.Id;

            var rows = new List<ReportRow>();

            foreach (var block in blocks)
            {
                var data_columns = block.Phonograms.Where(x => x.Value.MediaPlan.Id == mediaplan.Id && x.Version == report_config.Version);

                var is_weekend = (block.Date.DayOfWeek == DayOfWeek.Saturday || block.Date.DayOfWeek == DayOfWeek.Sunday);

                foreach (var phonogram in data_columns)
                {
                    if (show_type_id.HasValue)
                    {
                        if (phonogram.Value.Type.Id != show_type_id.Value)
                        {
                            continue;
                        }
                    }                    

                    var position_attribute = phonogram[schedule_id];
                    // A missing bonus flag counts as not bonus.
                    var is_bonus = position_attribute.Bonus ?? false;

                    var season_discount = GetSpotSeasonDiscount(block, phonogram, schedule_id, mediaplan);

                    var spot_discount_Ids = new List<int>();

                    // The label starts with the spot type name and gets ", name" appended for each
                    // applicable discount, in ascending id order. Because the label is part of the
                    // row key, spots with different discount sets land in different rows.
                    var position_sb = new System.Text.StringBuilder(phonogram.Value.Type.Name);

                    foreach (int discount_id in GetDiscountsIds(position_attribute))
                    {
                        // The spot's season discount is tracked separately through SeasonDiscount,
                        // so its id is left out of both the label and SpotDiscountIds.
                        if (season_discount != null && season_discount.Discount.Type.Id == discount_id)
                        {
                            continue;
                        }

                        // Discount ids with no matching value in the plan's tariff scale are
                        // dropped, so they affect neither the label nor the discount columns.
                        var discount_value = mediaplan.TariffScale.DiscountValues.FirstOrDefault(x => x.Type.Id == discount_id);
                        if (discount_value == null)
                        {
                            continue;
                        }
                        spot_discount_Ids.Add(discount_value.Type.Id);
                        position_sb.Append($", {discount_value.Name}");
                    }

                    var cost_info = tariffication.GetSeparateSpotCost(block, phonogram.Id);

                    var base_cost_id = cost_info.BaseCostId;

                    var row = rows.FirstOrDefault(x => x.IsWeekend == is_weekend 
                        && x.IsBonus == is_bonus 
                        && x.Time == block.DayOffset 
                        && x.BaseCostId == base_cost_id
                        && x.PositionWithoutBonus.Equals(position_sb.ToString())
                        && ReferenceEquals(x.SeasonDiscount, season_discount));

                    if (row == null)
                    {
                        row = new ReportRow
                        {
                            IsWeekend = is_weekend,
                            IsBonus = is_bonus,
                            Time = block.DayOffset,
                            PositionWithoutBonus = position_sb.ToString(),
                            SpotDiscountIds = spot_discount_Ids,
                            BaseCostId = base_cost_id,
                            SeasonDiscount = season_discount
                        };
                        rows.Add(row);
                    }

                    var media_info = UpdateMediaInfos(media_list, phonogram);

                    var live_number_string = media_info != null ? media_info.LiveNumber.ToString() : "*";

                    row.SpotCellInfos.Add(new SpotCellInfo(block, phonogram, live_number_string));
                }
            }

            // Weekday rows come before weekend rows, since false sorts first. Within that, rows
            // are ordered by the first cell's month order, label, season discount (descending),
            // day offset and base cost, with bonus rows after non-bonus rows.
            rows = rows.OrderBy(x => x.IsWeekend)
                .ThenBy(x => x.SpotCellInfos.First().MonthOrder)
                .ThenBy(x =>x.PositionWithoutBonus)
                .ThenByDescending(x => x.SeasonDiscount)
                .ThenBy(x => x.Time)
                .ThenBy(x => x.BaseCostId)
                .ThenBy(x => x.IsBonus)
                .ToList();

            return rows;
        }

        /// <summary>
        /// Picks the seasonal-coefficient name for the block's month; for example, a block in month
        /// 1 uses the first entry. It then takes the first used discount of the Bonus base type
        /// with exactly that discount name. That discount is returned only if the spot's position
        /// attribute for this schedule lists its type id; otherwise, or if the spot has no id list,
        /// the result is null.
        /// </summary>
        private static UsedDiscount GetSpotSeasonDiscount(GridBlock block, ReferenceSet<Phonogram>.ReferenceItem spot, int schedule_id, MediaPlan media_plan)
        {
            var season_discount_name = _customSeasonDiscounts[block.Date.Month - 1];
            var usedSeasonDiscount = media_plan.UsedDiscounts.FirstOrDefault(x => x.Discount != null && x.Discount.Type != null
                && x.Discount.Type.BaseDiscountType == BaseDiscountType.Bonus && x.Discount.Name.Equals(season_discount_name) );

            if (usedSeasonDiscount == null)
                return null;

            var spot_discount_ids = spot[schedule_id].DiscountsIdentifiers;
            if (spot_discount_ids == null || !spot_discount_ids.Contains(usedSeasonDiscount.Discount.Type.Id))
            {
                return null;
            }
            return usedSeasonDiscount;
        }

        /// <summary>
        /// Finds or creates the entry for this spot's plan number, text and type name, then counts
        /// one more use. For a new entry, the phonogram id and duration come from the first spot
        /// seen.
        /// </summary>
        private static MediaInfo UpdateMediaInfos(List<MediaInfo> media_infos, ReferenceSet<Phonogram>.ReferenceItem spot)
        {
            var live_number = spot.Value.PlanNumber;
            var name = spot.Value.Text;
            var position = spot.Value.Type.Name;

            var item = media_infos.FirstOrDefault(x => x.LiveNumber == live_number && x.Name.Equals(name) && x.Position.Equals(position));
            if (item == null)
            {
                item = new MediaInfo
                {
                    LiveNumber = live_number,
                    Name = name,
                    Position = position,
                    PhId = spot.Value.Id,
                    Duration = spot.Value.Duration
                };
                media_infos.Add(item);
            }

            item.Count++;

            return item;
        }

        /// <summary>
        /// Copies the attribute's discount ids and adds one fixed id for each of the four listed
        /// placement methods; any other placement adds none. Duplicates are removed and the list is
        /// sorted, so spots with the same discounts stored in a different order get the same label
        /// and share a row.
        /// </summary>
        private static List<int> GetDiscountsIds(PositionAttribute position_attribute)
        {
            var ret = position_attribute.DiscountsIdentifiers == null ? new List<int>() : position_attribute.DiscountsIdentifiers.ToList();
            switch (position_attribute.Placement)
            {
                case TrailerPlacementMethod.Upfront:
                    ret.Add(2);
                    break;
                case TrailerPlacementMethod.UpfrontBetween:
                    ret.Add(6);
                    break;
                case TrailerPlacementMethod.TrailerBetween:
                    ret.Add(7);
                    break;
                case TrailerPlacementMethod.Payback:
                    ret.Add(8);
                    break;
            }
            return ret.Distinct().OrderBy(x => x).ToList();
        }

        /// <summary>
        /// Every column holds one value per row, in row order. The net cost column relies on this,
        /// because it combines the common cost and general discount columns by index. The net
        /// column's total is passed out for the bottom table, with 0 used if it has none.
        /// </summary>
        private static List<AdditionalInfoColumn> GenerateAdditionalColumns(List<ReportRow> rows, MediaPlan mediaplan, Tariffication tariffication, out decimal total_net_cost)
        {
            var ret_val = new List<AdditionalInfoColumn>();

            //строка с общей длительностью роликов
            var total_duration_col = GenerateTotalDurationColumn(rows);
            ret_val.Add(total_duration_col);

            //строка с тарифной стоимостью
            var base_cost_col = GenerateBaseCostColumn(rows, mediaplan, tariffication);
            ret_val.Add(base_cost_col);

            //строки со скидками
            var discount_cols = GenerateDiscountColumns(rows, mediaplan);
            ret_val.AddRange(discount_cols);

            //общая стоимость
            var common_cost_col = GenerateCommonCostColumn(rows, mediaplan, tariffication);
            ret_val.Add(common_cost_col);

            //основная скидка
            var general_discount_col = GenerateGeneralDiscountColumn(rows, mediaplan, tariffication);
            ret_val.Add(general_discount_col);

            var net_cost_col = GenerateNetCostColumn(common_cost_col, general_discount_col);
            ret_val.Add(net_cost_col);

            total_net_cost = ((net_cost_col.Total.HasValue) ? (decimal)net_cost_col.Total : 0);

            return ret_val;
        }

        /// <summary>
        /// Spot durations are summed in seconds and shown in minutes. For example, three 20-second
        /// spots give 60 seconds, or 1.0 minute.
        /// </summary>
        private static AdditionalInfoColumn GenerateTotalDurationColumn(List<ReportRow> rows)
        {
            var col = new AdditionalInfoColumn("Общий объем минут");
            foreach (var row in rows)
            {
                var row_duration = row.SpotCellInfos.Sum(x => x.Spot.Value.Duration);
                var value = TimeSpan.FromSeconds(row_duration).TotalMinutes;
                col.ColumnCellValues.Add(value);
            }
            col.Total = col.ColumnCellValues.Sum();
            return col;
        }

        /// <summary>
        /// A row's base cost is looked up through its first spot. This is enough because base cost
        /// id is part of the row key, so all cells in a row share it. The cost is multiplied by 60
        /// and rounded to a whole number. NaN marks a row with no cell or no matching base cost. No
        /// total is set for this column.
        /// </summary>
        private static AdditionalInfoColumn GenerateBaseCostColumn(List<ReportRow> rows, MediaPlan mediaplan, Tariffication tariffication)
        {
            var col = new AdditionalInfoColumn("Тариф, бел. руб.");
            foreach (var row in rows)
            {
                var spot_cell_info = row.SpotCellInfos.FirstOrDefault();
                if (spot_cell_info == null)
                {
                    col.ColumnCellValues.Add(Double.NaN);
                    continue;
                }
                var cost_info = tariffication.GetSeparateSpotCost(spot_cell_info.Block, spot_cell_info.Spot.Id);
                var base_cost = mediaplan.TariffScale.BaseCosts.FirstOrDefault(x => x.Id == cost_info.BaseCostId);
                
                if (base_cost == null)
                {
                    col.ColumnCellValues.Add(Double.NaN);
                }
                else
                {
                    var value = base_cost.Cost * 60;
                    col.ColumnCellValues.Add(Math.Round((double)value));
                }
            }
            return col;
        }

        /// <summary>
        /// Builds one column for each enabled Bonus-type discount other than type ids 9 and 10,
        /// with season discounts handled after the rest. Each cell holds the discount rate where
        /// the row's ids include the discount type, and 1 otherwise. A column is kept only if at
        /// least one row has that discount. A final seasonal column is always added, taken from
        /// each row's own SeasonDiscount, or 1 if it has none.
        /// </summary>
        private static List<AdditionalInfoColumn> GenerateDiscountColumns(List<ReportRow> rows, MediaPlan mediaplan)
        {
            var cols = new List<AdditionalInfoColumn>();
            var usedDiscounts = mediaplan.UsedDiscounts.Where(x => x.Enabled
                && x.Discount.Type.BaseDiscountType == BaseDiscountType.Bonus
                && x.Discount.Type.Id != 9
                && x.Discount.Type.Id != 10)
                .OrderBy(x => x.Discount.DiscountCombinationType)
                .ThenBy(x => x.Id)
                .ToList();

            var season_discounts = usedDiscounts.Where(x => _customSeasonDiscounts.Any(s => s.Equals(x.Name))).ToList();

            foreach (var bonus_discount in usedDiscounts.Where(x => !season_discounts.Contains(x)))
            {
                string column_name;
                // Only summation and multiplication discounts get a column, and the combination
                // type is shown in the title. Any other combination type is skipped entirely.
                switch (bonus_discount.Discount.DiscountCombinationType)
                {
                    case DiscountCombinationType.Summation:
                        column_name = $"{bonus_discount.Discount.Name} (сложение)";
                        break;
                    case DiscountCombinationType.Multiplication:
                        column_name = $"{bonus_discount.Discount.Name} (умножение)";
                        break;
                    default:
                        continue;
                }
                
                var col = new AdditionalInfoColumn(column_name);
                var good_bonus_discount = false;
                for (int i = 0; i < rows.Count; i++)
                {
                    var has_discount = rows[i].SpotDiscountIds.Contains(bonus_discount.Discount.Type.Id);
                    good_bonus_discount |= has_discount;
                    var discount_value = has_discount ? bonus_discount.DiscountRate : Decimal.One;
                    col.ColumnCellValues.Add((double)discount_value);
                }
                if (good_bonus_discount)
                {
                    cols.Add(col);
                }
            }

            foreach(var season_discount in season_discounts.OrderBy(x => x.Id))
            {
                var col = new AdditionalInfoColumn(season_discount.Discount.Name);
                var contains = false;
                foreach (var row in rows)
                {
                    if (row.SpotDiscountIds.Contains(season_discount.Discount.Type.Id))
                    {
                        col.ColumnCellValues.Add((double)season_discount.DiscountRate);
                        contains = true;
                    }
                    else
                    {
                        col.ColumnCellValues.Add(1);
                    }
                }
                if (contains)
                {
                    cols.Add(col);
                }
            }

            //колонка с сезонным коэффициентом
            var season_discount_col = new AdditionalInfoColumn("Сезонный коэффициент");
            foreach (var row in rows)
            {
                season_discount_col.ColumnCellValues.Add(row.SeasonDiscount == null ? 1 : (double)row.SeasonDiscount.DiscountRate);
            }
            cols.Add(season_discount_col);

            return cols;
        }

        /// <summary>
        /// Each cell sums the after-discount cost of every spot in the row. For a federal schedule,
        /// every spot cost is multiplied by the number of non-federal schedule items, with a
        /// minimum of 1. For example, four regional items give four times the cost, and none gives
        /// the cost once.
        /// </summary>
        private static AdditionalInfoColumn GenerateCommonCostColumn(List<ReportRow> rows, MediaPlan mediaplan, Tariffication tariffication)
        {
            var col = new AdditionalInfoColumn("Общая стоимость");
            var multiplicator_schedule_count = mediaplan.Schedule.IsFederalSchedule ? Math.Max(mediaplan.ScheduleItems.Count(x => !x.IsFederalSchedule), 1) : 1;

            foreach (var row in rows)
            {
                decimal sum = 0;
                foreach (var spot_cell in row.SpotCellInfos)
                {
                    var cost_info = tariffication.GetSeparateSpotCost(spot_cell.Block, spot_cell.Spot.Id);
                    sum += cost_info.CostAfterDiscounts * multiplicator_schedule_count;
                }

                col.ColumnCellValues.Add((double)sum);
            }
            col.Total = col.ColumnCellValues.Sum();
            return col;
        }

        /// <summary>
        /// Uses the first used discount with type id 9 for non-bonus rows and type id 10 for bonus
        /// rows, as a fraction (Value / 100). A row gets 0 when the matching discount is missing or
        /// disabled. No total is set for this column.
        /// </summary>
        private static AdditionalInfoColumn GenerateGeneralDiscountColumn(List<ReportRow> rows, MediaPlan mediaplan, Tariffication tariffication)
        {
            var general_discount_column = new AdditionalInfoColumn("Основная скидка") { IsPercentValue = true };

            var basic_discount = mediaplan.UsedDiscounts.FirstOrDefault(x => x.Discount.Type.Id == 9);
            var bonus_discount = mediaplan.UsedDiscounts.FirstOrDefault(x => x.Discount.Type.Id == 10);

            double basic_value = basic_discount == null ? 0 : basic_discount.Value / 100;
            double bonus_value = bonus_discount == null ? 0 : bonus_discount.Value / 100;

            foreach (var row in rows)
            {
                var value = 0.0;

                if (!row.IsBonus)
                {
                    if (basic_discount != null && basic_discount.Enabled)
                    {
                        value = basic_value;
                    }
                }
                else if (bonus_discount != null && bonus_discount.Enabled)
                {
                    value = bonus_value;
                }

                general_discount_column.ColumnCellValues.Add(value);
            }

            return general_discount_column;
        }

        /// <summary>
        /// For each row, net equals common cost times (1 - general discount). For example, 1000
        /// with 0.2 gives 800. The total is the sum of the rows and becomes the page's net figure
        /// for the bottom table.
        /// </summary>
        private static AdditionalInfoColumn GenerateNetCostColumn(AdditionalInfoColumn common_cost_col, AdditionalInfoColumn general_discount_col)
        {
            var net_cost_col = new AdditionalInfoColumn("Net стоимость");

            for (int i = 0; i < common_cost_col.ColumnCellValues.Count; i++)
            {
                double res_val = common_cost_col.ColumnCellValues[i] - common_cost_col.ColumnCellValues[i] * (general_discount_col.ColumnCellValues[i]);
                net_cost_col.ColumnCellValues.Add(res_val);
            }

            net_cost_col.Total = net_cost_col.ColumnCellValues.Sum();

            return net_cost_col;
        }
    }
}
