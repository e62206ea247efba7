/*
 * Drives the media plan form's cost figures and discount editing through a per-schedule
 * tariffication aggregator. TarifficationBySchedules keeps one Tariffication per schedule, keyed
 * by schedule id. When the plan's current schedule is federal, it sums or broadcasts over every
 * non-federal entry; otherwise it uses only the current schedule's entry. Form handlers change
 * UsedDiscount objects, or the discount id lists on spots, then push UiEvents.UpdateCost, and
 * UpdateCost discards cached grid results before it reads costs. CreateTariffication must run
 * before any member that touches tariffication.
 */
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Presentation;
using DocumentFormat.OpenXml.Spreadsheet;
using Solrovan.Sys;
using MediaPlanner.ObjectModel;
using MediaPlanner.Properties;
using MediaPlanner.Utilities;
using storm.controls.planningGrid;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using static System.Windows.Forms.LinkLabel;

namespace MediaPlanner.Forms
{
    public partial class MediaPlanForm : Form, IMediaPlanEditor
    {

        /// <summary>
        /// Builds the aggregator from the plan's schedules as they are at this moment; later
        /// lookups by the plan's current schedule id need that schedule to be among them.
        /// </summary>
        private void CreateTariffication()
        {
            tariffication = new TarifficationBySchedules(component, MediaPlan);
        }

        /// <summary>
        /// Delegates to the aggregator. For a federal current schedule this is the sum of the
        /// block's cost over all local schedules.
        /// </summary>
        public decimal GetBlockPureCost (GridBlock block) => tariffication.GetBlockPureCost(block);

        /// <summary>
        /// Returns seconds of airtime as count times duration summed over the bound phonograms.
        /// Federal schedules use TotalSpotsCount and others use SpotsCount. For example, 3 spots of
        /// 30 s plus 2 of 15 s give 120.
        /// </summary>
        private int GetTotalSpotsRuntime()
        {
            var phonograms = (BindingSet<Phonogram>)trailersSource.DataSource;

            if (mediaPlan.Schedule.IsFederalSchedule)
            {
                return phonograms.Sum(x => x.TotalSpotsCount * x.Duration);
            }
            else
            {
                return phonograms.Sum(x => x.SpotsCount * x.Duration);
            }
        }

        /// <summary>
        /// Recomputes every cost box from the aggregator. With no grid or no scale, only the
        /// discounted total is blanked. A scale without tariff values leaves all boxes as they
        /// were.
        /// </summary>
        private void UpdateCost(UiEventMeta evtMeta)
        {
            if ((mediaGridView == null) || (mediaPlan.TariffScale == null))
            {
                totalCostWithDiscoutsTextBox.Text = "";
                return;
            }
            if (!TariffScaleValuesContains)
            {
                return;
            }
            // Cached grid results are dropped first so the cost calls below reflect the current
            // spots and discounts.
            tariffication.DiscardGrid();
            var totalCostWithDiscouts = tariffication.GetCost(true, true);
            var bonusCost = tariffication.GetBonusCost();
            totalCostWithDiscoutsTextBox.Text = totalCostWithDiscouts.ToString("N2");
            bonusReleasesCostTextBox.Text = bonusCost.ToString("N2");
            bonusReleasesCountTextBox.Text = tariffication.BonusCount.ToString();
            // The discounted total is grossed up by VAT and then rounded per settings; with 1000
            // and a VatCoeff of 0.2 the value before rounding is 1200.
            var costWithVat = Tariffication.Round(totalCostWithDiscouts * (1 + component.VatCoeff), component.Settings.RoundPrecission, component.Settings.PrecissionType);
            withVatValueTextBox.Text = costWithVat.ToString("N2");
            withOutVatValueTextBox.Text = totalCostWithDiscouts.ToString("N2");
            var totalCostWithoutDiscouts = tariffication.GetCost(false, false);
            var totalCostWithoutDiscoutsStr = totalCostWithoutDiscouts.ToString("N2");
            var totalPhonogramsStr = tariffication.GetCount().ToString();
            // The box still holds the previous count, so comparing before the assignment further
            // down logs only real changes.
            if (totalPhonogramsStr != totalPhonogramsTextBox.Text)
            {
                component.WriteLog(string.Format("@ Change spots count @ Mediaplan={0}({1}), SpotsCount={2}",
                    mediaPlan.Id, mediaPlan.Name, totalPhonogramsStr), Actions.ChangeSpotsCount);
            }

            // Same change-only logging for the undiscounted total; it depends on the textbox being
            // overwritten only after this check.
            if (totalCostWithoutDiscoutsTextBox.Text != totalCostWithoutDiscoutsStr)
            {
                component.WriteLog(string.Format("@ Change total cost without discounts @ Mediaplan={0}({1}), Cost={2}",
                    mediaPlan.Id, mediaPlan.Name, totalCostWithoutDiscoutsStr), Actions.ChangeTotalCostWithoutDiscounts);
            }
            totalCostWithoutDiscoutsTextBox.Text = totalCostWithoutDiscoutsStr;
            totalPhonogramsTextBox.Text = totalPhonogramsStr;
            // Seconds become a TimeSpan string, so 120 shows as 00:02:00.
            totalRuntimeTextBox.Text = TimeSpan.FromSeconds(GetTotalSpotsRuntime()).ToString();

            var isEditAdditionalDiscountAvailable = component.CheckPermission(RIGHTS.MEDIAPLAN_EDIT_ADDITIONAL_DISCOUNT_ON_SPOT, true);
            var additional_discounts = tariffication.Discounts.ToList();
            // Turns the combined discount ratio into a percent; a ratio of 0.85 gives (1 - 0.85) *
            // 100 = 15.
            var additional_discount_ratio = ((1 - Tariffication.GetCmnDiscountRatio(additional_discounts)) * 100);

            // Over the scale's maximum, a warning icon is put on the tab control with the percent
            // rounded; the early return keeps it from being cleared below.
            if (additional_discount_ratio > MediaPlan.TariffScale.MaxDiscountPercent)
            {
                warningProvider.SetIconPadding(tabControl1, -105);
                warningProvider.SetIconAlignment(tabControl1, ErrorIconAlignment.TopLeft);
                warningProvider.SetError(tabControl1,
                    String.Format(Resources.Str_TotalDiscountOverflowWarning, Math.Round(additional_discount_ratio),
                        mediaPlan.TariffScale.MaxDiscountPercent));
                return;
            }
            // An empty message clears the ErrorProvider icon once the discount is back within the
            // limit.
            warningProvider.SetError(tabControl1, "");
        }

        /// <summary>
        /// The parameter only feeds the tariff-values check that gates UpdateCost. The label and OK
        /// button read mediaPlan.TariffScale, so callers assign that first.
        /// </summary>
        private void SetTariffScale(TariffScale tariffScale)
        {
            TariffScaleValuesContains = component.DataAccessor.ContainsTariffValues(tariffScale);

            // Binds the discount grid to the current schedule's UsedDiscount list from the
            // aggregator.
            discountsSource.DataSource = tariffication.Discounts;
            discountsGrid.Invalidate();

            mediaplanIdColumn.Visible = false;

            if (mediaPlan.TariffScale != null)
            {
                tariffScaleToolStripLabel.Text = string.Format(Resources.Str_UsedDiscounts + " (" + Resources.Str_TariffScaleAbbr + ": {0})", mediaPlan.TariffScale.Name);
            }
            else
            {
                tariffScaleToolStripLabel.Text = Resources.Str_UsedDiscounts;
            }
            // Saving is possible only with a scale set and when the form is not view-only.
            okButton.Enabled = mediaPlan.TariffScale != null && !viewonlyFlag;
            UpdateDiscountContextMenu();
        }

        /// <summary>
        /// Lets the user pick a scale in a dialog. Cancelling changes nothing. Accepting stores the
        /// scale, refreshes bindings, cached costs and the grid period, and queues a cost update.
        /// </summary>
        private void TryChangeTariffScale()
        {
            var changeTariffScaleForm = new ChangeTariffScale(component, mediaPlan);
            if (changeTariffScaleForm.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            var curTariffScale = changeTariffScaleForm.GetSelectedScale();
            // A plan with no scale yet counts as a change, as does a different scale id.
            if (mediaPlan.TariffScale == null || mediaPlan.TariffScale.Id != curTariffScale.Id)
            {
                component.WriteLog(string.Format("@ Change tariff scale @ Mediaplan={0}({1}), TariffScale={2}({3})",
                   new object[] { mediaPlan.Id, mediaPlan.Name, curTariffScale.Id, curTariffScale.Name }), Actions.ChangeTariffScale);
            }

            var tariffScale = changeTariffScaleForm.GetSelectedScale();
            // Must precede SetTariffScale, which reads the plan's scale for the label and the OK
            // button.
            mediaPlan.TariffScale = tariffScale;
            SetTariffScale(tariffScale);
            tariffication.DiscardGrid();
            // Cost recalculation is queued as an event rather than called directly.
            uiEvents.PushEvent(UiEvents.UpdateCost);
            planningGrid.RefreshData();
            var periodMinDate = beginPeriodPicker.Value.Date;
            var periodMaxDate = endPeriodPicker.Value.Date;
            // Re-applies the period using only the date part of both pickers.
            mediaGridView.SetPeriod(periodMinDate, periodMaxDate, true);
            UpdateMediaPlanPeriod();
            UpdateDiscountContextMenu();
        }

        /// <summary>
        /// Uses only the first selected row; returns null when nothing is selected, and every
        /// caller checks for that.
        /// </summary>
        private UsedDiscount GetSelectedDiscount()
        {
            if (discountsGrid.SelectedRows.Count == 0)
            {
                return null;
            }
            return (UsedDiscount)discountsGrid.SelectedRows[0].DataBoundItem;
        }

        /// <summary>
        /// Opens the editor with the discount's current value, its Min/Max bounds, its enabled flag
        /// and the volume-discount permission. Only an OK result writes back, drops cached grid
        /// costs, enables Apply and queues a cost update.
        /// </summary>
        private void OnDiscountEditClick(object sender, EventArgs e)
        {
            var usedDiscount = GetSelectedDiscount();
            if (usedDiscount == null)
            {
                return;
            }
            var has_rights_edit_volume_discount = component.CheckPermission(RIGHTS.MEDIAPLAN_EDIT_VOLUME_DISCOUNT, true);
            var editDiscountForm = new EditUsedDiscountForm(usedDiscount.Value,
                usedDiscount.Discount.MinValue, usedDiscount.Discount.MaxValue,
                usedDiscount.Enabled, has_rights_edit_volume_discount);
            if (editDiscountForm.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            usedDiscount.Value = editDiscountForm.Value;
            usedDiscount.Enabled = editDiscountForm.DiscountEnabled;
            if (tariffication != null)
            {
                tariffication.DiscardGrid();
            }
            discountsGrid.Refresh();
            SetApplyButtonState(true);
            uiEvents.PushEvent(UiEvents.UpdateCost);
        }

        /// <summary>
        /// Flips Enabled for the selected discount; discounts with the Auto apply method are left
        /// as they are.
        /// </summary>
        private void enableDiscountToolStripButton_Click(object sender, EventArgs e)
        {
            var usedDiscount = GetSelectedDiscount();
            if (usedDiscount == null)
            {
                return;
            }
            if (usedDiscount.Discount.ApplyMethod == DiscountApplyMethod.Auto)
            {
                return;
            }
            usedDiscount.Enabled = !usedDiscount.Enabled;
            discountsGrid.Refresh();
            SetApplyButtonState(true);
            uiEvents.PushEvent(UiEvents.UpdateCost);
            
        }

        /// <summary>
        /// Keeps the toolbar in step with the selection. With no row both buttons are disabled; an
        /// Auto discount shows as checked but cannot be toggled.
        /// </summary>
        private void OnDiscountGridSelectionChanged(object sender, EventArgs e)
        {
            var usedDiscount = GetSelectedDiscount();
            if (usedDiscount == null)
            {
                enableDiscountToolStripButton.Enabled = false;
                editDiscountsToolStripButton.Enabled = false;
                return;
            }
            enableDiscountToolStripButton.Enabled = true;
            editDiscountsToolStripButton.Enabled = true;
            if (usedDiscount.Discount.ApplyMethod ==  DiscountApplyMethod.Auto)
            {
                enableDiscountToolStripButton.Enabled = false;
                enableDiscountToolStripButton.Checked = true;
                return;
            }
            enableDiscountToolStripButton.Checked = usedDiscount.Enabled;
        }

        /// <summary>
        /// Rebuilds the plan-level Discount menu from scratch so it matches the current schedule's
        /// discounts. Only spot-level, non-special discounts get a Set/Reset pair, and the menu is
        /// hidden when none qualify.
        /// </summary>
        private void UpdateDiscountContextMenu()
        {
            DiscountMenuItem.DropDownItems.Clear();
            foreach (var discount in tariffication.Discounts)
            {
                if (discount.Discount.Type.BaseDiscountType == BaseDiscountType.SpotDiscount && !discount.Discount.Type.IsSpecialDiscount())
                {
                    var mainMenuItem = new ToolStripMenuItem(discount.Name);
                    mainMenuItem.DropDownItems.Add(CreateAdditionEditSubmenu(discount, Resources.Str_SetDiscount, true));
                    mainMenuItem.DropDownItems.Add(CreateAdditionEditSubmenu(discount, Resources.Str_ResetDiscount, false));
                    DiscountMenuItem.DropDownItems.Add(mainMenuItem);
                }
            }
            DiscountMenuItem.Visible = DiscountMenuItem.DropDownItems.Count > 0;
        }

        /// <summary>
        /// The discount rides in Tag and the add/remove flag is captured by the lambda, so one
        /// helper builds both the Set and Reset items.
        /// </summary>
        private ToolStripMenuItem CreateAdditionEditSubmenu (UsedDiscount discount, string menu_name, bool state)
        {
            var menuItem = new ToolStripMenuItem(@menu_name);
            menuItem.Tag = discount;
            menuItem.Click += (sender, e) =>
            {
                var mi = (ToolStripMenuItem)sender;

                ApplyDiscountToSelectedSpots((UsedDiscount)mi.Tag, state);
            };

            return menuItem;
        }

        /// <summary>
        /// Adds or removes a spot discount on the schedule chosen in the combo box. Several
        /// selected cells go through the multi-spot dialog, which calls back once per spot. A
        /// single cell works on the active block's spots for the shown version and this plan.
        /// </summary>
        private void ApplyDiscountToSelectedSpots (UsedDiscount discount, bool state)
        {
            var schedule = (Schedule)schedulesComboBox.SelectedItem;
            var schedules = new List<Schedule>() { schedule };

            // Without a grid selection the list stays empty and the single-cell path is taken.
            var selection = planningGrid.Selection != null ? new List<CellLocation>(planningGrid.Selection.Cells) : new List<CellLocation>();

            if (selection.Count > 1)
            {
                var multiplySpotOperations = new MultiplySpotOperations(new OperationType(Resources.Str_DiscountMultOperation), mediaGridView, mediaGridHelper.GetSelectedSpotsReferences(showVersions.SelectedIndex));

                multiplySpotOperations.OnApplyCommandToSpot += (spot) =>  {  ApplyDiscountToSelectedSpots(new List<ReferenceSet<Phonogram>.ReferenceItem> { spot }, schedules, discount, state);  };

                multiplySpotOperations.ShowDialog();
                return;
            }
            else
            {
                var version = showVersions.SelectedIndex;
                var location = planningGrid.GetRealLocation(planningGrid.ActiveCell);
                var block = mediaGridView.GetBlock(location.Column, location.Row);
                if (block == null)
                {
                    return;
                }

                // Spots of other plans or other versions sharing the block are ignored.
                var phonograms = block.Phonograms.Where(x => x.Version == version
                                                                && x.Value.MediaPlan == MediaPlan).ToList();

                if (phonograms.Count == 0)
                {
                    return;
                }
                // With several matching spots the user picks one from a context menu; each item
                // applies the change, marks the block modified and queues a cost update itself.
                if (phonograms.Count > 1)
                {
                    planningGrid.SpotsContextMenu.Items.Clear();
                    foreach (var phonogram in phonograms)
                    {
                        var menuItem = new ToolStripMenuItem(phonogram.Value.PlanIdentifier);

                        menuItem.Tag = phonogram;
                        menuItem.Click += (sender, e) =>
                        {
                            var mi = (ToolStripMenuItem)sender;

                            ApplyDiscountToSelectedSpots (new List<ReferenceSet<Phonogram>.ReferenceItem>() { (ReferenceSet<Phonogram>.ReferenceItem) mi.Tag}, schedules, discount, state);

                            mediaGridView.SetBlockModify(location.Row, location.Column);

                            spotDiscountsGrid.Invalidate();
                            uiEvents.PushEvent(UiEvents.UpdateCost);
                        };

                        planningGrid.SpotsContextMenu.Items.Add(menuItem);
                    }
                    planningGrid.ShowSpotContextMenu();
                }
                else
                {
                    ApplyDiscountToSelectedSpots(phonograms, schedules, discount, state);
                    mediaGridView.SetBlockModify(location.Row, location.Column);
                }
            }
            // These also run straight after the context menu is shown, before any item is picked;
            // the item handler repeats them after the change.
            spotDiscountsGrid.Invalidate();
            uiEvents.PushEvent(UiEvents.UpdateCost);
        }

        /// <summary>
        /// For each spot and schedule pair, adds (state true) or removes the discount type id in
        /// the spot's discount list. Federal schedules are skipped.
        /// </summary>
        private void ApplyDiscountToSelectedSpots(List<ReferenceSet<Phonogram>.ReferenceItem> spots, List<Schedule> schedules, UsedDiscount discount, bool state)
        {
            var discountId = discount.Discount.Type.Id;

            foreach (var spot in spots)
            {
                foreach (var schedule in schedules)
                {
                    if (!schedule.IsFederalSchedule)
                    {
                        var publicSpotParam = spot.PublicParams;

                        // MultiLocal plans keep per-schedule parameters. The first edit copies the
                        // public parameters into a private set for that schedule, so the change
                        // affects only that schedule.
                        if (spot.Value.MediaPlan.PlanType == MediaPlanType.MultiLocal)
                        {
                            if (!spot.ContainsPrivateParam(schedule.Id))
                            {
                                spot.AddPrivateParam(schedule.Id, new PositionAttribute(publicSpotParam));
                            }
                            publicSpotParam = spot[schedule.Id];
                        }

                        if (state)
                        {
                            // The existence check keeps the id from being listed twice when Set is
                            // chosen repeatedly.
                            if (!publicSpotParam.DiscountExists(discountId))
                            {
                                publicSpotParam.DiscountsIdentifiers.Add(discountId);
                            }
                        }
                        else
                        {
                            publicSpotParam.DiscountsIdentifiers.Remove(discountId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the discount in the selected spot-discount row: an IsUsed row gets it removed
        /// and an unused one gets it added. The row's own spot and schedule are used.
        /// </summary>
        private void OnSetSelectedDiscountForSpot(object sender, EventArgs e)
        {
            var rowIndex = spotDiscountsGrid.GetFirstSelectedRowIndex();
            if (rowIndex == -1)
            {
                return;
            }

            var discounts = (List<SpotDiscountView>)spotDiscountsSource.DataSource;
            // Guards against a selection index past the bound list, which can happen after the
            // list is replaced.
            if (discounts.Count <= rowIndex)
            {
                return;
            }
            var location = planningGrid.GetRealLocation(planningGrid.ActiveCell);
            var block = mediaGridView.GetBlock(location.Column, location.Row);
            // The active block must exist because it is the block marked modified after the
            // change.
            if (block == null)
            {
                return;
            }

            var discount = discounts[rowIndex];
            var spot = new List<ReferenceSet<Phonogram>.ReferenceItem>() { discount.Spot };
            var schedule = new List<Schedule>() { discount.Schedule };

            ApplyDiscountToSelectedSpots(spot, schedule, discount.Discount, !discount.IsUsed);

            mediaGridView.SetBlockModify(location.Row, location.Column);
            spotDiscountsGrid.Invalidate();
            uiEvents.PushEvent(UiEvents.UpdateCost);
        }

        /// <summary>
        /// Lets the user tune the amount (volume) discount against a scratch copy of the
        /// tariffication. The live discounts change only if the dialog returns OK.
        /// </summary>
        private void AdjustAmountDiscountButtonClick(object sender, EventArgs e)
        {
            var amountDiscount = tariffication.GetAmountDiscount();
            if (amountDiscount == null)
            {
                return;
            }
            // A Max minus Min range under 0.01 leaves nothing to adjust, so the user is warned
            // instead.
            if ((amountDiscount.Discount.MaxValue - amountDiscount.Discount.MinValue) < 0.01)
            {
                MessageBox.Show(Resources.Str_InvalidRangeToAdjustTheDiscountForVolume, Resources.Str_Warning);
                return;
            }

            // A new aggregator, bound to the same grid, works as a scratch copy so the dialog
            // cannot disturb the live discount objects.
            var discountForm = new TarifficationBySchedules(component, mediaPlan);
            
            discountForm.SetMediaGrid(mediaGridView);

            // Both lists are ordered by Discount.Id and zipped by position to copy Enabled and
            // Value. Zip stops at the shorter list.
            foreach ((var clone, var current) in discountForm.Discounts.OrderBy(x => x.Discount.Id).Zip(tariffication.Discounts.OrderBy(x => x.Discount.Id), (clone, current) => (clone, current)))
            {
                clone.Enabled = current.Enabled;
                clone.Value = current.Value;
            }

            var form = new AdjustAmountDiscountForm(discountForm);

            if (DialogResult.OK != form.ShowDialog())
            {
                return;
            }
            // The adjusted discount is switched on even if it was disabled, and then cached costs
            // are dropped and the grid and discount list are refreshed.
            amountDiscount.Enabled = true;
            amountDiscount.Value = form.AmountDiscountValue;
            tariffication.DiscardGrid();
            uiEvents.PushEvent(UiEvents.UpdateCost);
            planningGrid.RefreshData();
            discountsGrid.Refresh();
        }

        internal partial class TarifficationBySchedules
        {
            /// <summary>
            /// Its current Schedule decides, on each call, whether members aggregate or delegate.
            /// </summary>
            private readonly MediaPlan _mediaPlan;
            /// <summary>
            /// Indexer assignment means a repeated schedule id keeps only the last Tariffication.
            /// </summary>
            private readonly Dictionary<int, Tariffication> _tarifficationBySchedulesDict = new Dictionary<int, Tariffication>();

            /// <summary>
            /// Non-Local plans get an entry for every ScheduleItems element; Local plans get one
            /// for their single Schedule. Every entry shares the control and the plan.
            /// </summary>
            public TarifficationBySchedules(MediaPlannerControl control, MediaPlan media_plan)
            {
                _mediaPlan = media_plan;
                List<Schedule> schedules = new List<Schedule>();
                if (media_plan.PlanType != MediaPlanType.Local)
                {
                    schedules.AddRange(media_plan.ScheduleItems);
                }
                else
                {
                    schedules.Add(media_plan.Schedule);
                }

                foreach (var schedule in schedules)
                {
                    _tarifficationBySchedulesDict[schedule.Id] = new Tariffication(control) { Schedule = schedule, MediaPlan = media_plan };
                }
            }

            /// <summary>
            /// Resolves the current schedule's entry on every access; it throws
            /// KeyNotFoundException if the schedule had no entry at construction.
            /// </summary>
            private Tariffication Tariffication => _tarifficationBySchedulesDict[_mediaPlan.Schedule.Id];

            /// <summary>
            /// Always the current schedule's discounts, even while the cost members aggregate over
            /// local schedules.
            /// </summary>
            public IEnumerable<UsedDiscount> Discounts => Tariffication.Discounts;

            /// <summary>
            /// Federal current schedule: sums all non-federal entries, excluding the federal one,
            /// so local costs of 100 and 250 give 350. Otherwise the current entry answers alone.
            /// </summary>
            public decimal GetCost(bool include_bonus_discount, bool with_discounts)
            {
                if (_mediaPlan.Schedule.IsFederalSchedule)
                {
                    decimal cost = 0;
                    foreach (var tariffication in _tarifficationBySchedulesDict.Values)
                    {
                        if (!tariffication.Schedule.IsFederalSchedule)
                        {
                            cost += tariffication.GetCost(include_bonus_discount, with_discounts);
                        }
                    }
                    return cost;
                }
                else
                {
                    return Tariffication.GetCost(include_bonus_discount, with_discounts);
                }
            }

            /// <summary>
            /// Same aggregation as GetCost, passing false as the second argument to each entry.
            /// </summary>
            public decimal GetBlockPureCost(GridBlock block)
            {
                if (_mediaPlan.Schedule.IsFederalSchedule)
                {
                    decimal cost = 0;
                    foreach (var tariffication in _tarifficationBySchedulesDict.Values)
                    {
                        if (!tariffication.Schedule.IsFederalSchedule)
                        {
                            cost += tariffication.GetBlockPureCost(block, false);
                        }
                    }
                    return cost;
                }
                else
                {
                    return Tariffication.GetBlockPureCost(block, false);
                }
            }

            /// <summary>
            /// Bonus cost follows the same rule: a sum over local entries, or the current entry
            /// only.
            /// </summary>
            public decimal GetBonusCost()
            {
                if (_mediaPlan.Schedule.IsFederalSchedule)
                {
                    decimal cost = 0;
                    foreach (var tariffication in _tarifficationBySchedulesDict.Values)
                    {
                        if (!tariffication.Schedule.IsFederalSchedule)
                        {
                            cost += tariffication.GetBonusCost();
                        }
                    }
                    return cost;
                }
                else
                {
                    return Tariffication.GetBonusCost();
                }
            }

            /// <summary>
            /// Spot count follows the same rule as the cost members.
            /// </summary>
            public int GetCount()
            {
                if (_mediaPlan.Schedule.IsFederalSchedule)
                {
                    int count = 0;
                    foreach (var tariffication in _tarifficationBySchedulesDict.Values)
                    {
                        if (!tariffication.Schedule.IsFederalSchedule)
                        {
                            count += tariffication.GetCount();
                        }
                    }
                    return count;
                }
                else
                {
                    return Tariffication.GetCount();
                }
            }

            /// <summary>
            /// Drops cached grid results on exactly the entries that the cost members read.
            /// </summary>
            public void DiscardGrid()
            {
                if (_mediaPlan.Schedule.IsFederalSchedule)
                {
                    foreach (var tariffication in _tarifficationBySchedulesDict.Values)
                    {
                        if (!tariffication.Schedule.IsFederalSchedule)
                        {
                            tariffication.DiscardGrid();
                        }
                    }
                }
                else
                {
                    Tariffication.DiscardGrid();
                }
            }

            /// <summary>
            /// Drops cached results for one date only, on the same set of entries.
            /// </summary>
            public void DiscardDay(DateTime date_time)
            {
                if (_mediaPlan.Schedule.IsFederalSchedule)
                {
                    foreach (var tariffication in _tarifficationBySchedulesDict.Values)
                    {
                        if (!tariffication.Schedule.IsFederalSchedule)
                        {
                            tariffication.DiscardDay(date_time);
                        }
                    }
                }
                else
                {
                    Tariffication.DiscardDay(date_time);
                }
            }

            /// <summary>
            /// Unlike the other members, binds the grid to every entry, federal ones included.
            /// </summary>
            public void SetMediaGrid(IGridView grid_view)
            {
                foreach (var tariffication in _tarifficationBySchedulesDict.Values)
                {
                        tariffication.MediaGridView = grid_view;
                }
            }

            /// <summary>
            /// Adds up bonus counts over local entries when federal; otherwise returns the current
            /// entry's count.
            /// </summary>
            public int BonusCount
            {
                get
                {
                    int count = 0;
                    if (_mediaPlan.Schedule.IsFederalSchedule)
                    {
                        foreach (var tariffication in _tarifficationBySchedulesDict.Values)
                        {
                            if (!tariffication.Schedule.IsFederalSchedule)
                            {
                                count += tariffication.BonusCount;
                            }
                        }
                    }
                    else
                    {
                        count = Tariffication.BonusCount;
                    }
                    return count;
                }

            }

            /// <summary>
            /// Sets the released-only counting flag on the same entries used for counting.
            /// </summary>
            public void SetCountReleasedOnly(bool state)
            {
                if (_mediaPlan.Schedule.IsFederalSchedule)
                {
                    foreach (var tariffication in _tarifficationBySchedulesDict.Values)
                    {
                        if (!tariffication.Schedule.IsFederalSchedule)
                        {
                            tariffication.CountReleasedOnly = state;
                        }
                    }
                }
                else
                {
                    Tariffication.CountReleasedOnly = state;
                }
            }

            /// <summary>
            /// Persists discounts for every non-federal schedule, whichever schedule is current,
            /// and logs each discount before writing it.
            /// </summary>
            public void Save(MediaPlannerControl component)
            {
                foreach (var perSchedule in _tarifficationBySchedulesDict)
                {
                    var schedule = perSchedule.Value.Schedule;
                    if (schedule.IsFederalSchedule)
                    {
                        continue;
                    }

                    foreach (var discount in perSchedule.Value.Discounts)
                    {
                        var logMsg = new StringBuilder();
                        logMsg.AppendFormat("@ Change discount @ Mediaplan={0}({1}), ", _mediaPlan.Id, _mediaPlan.Name);
                        logMsg.AppendFormat("@ Schedule={0}({1}), ", schedule.Id, schedule.Name);
                        logMsg.AppendFormat("Discount={0}({1}), Value={2}, Enable={3}",
                            discount.Id, discount.Name, discount.Value, discount.Enabled);

                        component.WriteLog(logMsg.ToString(), Actions.ChangeDiscount);

                        // Null checks guard the type lookup; a base discount id of 10 lets a new
                        // discount be inserted even while disabled.
                        var isBonusDiscount = discount.Discount != null && discount.Discount.Type != null
                            && discount.Discount.Type.BaseDiscountID == 10;

                        // New discounts are inserted only when enabled or matched by the check
                        // above, and they take the id the insert returns. Existing ones are always
                        // updated, including disabled ones.
                        if (discount.IsNew() && (discount.Enabled || isBonusDiscount))
                        {
                            discount.Id = component.DataAccessor.AddUsedDiscount(discount);
                        }
                        else if (!discount.IsNew())
                        {
                            component.DataAccessor.UpdateUsedDiscount(discount);
                        }
                    }
                }
            }

            /// <summary>
            /// Searches only the current schedule's discounts, matching by type id; returns null
            /// when the plan has no amount discount, which the adjust handler checks.
            /// </summary>
            public UsedDiscount GetAmountDiscount()
            {
                   return Discounts.FirstOrDefault(d => d.Discount.Type.Id == (int)BaseDiscounts.AmountDiscount);
            }
        }
    }
}
