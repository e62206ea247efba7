/*
 * Maps database rows to and from the planner's objects: schedules, networks, tariff scales,
 * step-tariffing points, organizations, closed days, users, payment types and spot show types.
 * Most entities follow one pattern. A Get...Params method builds a column-to-value dictionary for
 * the shared insert and update helpers, and a RowTo... method turns a DataRow back into an object,
 * usually through GetAllRows with a filter string. Several readers drop items the current user may
 * not read. Tariff scales and users are kept in per-id caches that stay filled until their Clear
 * methods are called. Some mappers call other lookups for each row, so one list read can issue one
 * query per row.
 */
using Solrovan.Sys;
using MediaPlanner.Collections;
using MediaPlanner.ObjectModel;
using MediaPlanner.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace MediaPlanner.DataAccess
{
 public partial class MediaPlanDBAccessor : IDisposable
 {
  #region Работа с расписаниями.
  /// <summary>
  /// Builds a Schedule from one schedules row. A null user_name becomes an empty string, and a null
  /// disabled stays null rather than becoming zero.
  /// </summary>
  private static Schedule RowToSchedule(DataRow row)
  {
   int id = (int)row["id"];
   return new Schedule(id)
   {
    Name = (string)row["name"],
    Path = (string)row["path"],
    UserName = row.IsNull("user_name") ? string.Empty : (string)row["user_name"],
    Disabled = row.IsNull("disabled") ? (int?)null : (int)row["disabled"]
   };
  }

  /// <summary>
  /// Reads every schedule whose network_id matches the given network, then removes those the user
  /// may not read. A null network throws before any query runs.
  /// </summary>
  public List<Schedule> GetSchedulesByNetwork(Network network)
  {
   string filter = string.Format("network_id={0}", network.Id);
   var res = GetAllRows(SchedulesTable, RowToSchedule, filter);
   return CheckAvailableSchedules(res);
  }

  /// <summary>
  /// Filters the list in place and returns the same instance. Permission checks run only while
  /// Component.CheckPermissions is set; otherwise every schedule is kept.
  /// </summary>
  private List<Schedule> CheckAvailableSchedules(List<Schedule> schedules)
  {
   if (Component.CheckPermissions)
   {
    schedules.RemoveAll(delegate (Schedule scheds)
    {
     // Stored paths can carry a {ROOT} placeholder. It is replaced with the current root path so
     // the permission check sees the real location.
     string path = scheds.Path.Replace("{ROOT}", Configuration.GetCurrentRootPath());
           return !Administration.CheckPermission(RIGHTS.READ, path, "Schedule");
    });
   }
   return schedules;
  }

  #endregion
  
  #region Работа с сетками.
  /// <summary>
  /// Takes the first returned row, so the id must exist; an empty result makes Rows[0] throw.
  /// </summary>
  public Network GetNetwork(int id)
  {
   DataTable dt = Select("SELECT * FROM NETWORKS WHERE id = " + id);
   return RowToNetwork(dt.Rows[0]);
  }
     
  public Network GetNetworkBySchedule(Schedule schedule)
  {   
   // Looks up NETWORKS by the network_id stored in the schedule's row.
   DataTable dt = Select(string.Format("SELECT * FROM NETWORKS WHERE id = (SELECT network_id FROM {0} WHERE id = {1})", SchedulesTable, schedule.Id));
   return RowToNetwork(dt.Rows[0]);
  }

  /// <summary>
  /// Unlike schedules, networks are filtered whether or not Component.CheckPermissions is set.
  /// </summary>
  public List<Network> GetNetworks()
  {
   var res = GetAllRows(GridsListTable, RowToNetwork);
   return CheckAvailableNetworks(res);
  }

  private static Network RowToNetwork(DataRow row)
  {
   int id = (int)row["id"];
   return new Network(id)
   {
    Name = (string)row["name"]
   };
  }
  
  /// <summary>
  /// Permission for a network is checked against its numeric id as a string, under the "Network"
  /// kind. Tariff scales reuse the same check.
  /// </summary>
  private List<Network> CheckAvailableNetworks(List<Network> networks)
  {
   networks.RemoveAll(delegate (Network network)
                       {
                        return !Administration.CheckPermission(RIGHTS.READ, network.Id.ToString(), "Network");
                       });
   return networks;
  }
  #endregion

  #region Работа с тарифными сетками.
  /// <summary>
  /// Returns the value ExecuteInsertQuery gives back for the new row, using the same column set as
  /// UpdateTariffScale.
  /// </summary>
  public int AddTariffScale(TariffScale tariffScale)
  {
   return ExecuteInsertQuery(TariffScalesTable, GetTariffScaleParams(tariffScale));
  }

  public void DeleteTariffScale(TariffScale tariffScale)
  {
   ExecuteDeleteQuery(TariffScalesTable, "id = " + tariffScale.Id);
  }

  public void UpdateTariffScale(TariffScale tariffScale)
  {
   ExecuteUpdateQuery(TariffScalesTable, "id = " + tariffScale.Id, GetTariffScaleParams(tariffScale));
  }

  /// <summary>
  /// Updates only default_payment_type_id, leaving the scale's other columns as they are. Any
  /// cached copy from GetTariffScale is not refreshed here.
  /// </summary>
  public void SetDefaultPaymentType(int tariffScaleId, int paymentTypeId)
  {
   ExecuteUpdateQuery(TariffScalesTable, "id = " + tariffScaleId, new Dictionary<string, object>()
   {
    {"default_payment_type_id", paymentTypeId}
   });
  }

  /// <summary>
  /// Cache-first read. On a miss it queries only scales that have a network_id, and stores the
  /// result under its id. Entries stay until ClearTatiffScaleCache runs. The shown add, update and
  /// delete methods do not touch the cache, so callers that change a scale must clear it before
  /// reading the scale again.
  /// </summary>
  public TariffScale GetTariffScale(int id)
  {
   if (!tariffScaleCache.ContainsKey(id))
   {
    string query = "SELECT * FROM mp_tariff_scales WHERE network_id is not NULL and id = " + id;
    DataTable dt = Select(query);

    if (dt.Rows.Count != 0)
    {
     tariffScaleCache.Add(id, RowToTariffScale(dt.Rows[0]));
    }
   }

   return tariffScaleCache[id];
  }

  /// <summary>
  /// Counts every scale with this name, including rows with a null network_id that the other
  /// readers skip. The name is sent as a parameter. A null name returns 0 without a query.
  /// </summary>
  public int CheckTariffScaleCountByName(string name)
  {
   if (name == null) return 0;
   string query = "SELECT * FROM mp_tariff_scales WHERE name = @name";
   Dictionary<string, object> prms = new Dictionary<string, object>();
   prms["name"] = name;
   DataTable dt = Select(query, prms);
   if (dt != null)
    return dt.Rows.Count;
   return 0;
  }

  /// <summary>
  /// With check_in_used set, each row also runs IsTariffScaleUsed. Each row also calls GetNetwork,
  /// so a list of N scales costs about N extra queries, or 2N with the flag.
  /// </summary>
  public List<TariffScale> GetTariffScales(bool check_in_used = false)
  {
   var res = GetAllRows(TariffScalesTable, (r) => RowToTariffScale(r, check_in_used), @"network_id is not NULL");
   res.RemoveAll(delegate (TariffScale x)
   {
    // Scales are kept or dropped by read permission on their network, not on the scale itself.
    return !Administration.CheckPermission(RIGHTS.READ, x.Network.Id.ToString(), "Network");
   });
   return res;
  }

  /// <summary>
  /// Same as the overload above, but limited to one network. The permission filter still runs per
  /// item even though all rows share that network.
  /// </summary>
  public List<TariffScale> GetTariffScales(Network network, bool check_in_used = false)
  {
   var res = GetAllRows(TariffScalesTable, (r) => RowToTariffScale(r, check_in_used), "network_id = " + network.Id);
   res.RemoveAll(delegate (TariffScale x)
   {
    return !Administration.CheckPermission(RIGHTS.READ, x.Network.Id.ToString(), "Network");
   });
   return res;
  }

  /// <summary>
  /// type and schedules_id are always written as 0. Every other column comes from the object, so
  /// inserts and updates always send the full set.
  /// </summary>
  private static Dictionary<string, object> GetTariffScaleParams(TariffScale tariffScale)
  {
   Dictionary<string, object> prms = new Dictionary<string, object>();
   prms.Add("name", tariffScale.Name);
   prms.Add("begin_date", tariffScale.BeginDate);
   prms.Add("end_date", tariffScale.EndDate);
   prms.Add("type", 0);
   prms.Add("max_persent", tariffScale.MaxDiscountPercent);
   // decimal.Round uses banker's rounding by default. For example, 8.345 gives 834.5, which rounds
   // to the even value 834, while 8.355 gives 835.5, which rounds to 836.
   prms.Add("exchange", decimal.Round(tariffScale.ExchangeRate * 100)); // Округление до целых.
   prms.Add("network_id", tariffScale.Network.Id);
   prms.Add("schedules_id", 0);
   prms.Add("default_scale", tariffScale.DefaultScale);
   prms.Add("max_bonus_spots", tariffScale.MaxBonusSpots);
   prms.Add("default_payment_type_id", tariffScale.DefaultPaymentTypeId);
   prms.Add("hide", tariffScale.Hidden);
   return prms;
  }

  /// <summary>
  /// Rebuilds a scale and resolves its network through GetNetwork. A null network_id or begin_date
  /// would fail the casts, which is why the readers filter on network_id is not NULL. max_persent
  /// is read as a smallint and widened to decimal.
  /// </summary>
  private TariffScale RowToTariffScale(DataRow row, bool check_in_used = false)
  {
   int id = (int)row["id"];
   TariffScale tariffScale = new TariffScale(id, this)
   {
    Name = (row.IsNull("name") ? "" : (string)row["name"]),
    Network = GetNetwork((int)row["network_id"]),
    BeginDate = (DateTime)row["begin_date"],
    EndDate = row.IsNull("end_date") ? (DateTime?)null : (DateTime)row["end_date"],
    MaxDiscountPercent = (decimal)(short)row["max_persent"],
    ExchangeRate = (decimal)(int)row["exchange"] / 100,  // храним в бд наценку пример, 8,5% - 850, 8,345 -> 834       
    DefaultScale = (bool)row["default_scale"],
    MaxBonusSpots = row.IsNull("max_bonus_spots") ? "" : (string)row["max_bonus_spots"],    
   };
   if(check_in_used)
    tariffScale.InUse = IsTariffScaleUsed(tariffScale);

   // A scale with no name is shown by its begin date in the current culture's short format. Only
   // the object gets this name; the row stays unchanged.
   if (string.IsNullOrEmpty(tariffScale.Name))
   {
    tariffScale.Name = tariffScale.BeginDate.ToShortDateString();
   }

   // A null default payment type or hide flag leaves whatever value the TariffScale constructor
   // set.
   if (!row.IsNull("default_payment_type_id"))
   {
    tariffScale.DefaultPaymentTypeId = (int)row["default_payment_type_id"];
   }

   if (!row.IsNull("hide"))
   {
    tariffScale.Hidden = (bool)(row["hide"]);
   }

   return tariffScale;
  }

  /// <summary>
  /// Counts all rows, including those without a network, so the result can exceed
  /// GetTariffScales().Count.
  /// </summary>
  public int TatiffScaleCount()
  {
   Object count = SelectScalar("SELECT COUNT(*) FROM mp_tariff_scales", null);
   return Convert.ToInt32(count);
  }

  public void ClearTatiffScaleCache()
  {
   tariffScaleCache.Clear();
  }
  #endregion

  #region Работа с узловыми точками шаговой тарификации
  /// <summary>
  /// Добавление шаговой тарификации
  /// </summary>
  /// <param name="stepTariffingItem">>Объект шаговой тарификации</param>
  /// <returns>ID добавленной шаговой тарификации</returns>
  public int AddStepTariffingScale(StepTariffingItem stepTariffingItem)
  {
   // The inserted row gets its link to a scale from stepTariffingItem.TariffScaleId, so that value
   // must be set before the call.
   return ExecuteInsertQuery(StepTariffingTable, GetStepTariffingScaleParams(stepTariffingItem));
  }

  /// <summary>
  /// Удаление шаговой тарификации по объекту тарифной сетки
  /// </summary>
  /// <param name="tariffScale"></param>
  public void DeleteStepTariffingScale(TariffScale tariffScale)
  {
   // Removes all step points of the scale. The overload below does the same from a bare id.
   ExecuteDeleteQuery(StepTariffingTable, "tariff_scales_id = " + tariffScale.Id);
  }

  /// <summary>
  /// Удаление шаговой тарификации по the id of TariffScale
  /// </summary>
  /// <param name="tariffScaleId"></param>
  public void DeleteStepTariffingScale(int tariffScaleId)
  {
   ExecuteDeleteQuery(StepTariffingTable, "tariff_scales_id = " + tariffScaleId);
  }

  /// <summary>
  /// Удаление шаговой тарификации по объекту шаговой тарификации
  /// </summary>
  /// <param name="stepTariffingItem"></param>
  public void DeleteStepTariffingScale(StepTariffingItem stepTariffingItem)
  {
   // Removes only this single step point, matched by its own id.
   ExecuteDeleteQuery(StepTariffingTable, "id = " + stepTariffingItem.Id);
  }

  /// <summary>
  /// Обновление шаговой тарификации
  /// </summary>
  /// <param name="stepTariffingItem"></param>
  public void UpdateStepTariffingScale(StepTariffingItem stepTariffingItem)
  {
   ExecuteUpdateQuery(StepTariffingTable, "id = " + stepTariffingItem.Id, GetStepTariffingScaleParams(stepTariffingItem));
  }

  /// <summary>
  /// Получение списка шаговой тарификации
  /// </summary>
  /// <param name="tariffScaleId">Id тариффной сетки</param>
  /// <returns></returns>
  public List<StepTariffingItem> GetStepTariffingList(int tariffScaleId)
  {
   var filter = $"tariff_scales_id = {tariffScaleId}";
   // Returns the step points of one scale in the order GetAllRows yields them; no sort is applied
   // here.
   return GetAllRows(StepTariffingTable, RowToStepTariffing, filter);
  }

  private static Dictionary<string, object> GetStepTariffingScaleParams(StepTariffingItem stepTariffingItem)
  {
   Dictionary<string, object> prms = new Dictionary<string, object>();
   prms.Add("tariff_scales_id", stepTariffingItem.TariffScaleId);
   prms.Add("min_spot_duration", stepTariffingItem.MinDuration);
   prms.Add("max_spot_duration", stepTariffingItem.MaxDuration);
   prms.Add("ratio", stepTariffingItem.Ratio);
   return prms;
  }

  /// <summary>
  /// The duration columns are read as smallint (short) and ratio as decimal. A different column
  /// type would make these unboxing casts throw.
  /// </summary>
  private StepTariffingItem RowToStepTariffing(DataRow row)
  {
      int id = (int)row["id"];
      StepTariffingItem stepTariffingItem = new StepTariffingItem(id);
      stepTariffingItem.TariffScaleId = (int)row["tariff_scales_id"];
      stepTariffingItem.MinDuration = (short)row["min_spot_duration"];
      stepTariffingItem.MaxDuration = (short)row["max_spot_duration"];
      stepTariffingItem.Ratio = (decimal)row["ratio"];

   return stepTariffingItem;
  }
  #endregion
  #region Работа с организациями.
  public int AddOrganization(Organization org)
  {
   return ExecuteInsertQuery(OrganizationsTable, GetOrganizationParams(org));
  }

  public void DeleteOrganization(Organization org)
  {
   ExecuteDeleteQuery(OrganizationsTable, "id = " + org.Id);
  }

  public void UpdateOrganization(Organization org)
  {
   ExecuteUpdateQuery(OrganizationsTable, "id = " + org.Id, GetOrganizationParams(org));
  }

  /// <summary>
  /// A null covenantee returns an empty list without a query.
  /// </summary>
  public List<Organization> GetOrganizations(Covenantee covenantee)
  {
   if (covenantee == null)
   {
    return new List<Organization>();
   }

   // Each returned row calls GetCovenantee, so the covenantee is fully loaded for every
   // organization.
   return GetAllRows(OrganizationsTable, RowToOrganization, "covenantees_id = " + covenantee.Id);
  }

  public List<Organization> GetSimpleOrganizations()
  {
   // Reads all organizations without a filter. Unlike GetOrganizations, it makes no per-row
   // covenantee query.
   return GetAllRows(OrganizationsTable, RowToOrganizationSimple);
  }

  private static Dictionary<string, object> GetOrganizationParams(Organization org)
  {
   Dictionary<string, object> prms = new Dictionary<string, object>();
   prms.Add("name", org.Name);
   // org.Covenantee must be set; a null covenantee throws here.
   prms.Add("covenantees_id", org.Covenantee.Id);

   // last_sync is sent only when it has a value, so a null date is never written as a parameter.
   if (org.LastSync != null)
   {
    prms.Add("last_sync", org.LastSync);
   }

   return prms;
  }

  private Organization RowToOrganization(DataRow row)
  {
   int id = (int)row["id"];
   Organization org = new Organization(id)
                          {
                           Name = (string)row["name"],
                           Covenantee = GetCovenantee((int)row["covenantees_id"])
                          };

   if (!row.IsNull("last_sync"))
   {
    org.LastSync = (DateTime)row["last_sync"];
   }

   return org;
  }

  private Organization RowToOrganizationSimple(DataRow row)
  {
      int id = (int)row["id"];
      Organization org = new Organization(id);
      org.Name = (string)row["name"];
      // The Covenantee holds only its id, not its other fields. Code that needs the full
      // covenantee must load it separately.
      org.Covenantee = new Covenantee((int)row["covenantees_id"]);
      return org;
  }
  #endregion

  #region Работа с нерабочими днями.
  /// <summary>
  /// The insert runs only if no row has the same day and network, so adding a duplicate is silently
  /// ignored. The schedule column is always 0. Values are sent as parameters through
  /// SafeExecuteQuery.
  /// </summary>
  public void AddClosedDay(ClosedDay closedDay)
  {
   string queryString = string.Format("if not exists(select *from {0} where closed_day=@closed_day and network_id=@network_id) ", ClosedDaysTable);
   queryString += "begin ";
   queryString += string.Format("insert into {0} (network_id, closed_day, shedule_id) values(@network_id, @closed_day, 0) ", ClosedDaysTable);
   queryString += "end";

   SafeExecuteQuery(queryString, GetClosedDayParams(closedDay));
  }

  public void DeleteClosedDay(ClosedDay closedDay)
  {
   ExecuteDeleteQuery(ClosedDaysTable, "id = " + closedDay.Id);
  }

  /// <summary>
  /// Returns every closed day of the network, whatever its schedule column holds.
  /// </summary>
  public List<ClosedDay> GetClosedDays(int networkId)
  {
   return GetAllRows(ClosedDaysTable, RowToClosedDay, "network_id = " + networkId);
  }

  private static Dictionary<string, object> GetClosedDayParams(ClosedDay closedDay)
  {
   Dictionary<string, object> prms = new Dictionary<string, object>();
   prms.Add("network_id", closedDay.NetworkId);
   prms.Add("closed_day", closedDay.Day);
   return prms;
  }

  private ClosedDay RowToClosedDay(DataRow row)
  {   
   ClosedDay closedDay = new ClosedDay();
   closedDay.Id = (int)row["id"];
   closedDay.NetworkId = (int)row["network_id"];
   closedDay.Day = (DateTime)row["closed_day"];
   return closedDay;
  }
  #endregion

  #region Работа с пользователями.
  public void ClearUsersCache()
  {
   usersCache.Clear();
  }

  /// <summary>
  /// Cache-first read. On a miss the user row is loaded, its groups are attached, and the result is
  /// cached. Later calls return the same instance until ClearUsersCache runs. Rows[0] requires the
  /// id to exist.
  /// </summary>
  public User GetUser(int id)
  {
   if (!usersCache.ContainsKey(id))
   {
    DataTable dt = Select("SELECT * FROM users WHERE id = " + id);
    User user = RowToUser(dt.Rows[0]);
    FillUserGroups(user);
    usersCache.Add(id, user);
   }

   return usersCache[id];
  }

  /// <summary>
  /// Returns only users in a predefined group; others are dropped after loading. Each user costs
  /// one extra group query, and nothing here is cached or read from usersCache.
  /// </summary>
  public List<User> GetUsers()
  {
   List<User> users = GetAllRows(UsersTable, RowToUser);
   List<User> result = new List<User>();
   foreach (User u in users)
   {
    FillUserGroups(u);
    if (u.BelongToPredefinedGroup())
    {
     result.Add(u);
    }
   }
   return result;
  }

  private void FillUserGroups(User user)
  {
   List<UserGroup> groups = GetGroupsOfUser(user);
   foreach (UserGroup group in groups)
   {
    user.AddToGroup(group);
   }
  }

  private static User RowToUser(DataRow row)
  {
   int id = (int)row["id"];
   User user = new User(id);
   user.Login = (string)row["login"];
   user.FullName = (string)row["fullname"];
   // Reading with 'as string' turns a DBNull description into null instead of throwing, unlike
   // login and fullname.
   user.Description = row["description"] as string;
   return user;
  }

  /// <summary>
  /// Joins groups with user_group to get the groups of one user; a user with no groups gives an
  /// empty list.
  /// </summary>
  public List<UserGroup> GetGroupsOfUser(User user)
  {
   string queryString =
     @"SELECT groups.id, groups.str_id, groups.name
                  FROM groups INNER JOIN
                       user_group ON groups.id = user_group.group_id
                  WHERE user_group.user_id = " + user.Id;
   DataTable origin = Select(queryString);
   return ConvertRows(origin, RowToUserGroup);
  }

  private static UserGroup RowToUserGroup(DataRow row)
  {
   int id = (int)row["id"];
   string str_id = row["str_id"] as string;
   // A null str_id uses the id-only constructor. Otherwise str_id is trimmed first, since a
   // fixed-width column may pad it with spaces.
   UserGroup group = str_id == null ? new UserGroup(id) : new UserGroup(id, str_id.Trim());
   group.Name = (string)row["name"];
   return group;
  }
  #endregion

  #region Работа с типами оплаты.
  /// <summary>
  /// Seeds payment types only when the table is empty, adding the five built-in ways with their
  /// localized names and default colors. If any row exists, nothing is added, even if some
  /// built-ins are missing.
  /// </summary>
  public void SetDefaultPayments()
  {
   List<PaymentType> existing = GetPaymentTypes();
   if (existing.Count > 0) return;

   AddPaymentType(new PaymentType(Resources.Str_Barter, MediaPlannerUtils.GetPaymentTypeDefaultColor(PaymentWay.Barter)));
   AddPaymentType(new PaymentType(Resources.Str_Promo, MediaPlannerUtils.GetPaymentTypeDefaultColor(PaymentWay.Promo)));
   AddPaymentType(new PaymentType(Resources.Str_Agency, MediaPlannerUtils.GetPaymentTypeDefaultColor(PaymentWay.Agency)));
   AddPaymentType(new PaymentType(Resources.Str_DirectSale, MediaPlannerUtils.GetPaymentTypeDefaultColor(PaymentWay.DirectSale)));
   AddPaymentType(new PaymentType(Resources.Str_RegionalSale, MediaPlannerUtils.GetPaymentTypeDefaultColor(PaymentWay.RegionalSale)));
  }

  public int AddPaymentType(PaymentType paymentType)
  {
   return ExecuteInsertQuery(PaymentTypesTable, GetPaymentTypeParams(paymentType));
  }

  public void UpdatePaymentType(PaymentType paymentType)
  {
   ExecuteUpdateQuery(PaymentTypesTable, "id = " + paymentType.Id, GetPaymentTypeParams(paymentType));
  }

  public void DeletePaymentType(PaymentType paymentType)
  {
   ExecuteDeleteQuery(PaymentTypesTable, "id = " + paymentType.Id);
  }

  public List<PaymentType> GetPaymentTypes()
  {
   return GetAllRows(PaymentTypesTable, RowToPaymentType);
  }

  /// <summary>
  /// When no row has this id, it returns a new Direct Sale type colored white. That type was never
  /// saved, so its Id is whatever the PaymentType constructor gives it.
  /// </summary>
  public PaymentType GetPaymentType(short id)
  {
   List<PaymentType> paymentTypes = GetAllRows(PaymentTypesTable, RowToPaymentType, $"id={id}");
   if (paymentTypes.Count == 0)
   {
    return new PaymentType(MediaPlannerUtils.PaymentWayToString(PaymentWay.DirectSale), Color.White);
   }
   return paymentTypes[0];
  }

  private static Dictionary<string, object> GetPaymentTypeParams(PaymentType paymentType)
  {
   Dictionary<string, object> prms = new Dictionary<string, object>();
   prms.Add("name", paymentType.Name);
   // The color is stored as a 32-bit ARGB integer; RowToPaymentType reverses this with
   // Color.FromArgb.
   prms.Add("color", paymentType.Color.ToArgb());
   return prms;
  }

  /// <summary>
  /// A null color falls back to the default color of the PaymentWay with the same numeric value as
  /// the id. Any exception while setting the color is caught, leaving pt.Color at its default.
  /// </summary>
  private static PaymentType RowToPaymentType(DataRow row)
  {
   PaymentType pt = new PaymentType();
   pt.Id = (short)row["id"];
   pt.Name = (string)row["name"];
   try
   {
    if (!row.IsNull("color"))
    {
     pt.Color = System.Drawing.Color.FromArgb((int)row["color"]);
    }
    else
    {
     pt.Color = MediaPlannerUtils.GetPaymentTypeDefaultColor((PaymentWay)pt.Id);
    }
   }
   catch
   { }

   return pt;
  }
  #endregion

  #region Работа с типами показов спотов.
  /// <summary>
  /// Always refreshes component.SpotShowTypes from the database. Only when the table is empty does
  /// it insert SpotShowTypes.DefaultSpotShowTypes one by one.
  /// </summary>
  public void SetDefaultSpotTypes()
  {
   component.SpotShowTypes = GetSpotShowTypes();
   if (component.SpotShowTypes.Count > 0) return;

   var existing = SpotShowTypes.DefaultSpotShowTypes;
   foreach (SpotShowType ssd in existing)
   {
    AddSpotType(ssd);
   }
   // The component's list is reloaded so that it holds the ids assigned by the database.
   component.SpotShowTypes = GetSpotShowTypes();
  }

  /// <summary>
  /// Counts phonograms whose template_type equals the spot type's template as an int. A null type,
  /// an empty result or a count that cannot be converted all give false.
  /// </summary>
  public bool SpotTypeUsedInMediaplans(SpotShowType spotShowType)
  {
   if (spotShowType == null)
    return false;
   DataTable dt = ExecuteQuery($"select count(*) as cnt from mp_phonograms where template_type = {(int)spotShowType.Template}");
   if (dt.Rows.Count == 0) return false;

   DataRow row = dt.Rows[0];
   if (row == null) return false;

   int cnt = 0;
   try { cnt = Convert.ToInt32(row["cnt"]); } catch { }
   return cnt > 0;
  }

  /// <summary>
  /// Same check against the base-costs table, matched on ShowType instead of the template.
  /// </summary>
  public bool SpotTypeUsedInBaseCosts(SpotShowType spotShowType)
  {
   if (spotShowType == null)
    return false;
   DataTable dt = ExecuteQuery($"select count(*) as cnt from {BaseCostsTable} where show_type = {spotShowType.ShowType}");
   if (dt.Rows.Count == 0) return false;

   DataRow row = dt.Rows[0];
   if (row == null) return false;

   int cnt = 0;
   try { cnt = Convert.ToInt32(row["cnt"]); } catch { }
   return cnt > 0;
  }

  public int AddSpotType(SpotShowType spotShowType)
  {
   return ExecuteInsertQuery(SpotTypesTable, GetSpotShowTypeParams(spotShowType));
  }

  public void UpdateSpotType(SpotShowType spotShowType)
  {
   ExecuteUpdateQuery(SpotTypesTable, "id = " + spotShowType.Id, GetSpotShowTypeParams(spotShowType));
  }

  public void DeleteSpotType(SpotShowType spotShowType)
  {
   ExecuteDeleteQuery(SpotTypesTable, "id = " + spotShowType.Id);
  }

  public List<SpotShowType> GetSpotShowTypes()
  {
   return GetAllRows(SpotTypesTable, RowToSpotShowType);
  }

  private Dictionary<string, object> GetSpotShowTypeParams(SpotShowType spotShowType)
  {
   Dictionary<string, object> prms = new Dictionary<string, object>();
   prms.Add("show_type", spotShowType.ShowType);
   prms.Add("name", spotShowType.Name);
   prms.Add("system_type", spotShowType.SystemType);
   prms.Add("template", spotShowType.Template);
   return prms;
  }

  /// <summary>
  /// A template value outside the SpotType enum is read as SpotType.Normal, so unknown rows still
  /// load. system_type goes through Convert.ToBoolean, so both bit and integer columns convert.
  /// </summary>
  private SpotShowType RowToSpotShowType(DataRow row)
  {
      int templateParam = (int)row["template"];
      SpotType template = Enum.IsDefined(typeof(SpotType), templateParam) ? (SpotType)templateParam : SpotType.Normal;
      return new SpotShowType((int)row["id"], (int)row["show_type"], (string)row["name"], 
          Convert.ToBoolean(row["system_type"]),
          template
      );
  }
  #endregion

  #region Вспомогательная функция - получение всех ковенантов для заданного пользователя
  /// <summary>
  /// With a null user it returns every covenantee joined with its user. Otherwise it filters by the
  /// user id, sent as a parameter. The inner join leaves out covenantees whose users_id matches no
  /// user.
  /// </summary>
  public DataTable CreateCovenanteeTableView(User user)
  {
   string query = @"SELECT mp_covenantees.id,
                         name,
                         contacts,
						 insertionTime, modificationTime,
                         users.id AS usersId,
                         users.login,
                         users.FullName AS userFullName
                         FROM mp_covenantees INNER JOIN
                         users ON mp_covenantees.users_id = users.id";

   Dictionary<string, object> prms = null;
   if (user != null)
   {
    query += " WHERE users.id = @userID";
    prms = new Dictionary<string, object>();
    prms["userID"] = user.Id;
   }

   DataTable result = Select(query, prms);
   // Organization1 to Organization3 are added as empty string columns for the caller to fill; the
   // query never sets them.
   result.Columns.Add(new DataColumn("Organization1", typeof(string)));
   result.Columns.Add(new DataColumn("Organization2", typeof(string)));
   result.Columns.Add(new DataColumn("Organization3", typeof(string)));
   return result;
  }
  #endregion
 }
}
