/*
 * Holds a media plan's header data, owners, schedules and phonograms, reading them through
 * MediaPlanDBAccessor on demand and caching the results. Phonograms, NumberPhonogramsMap and
 * TariffScales are filled on first access; ReloadPhonograms drops the two phonogram caches so the
 * next read goes to the accessor again. Version turns the plan status into the version number that
 * spot references carry. ScheduleExists tells whether a schedule or another plan's schedules are
 * covered, reading Schedule for Local plans and ScheduleItems otherwise. Settings are stored as
 * BinaryFormatter bytes and read back through a binder that accepts only listed types.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


using MediaPlanner.DataAccess;
using NetHelpers;
using CommonUtils;

using System.Linq;

namespace MediaPlanner.ObjectModel
{
    public class MediaPlan : BusinessEntity, IMediaPlan
    {
        #region Ctors

        /// <summary>
        /// Builds a new plan with default values. Its phonograms start as an empty sequence, so
        /// Phonograms does not query the accessor until ReloadPhonograms clears that sequence.
        /// </summary>
        public MediaPlan(MediaPlanDBAccessor data_accessor, bool prepare_owners = true)
        {
            Settings = new MpSettings();
            PlanType = MediaPlanType.Local;
            ScheduleItems = new List<Schedule>();
            _phonograms = Enumerable.Empty<Phonogram>();
            Status = MediaPlanStatus.None;
            Name = "Untitled";
            BeginDate = DateTime.Today;
            EndDate = BeginDate.AddMonths(3);
            Mode = MediaPlanMode.Extended;
            _dataAccessor = data_accessor;
            if (prepare_owners)
                PrepareOwnersFromDb();
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Builds a plan for a given id; the phonogram field stays null here, so the first read of
        /// Phonograms loads the list through the accessor.
        /// </summary>
        public MediaPlan(MediaPlanDBAccessor data_accessor, int id, bool prepare_owners = true)
            : base(id)
        {
            Settings = new MpSettings();
            PlanType = MediaPlanType.Local;
            ScheduleItems = new List<Schedule>();
            _dataAccessor = data_accessor;
            Mode = MediaPlanMode.Extended;
            if (prepare_owners)
                PrepareOwnersFromDb();
        }

        #endregion

        //внутренняя информация для планировщика
        //-------INTERNAL TO SCHEDULER-------------
        public User UserCreator { get; set; }

        public const string USER_TEXT_TEMPLATE = "<USER_TEXT>";
        public const string COUNTER_TEMPLATE = "<COUNTER>";
        public const string COUNTER2_TEMPLATE = "<COUNTER2>";
        public const string COUNTER3_TEMPLATE = "<COUNTER3>";
        public const string COUNTER4_TEMPLATE = "<COUNTER4>";
        public const string COVENANTEE_NAME_TEMPLATE = "<COV_NAME>";
        public const string TRARIFF_SCALE_TEMPLATE = "<TS_NAME>";
        public const string NETWORK_TEMPLATE = "<NETWORK>";
        public const string DAY_TEMPLATE = "<DD>";
        public const string MONTH_TEMPLATE = "<MM>";
        public const string MONTH_NAME_TEMPLATE = "<MM_NAME>";
        public const string YEAR2_TEMPLATE = "<YY>";
        public const string YEAR4_TEMPLATE = "<YYYY>";
        public const string PERIOD_TEMPLATE = "<PERIOD>";


        private readonly MediaPlanDBAccessor _dataAccessor;
        private Dictionary<int, TariffScale> _tariffScales;
        private Covenantee _covenantee;
        private IEnumerable<Phonogram> _phonograms;
        private IDictionary<short, Phonogram> _numberPhonogramsMap;
        private IEnumerable<UsedDiscount> _usedDiscounts;
        /// <summary>
        /// Owners keyed by user Id, so a user is stored at most once.
        /// </summary>
        private readonly Dictionary<int, User> _dicOwners = new Dictionary<int, User>();

        /// <summary>
        /// Built on first access from the tariff scale of Schedule, plus one entry per
        /// ScheduleItems schedule for MultiLocal plans, then cached until replaced through the
        /// setter. Schedule must be set before the first read.
        /// </summary>
        public Dictionary<int, TariffScale> TariffScales
        {
            get
            {
                if (_tariffScales != null)
                    return _tariffScales;
                _tariffScales = new Dictionary<int, TariffScale>{
                    {this.Schedule.Id, _dataAccessor.GetTariffScale(this.Schedule.TariffScaleId)}
                };
                if (PlanType == MediaPlanType.MultiLocal)
                    foreach (var sched in ScheduleItems)
                        _tariffScales[sched.Id] =
                            _dataAccessor.GetTariffScale(sched.TariffScaleId);
                return _tariffScales;
            }
            set { _tariffScales = value; }
        }

        /// <summary>
        /// Shortcut to the entry for Schedule.Id; setting it writes into the same cached
        /// dictionary.
        /// </summary>
        public TariffScale TariffScale
        {
            get { return TariffScales[Schedule.Id]; }
            set { TariffScales[Schedule.Id] = value; }
        }

        /// <summary>
        /// Throws KeyNotFoundException for a schedule id the dictionary was not built with.
        /// </summary>
        public TariffScale GetTariffScaleBySchedule(int schedule_id)
        {
            return TariffScales[schedule_id];
        }

        public Covenantee Covenantee
        {
            get { return _covenantee; }
            // Assigning a covenantee also records its responsible manager as an owner, but only
            // while no owners are recorded yet.
            set
            {
                _covenantee = value;
                if (_dicOwners.Count == 0 && _covenantee.ResponsibleManager != null)
                    _dicOwners[_covenantee.ResponsibleManager.Id] = _covenantee.ResponsibleManager;
            }
        }
        public Organization Organization { get; set; }
        public Schedule Schedule { get; set; }
        public Network Network { get; set; }

        public string Name { get; set; }
        public string NameDetailed { get; set; }

        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime ModifyDate { get; set; }
        public DateTime? CreationDate { get; set; }
        public MediaPlanStatus Status { get; set; }


        public bool ContainsOwner(int id)
        {
            return _dicOwners.ContainsKey(id);
        }

        public IEnumerable<User> GetOwners()
        {
            return _dicOwners.Values;
        }

        /// <summary>
        /// Replaces all owners; when a user id repeats in the input, the last entry is kept.
        /// </summary>
        public void SetOwners(IEnumerable<User> owners_new)
        {
            _dicOwners.Clear();
            foreach (var owner in owners_new)
                _dicOwners[owner.Id] = owner;
        }

        public void PrepareOwnersFromDb()
        {
            var owners_list = _dataAccessor.OwnersGet(Id);
            SetOwners(owners_list);
        }

        /// <summary>
        /// Statuses ordered before Approved give 0, Approved and later statuses give 1.
        /// </summary>
        public int Version 
        {
            get 
            {
                return Status < MediaPlanStatus.Approved ? 0 : 1;
            }
        }

        public PaymentType Payment { get; set; }
        public int? ReservTerm { get; set; }
        public DateTime? ReservDateFrom { get; set; }
        public MediaPlanStatus? PrevStatus { get; set; }

        public IEnumerable<Phonogram> Phonograms
        {
            get { return _phonograms ?? (_phonograms = _dataAccessor.GetPhonograms(this)); }
        }

        /// <summary>
        /// Clears both caches, then stores a copy of the given sequence, so later reads use that
        /// copy instead of the accessor; the number map is rebuilt from it on its next access.
        /// </summary>
        public void UpdatePhonograms(IEnumerable<Phonogram> phonograms)
        {
            ReloadPhonograms();
            _phonograms = new List<Phonogram>(phonograms);
        }

        /// <summary>
        /// Yields each distinct spot type once, keyed by Type.Id, in the order first met.
        /// </summary>
        public IEnumerable<SpotShowType> PhonogramTypes
        {
            get
            {
                var types = new HashSet<int>();
                foreach (Phonogram spot in Phonograms)
                {
                    int desc_id = spot.Type.Id;
                    if (types.Add(desc_id))
                    {
                        yield return spot.Type;
                    }
                }
            }
        }

        public void ReloadPhonograms()
        {
            _phonograms = null;
            _numberPhonogramsMap = null;
        }

        /// <summary>
        /// Rebuilt whenever it is null or empty; when two phonograms share a PlanNumber, the later
        /// one wins.
        /// </summary>
        public IDictionary<short, Phonogram> NumberPhonogramsMap
        {
            get
            {
                if (_numberPhonogramsMap != null && _numberPhonogramsMap.Count != 0)
                    return _numberPhonogramsMap;
                _numberPhonogramsMap = new Dictionary<short, Phonogram>();
                foreach (Phonogram phonogram in Phonograms)
                {
                    _numberPhonogramsMap[phonogram.PlanNumber] = phonogram;
                }
                return _numberPhonogramsMap;
            }
        }

        public IEnumerable<UsedDiscount> UsedDiscounts
        {
            // Never returns null: an unset value reads as an empty sequence.
            get { return _usedDiscounts ?? Enumerable.Empty<UsedDiscount>(); }
            set { _usedDiscounts = value; }
        }

        public decimal? Cost { get; set; }
        public decimal? ReleasedCost { get; set; }
        public string Description { get; set; }
        public bool IgnoreByMediaPlaner { get; set; }


        public MpSettings Settings { get; set; }

        public DateTime? LastPositionChangedTime { get; set; }

        public ForceSimplifiedStateCheck ForceSimplifiedStateCheckMode { get; set; }

        public MediaPlanType PlanType { get; set; }

        public List<Schedule> ScheduleItems { get; set; }

        public MediaPlanMode Mode { get; set; }

        public List<Player> Players { get; set; }

        public List<PlayerProfile> Profiles { get; set; }

        /// <summary>
        /// Local plans check only Schedule; plans of any other type check ScheduleItems.
        /// </summary>
        public bool ScheduleExists(int schedule_id)
        {
            if (PlanType == MediaPlanType.Local) //is single local, schedules in multilocal mp
            {
                return (this.Schedule != null && this.Schedule.Id == schedule_id);
            }
            return ScheduleItems.Exists(sched => sched.Id == schedule_id);
        }

        /// <summary>
        /// True when the two plans share at least one schedule. Pairings other than the three
        /// explicit ones are handled by testing each of this plan's ScheduleItems against the other
        /// plan.
        /// </summary>
        public bool ScheduleExists(MediaPlan other_mp)
        {
            // 1 Local to 1 Local mp
            if (PlanType == MediaPlanType.Local && other_mp.PlanType == MediaPlanType.Local)
            {
                return (this.Schedule != null && this.Schedule.Id == other_mp.Schedule.Id);
            }
            // some MultiLocal to 1 Local mp
            if (PlanType == MediaPlanType.MultiLocal && other_mp.PlanType == MediaPlanType.Local)
            {
                return ScheduleItems.Exists(sched => sched.Id == other_mp.Schedule.Id); 
            }
            // 1 Local to some MultiLocal mp
            if (PlanType == MediaPlanType.Local && other_mp.PlanType == MediaPlanType.MultiLocal)
            {
                return other_mp.ScheduleExists(this.Schedule.Id);                
            }
            // some(not all) + ??? to some(not all) + ??? mp
            foreach (var this_mp_schedule in ScheduleItems)
            {
                if (other_mp.ScheduleExists(this_mp_schedule.Id))
                {
                    return true;
                }
            }
            return false;            
        }

        //method or save disabled grid blocks and transaltes!
        public static byte[] SerializSettings(MpSettings settings)
        {
            // Writes the settings object graph into memory with BinaryFormatter and returns the
            // bytes; DeSerializSettings reads them back.
            MemoryStream saveStream = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();

            formatter.Serialize(saveStream, settings);

            return saveStream.ToArray();
        }


        /// <summary>
        /// Returns fresh default settings when data is null, when deserialization throws (the
        /// message goes to debug output) or when the result is not an MpSettings.
        /// </summary>
        public static MpSettings DeSerializSettings(byte[] data)
        {
            var res_no_settings = new MpSettings();
            if (data == null)
                return res_no_settings;
            MemoryStream saveStream = new MemoryStream(data);
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new SettingsBinder();

            object res = null;
            try
            {
                res = formatter.Deserialize(saveStream);
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e.Message);
            }
            if (res == null)
                return res_no_settings;
            saveStream.Close();
            
            
            try
            {
                res_no_settings = (MpSettings)res;
            }
            catch (Exception)
            {
                //load failed
            }
            return res_no_settings;
        }

        // only the settings types may be read back
        private sealed class SettingsBinder : SerializationBinder
        {
            /// <summary>
            /// Types are matched by full name only, and the assembly name is not checked. Data that
            /// names any type outside this list makes BindToType throw, and DeSerializSettings then
            /// returns default settings.
            /// </summary>
            private static readonly Type[] AllowedTypes =
            {
                typeof(MpSettings),
                typeof(TrailerPlacementMethod),
                typeof(DateTime)
            };

            public override Type BindToType(string assemblyName, string typeName)
            {
                foreach (var type in AllowedTypes)
                {
                    if (type.FullName == typeName)
                        return type;
                }
                throw new SerializationException("Unexpected type in settings data: " + typeName);
            }
        }
    }
}
