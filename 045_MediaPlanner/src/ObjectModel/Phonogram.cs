/*
 * Models one planned spot in a media plan: its plan number, type, placement data, attribute
 * dictionaries, a set of inner items (text or external phonograms) and a list of per-schedule
 * replacement spots. Most derived values (Text, Duration, DDB_ID, Attributes) branch on the owning
 * plan's type. In a Fed plan, and in a MultiLocal plan when the spot counts as federal, they are
 * read from this object. When a MultiLocal spot has a replacement for the plan's current schedule,
 * they are read from that replacement's Spot, and any other plan type yields an empty string, 0 or
 * null. MediaPlan must be assigned before these members give plan-specific results, and the
 * IMediaPlannerComponent passed to the constructor supplies settings and data access. The nested
 * AttributeMap is a read view over the two attribute dictionaries, which are filled through
 * SetAttributes.
 */
namespace MediaPlanner.ObjectModel
{
	using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	using System.Collections.Generic;
    using Wintellect.PowerCollections;
    using storm.controls.planningGrid;
    using MediaPlanner;
    using D23API.Broadcasts.Models;

    /// <summary>
    /// Информацыя оХронограмме.
    /// </summary>
    public class Phonogram : ICloneable
    {
        ///<summary>
        ///Словарь атрибутов
        ///</summary>
        private Dictionary<int,PhonogramAttribute> attributes = new Dictionary<int,PhonogramAttribute>();

        /// <summary>
        /// Словарь значений атрибутов
        /// </summary>
        private Dictionary<int, PhonogramAttributeValue> attributeValues = new Dictionary<int, PhonogramAttributeValue>();

		/// <summary>
		/// Кеширование id ХРОНО.
		/// </summary>
		private int		id;

		/// <summary>
		/// Кеширование media_plan_id.
		/// </summary>
	    private MediaPlan		mediaPlan		= null;

		/// <summary>
		/// Кеширование type_id
		/// </summary>
		private SpotShowType	type;

        /// <summary>
        /// Кеширование порядкового номера в плане.
        /// </summary>
        private Int16 planNumber;

        private DateTime? releaseDate;

		/// <summary>
		/// Кеширование атрибутов видеоряда.
		/// </summary>
        private AttributeMap attributeMap;

        /// <summary>
        /// Получить порядковый номер
        /// </summary>
        public Int16 PlanNumber
        {
            get { return planNumber; }
            set { planNumber = value; }
        }

        /// <summary>
        /// Получить порядковый номер с буквенным идентификатором
        /// </summary>
        public string PlanIdentifier
        {
            // Delegates formatting to the helper, passing the component's alpha-identifier setting
            // and the plan number, so the result depends on the component's current settings.
            get { return PhonogramIdentifierHelper.GetIdentifier(component.Settings.AlphaIdentifierCheck, PlanNumber); }
        }

        /// <summary>
        /// Reads MediaPlan.PlanType without a null check, so MediaPlan must be set; callers below
        /// test mediaPlan for null first.
        /// </summary>
        public bool IsFederalSpot
        {
            get
            {
                // A spot in a Fed plan reports false here, while Text, Duration and the other
                // branching members test for Fed before they look at this flag.
                if (MediaPlan.PlanType == MediaPlanType.Fed)
                    return false;

                // In any other plan type the spot is federal unless a replacement exists whose
                // positive ScheduleId equals the current schedule's id and whose LocalSpotUsed is
                // set; with no current schedule nothing matches, so the result is true.
                return !SubstSpots.Exists(repSpot => mediaPlan.Schedule != null && repSpot.ScheduleId > 0 && repSpot.ScheduleId == mediaPlan.Schedule.Id && repSpot.LocalSpotUsed);
            }
        }

        /// <summary>
        /// Browsable(false) hides the property from components that honour BrowsableAttribute, such
        /// as a PropertyGrid.
        /// </summary>
        [Browsable(false)]
        public DateTime? ReleaseDate
        {
            get { return releaseDate; }
            set { releaseDate = value; }
        }

        /// <summary>
        /// Заметки
        /// </summary>
        public string Text
        {
            // The setter stores into spotNameText, but this getter returns that cached name only
            // through GetPhonogramItemText on the federal path. For a local spot it shows the
            // replacement's text instead.
            get
            {
                if (mediaPlan == null) 
                    return string.Empty;

                // Reads the flag once into a local, because each read of IsFederalSpot scans
                // SubstSpots again.
                bool IsFederalSpot = this.IsFederalSpot;

                if (MediaPlan.PlanType == MediaPlanType.Fed || (MediaPlan.PlanType == MediaPlanType.MultiLocal && IsFederalSpot))
                {
                    return GetPhonogramItemText();
                }
                else if (MediaPlan.PlanType == MediaPlanType.MultiLocal && !IsFederalSpot)
                {
                    // This search does not test LocalSpotUsed and takes the first replacement
                    // whose ScheduleId matches the current schedule.
                    var replaceSpot = this.SubstSpots.Find(repSpot => mediaPlan.Schedule != null && repSpot.ScheduleId > 0 && repSpot.ScheduleId == mediaPlan.Schedule.Id);

                    if (replaceSpot == null)
                        return string.Empty;
                    else
                        return replaceSpot.Spot.GetPhonogramItemText();
                }
                else
                {
                    return string.Empty;
                }
            }

            set { spotNameText = value; }
        }

        /// <summary>
        /// Exposes the replacement spot for the current schedule of a non-federal MultiLocal spot,
        /// and null in every other case.
        /// </summary>
        public Phonogram AvailableLocalSpot
        {
            get
            {
                if (mediaPlan == null) 
                    return null;

                if (MediaPlan.PlanType == MediaPlanType.Fed)
                    return null;

                if (IsFederalSpot)
                    return null;

                var replaceSpot = this.SubstSpots.Find(repSpot => mediaPlan.Schedule != null && repSpot.ScheduleId > 0 && repSpot.ScheduleId == mediaPlan.Schedule.Id);

                if (replaceSpot == null)
                    return null;
                else
                    return replaceSpot.Spot;
            }
            // The setter does not create a replacement entry. It only swaps the Spot of the
            // existing one, so the entry for the current schedule must already be in SubstSpots.
            set
            {
                if (MediaPlan.PlanType == MediaPlanType.Fed)
                    return;

                if (IsFederalSpot)
                    return;

                var replaceSpot = this.SubstSpots.Find(repSpot => mediaPlan.Schedule != null  && repSpot.ScheduleId > 0 && repSpot.ScheduleId == mediaPlan.Schedule.Id);

                // Reaching here means no entry matches the current schedule, so the assignment
                // cannot be stored and an exception is thrown instead of being ignored.
                if (replaceSpot == null)
                    throw new System.Exception("Can not edit MultiLocal spot");
                else
                    replaceSpot.Spot = value;
        }
        }

        /// <summary>
        /// Unlike the members tied to the current schedule, this takes any schedule and requires
        /// LocalSpotUsed. It falls back to this spot itself when schedule is null or nothing
        /// matches, so it never returns null unless a matching entry's Spot is null.
        /// </summary>
        public Phonogram GetLocalSpot(Schedule schedule)
        {
            var replaceSpot = this.SubstSpots.Find(repSpot => schedule != null && repSpot.ScheduleId > 0 && repSpot.ScheduleId == schedule.Id && repSpot.LocalSpotUsed);

            if (replaceSpot == null)
                return this;
            else
                return replaceSpot.Spot;
        }

        /// <summary>
        /// Получить код ролика ЦЕНТР в базе ХРОНО
        /// </summary>
        public int? CovenanteeID
        {
            get { return covenanteeID; }
            set
            {
                covenanteeID = value;
            }
        }

        public Covenantee Covenantee
        {
            get { return this.covenantee; }
            set { this.covenantee = value; }
        }

        /// <summary>
        /// Получить имя ролика ЦЕНТР в базе ХРОНО
        /// </summary>
        public string CovenanteeName
        {
            // Loads the covenantee lazily: only when none is cached and CovenanteeID is positive
            // is the data accessor queried, and the result is cached in covenantee so that later
            // reads skip the query.
            get
            {
                if (covenantee == null)
                    if (CovenanteeID != null)
                        if (CovenanteeID > 0)
                            covenantee = component.DataAccessor.GetCovenantee((int)CovenanteeID.Value);

                // Both a missing covenantee and a covenantee with a null Name give an empty
                // string.
                if (covenantee != null && covenantee.Name != null)
                    return covenantee.Name;

                return "";
            }
        }

        /// <summary>
        /// Получить план, котормоу принадлежит данный элемент.
        /// </summary>
        [Browsable(false)]
        public MediaPlan MediaPlan
        {
            get { return mediaPlan; }
            set { mediaPlan = value; }
        }

        public string MediaPlanName
        {
            get
            {
                if (mediaPlan != null)
                    return mediaPlan.Name;
                return "";
            }
        }

        public string MediaPlanStatus
        {
            get
            {
                if (mediaPlan != null)
                    return MediaPlanner.MediaPlannerUtils.MediaPlanStatusToString(mediaPlan.Status);
                return "";
            }
        }

        /// <summary>
        /// Dereferences mediaPlan directly, so reading it before MediaPlan is set throws.
        /// </summary>
        public Schedule CurrentSchedule
        {
            get { return this.mediaPlan.Schedule; }
        }

        /// <summary>
        /// Получить тип элемента.
        /// </summary>
        public SpotShowType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Получить название темплейта
        /// </summary>
        public string TypeTemplateName
        {
            get
            {
                if (type != null)
                    return type.TemplateName;
                return string.Empty;
            }
        }

        /// <summary>
        /// Получить длительность элемента.
        /// </summary>
        public int Duration
        {
            get { return GetDuration(); }
        }

        public int PlannedDuration
        {
            // Same branching as Duration, but external items prefer their PlannedDuration when it
            // is non-zero.
            get { return GetDuration(checkPlannedDuration: true); }
        }

        /// <summary>
        /// флаг отображения фактической длительности
        /// </summary>
        public bool UsePlannedDuration
        {
            get { return this.plannedDuration; }
            set { this.plannedDuration = value; }
        }

        /// <summary>
        /// Applies the plan-type branching to durations. A federal spot sums its own inner items, a
        /// local spot sums the items of the replacement for the current schedule, and a missing
        /// plan, a missing replacement or another plan type gives 0.
        /// </summary>
        private int GetDuration(bool checkPlannedDuration = false)
        {
            if (mediaPlan == null) 
                return 0;

            bool IsFederalSpot = this.IsFederalSpot;

            if (MediaPlan.PlanType == MediaPlanType.Fed || (MediaPlan.PlanType == MediaPlanType.MultiLocal && IsFederalSpot))
            {
                return this.GetPhonogramDuration(this, checkPlannedDuration);
            }
            else if (MediaPlan.PlanType == MediaPlanType.MultiLocal && !IsFederalSpot)
            {
                var replaceSpot = this.SubstSpots.Find(repSpot => mediaPlan.Schedule != null && repSpot.ScheduleId > 0 && repSpot.ScheduleId == mediaPlan.Schedule.Id);

                if (replaceSpot == null)
                    return 0;
                else
                    return this.GetPhonogramDuration(replaceSpot.Spot, checkPlannedDuration);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Получить  Phonogram duration.
        /// </summary>
        /// <returns></returns>
        public int GetPhonogramDuration(Phonogram ph, bool checkPlannedDuration = false)
        {
            // Sums the durations of ph's inner items, not this object's, so the same instance can
            // measure a replacement spot; a null ph gives 0.
            int Duration = 0;

            if (ph == null)
                return Duration;
            
            foreach (var item in ph.InnerPhonograms.Items)
            {
                Duration += this.GetPhonogramItemDuration(item, checkPlannedDuration);
            }

            return Duration;
        }

        /// <summary>
        /// Получить  Phonogram duration.
        /// </summary>
        /// <returns></returns>
        public int GetPhonogramItemDuration(IPhonogramItem item, bool checkPlannedDuration = false)
        {
            // Only TextPhonogram and ExternalPhonogram add time; any other item type, like a null
            // item, counts as 0.
            int Duration = 0;
            if (item == null)
                return Duration;

            if (item is TextPhonogram)
            {
                Duration = ((TextPhonogram)item).Duration;
            }
            else if (item is ExternalPhonogram)
            {
                var ep = (ExternalPhonogram)item;
                if (checkPlannedDuration)
                {
                    // For example, PlannedDuration 0 and Duration 30 give 30, while
                    // PlannedDuration 25 gives 25.
                    Duration = ep.PlannedDuration != 0 ? ep.PlannedDuration : ep.Duration;
                }
                else
                {
                    Duration = ep.Duration;
                }
            }

            return Duration;
        }

        ///<summary>
        ///Кэшированное значение текста элемента
        ///</summary>
        private string spotNameText;

        /// <summary>
        /// Получить текст элемента ХРОНО.
        /// </summary>
        public string GetPhonogramItemText()
        {
            //Если присутствует загруженное название, возвращаем его
            if (!string.IsNullOrEmpty(spotNameText))
            {
                // A non-empty name set through Text or DeepClone takes priority over the items.
                return spotNameText;
            }

            // Only the first non-null text or external item is used; its Text or Name is returned
            // even when it is null.
            foreach (var item in InnerPhonograms.Items)
            {
                if (item != null)
                {
                    if (item is TextPhonogram)
                    {
                        return ((TextPhonogram)item).Text;
                    }
                    else if (item is ExternalPhonogram)
                    {
                        var ep = item as ExternalPhonogram;
                        return ep != null ? ep.Name : string.Empty;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the first external item's Id only for show-spot types: from this spot when it is
        /// federal, from the current schedule's replacement when it is local, and null otherwise.
        /// </summary>
        public int? DDB_ID
        {
            get
            {
                if (mediaPlan == null) 
                    return null;

                bool IsFederalSpot = this.IsFederalSpot;

                if (MediaPlan.PlanType == MediaPlanType.Fed || (MediaPlan.PlanType == MediaPlanType.MultiLocal && IsFederalSpot))
                {
                    // GetExternalPhonogram expects the first inner item to be an
                    // ExternalPhonogram, which this branch relies on for show-spot types.
                    if (Type.IsShowSpot())
                    {
                        return GetExternalPhonogram().Id;
                    }
                }
                else if (MediaPlan.PlanType == MediaPlanType.MultiLocal && !IsFederalSpot)
                {
                    var replaceSpot = this.SubstSpots.Find(repSpot => mediaPlan.Schedule != null && repSpot.ScheduleId > 0 && repSpot.ScheduleId == mediaPlan.Schedule.Id);

                    if (replaceSpot == null)
                        return null;

                    if (replaceSpot.Spot.Type.IsShowSpot())
                    {
                        return replaceSpot.Spot.GetExternalPhonogram().Id;
                    }
                }
                
                return null;
            }
        }

        public bool RemovedFlag
        {
            get
            {
                // True as soon as any external inner item is flagged as removed; no external items
                // gives false.
                foreach (ExternalPhonogram phn in GetExternalPhomograms())
                {
                    if (phn.RemovedFlag)
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Получить id положения в плане.
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Получить id материала ЦЕНТР в базе ХРОНО.
        /// </summary>
        public string ID_Number
        {
            get
            {
                // Unlike DDB_ID, this and the Category, Cast, Voice and Activity properties below
                // ignore the plan type and read this spot's own first item, never a local
                // replacement.
                if (Type.IsShowSpot())
                {
                    return GetExternalPhonogram().ID_Number;
                }
                else
                {
                    return null;
                }
            }
        }

        ///<summary>
        ///Категория спота; Нужна для выгрузки в xls. Выгружается при загрузке файла
        ///</summary>
        public string Category
        {
            get
            {
                if (Type.IsShowSpot())
                {
                    // Same rule as ID_Number: a value only for show-spot types, otherwise null.
                    return GetExternalPhonogram().Category;
                }
                else
                {
                    return null;
                }
            }
        }

        ///<summary>
        ///Состав актеров спота; Нужна для выгрузки в xls. Выгружается при загрузке файла
        ///</summary>
        public string Cast
        {
            get
            {
                if (Type.IsShowSpot())
                {
                    // Same rule as ID_Number: a value only for show-spot types, otherwise null.
                    return GetExternalPhonogram().Cast;
                }
                else
                {
                    return null;
                }
            }
        }

        ///<summary>
        ///Закадровый голос спота; Нужна для выгрузки в xls. Выгружается при загрузке файла
        ///</summary>
        public string Voice
        {
            get
            {
                if (Type.IsShowSpot())
                {
                    // Same rule as ID_Number: a value only for show-spot types, otherwise null.
                    return GetExternalPhonogram().Voice;
                }
                else
                {
                    return null;
                }
            }
        }

        ///<summary>
        ///Вид деятельности спота; Нужна для выгрузки в xls. Выгружается при загрузке файла
        ///</summary>
        public string Activity
        {
            get
            {
                if (Type.IsShowSpot())
                {
                    // Same rule as ID_Number: a value only for show-spot types, otherwise null.
                    return GetExternalPhonogram().Activity;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Список ссылок на объекты, как-то связанные с элементом :)
        /// </summary>
        private readonly ReferenceSet<IPhonogramItem> innerPhonograms;

        /// <summary>
        /// Expects at least one inner item with an ExternalPhonogram first; an empty set makes the
        /// indexing throw, and another item type makes the cast throw.
        /// </summary>
        public ExternalPhonogram GetExternalPhonogram()
        {
            var ph = Algorithms.ToArray(innerPhonograms.Items);
            return (ExternalPhonogram)(ph[0]);
        }

        public IEnumerable<ExternalPhonogram> GetExternalPhomograms()
        {
            // As an iterator, this copies the items into an array on the first MoveNext and yields
            // only the external ones from that copy, so later changes to the set do not affect a
            // running enumeration.
            var ph = Algorithms.ToArray(innerPhonograms.Items);

            foreach (var item in ph)
            {
                if (item is ExternalPhonogram)
                    yield return (ExternalPhonogram)item;
            }
        }

        /// <summary>
        /// Returns the live set itself; DeepClone fills a copy's set through this property.
        /// </summary>
        public ReferenceSet<IPhonogramItem> InnerPhonograms
        {
            get { return innerPhonograms; }
        }
	
		public override bool Equals(object obj)
		{
			Phonogram other=obj as Phonogram;
			// A null argument or an object that is not a Phonogram makes the cast give null, so
			// the result is false.
			if(object.Equals(other,null))
                return false;
			// Two spots are equal when they refer to the same MediaPlan, compared with ==, and
			// have the same plan number, whatever their Id or items.
			return other.MediaPlan==this.MediaPlan && this.PlanNumber==other.PlanNumber;
		}

		public override int GetHashCode()
		{
			// Shift binds tighter than XOR, so for example PlanNumber 3 contributes 192, which is
			// XORed with the plan's Id, the hash of Text and the spot's id.
			return (int) PlanNumber << 6 ^
				(MediaPlan==null? 0 : MediaPlan.Id) ^
				(string.IsNullOrEmpty(Text) ? 0:Text.GetHashCode()) ^
				id;
		}

		public Phonogram Clone()
		{
			// Shallow copy: the copy shares the inner set, SubstSpots list, attribute dictionaries
			// and attributeMap, and that map still reads the original object's dictionaries.
			return (Phonogram)MemberwiseClone();
		}

		public Phonogram DeepClone()
		{
			// Builds a new object with the same component and copies selected fields; releaseDate,
			// spotsCount, DaysCount, Broadcast, placementMethod and plannedDuration are not
			// assigned and keep their defaults in the copy.
			var result = new Phonogram(component);

			result.Id = this.Id;
			result.MediaPlan = this.MediaPlan;
            // Falls back to a clone of the plan's covenantee when none is cached, so MediaPlan and
            // its Covenantee must be non-null in that case.
            result.Covenantee = this.covenantee != null ? (Covenantee)(this.covenantee.Clone()) : (Covenantee)(this.MediaPlan.Covenantee.Clone());
			result.PlanNumber = this.PlanNumber;
			result.Type = this.Type;
			// Goes through the Text setter, so only the cached name is copied, not the derived
			// text.
			result.Text = this.spotNameText;
			result.CovenanteeID = this.CovenanteeID;
            // The attribute dictionaries and map are shared by reference, so attribute changes on
            // either object are seen by both.
            result.attributes = this.attributes;
            result.attributeValues = this.attributeValues;
            result.attributeMap = this.attributeMap;

			foreach(ReferenceSet<IPhonogramItem>.ReferenceItem item in this.InnerPhonograms)
			{
				// Item values are shared, but each reference item gets a new number from the
				// target set, keeping block id and time.
				var newItem = new ReferenceSet<IPhonogramItem>.ReferenceItem(item.Value,item.BlockId,item.BlockTime, result.InnerPhonograms.GetNewNumber());
				result.InnerPhonograms.Add(newItem);
			}

            foreach (var substSpot in this.SubstSpots)
            {
                // Replacement spots are cloned one by one, so editing a copy's replacement list or
                // entries leaves the source untouched, within what ReplacementSpot.Clone copies.
                result.SubstSpots.Add((ReplacementSpot)(substSpot.Clone()));
            }
		
			return result;
		}

        /// <summary>
        /// Keys both dictionaries by attribute Id, so a later value with the same Id overwrites an
        /// earlier one. Filling them together keeps every key in attributeValues present in
        /// attributes, which AttributeMap.Keys relies on.
        /// </summary>
        public void SetAttributes(IEnumerable<PhonogramAttributeValue> values)
        {
            foreach (PhonogramAttributeValue val in values)
            {
                attributeValues[val.Attribute.Id] = val;
                attributes[val.Attribute.Id] = val.Attribute;
            }
        }

        /// <summary>
        /// Applies the plan-type branching: a local MultiLocal spot exposes its current
        /// replacement's map, and every other case, including no plan, exposes this spot's own map.
        /// </summary>
        public AttributeMap Attributes
        {
            get
            {
                if (mediaPlan == null) 
                    return attributeMap;

                bool IsFederalSpot = this.IsFederalSpot;

                if (MediaPlan.PlanType == MediaPlanType.Fed || (MediaPlan.PlanType == MediaPlanType.MultiLocal && IsFederalSpot))
                {
                    return attributeMap;
                }
                else if (MediaPlan.PlanType == MediaPlanType.MultiLocal && !IsFederalSpot)
                {
                    var replaceSpot = this.SubstSpots.Find(repSpot => mediaPlan.Schedule != null && repSpot.ScheduleId > 0 && repSpot.ScheduleId == mediaPlan.Schedule.Id);

                    if (replaceSpot == null)
                        return attributeMap;
                    else
                        return replaceSpot.Spot.Attributes;
                }
                else
                {
                    return attributeMap;
                }
            }
        }

        public string MultilocalPlaceName
        {
            get
            {
                bool IsFederalSpot = this.IsFederalSpot;
                // Requires MediaPlan to be set, since IsFederalSpot reads its plan type; a Fed
                // plan's spot reports false there and so gets the local-spot string.
                return (IsFederalSpot) ? MediaPlanner.Properties.Resources.Str_FederalSpot : MediaPlanner.Properties.Resources.Str_LocalSpot;
            }
        }

        private List<ReplacementSpot> substSpots = new List<ReplacementSpot>();

        /// <summary>
        /// Must not be set to null, because the members above call Find and Exists on it without a
        /// check.
        /// </summary>
        public List<ReplacementSpot> SubstSpots
        {
            get { return substSpots; }
            set { substSpots = value; }
        }

        /// <summary>
        /// The attribute map is bound to this instance here. The component is kept for
        /// PlanIdentifier, CovenanteeName and DeepClone.
        /// </summary>
        public Phonogram(IMediaPlannerComponent c)
        {
            innerPhonograms = new ReferenceSet<IPhonogramItem>();
            attributeMap = new AttributeMap(this);
            component = c;
        }

        private IMediaPlannerComponent component;

        ///<summary>
        ///Расчётный индекс
        ///</summary>
        private int spotsCount;

        /// <summary>
        /// Получить расчётный индекс
        /// </summary>
        public int SpotsCount
        {
            get { return spotsCount; }
            set { spotsCount = value; }
        }

        /// <summary>
        /// For a MultiLocal plan, spotsCount 2 with total 6 shows as "2 (6)"; other plans show just
        /// the count.
        /// </summary>
        public string SpotsCountExt
        {
            get
            {
                if (mediaPlan != null && mediaPlan.PlanType == MediaPlanType.MultiLocal)
                    return string.Format("{0} ({1})", spotsCount, TotalSpotsCount);
                else
                    return this.spotsCount.ToString();
            }
        }

        public int TotalSpotsCount
        {
            get
            {
                // Only MultiLocal plans multiply the count across schedules; other plans and a
                // missing plan return spotsCount unchanged.
                if (mediaPlan != null && mediaPlan.PlanType == MediaPlanType.MultiLocal)
                {
                    //Если есть спот замены в текущем расписании, то используются данные понизу
                    if (substSpots.Exists(replSpot => mediaPlan.Schedule != null && replSpot.ScheduleId == mediaPlan.Schedule.Id && replSpot.LocalSpotUsed))
                        return spotsCount;

                    //поиск общего колва расписаний миним. 1
                    int schedulesCount = this.mediaPlan.ScheduleItems.Count - 1;

                    // For example, spotsCount 2 with 5 schedule items gives 4 schedules: no
                    // replacements yields 8, and one replacement with LocalSpotUsed yields 2 * 3 =
                    // 6.
                    if (substSpots.Count == 0)
                        return spotsCount * schedulesCount;

                    //поиск количества расписаний для которых указана федеральная загрузка
                    var replSpots = substSpots.FindAll(replSpot => replSpot.LocalSpotUsed);

                    //возвращает общее кол-во расписаний * кол-во, указанное в споте
                    return spotsCount * (schedulesCount - replSpots.Count);
                }
                else
                {
                    // Non-MultiLocal plans and a missing plan use the count as entered.
                    return spotsCount;
                }
            }
        }

        ///<summary>
        ///общая длительность = длитедьность*индекс
        ///</summary>
        public String CommonDuration
        {
            get
            {
                // Uses Duration, so the plan-type branching applies; for example, 3 spots of 20
                // seconds give "00:01:00".
                return TimeSpan.FromSeconds(spotsCount * Duration).ToString();
            }
        }

        public int DaysCount
        {
            get;
            set;
        }

        public IBroadcast Broadcast
        {
            get;
            set;
        }

        public String BroadcastName
        {
            get
            {
                // An unset broadcast gives an empty string instead of throwing.
                if (Broadcast == null)
                    return String.Empty;
                else
                    return Broadcast.Name;
            }
        }

        /// <summary>
        /// Кэшированное значение flag'a фактической длительности
        /// </summary>
        private bool plannedDuration;

        /// <summary>
        /// Кэшированное значение метода расстановки
        /// </summary>
        private TrailerPlacementMethod placementMethod;

        /// <summary>
        /// Browsable(false) hides the raw enum; PlacementMethodName supplies its display text.
        /// </summary>
        [Browsable(false)]
        public TrailerPlacementMethod PlacementMethod
        {
            get { return placementMethod; }
            set { placementMethod = value; }
        }

        public string PlacementMethodName
        {
            get
            {
                // Converts the stored enum to its display text through the shared utility.
                return MediaPlannerUtils.PlacementMethodToString(this.placementMethod);
            }
        }

        /// <summary>
        /// Кэшированное значение id ЦЕНТР в базе ХРОНО
        /// </summary>
        private int? covenanteeID;

        /// <summary>
        /// Кэшированное имя ролика ЦЕНТР в базе ХРОНО
        /// </summary>
        private Covenantee covenantee;

        /// <summary>
        /// Clone the object
        /// </summary>
        /// <returns></returns>
        object ICloneable.Clone()
        {
            // The explicit ICloneable implementation returns the same shallow copy as the typed
            // Clone.
            return Clone();
        }

        /// <summary>
        /// Represents the collection of phonogram attributes
        /// </summary>
        public class AttributeMap
        {
            /// <summary>
            /// Holds no data of its own; every member reads or clears the owning phonogram's
            /// attributes and attributeValues dictionaries.
            /// </summary>
            private readonly Phonogram phonogram;

            /// <summary>
            /// Internal, so a map is only created by the owning Phonogram's constructor and is
            /// bound to that instance.
            /// </summary>
            internal AttributeMap(Phonogram phonogram)
            {
                this.phonogram = phonogram;
            }

            ///<summary>
            ///Return <b>true</b> is <paramref name="key"/> exists in the collection
            ///</summary>
            public bool ContainsKey(PhonogramAttribute key)
            {
                // Lookup is by attribute Id, so a different PhonogramAttribute instance with the
                // same Id is found; a null key throws.
                return phonogram.attributeValues.ContainsKey(key.Id);
            }

            ///<summary>
            ///Return <b>true</b> is <paramref name="attr_val"/> exists in the collection
            ///</summary>
            public bool ContainsValue(PhonogramAttributeValue attr_val)
            {
                // Does not look at the assigned values. It returns true when attr_val's Id is
                // among the possible Values of any attribute present in the map.
                foreach (PhonogramAttribute key in this.Keys)
                {
                    foreach (PhonogramAttributeValue val in key.Values)
                    {
                        if (val.Id == attr_val.Id)
                            return true;
                    }
                }

                return false;
            }

            ///<summary>
            ///Gets the keys list
            ///</summary>
            public IEnumerable<PhonogramAttribute> Keys
            {
                get
                {
                    // Maps each value key to its attribute definition; a key missing from
                    // attributes would throw here, which SetAttributes prevents.
                    foreach (int key in phonogram.attributeValues.Keys)
                        yield return phonogram.attributes[key];
                }
            }

            ///<summary>
            ///Gets the value associated with the specified <paramref name="key"/>
            ///</summary>
            public bool TryGetValue(PhonogramAttribute key, out PhonogramAttributeValue value)
            {
                // Lookup by attribute Id; when absent it returns false and value is null.
                return phonogram.attributeValues.TryGetValue(key.Id, out value);
            }

            ///<summary>
            ///Removes all items from the object
            ///</summary>
            public void Clear()
            {
                // Clears both dictionaries together so that Keys never meets an id present in only
                // one of them.
                phonogram.attributes.Clear();
                phonogram.attributeValues.Clear();
            }

            ///<summary>
            ///Gets values list
            ///</summary>
            public ICollection<PhonogramAttributeValue> Values
            {
                // Returns the dictionary's live value collection, which reflects later
                // SetAttributes and Clear calls.
                get { return phonogram.attributeValues.Values; }
            }

            ///<summary>
            ///Gets the value assigned to <paramref name="key"/>
            ///</summary>
            public PhonogramAttributeValue this[PhonogramAttribute key]
            {
                // Lookup by attribute Id; an attribute with no value throws KeyNotFoundException,
                // so use TryGetValue when absence is possible.
                get { return phonogram.attributeValues[key.Id]; }
            }

            ///<summary>
            ///Gets count of items
            ///</summary>
            public int Count
            {
                // Counts assigned values, which matches the number of keys because both
                // dictionaries are filled together.
                get { return phonogram.attributeValues.Count; }
            }
        }
    }
}
