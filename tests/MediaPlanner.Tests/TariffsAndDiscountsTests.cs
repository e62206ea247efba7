using System;
using System.Collections.Generic;
using MediaPlanner.ObjectModel;
using Xunit;

namespace MediaPlanner.Tests
{
    /// <summary>
    /// Tariffication: a cost rounded as the planner's precision settings say, and the discounts
    /// used in a plan combined into the one price ratio that the plan card and the reports apply.
    /// </summary>
    public class TariffsAndDiscountsTests
    {
        [Fact]
        public void CostsRoundByThePrecisionSettingAndAPlansDiscountsCombineIntoOneRatio()
        {
            // The VAT of 1000.025 at 20% is 200.005: mathematical rounding takes the half away
            // from zero, banking rounding to the even digit.
            var settings = new MediaPlannerComponentSettings { RoundPrecission = 2, VatEnabled = true, VatValue = 20 };
            Assert.Equal(PrecissionType.MathPrecission, settings.PrecissionType);
            Assert.Equal(200.01m, Tariffication.Round(1000.025m * settings.VatCoeff, settings.RoundPrecission, settings.PrecissionType));
            Assert.Equal(-200.01m, Tariffication.Round(-1000.025m * settings.VatCoeff, settings.RoundPrecission, settings.PrecissionType));
            settings.PrecissionType = PrecissionType.BankingPrecission;
            Assert.Equal(200.00m, Tariffication.Round(1000.025m * settings.VatCoeff, settings.RoundPrecission, settings.PrecissionType));

            // Additive discounts and margins sum as percents (-10 + 5), multiplicative ones then
            // multiply (x 0.8); a disabled discount and a position markup (a spot discount) count
            // for nothing here.
            var plan = new MediaPlan(null, 1, false);
            var discounts = new List<UsedDiscount>
            {
                Used(plan, "Volume", 10, DiscountApplyType.Discount, DiscountCombinationType.Addition, true),
                Used(plan, "Season", 5, DiscountApplyType.Margin, DiscountCombinationType.Addition, true),
                Used(plan, "Agency", 20, DiscountApplyType.Discount, DiscountCombinationType.Multiplication, true),
                Used(plan, "Unused", 50, DiscountApplyType.Discount, DiscountCombinationType.Addition, false),
                Used(plan, "First position", 30, DiscountApplyType.Margin, DiscountCombinationType.Addition, true, BaseDiscounts.FirstPositionMarkup),
            };
            var statistics = new List<Tariffication.DiscountStatistics>();
            Assert.Equal(0.76m, Tariffication.GetCmnDiscountRatio(discounts, statistics, 1000m));
            Assert.Equal(new[] { "Volume", "Season", "Agency" }, statistics.ConvertAll(x => x.Name));
            Assert.Equal(100m, statistics[0].CostImpact);
            Assert.Equal("x20.00%", statistics[2].GetDiscountValueString(System.Globalization.CultureInfo.InvariantCulture));
        }

        [Fact]
        public void AFreshTarifficationCountsThePlansSpotsOnItsFirstCall()
        {
            using (var world = new PlannerWithoutServer())
            {
                var network = new Network(1) { Name = "City FM" };
                var schedule = new Schedule(2) { Name = "City" };
                var day = new DateTime(2026, 12, 14);
                var plan = world.NewPlan(10, network, schedule, day, day.AddDays(1));
                var spot = world.NewSpot(plan, 1, 20, "1.wav");
                plan.UpdatePhonograms(new[] { spot });
                plan.TariffScales = new Dictionary<int, TariffScale> { { schedule.Id, new TariffScale(3, world.Planner.DataAccessor) } };
                var view = world.NewView(world.NewGrid(network, schedule, PlannerWithoutServer.NewBlock(5, day, 10, 60, spot)), plan, null);

                // The discounts are loaded on the first call, not left out of it.
                var tariffication = new Tariffication(world.Planner) { MediaPlan = plan, Schedule = schedule, MediaGridView = view };
                Assert.Equal(1, tariffication.PhonogramsCount);
            }
        }

        private static UsedDiscount Used(MediaPlan plan, string name, double percent, DiscountApplyType applyType,
            DiscountCombinationType combination, bool enabled, BaseDiscounts? baseDiscount = null)
        {
            var type = new DiscountType(20 + (int)percent) { Name = name, BaseDiscountID = (int?)baseDiscount, ApplyType = applyType };
            var value = new DiscountValue(30 + (int)percent) { Name = name, Type = type, DefaultValue = percent, DiscountCombinationType = combination };
            return new UsedDiscount(value) { MediaPlan = plan, Enabled = enabled };
        }
    }
}
