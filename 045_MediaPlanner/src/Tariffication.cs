/*
 * Prices the spots of one media plan on one schedule. Ensure walks every day of the plan,
 * GetDayInfo sums GetBlockInfo over the day's grid blocks, and each day's result is cached in
 * _cachedDays and added to the running totals _cost and _fullCost. ApplyValueDiscounts then works
 * out the volume-discounted and capped totals. GetBlockInfo prices each spot in three stages: a
 * base cost from the tariff scale, then special position and compilation markups or discounts,
 * then bonus handling. DiscardDay and DiscardGrid invalidate the cache. GetDetailedCost sets
 * _detailedCost for the length of one full recalculation, so the pricing methods also record
 * per-discount statistics.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using MediaPlanner.ObjectModel;

namespace MediaPlanner
{
	/// <summary>
	/// Класс подсчета стоимости.
	/// </summary>
	public class Tariffication
	{
#pragma warning disable 1591
		#region Special discounts

		/// <summary>
		/// Per-spot price breakdown built by GetBlockInfo and returned through GetSeparateSpotCost.
		/// </summary>
		public class SpotCostInfo
		{
			public decimal Cost { get; set; }
			public decimal CostAfterDiscounts { get; set; }
			public decimal CostAfterDiscountsWithBonus { get; set; }
			public decimal FinalCost { get; set; }
			public int Duration { get; set; }
			public bool IsBonus { get; set; }
			public int BaseCostId { get; set; }
			public Phonogram Phonogram { get; set; }

			public SpotCostInfo()
			{
				Cost = 0;
				CostAfterDiscounts = 0;
				CostAfterDiscountsWithBonus = 0;
				FinalCost = 0;
				Duration = 0;
				IsBonus = false;
				// Stays -1 when no base cost in the scale matches the spot's type, hour and day;
				// such a spot keeps zero costs.
				BaseCostId = -1;
			}
		}

		/// <summary>
		/// Totals for one block, or for one day when GetDayInfo sums the blocks. In Cost, Pure
		/// leaves out bonus spots; in FullCost, Pure includes them.
		/// </summary>
		private class DayInfo
		{
			public ItemCost Cost { get; private set; }
			public ItemCost FullCost { get; private set; }
			public int BonusCount { get; private set; }
			public int PhonogramsCount { get; private set; }

			public Dictionary<int, SpotCostInfo> SeparateSpotsInfo { get; private set; }

			public DayInfo(ItemCost cost, ItemCost full_cost, int bonus_count, int phonograms_count)
			{
				Cost = cost;
				FullCost = full_cost;
				BonusCount = bonus_count;
				PhonogramsCount = phonograms_count;

				SeparateSpotsInfo = new Dictionary<int, SpotCostInfo>();
			}

			public DayInfo(ItemCost cost, ItemCost full_cost, int bonus_count, int phonograms_count, Dictionary<int, SpotCostInfo> separate_info)
				: this(cost, full_cost, bonus_count, phonograms_count)
			{
				SeparateSpotsInfo = separate_info;
			}
		}

		public class DiscountStatistics
		{
			public int Id { get; set; }
			public String Name { get; set; }
			public double ValuePercent { get; set; }
			public int ItemsCount { get; set; }
			public decimal CostImpact { get; set; }
			public DiscountType Type { get; set; }
			public DiscountApplyType ApplyType { get; set; }
			public DiscountCombinationType DiscountCombinationType { get; set; }
			public int SpecialDiscountsId { get; set; }

			/// <summary>
			/// An additive rebate of 5 gives "-5.00%" and an additive margin gives "+5.00%", while
			/// any multiplicative discount is shown with "x". The number uses the "F" format of the
			/// given culture.
			/// </summary>
			public string GetDiscountValueString(CultureInfo culture_info)
			{
				string combo_type_string = (DiscountCombinationType == DiscountCombinationType.Addition
					? ApplyType == DiscountApplyType.Margin ? "+" : "-"
					: "x");
				return string.Format("{0}{1}{2}", combo_type_string, ValuePercent.ToString("F", culture_info), "%");
			}

			public string GetCostImpactString(CultureInfo culture_info)
			{
				return string.Format("{0}{1}", (ApplyType == DiscountApplyType.Margin ? "+" : "-"), CostImpact.ToString("F", culture_info));
			}
		}

		/// <summary>
		/// Pure is the tariff price. AfterSpecialDiscounts is the price after position, compilation
		/// and bonus adjustments. BonusCost is what bonus spots still cost once the bonus discount
		/// is taken off.
		/// </summary>
		public class ItemCost
		{
			public decimal Pure { get; set; }
			public decimal AfterSpecialDiscounts { get; set; }
			public decimal BonusCost { get; set; }

			public virtual void Reset()
			{
				Pure = 0.00M;
				AfterSpecialDiscounts = 0.00M;
				BonusCost = 0.00M;
			}

			public ItemCost Clone()
			{
				return new ItemCost
				{
					Pure = Pure,
					AfterSpecialDiscounts = AfterSpecialDiscounts,
					BonusCost = BonusCost
				};
			}
		}

		/// <summary>
		/// Adds the plan-level results that ApplyValueDiscounts fills in: the cost after volume
		/// discounts, and the same cost with the discount percentage capped at the scale maximum.
		/// </summary>
		public class TarifficationCost : ItemCost
		{
			public decimal AfterVolumeDiscounts { get; set; }
			public decimal AfterMaxDiscount { get; set; }

			public override void Reset()
			{
				base.Reset();
				AfterVolumeDiscounts = 0.00M;
				AfterMaxDiscount = 0.00M;
			}

			public TarifficationCost Clone()
			{
				return new TarifficationCost
				{
					Pure = Pure,
					AfterSpecialDiscounts = AfterSpecialDiscounts,
					AfterVolumeDiscounts = AfterVolumeDiscounts,
					AfterMaxDiscount = AfterMaxDiscount
				};
			}
		}

		public class DetailedCost
		{
			public int FullItemsCount { get; set; }
			public int BonusItemsCount { get; set; }
			public TarifficationCost Cost { get; set; }
			public TarifficationCost FullCost { get; set; }
			public List<DiscountStatistics> SpotDiscounts { get; set; }
			public List<DiscountStatistics> VolumeDiscounts { get; set; }

			public DetailedCost()
			{
				SpotDiscounts = new List<DiscountStatistics>();
				VolumeDiscounts = new List<DiscountStatistics>();
			}

			/// <summary>
			/// Puts the position markups first, in the order first, second, third, last. Bonus and
			/// free-position entries follow, then every other spot discount in its original order.
			/// Volume discounts are ordered with additive ones before multiplicative ones.
			/// </summary>
			public void SortDiscountStatistics()
			{
				if (SpotDiscounts != null)
				{
					var new_spot_discounts = new List<DiscountStatistics>();
					AddIfTypeExist(new_spot_discounts, SpotDiscounts, BaseDiscounts.FirstPositionMarkup);
					AddIfTypeExist(new_spot_discounts, SpotDiscounts, BaseDiscounts.SecondPositionMarkup);
					AddIfTypeExist(new_spot_discounts, SpotDiscounts, BaseDiscounts.ThirdPositionMarkup);
					AddIfTypeExist(new_spot_discounts, SpotDiscounts, BaseDiscounts.LastPositionMarkup);
					AddIfTypeExist(new_spot_discounts, SpotDiscounts, BaseDiscounts.BonusDiscount);
					AddIfTypeExist(new_spot_discounts, SpotDiscounts, BaseDiscounts.FreePositionDiscount);
					// The Contains check compares references, so entries already taken by
					// AddIfTypeExist are not added twice.
					new_spot_discounts.AddRange(SpotDiscounts.Where(x => !new_spot_discounts.Contains(x)));
					SpotDiscounts = new_spot_discounts;
				}

				if (VolumeDiscounts != null)
				{
					var new_discounts = new List<DiscountStatistics>();
					new_discounts.AddRange(VolumeDiscounts.Where(x => x.DiscountCombinationType == DiscountCombinationType.Addition));
					new_discounts.AddRange(VolumeDiscounts.Where(x => x.DiscountCombinationType == DiscountCombinationType.Multiplication));
					VolumeDiscounts = new_discounts;
				}
			}
			
			private static void AddIfTypeExist(ICollection<DiscountStatistics> list, IEnumerable<DiscountStatistics> special_discounts, BaseDiscounts type)
			{
				var discount = special_discounts.FirstOrDefault(d => d.SpecialDiscountsId == (int)type);
				if (discount != null)
					list.Add(discount);
			}
		}

		#endregion Special discounts
#pragma warning restore 1591

		private readonly IMediaPlannerComponent _component;

		private IGridView _mediaGridView;
		private Schedule _schedule;

		private List<UsedDiscount> _discounts;

		private bool _countReleasedOnly;

		/// <summary>
		/// Holds one DayInfo per date already counted. The Pure, AfterSpecialDiscounts and
		/// BonusCost totals in _cost and _fullCost must equal the sum over these entries, and
		/// DiscardDay relies on this when it subtracts.
		/// </summary>
		private readonly Dictionary<DateTime, DayInfo> _cachedDays = new Dictionary<DateTime, DayInfo>();
		/// <summary>
		/// True while the totals match the grid; Ensure does nothing while it is set.
		/// </summary>
		private bool _actual;
		/// <summary>
		/// Plan cost in which bonus spots contribute only their BonusCost.
		/// </summary>
		private readonly TarifficationCost _cost = new TarifficationCost();
		/// <summary>
		/// Cost as if every spot were paid, bonus spots included at their full price.
		/// </summary>
		private readonly TarifficationCost _fullCost = new TarifficationCost();
		private int _phonogramsCount;
		private int _bonusCount;
		private Dictionary<BaseDiscounts, UsedDiscount> _specialUsedDiscounts;

		/// <summary>
		/// Non-null only while GetDetailedCost runs. While it is set, every discount calculation
		/// appends to its statistics lists.
		/// </summary>
		private DetailedCost _detailedCost;

		/// <summary>
		/// When non-empty, GetBlockInfo prices only spots whose type matches one of these
		/// phonograms.
		/// </summary>
		private List<Phonogram> _detailPhonograms;

		/// <summary>
		/// Step tariff tables keyed by tariff scale id. Each table is loaded once and sorted by
		/// minimum duration.
		/// </summary>
		private readonly Dictionary<int, List<StepTariffingItem>> _stepTariffingDictCache = new Dictionary<int, List<StepTariffingItem>>();

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="component">Интерфейс.</param>
		public Tariffication(IMediaPlannerComponent component)
		{
			_component = component;
		}

		/// <summary>
		/// Количество фонограмм.
		/// </summary>
		public int PhonogramsCount
		{
			get
			{
				// Reading the count triggers the lazy recalculation.
				Ensure();
				return _phonogramsCount;
			}
		}

		/// <summary>
		/// Количество бонусов.
		/// </summary>
		public int BonusCount
		{
			get
			{
				Ensure();
				return _bonusCount;
			}
		}

		/// <summary>
		/// Удалить кэшированные данные.
		/// </summary>
		public void DiscardGrid()
		{
			// Clears every cached day and total, so the next Ensure prices every day of the plan
			// again.
			_phonogramsCount = 0;
			_bonusCount = 0;
			_cost.Reset();
			_fullCost.Reset();
			_cachedDays.Clear();
			_actual = false;
		}

		/// <summary>
		/// Очистить данные за день.
		/// </summary>
		/// <param name="date">Дата.</param>
		public void DiscardDay(DateTime date)
		{
			// Takes the cached day's share out of the totals, so the next Ensure only needs to
			// recompute that one date.
			if (_cachedDays.TryGetValue(date, out var day_info))
			{
				_phonogramsCount -= day_info.PhonogramsCount;
				_bonusCount -= day_info.BonusCount;
				_cost.Pure -= day_info.Cost.Pure;
				_cost.AfterSpecialDiscounts -= day_info.Cost.AfterSpecialDiscounts;
				_cost.BonusCost -= day_info.Cost.BonusCost;
				_fullCost.Pure -= day_info.FullCost.Pure;
				_fullCost.AfterSpecialDiscounts -= day_info.FullCost.AfterSpecialDiscounts;
				_fullCost.BonusCost -= day_info.FullCost.BonusCost;
				_cachedDays.Remove(date);
			}

			// The flag is cleared even for an uncached date, so Ensure still reruns
			// ApplyValueDiscounts on the current totals.
			_actual = false;
		}

		/// <summary>
		/// Возвращает прейскурант.
		/// </summary>
		/// <param name="network">Канал.</param>
		/// <returns>Прейскурант.</returns>
		public TariffScale GetTariffScale(Network network)
		{
			var args = new Dictionary<string, object>();
			args["networkID"] = network.Id;

			// Picks the scale with the latest begin date for the network; null when the network
			// has none.
			var res = _component.DataAccessor.Select("select top 1 * from mp_tariff_scales " +
				"where network_id = @networkID order by begin_date desc", args);

			if (res.Rows.Count == 0)
				return null;

			return RowToTariffScale(res.Rows[0], network);
		}

		/// <summary>
		/// Проверяет наличие прейскуранта.
		/// </summary>
		/// <param name="network">Канал.</param>
		/// <returns>Наличие прейскурант.</returns>
		public bool TariffScaleExists(Network network)
		{
			var args = new Dictionary<string, object>();
			args["networkID"] = network.Id;
			var res = _component.DataAccessor.Select("select top 1 id from mp_tariff_scales " +
				"where network_id = @networkID order by begin_date desc", args);

			return res.Rows.Count > 0;
		}

		/// <summary>
		/// План размещения.
		/// </summary>
		public MediaPlan MediaPlan { get; set; }

		/// <summary>
		/// Таблица размещения.
		/// </summary>
		public IGridView MediaGridView
		{
			get
			{
				return _mediaGridView;
			}

			set
			{
				// Assigning the same grid reference again keeps the cache; a different grid
				// invalidates every total.
				if (_mediaGridView == value)
				{
					return;
				}

				_mediaGridView = value;
				DiscardGrid();
			}
		}

		/// <summary>
		/// Расписание.
		/// </summary>
		public Schedule Schedule
		{
			get
			{
				return _schedule;
			}

			set
			{
				_schedule = value;
			}
		}

		/// <summary>
		/// Скидки.
		/// </summary>
		public ICollection<UsedDiscount> Discounts
		{
			get
			{
				// Only a non-empty list is reused. An empty result, such as for a federal
				// schedule, is rebuilt on the next access.
				if (_discounts != null && _discounts.Count > 0)
				{
					return _discounts;
				}

				var scale = MediaPlan.GetTariffScaleBySchedule(Schedule.Id);

				if (scale == null)
				{
					return new List<UsedDiscount>();
				}

				_discounts = new List<UsedDiscount>();

				// Federal schedules get no discounts at all. The empty list is stored but, being
				// empty, is recalculated next time.
				if (Schedule.IsFederalSchedule)
				{
					return _discounts;
				}

				// Сохраненные скидки.
				if (!MediaPlan.IsNew())
				{
					// For a saved plan, discounts stored for this plan and schedule come first.
					// Each is matched to the scale's discount value by id, and its manager-edited
					// value and enabled flag are kept.
					var args = new Dictionary<string, object> { { "mediaplanId", MediaPlan.Id }, { "scheduleId", Schedule.Id } };
					DataTable res = _component.DataAccessor.Select("select *from mp_used_discounts where mediaplans_id = @mediaplanId and schedule_id = @scheduleId", args);
					foreach (DataRow row in res.Rows)
					{
						int discount_id = (int)row["discount_values_id"];
						UsedDiscount d = new UsedDiscount((int)row["id"])
						{
							Value = (double)row["manager_value_f"],
							Enabled = (bool)row["discount_enabled"],
							ScheduleId = (int)row["schedule_id"],
							MediaPlan = MediaPlan,
							Discount = scale.DiscountValues.FirstOrDefault(x => x.Id == discount_id)
						};


						// A database null leaves the UsedDiscount's default apply type in place.
						var apply_type = row["apply_type"] as short?;

						if (apply_type != null)
						{
							d.ApplyType = (DiscountApplyType)apply_type.Value;
						}

						// Проверка на актуальность сохраненной скидки.
						if (d.Discount == null || d.Discount.ApplyMethod == DiscountApplyMethod.NotApply)
						{
							continue;
						}						

						_discounts.Add(d);
					}
				}

				foreach (DiscountValue dv in scale.DiscountValues)
				{
					// Adds each remaining applicable scale discount that was not loaded from
					// storage. Those with the Auto apply method start enabled.
					if (dv.ApplyMethod == DiscountApplyMethod.NotApply || _discounts.Any(x => x.Discount.Id == dv.Id))
					{
						continue;
					}

					UsedDiscount discount = new UsedDiscount(dv)
					{
						MediaPlan = MediaPlan,
						ScheduleId = _schedule.Id,
						Enabled = dv.ApplyMethod == DiscountApplyMethod.Auto
					};

					// The counterparty discount takes its value and apply type from the plan's
					// counterparty when that counterparty has discounts turned on.
					if (dv.Type.BaseDiscountID == (int)BaseDiscounts.CovenanteeDiscount && MediaPlan.Covenantee != null && MediaPlan.Covenantee.UseDiscount)
					{
						discount.Value = MediaPlan.Covenantee.DiscountValue;
						discount.ApplyType = MediaPlan.Covenantee.DiscountType;
					}

					_discounts.Add(discount);
				}

				// Ordering by name fixes the order in which callers see the list.
				_discounts = _discounts.OrderBy(x => x.Name).ToList();

				return _discounts;
			}
		}

		/// <summary>
		/// Учитывать только запущенные фонограммы.
		/// </summary>
		public bool CountReleasedOnly
		{
			get
			{
				return _countReleasedOnly;
			}

			set
			{
				// GetBlockInfo filters on this flag, so changing it invalidates all cached totals.
				if (_countReleasedOnly == value)
				{
					return;
				}

				_countReleasedOnly = value;
				DiscardGrid();
			}
		}

		#region Get cost and discounts

		private DayInfo GetDayInfo(DateTime date)
		{
			var cost = new ItemCost();
			var full_cost = new ItemCost();

			TariffScale scale = MediaPlan.GetTariffScaleBySchedule(Schedule.Id);
			// Reading Discounts also fills the _discounts field, which GetBlockInfo and
			// ApplyValueDiscounts read directly.
			if (scale == null || Discounts == null)
			{
				return new DayInfo(cost, full_cost, 0, 0);
			}

			int count_phonograms = 0;
			int count_bonus = 0;

			// The block list is disposable, so it is released once the day has been summed.
			using (GridBlockList blocks = _mediaGridView.MediaGrid[date])
			{
				foreach (GridBlock block in blocks)
				{
					DayInfo block_info = GetBlockInfo(block);
					
					cost.Pure += block_info.Cost.Pure;
					cost.BonusCost += block_info.Cost.BonusCost;
					cost.AfterSpecialDiscounts += block_info.Cost.AfterSpecialDiscounts;

					full_cost.Pure += block_info.FullCost.Pure;
					full_cost.BonusCost += block_info.FullCost.BonusCost;
					full_cost.AfterSpecialDiscounts += block_info.FullCost.AfterSpecialDiscounts;

					count_phonograms += block_info.PhonogramsCount;
					count_bonus += block_info.BonusCount;
				}
			}
			
			return new DayInfo(cost, full_cost, count_bonus, count_phonograms);
		}

		private void ApplyValueDiscounts(TarifficationCost tariffication_cost)
		{
			if (_mediaGridView == null || Discounts == null)
			{
				return;
			}

			TariffScale scale = MediaPlan.GetTariffScaleBySchedule(Schedule.Id);
			if (scale == null)
			{
				return;
			}

			// Only enabled volume discounts take part; special discounts are filtered out again
			// inside GetCmnDiscountRatio.
			var discounts = _discounts.Where(d => d.Enabled && d.Discount.Type != null && d.Discount.Type.BaseDiscountType == BaseDiscountType.VolumeDiscount).ToList();

			var volume_discounts = _detailedCost == null ? null : _detailedCost.VolumeDiscounts;

			// For additive rebates of 10 and 5, the ratio is 0.85 and the percentage is 15. On a
			// raw cost of 1000 this gives 850 after volume discounts, plus BonusCost.
			decimal dr = GetCmnDiscountRatio(discounts, volume_discounts);
			decimal vol_discount_percent = (decimal.One - dr) * 100m;

			decimal raw_cost = tariffication_cost.AfterSpecialDiscounts;
			tariffication_cost.AfterVolumeDiscounts = raw_cost - ((raw_cost * vol_discount_percent) / 100m);
			tariffication_cost.AfterVolumeDiscounts += tariffication_cost.BonusCost; //иначе округление 32 из 31.25

			// Only reductions are capped. A margin gives a negative percentage, which Math.Min
			// leaves untouched. With a cap of 12, a 15 percent discount on 1000 gives 880 plus
			// BonusCost.
			vol_discount_percent = Math.Min(vol_discount_percent, scale.MaxDiscountPercent);

			tariffication_cost.AfterMaxDiscount = raw_cost - ((raw_cost * vol_discount_percent) / 100m);
			tariffication_cost.AfterMaxDiscount += tariffication_cost.BonusCost; //иначе округление 32 из 31.25
		}

		/// <summary>
		/// Рассчитывает скидки и руководствуется их правилами применения. Правила: не применяются = 0; миусные и '+' сложением складываются,
		/// минусные и 'x' умножаются на 1.
		/// </summary>
		/// <param name="discounts">Скидки.</param>
		/// <param name="volume_discounts">Детализация скидок по объему игнорируется, если null.</param>
		/// <param name="base_growth">Базовый рост для расчёта влияния на цену. Игнорится, если volume_discounts == null.</param>
		/// <param name="base_add_discount">Сложение для дополнительной моды плюс.</param>
		/// <returns>Коэффициент цены.</returns>
		public static decimal GetCmnDiscountRatio(ICollection<UsedDiscount> discounts, ICollection<DiscountStatistics> volume_discounts = null,
			decimal base_growth = 0, decimal base_add_discount = 0)
		{
			// base_add_discount is a percentage that starts the additive sum. GetBlockInfo passes
			// the position markup here as a percentage of the spot cost.
			decimal result = base_add_discount;

			// Спец. скидки не применяются в объемных. Они подсчитываются отдельно.
			var values = discounts.Where(d => d.Enabled && d.Discount != null && d.Discount.Type != null && !d.Discount.Type.IsSpecialDiscount()).ToList();

			var add_operands = values.Where(x => x.Discount.DiscountCombinationType == DiscountCombinationType.Addition);
			foreach (var dv in add_operands)
			{
				// Rebates lower the sum and margins raise it, so a 10 rebate plus a 3 margin add
				// up to -7.
				decimal value = (decimal)dv.Value;
				DiscountApplyType apply_type = dv.ApplyType;
				decimal diff = apply_type == DiscountApplyType.Rebate ? -value : value;
				result += diff;

				if (volume_discounts != null)
				{
					// Cost impact is value percent of base_growth. When base_growth is left at 0,
					// the entry only counts another use.
					UpdateDetailedDiscounts(volume_discounts, dv, base_growth * (decimal)dv.Value / 100);
				}
			}

			// Turns the summed percentage into a price factor: -7 becomes 0.93.
			result = decimal.One + (result / 100);

			var mul_operands = values.Where(x => x.Discount.DiscountCombinationType == DiscountCombinationType.Multiplication);
			foreach (var dv in mul_operands)
			{
				// Multiplicative discounts are applied after the additive ones, one factor at a
				// time: 0.93 times a rate of 0.9 gives 0.837.
				result *= dv.DiscountRate;

				if (volume_discounts != null)
				{
					UpdateDetailedDiscounts(volume_discounts, dv, base_growth * (decimal)dv.Value / 100);
				}
			}

			return result;
		}

		/// <summary>
		/// Загружает всё необходимое для подсчёта.
		/// </summary>
		public void Ensure()
		{
			if (_actual)
			{
				return;
			}

			// Setting the flag before the work makes nested calls through the count properties
			// return at once instead of recursing.
			_actual = true;

			// Without a grid, the totals are zeroed and the flag is cleared, so the next call
			// checks again.
			if (_mediaGridView == null)
			{
				DiscardGrid();
				return;
			}

			DateTime begin_date = MediaPlan.BeginDate;
			DateTime end_date = MediaPlan.EndDate;

			foreach (DateTime date in MediaPlannerUtils.EachDay(begin_date, end_date))
			{
				// Only dates missing from the cache are priced, so after DiscardDay only the
				// discarded dates are recomputed.
				if (_cachedDays.ContainsKey(date))
				{
					continue;
				}

				DayInfo day_info = GetDayInfo(date);
				_cost.Pure += day_info.Cost.Pure;
				_cost.AfterSpecialDiscounts += day_info.Cost.AfterSpecialDiscounts;
				_cost.BonusCost += day_info.Cost.BonusCost;

				_fullCost.Pure += day_info.FullCost.Pure;
				_fullCost.AfterSpecialDiscounts += day_info.FullCost.AfterSpecialDiscounts;
				_fullCost.BonusCost += day_info.FullCost.BonusCost;

				_bonusCount += day_info.BonusCount;
				_phonogramsCount += day_info.PhonogramsCount;

				_cachedDays[date] = day_info;
			}

			// The volume and max-discount results are always recomputed from the current totals,
			// since every cached day feeds into them.
			ApplyValueDiscounts(_cost);
			ApplyValueDiscounts(_fullCost);
		}

		private Dictionary<BaseDiscounts, UsedDiscount> SpecialUsedDiscounts
		{
			get
			{
				// Built from Discounts once and reused while non-empty; GetDetailedCost clears it
				// to force a rebuild.
				if (_specialUsedDiscounts != null && _specialUsedDiscounts.Count > 0)
				{
					return _specialUsedDiscounts;
				}

				_specialUsedDiscounts = new Dictionary<BaseDiscounts, UsedDiscount>();

				foreach (UsedDiscount d in Discounts)
				{
					if (d.Discount.Type != null)
					{
						// Keyed by the discount type id cast to BaseDiscounts. When two discounts
						// share a type, the later one in name order wins.
						_specialUsedDiscounts[(BaseDiscounts)d.Discount.Type.Id] = d;
					}
				}

				return _specialUsedDiscounts;
			}
		}

		private DayInfo GetBlockInfo(GridBlock block)
		{
			var cost = new ItemCost();
			var full_cost = new ItemCost();

			TariffScale scale = MediaPlan.GetTariffScaleBySchedule(Schedule.Id);

			if (scale == null)
			{
				return new DayInfo(cost, full_cost, 0, 0);
			}

			int count_phonograms = 0;
			int count_bonus = 0;

			Dictionary<int, SpotCostInfo> phonograms_separate_info = new Dictionary<int, SpotCostInfo>();

			var phonograms_refs = block.Phonograms;

			foreach (var ph_ref in phonograms_refs)
			{
				// Skips references from an older grid version and spots that belong to another
				// plan.
				if (ph_ref.Version != _mediaGridView.CurrentVersion || ph_ref.Value.MediaPlan != MediaPlan)
				{
					continue;
				}

				Phonogram ph = ph_ref.Value;
				// Prices the schedule-local copy of the spot when there is one.
				var locphon = ph.GetLocalSpot(Schedule);
				if (!ReferenceEquals(ph, locphon))
					ph = locphon;

				if (_detailPhonograms != null && _detailPhonograms.Count > 0 && !_detailPhonograms.Exists(x => x.Type.Id == ph.Type.Id))
				{
					continue;
				}

				var temp_info = new SpotCostInfo();
				temp_info.Phonogram = ph;

				int schedule_id = Schedule.Id;
				// Schedule-specific parameters override the public ones when they exist.
				var attr = ph_ref.ContainsPrivateParam(schedule_id) ? ph_ref[schedule_id] : ph_ref.PublicParams;
				bool? released = attr.Released;

				// Only spots explicitly marked as not released are skipped; an unknown state still
				// counts.
				if (_countReleasedOnly && released != null && !released.Value)
				{
					continue;
				}

				// Bonus spots are counted before the base cost lookup, so a bonus spot with no
				// base cost still counts as a bonus.
				bool temp_bonus = attr.Bonus ?? false;
				if (temp_bonus)
				{
					count_bonus++;
				}

				BaseCost base_cost
					= scale.BaseCosts.Find(base_cost_ => base_cost_.ShowType == ph.Type && base_cost_.Hour == block.Hour && base_cost_.Day.IsThatDate(block.Date));
				// A spot without a matching base cost is counted and listed with zero cost but
				// adds nothing to the totals.
				if (base_cost == null)
				{
					count_phonograms++;
					phonograms_separate_info[ph_ref.Id] = temp_info;
					continue;
				}

				temp_info.BaseCostId = base_cost.Id;

				decimal ph_cost = 0;

				// The duration is in milliseconds, as the division by 1000 here and in
				// GetStepTariffingRatio shows.
				temp_info.Duration = _mediaGridView.GetPhonogramsDuration(new Phonogram[] { ph }, ph.UsePlannedDuration);

				if (base_cost.TariffType == TariffScaleType.ForPlacement)
				{
					ph_cost = base_cost.Cost;
				}
				else if (base_cost.TariffType == TariffScaleType.PerSecond)
				{
					var dur = (decimal)temp_info.Duration;
					ph_cost = base_cost.Cost * dur;
					// A per-second rate of 50 with a duration of 30500 gives 50 × 30500 / 1000 =
					// 1525, rounded to the configured precision.
					ph_cost = Round(ph_cost / 1000.0M, _component.Settings.RoundPrecission, _component.Settings.PrecissionType);
				}
				else if (base_cost.TariffType == TariffScaleType.ForStepping)
				{
					// The stepping tariff multiplies the base cost by the ratio of the step that
					// matches the duration; a duration with no matching step costs 0.
					decimal step_ratio = GetStepTariffingRatio(scale.Id, temp_info.Duration);
					ph_cost = base_cost.Cost * step_ratio;
				}

				temp_info.IsBonus = temp_bonus;
				temp_info.Cost = ph_cost;
				
				// Full cost counts every spot; the plan cost leaves bonus spots out of Pure.
				full_cost.Pure += ph_cost;
				if (!temp_bonus)
				{
					cost.Pure += ph_cost;
				}

				decimal ph_cost_a = 0;

				// First, second, third or last placement adds a position markup. Any other
				// placement subtracts the free-position discount.
				if (IsSpecialPositionDiscount(attr.Placement))
				{
					ph_cost_a = GetSpecialDiscountsGrowth(ph_cost, attr.Placement);
				}
				else
				{
					ph_cost_a = -1 * GetSpecialDiscountGrowth(ph_cost, BaseDiscounts.FreePositionDiscount);
				}

				if (attr.DiscountsIdentifiers != null)
				{
					// The markup becomes a percentage for the compilation formula. Take a cost of
					// 1000 with a 200 markup: that is 20 percent, and an additive compilation
					// rebate of 5 makes the ratio 1.15, so the cost becomes 1150.
					decimal ph_comp_perc = ph_cost != 0 ? (ph_cost_a * 100) / ph_cost : 0;

					// _discounts is already filled at this point because the growth calls above
					// read SpecialUsedDiscounts, which reads Discounts. The enabled check happens
					// inside GetCmnDiscountRatio.
					var disc = _discounts.Where(d => 
						d.Discount.Type.BaseDiscountID == (int)BaseDiscounts.AutoCompilationDiscount 
						&& attr.DiscountsIdentifiers.Contains(d.Discount.Type.Id)).ToList();

					var discount_list = _detailedCost == null ? null : _detailedCost.SpotDiscounts;

					decimal cmn_discount_value = GetCmnDiscountRatio(disc, discount_list, ph_cost, ph_comp_perc);

					ph_cost *= cmn_discount_value;
				}
				else
				{
					ph_cost += ph_cost_a;
				}

				// Стоимость после спец. скидок (всех).
				decimal ph_cost_b = ph_cost;

				// A bonus spot adds nothing to the plan's AfterSpecialDiscounts. Its cost less the
				// bonus discount goes to BonusCost instead: a cost of 100 with a 50 percent bonus
				// discount adds 50.
				if (temp_bonus)
				{
					decimal bonus_subs_impact = GetSpecialDiscountGrowth(ph_cost, BaseDiscounts.BonusDiscount);
					// Вычитать скидку.
					cost.BonusCost += ph_cost_b - bonus_subs_impact;

					ph_cost_b = 0.0M;
				}
				
				{
					full_cost.AfterSpecialDiscounts += ph_cost;
					cost.AfterSpecialDiscounts += ph_cost_b;
				}

				// Объемная скидка.
				var vol_discounts = _discounts.Where(d => d.Enabled && d.Discount.Type != null &&
					d.Discount.Type.BaseDiscountType == BaseDiscountType.VolumeDiscount).ToList();
				var vol_discounts_list = _detailedCost == null ? null : _detailedCost.VolumeDiscounts;

				decimal vol_discount_ratio = GetCmnDiscountRatio(vol_discounts, vol_discounts_list);

				// Uses the same cap as ApplyValueDiscounts, applied per spot: a ratio of 0.85 with
				// a 12 percent cap becomes 0.88.
				decimal vol_discount_percent = (decimal.One - vol_discount_ratio) * 100m;
				vol_discount_percent = Math.Min(vol_discount_percent, scale.MaxDiscountPercent);
				vol_discount_ratio = (100m - vol_discount_percent) / 100m;

				temp_info.CostAfterDiscounts = ph_cost;
				temp_info.CostAfterDiscountsWithBonus = ph_cost_b;
				// A bonus spot's final cost is ph_cost_b, which is 0 at this point; other spots
				// get the volume-discounted cost.
				temp_info.FinalCost = temp_info.IsBonus ? ph_cost_b : ph_cost * vol_discount_ratio;

				count_phonograms++;
				// Spots are keyed by reference id; a repeated id replaces the earlier entry.
				phonograms_separate_info[ph_ref.Id] = temp_info;
			}

			return new DayInfo(cost, full_cost, count_bonus, count_phonograms, phonograms_separate_info);
		}

		public static decimal MathRound(decimal value, int digits)
		{
			// Rounds half away from zero: 2.345 to two digits gives floor(234.5 + 0.5) / 100 =
			// 2.35, and -2.345 gives -2.35.
			decimal mul = Convert.ToDecimal(Math.Pow(10, digits));
			decimal temp = Math.Floor(Math.Abs(value) * mul + 0.5M);
			return (decimal)Math.Sign(value) * temp / mul;
		}

		public static decimal Round(decimal value, int digits, PrecissionType precission)
		{
			// Only ARM precision uses half-away-from-zero. Otherwise decimal Math.Round rounds
			// half to even, so 2.345 becomes 2.34.
			if (precission == PrecissionType.ARM)
			{
				return MathRound(value, digits);
			}
			else
			{
				return Math.Round(value, digits);
			}
		}

		private bool IsSpecialPositionDiscount(TrailerPlacementMethod placement)
		{
			return placement == TrailerPlacementMethod.FirstInBlock || placement == TrailerPlacementMethod.SecondInBlock ||
					placement == TrailerPlacementMethod.ThirdInBlock || placement == TrailerPlacementMethod.LastInBlock;
		}

		private decimal GetSpecialDiscountsGrowth(decimal base_growth, TrailerPlacementMethod placement)
		{
			decimal cost_growth = 0.0M;
			if (SpecialUsedDiscounts == null)
			{
				return cost_growth;
			}

			// Maps the placement to its markup type and returns that discount's growth, without a
			// sign.
			return GetSpecialDiscountGrowth(base_growth, GetBaseDiscountTypeByPosition(placement));
		}

		public static BaseDiscounts GetBaseDiscountTypeByPosition(TrailerPlacementMethod placement)
		{
			switch (placement)
			{
				case TrailerPlacementMethod.FirstInBlock: return BaseDiscounts.FirstPositionMarkup;
				case TrailerPlacementMethod.SecondInBlock: return BaseDiscounts.SecondPositionMarkup;
				case TrailerPlacementMethod.ThirdInBlock: return BaseDiscounts.ThirdPositionMarkup;
				case TrailerPlacementMethod.LastInBlock: return BaseDiscounts.LastPositionMarkup;
			}
			// Any placement other than the four fixed positions is treated as a free position.
			return BaseDiscounts.FreePositionDiscount;
		}

		private decimal GetSpecialDiscountGrowth(decimal base_growth, BaseDiscounts discount_type)
		{
			decimal cost_growth = 0.0M;

			// A missing or disabled discount contributes 0.
			if (!SpecialUsedDiscounts.ContainsKey(discount_type))
			{
				return cost_growth;
			}

			var discount = SpecialUsedDiscounts[discount_type];
			if (!discount.Enabled)
			{
				return cost_growth;
			}

			// Growth is value percent of the base regardless of apply type; callers decide whether
			// to add or subtract it.
			cost_growth = base_growth * (decimal)discount.Value / 100;

			if (_detailedCost != null)
			{
				// During GetDetailedCost the growth is also recorded in the spot discount
				// statistics.
				UpdateDetailedDiscounts(_detailedCost.SpotDiscounts, discount, cost_growth);
			}

			return cost_growth;
		}

		/// <summary>
		/// Возвращает стоимость фонограммы.
		/// </summary>
		/// <param name="block">Рекламный блок.</param>
		/// <param name="ph_ref">Ссылка на фонограмму.</param>
		/// <returns>Стоимость.</returns>
		public decimal GetSpotCost(GridBlock block, ReferenceSet<Phonogram>.ReferenceItem ph_ref)
		{
			decimal err_cost = 0.0M;

			TariffScale scale = MediaPlan.GetTariffScaleBySchedule(Schedule.Id);

			if (scale == null)
			{
				return err_cost;
			}

			// Returns 0 for any spot the grid-wide calculation would also skip.
			if (ph_ref.Version != _mediaGridView.CurrentVersion || ph_ref.Value.MediaPlan != MediaPlan)
			{
				return err_cost;
			}

			// Стоимость.
			Phonogram ph = ph_ref.Value;
			// Takes the schedule from the plan when it has one, otherwise the spot's current
			// schedule.
			int schedule_id = MediaPlan.Schedule != null ? MediaPlan.Schedule.Id : ph_ref.Value.CurrentSchedule.Id;
			var attr = ph_ref.ContainsPrivateParam(schedule_id) ? ph_ref[schedule_id] : ph_ref.PublicParams;
			bool? released = attr.Released;
			if (_countReleasedOnly && released != null && !released.Value)
			{
				return err_cost;
			}

			BaseCost base_cost
				= scale.BaseCosts.Find(base_cost_ => base_cost_.ShowType == ph.Type && base_cost_.Hour == block.Hour && base_cost_.Day.IsThatDate(block.Date));
			if (base_cost == null)
			{
				return err_cost;
			}

			decimal ph_cost = 0;

			if (base_cost.TariffType == TariffScaleType.ForPlacement)
			{
				ph_cost = base_cost.Cost;
			}
			else if (base_cost.TariffType == TariffScaleType.PerSecond)
			{
				decimal dur = _mediaGridView.GetPhonogramsDuration(new Phonogram[] { ph }, ph.UsePlannedDuration);
				ph_cost = base_cost.Cost * dur;
			}
			else if (base_cost.TariffType == TariffScaleType.ForStepping)
			{
				decimal step_ratio = GetStepTariffingRatio(scale.Id, _mediaGridView.GetPhonogramsDuration(new Phonogram[] { ph }, ph.UsePlannedDuration));
				ph_cost = base_cost.Cost * step_ratio;
			}

			// Доп. наценки.
			decimal ph_cost_a;

			// Only the position growth is applied here; compilation, bonus and volume discounts
			// are not.
			ph_cost_a = GetSpecialDiscountsGrowth(ph_cost, attr.Placement);

			ph_cost += ph_cost_a;

			// Unlike GetBlockInfo, the per-second division and rounding happen after the markup
			// has been added.
			if (base_cost.TariffType == TariffScaleType.PerSecond)
			{
				ph_cost = Round(ph_cost / 1000.0M, _component.Settings.RoundPrecission, _component.Settings.PrecissionType);
			}

			return ph_cost;
		}

		public decimal GetStepTariffingRatio(int tariff_scale_id, int ph_duration)
		{
			List<StepTariffingItem> list;

			// The lock guards only the loading and lookup of the cache; the loaded list is then
			// read outside it.
			lock (_stepTariffingDictCache)
			{
				if (!_stepTariffingDictCache.ContainsKey(tariff_scale_id))
				{
					list = _component.DataAccessor.GetStepTariffingList(tariff_scale_id);
					list.Sort(new StepTariffingItemComparer(StepTariffingItemComparer.SortType.byMinDuration));

					_stepTariffingDictCache[tariff_scale_id] = list;
				}
				else
				{
					list = _stepTariffingDictCache[tariff_scale_id];
				}
			}

			// Integer division truncates, so 30999 ms counts as 30 seconds.
			var sec = ph_duration / 1000; // Всё в секундах
			foreach (var item in list)
			{
				// The list is sorted by minimum duration, and the first step whose borders contain
				// the duration supplies the ratio.
				if (item.IsBorder(sec))
				{
					return item.Ratio;
				}
			}
			return 0.0M;
		}

		/// <summary>
		/// Возвращает стоимость рекламного блока.
		/// </summary>
		/// <param name="block">Рекламный блок.</param>
		/// <param name="include_bonus_discount">Включать бонусную скидку.</param>
		/// <returns>Стоимость.</returns>
		public decimal GetBlockPureCost(GridBlock block, bool include_bonus_discount)
		{
			// Prices the block afresh without touching the cache. Passing true returns the cost
			// without bonus spots; passing false returns the cost with all spots.
			DayInfo block_info = GetBlockInfo(block);
			if (!include_bonus_discount)
			{
				return block_info.FullCost.Pure;
			}

			return block_info.Cost.Pure;
		}

		/// <summary>
		/// Возвращает подсчитанную стоимость.
		/// </summary>
		/// <param name="include_bonus_discount">Включать бонусную скидку.</param>
		/// <param name="with_discounts">С применением скидок или без.</param>
		/// <returns>Стоимость.</returns>
		public decimal GetCost(bool include_bonus_discount, bool with_discounts)
		{
			Ensure();
			// With discounts, the result is the capped total, including the bonus spots' remaining
			// cost; without discounts, it is the raw tariff sum.
			TarifficationCost cost = include_bonus_discount ? _cost : _fullCost;
			decimal result = with_discounts ? cost.AfterMaxDiscount : cost.Pure;
			return result;
		}

		/// <summary>
		/// Возвращает подсчитанное количество фонограмм.
		/// </summary>
		/// <returns>Количество.</returns>
		public int GetCount()
		{
			Ensure();
			return _phonogramsCount;
		}

		/// <summary>
		/// Возвращает подсчитанное количество бонусов.
		/// </summary>
		/// <returns>Количество.</returns>
		public int GetBonusCount()
		{
			Ensure();
			return _bonusCount;
		}

		/// <summary>
		/// Возвращает подсчитанную стоимость бонусов.
		/// </summary>
		/// <returns>Стоимость.</returns>
		public decimal GetBonusCost()
		{
			Ensure();
			// This equals the summed bonus discount of the bonus spots. A bonus spot worth 100
			// with a 50 percent bonus discount gives 100 - 0 - 50 = 50.
			return _fullCost.AfterSpecialDiscounts - _cost.AfterSpecialDiscounts - _cost.BonusCost;
		}
		#endregion

		#region Private methods

		private TariffScale RowToTariffScale(DataRow row, Network network)
		{
			var id = (int)row["id"];
			// The exchange column holds hundredths, so 7550 becomes 75.50.
			var scale = new TariffScale(id, _component.DataAccessor)
			{
				Network = network,
				BeginDate = (DateTime)row["begin_date"],
				MaxDiscountPercent = (short)row["max_persent"],
				ExchangeRate = (int)row["exchange"] / 100M
			};

			return scale;
		}

		/// <summary>
		/// Именно этот метод нужно использовать при отображении посуточного расчёта.
		/// </summary>
		/// <returns></returns>
		public DetailedCost GetDetailedCost(List<Phonogram> actual_phonograms = null)
		{
			// Statistics are collected only during this call: _detailedCost is set here and
			// cleared before returning.
			_detailedCost = new DetailedCost();
			_detailPhonograms = actual_phonograms;
			// Clearing the discount caches and the grid forces a full recalculation, so every spot
			// and discount passes through the statistics.
			if (_discounts != null) _discounts.Clear();
			if (_specialUsedDiscounts != null) _specialUsedDiscounts.Clear();
			DiscardGrid();

			Ensure();

			_detailedCost.FullItemsCount = _phonogramsCount;
			_detailedCost.BonusItemsCount = _bonusCount;

			_detailedCost.Cost = _cost;
			_detailedCost.FullCost = _fullCost;

			// Clones are returned so that later recalculations, which reset and change _cost and
			// _fullCost, do not alter the result.
			_detailedCost.Cost = _cost.Clone();
			_detailedCost.FullCost = _fullCost.Clone();

			_detailedCost.SortDiscountStatistics();

			var res = _detailedCost;

			// Resetting these fields stops later calculations from adding statistics or filtering
			// spots.
			_detailedCost = null;
			_detailPhonograms = null;

			return res;
		}

		public SpotCostInfo GetSeparateSpotCost(GridBlock block, int spot_id)
		{
			DayInfo block_info = GetBlockInfo(block);
			SpotCostInfo result = new SpotCostInfo();
			// TryGetValue assigns null when the spot id is missing, so the caller receives null
			// rather than an empty SpotCostInfo.
			block_info.SeparateSpotsInfo.TryGetValue(spot_id, out result);
			return result;
		}

		#endregion

		private static void UpdateDetailedDiscounts(ICollection<DiscountStatistics> discounts, UsedDiscount discount, decimal cost_impact)
		{
			// Nothing is recorded outside detailed mode or for a used discount without a scale
			// discount.
			if (discounts == null || discount == null || discount.Discount == null)
			{
				return;
			}

			// Statistics are merged by the scale's discount, one entry per discount, with a usage
			// count and the summed impact (used discounts not yet saved all have the id -1).
			var temp_info = discounts.FirstOrDefault(x => x.Id == discount.Discount.Id);
			if (temp_info == null)
			{
				// The first use creates an entry. SpecialDiscountsId is set to the base discount
				// id, or -1 when there is none, and SortDiscountStatistics orders entries by that
				// value.
				discounts.Add(new DiscountStatistics()
				{
					ItemsCount = 1,
					CostImpact = cost_impact,
					Id = discount.Discount.Id,
					Name = discount.Name,
					ValuePercent = discount.Value,
					Type = discount.Discount.Type,
					ApplyType = discount.ApplyType,
					DiscountCombinationType = discount.Discount.DiscountCombinationType,
					SpecialDiscountsId = discount.Discount.Type.BaseDiscountID ?? -1
				});

				return;
			}

			// Later uses only raise the count and add the impact; name, value and apply type stay
			// as first recorded.
			temp_info.ItemsCount++;
			temp_info.CostImpact += cost_impact;
		}
	}
}
