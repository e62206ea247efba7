/*
 * Searches for an amount discount value that brings a schedule tariffication's discounted cost to
 * a target sum, and declares small nested types used by the media plan form.
 * TryAdjustAmountDiscount rounds the discount and its bounds to cents and starts from the middle
 * of the allowed range. TryAdjustAmountDiscountRecursive then moves the value by a step that
 * halves on every call, recomputing the cost after each move through DiscardGrid and GetCost.
 * Every level of the search puts Value back on failure. SpotDiscountView presents one discount of
 * one spot within a schedule for display, and the enums list view intervals, form states and
 * program versions.
 */
using System;
using System.ComponentModel.Design;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using D23API;
using DocumentFormat.OpenXml.Office.CustomUI;
using DocumentFormat.OpenXml.Presentation;
using MediaPlanner.ObjectModel;
using NetHelpers;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Models;
using SourceGrid.Cells.Virtual;
using SourceGrid.Cells.Views;
using SourceGrid.Selection;
using VirtualColumn = SourceGrid.Cells.Virtual.VirtualColumn;

namespace MediaPlanner.Forms
{
    public partial class MediaPlanForm : Form, IMediaPlanEditor, IEditForm
    {
        #region Приватные поля

        internal partial class TarifficationBySchedules
        {
            /// <summary>
            /// Returns true when a value is found whose cost differs from
            /// desired_cost_with_discount by less than 0.01 at the start or 0.005 in the search. On
            /// false, Value is back to what it was on entry. Enabled stays true either way.
            /// </summary>
            public bool TryAdjustAmountDiscount(decimal desired_cost_with_discount)
            {
                var amount_discount = GetAmountDiscount();
                // A missing amount discount is reported as ArgumentNullException, not as false.
                if (amount_discount == null)
                {
                    throw new ArgumentNullException("amount_discount");
                }
                // Value and both bounds are rounded to cents first, so every value tried and every
                // clamp below lands on a two-place grid.
                amount_discount.Value = Math.Round(amount_discount.Value, 2, MidpointRounding.AwayFromZero);
                amount_discount.Discount.MaxValue = Math.Round(amount_discount.Discount.MaxValue, 2, MidpointRounding.AwayFromZero);
                amount_discount.Discount.MinValue = Math.Round(amount_discount.Discount.MinValue, 2, MidpointRounding.AwayFromZero);
                // A range narrower than one cent leaves nothing to search, so this throws instead
                // of returning false.
                if (amount_discount.Discount.MaxValue - amount_discount.Discount.MinValue < 0.01)
                {
                    throw new ArgumentException("No interval to adjust the amount discount");
                }
                amount_discount.Enabled = true;
                // Only Value is saved and restored below.
                double save_value = amount_discount.Value;
                // Half the width of the range, rounded to 0.01; for example, MinValue 0 and
                // MaxValue 10 give 5. MinValue plus this is the first value tried, and it is also
                // the size of the next move.
                double step = Math.Round((amount_discount.Discount.MaxValue - amount_discount.Discount.MinValue) / 2, 2, MidpointRounding.AwayFromZero);
                amount_discount.Value = Math.Round(amount_discount.Discount.MinValue + step, 2, MidpointRounding.AwayFromZero);
                // Each change of Value below is followed by DiscardGrid and then GetCost(true,
                // true), and the delta is taken from that fresh cost.
                DiscardGrid();
                decimal rates_sum = GetCost(true, true);
                decimal delta = rates_sum - desired_cost_with_discount;
                // The midpoint itself is accepted within 0.01, a looser tolerance than the 0.005
                // used in the recursion.
                if (Math.Abs(delta) < 0.01m)
                {
                    return true;
                }
                // The first move is half of step, a quarter of the range, and its sign follows
                // delta. With range 0 to 10 the midpoint is 5 and the next try is 7.5 if the cost
                // is above the target, or 2.5 if below.
                double sign = delta > 0 ? step / 2 : -step / 2;
                bool result = TryAdjustAmountDiscountRecursive(amount_discount, desired_cost_with_discount, delta, sign);
                // Restores the value held before the search began.
                if (!result)
                {
                    amount_discount.Value = save_value;
                }
                return result;
            }

            /// <summary>
            /// Each call moves Value by step, keeps the move only if the cost got no farther from
            /// the target, and recurses with half the step. delta is the best gap found so far.
            /// </summary>
            private bool TryAdjustAmountDiscountRecursive(UsedDiscount amount_discount, decimal desired_cost_with_discount, decimal delta, double step)
            {
                double save_value = amount_discount.Value;

                // The step shrinks until it is under 0.001, for example 2.5 halves to about 0.0006
                // on the thirteenth call. Only a value within a cent of a bound then gets one last
                // try at that bound.
                if (Math.Abs(step) < 0.001)
                {
                    if (Math.Abs(amount_discount.Value + step - amount_discount.Discount.MinValue) < 0.01)
                    {
                        amount_discount.Value = amount_discount.Discount.MinValue;
                        DiscardGrid();
                        var rates_sum = GetCost(true, true);
                        var bound_delta = rates_sum - desired_cost_with_discount;
                        // The bound is accepted if its gap is no larger than the best gap so far,
                        // even if it is not within 0.005.
                        return Math.Abs(bound_delta) <= Math.Abs(delta);
                    }
                    else if (Math.Abs(amount_discount.Value + step - amount_discount.Discount.MaxValue) < 0.01)
                    {
                        amount_discount.Value = amount_discount.Discount.MaxValue;
                        DiscardGrid();
                        var rates_sum = GetCost(true, true);
                        var bound_delta = rates_sum - desired_cost_with_discount;
                        return Math.Abs(bound_delta) <= Math.Abs(delta);
                    }
                    return false;
                }

                // The move is rounded to cents and clamped into the range. A step smaller than
                // 0.005 is lost in the rounding, so late calls mostly just halve the step.
                amount_discount.Value += step;
                amount_discount.Value = Math.Round(amount_discount.Value, 2, MidpointRounding.AwayFromZero);
                amount_discount.Value = Math.Min(amount_discount.Value, amount_discount.Discount.MaxValue);
                amount_discount.Value = Math.Max(amount_discount.Value, amount_discount.Discount.MinValue);

                DiscardGrid();
                var rates_sum_new = GetCost(true, true);
                var new_delta = rates_sum_new - desired_cost_with_discount;
                // This tolerance is half a cent, tighter than the 0.01 check on the midpoint.
                if (Math.Abs(new_delta) < 0.005m)
                {
                    return true;
                }
                double new_step = step / 2;
                // A worse result undoes the move and keeps the old delta, so the next smaller step
                // starts again from the best point.
                if (Math.Abs(new_delta) > Math.Abs(delta))
                {
                    amount_discount.Value = Math.Round(amount_discount.Value - step, 2, MidpointRounding.AwayFromZero);
                    new_delta = delta;
                }
                else
                {
                    var sum_deltas = Math.Abs(delta + new_delta);
                    var max_delta = Math.Abs(delta) + Math.Abs(new_delta);
                    // The sum of the absolute values exceeds the absolute sum only when the deltas
                    // have opposite signs, so the target was crossed. For example, 3 and -1 give 2
                    // < 4, which reverses the direction, while 3 and 1 give 4, which does not.
                    bool sign_changes = sum_deltas < max_delta;
                    if (sign_changes)
                    {
                        new_step *= -1;
                    }
                }
                bool result = TryAdjustAmountDiscountRecursive(amount_discount, desired_cost_with_discount, new_delta, new_step);
                // Each failed level restores its own entry value, so a failure unwinds the value
                // all the way back.
                if (!result)
                {
                    amount_discount.Value = save_value;
                }
                return result;
            }
        }

        /// <summary>
        /// Типы интервалов отображения для представлений помесячной группировки. Чтобы сразу переключать на нужный нам вид представления.
        /// </summary>
        private enum ViewIntervalType
        {
            /// <summary>
            /// В этом случае мы работаем со свойственными ему интервалами начала и окончания
            /// </summary>
            Custom = 0,

            /// <summary>
            /// Синхронизация с интервалами начала окончания медиаплана
            /// </summary>
            Mediaplan = 1,

            /// <summary>
            /// Интервал в 1 неделю с выбором дня начала
            /// </summary>
            Week1 = 2,

            /// <summary>
            /// Интервал в 2 недели с выбором дня начала
            /// </summary>
            Week2 = 3,

            /// <summary>
            /// Интервал в 4 недели с выбором дня начала
            /// </summary>
            Week4 = 4
        }

        /// <summary>
        /// Read-only view over one spot, one schedule and one used discount. Its properties read
        /// straight from those objects and are not cached.
        /// </summary>
        private class SpotDiscountView
        {
            private readonly Schedule _schedule;
            private readonly ReferenceSet<Phonogram>.ReferenceItem _spot;
            private readonly UsedDiscount _usedDiscount;

            public SpotDiscountView(Schedule schedule, ReferenceSet<Phonogram>.ReferenceItem ph_ref, UsedDiscount used_discount)
            {
                _schedule = schedule;
                _spot = ph_ref;
                _usedDiscount = used_discount;
            }

            public string SpotName
            {
                get { return _spot.Value.Text; }
            }

            public string DiscountName
            {
                get { return _usedDiscount.Name; }
            }

            public string DiscountType
            {
                get { return _usedDiscount.DiscountType; }
            }

            public double Value
            {
                get { return _usedDiscount.Value; }
            }

            public string IsUsedText
            {
                get
                {
                    // Text form of IsUsed, taken from the Yes and No resource strings.
                    if (!IsUsed)
                    {
                        return Properties.Resources.Str_No;
                    }
                    return Properties.Resources.Str_Yes;
                }
            }

            public bool IsUsed
            {
                get
                {
                    // The spot's private parameters for this schedule replace its public ones when
                    // present. The discount counts as used if those parameters contain its type
                    // id.
                    PositionAttribute pub = _spot.PublicParams;
                    if (_spot.ContainsPrivateParam(_schedule.Id))
                    {
                        pub = _spot[_schedule.Id];
                    }
                    return pub.DiscountExists(_usedDiscount.Discount.Type.Id);
                }
            }

            public ReferenceSet<Phonogram>.ReferenceItem Spot
            {
                get { return _spot; }
            }

            public Schedule Schedule
            {
                get { return _schedule; }
            }

            public UsedDiscount Discount
            {
                get { return _usedDiscount; }
            }
        }

        /// <summary>
        /// Состояния формы
        /// </summary>
        private enum FormState
        {
            /// <summary>
            /// Форма открыта
            /// </summary>
            Open,
            /// <summary>
            /// Форма закрывается
            /// </summary>
            Closing,
            /// <summary>
            /// Форма закрыта
            /// </summary>
            Closed
        }

        /// <summary>
        /// The numeric values are set explicitly, with Both as a third value beside the two single
        /// versions.
        /// </summary>
        public enum Versions
        {
            /// <summary>
            /// Версия медиапланера для менеджера
            /// </summary>
            Manager = 0,
            /// <summary>
            /// Версия медиапланера для диспетчера
            /// </summary>
            Traffic_Manager = 1,
            /// <summary>
            /// Версия для всех
            /// </summary>
            Both = 2
        }
        #endregion
    }
}
