/*
 * Moves rows of the media-plan database to domain objects and back for counterparties, named
 * parameters, dayparts, discount types and values, organization attributes, payments and
 * phonograms. Most entities share one pattern: a Get...Params method builds a column-to-value
 * dictionary that the shared insert and update helpers consume, and a RowTo... method turns a
 * DataRow back into an object. Many RowTo... methods call other getters to resolve foreign keys
 * such as users, tariff scales, organizations and accounts, so each loaded row can cost further
 * lookups. Filters are built as SQL text from ids or escaped strings and passed to GetAllRows,
 * Select or the delete and update helpers. Phonogram loading groups rows by media plan and plan
 * number, writes corrective deletes and updates back for inconsistent rows, and clears the
 * counterparty cache when it finishes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Wintellect.PowerCollections;

using MediaPlanner.ObjectModel;
using MediaPlanner.Collections;

namespace MediaPlanner.DataAccess
{
    public partial class MediaPlanDBAccessor : IDisposable
    {
        /// <summary>
        /// Builds a Covenantee from one row, resolving the responsible manager through a separate
        /// GetUser call, so a list of N rows costs N user lookups. Columns read with a direct cast
        /// throw when they hold NULL; name, contacts and ID_Number use "as string", so DBNull there
        /// becomes null.
        /// </summary>
        private Covenantee RowToCovenantee(DataRow row)
        {
            int id = (int)row["id"];
            Covenantee cov = new Covenantee(id);
            cov.Name = row["name"] as string;
            cov.Contacts = row["contacts"] as string;
            cov.ResponsibleManager = GetUser((int)row["users_id"]);
            cov.InsertionTime = (DateTime)row["insertionTime"];
            cov.ModificationTime = (DateTime)row["modificationTime"];
            // The column is unboxed as Int16 before the enum conversion, so it must come back as a
            // smallint; a boxed int would fail the unbox.
            cov.DiscountType = (DiscountApplyType)(Int16)row["discount_type"];
            cov.DiscountValue = (double)row["discount_value"];
            cov.UseDiscount = (bool)row["use_discount"];
            cov.ID_number = row["ID_Number"] as string;
            // The agency property is assigned only when the column has a value, so a NULL leaves
            // whatever the Covenantee constructor set.
            if (!row.IsNull("agency"))
                cov.Agency = row["agency"] as string;

            return cov;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, for example
        /// O'Neil becomes O''Neil; null passes through as null.
        /// </summary>
        private static string EscapeSqlString(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Filter for id lists built as SQL text: "12" and "-3" pass, while "12a", "" and null fail
        /// because int.TryParse returns false for them.
        /// </summary>
        private static bool IsInteger(string value)
        {
            int number;
            return int.TryParse(value, out number);
        }

        #region Covenantee cache support
        /// <summary>
        /// Locks on the cache object itself, so the clear cannot interleave with other code that
        /// takes the same lock on that instance.
        /// </summary>
        public void ClearCovenanteeCache()
        {
            lock (covenanteeCache)
                covenanteeCache.Clear();
        }
        #endregion
        #region SolrovanParameter
        /// <summary>
        /// One dictionary supplies both the column list of the insert and its values, and
        /// SafeExecuteQuery's result is returned unchanged.
        /// </summary>
        public int AddSolrovanParameter(SolrovanParameter solrovan_parameter)
        {
            Dictionary<string, object> parameters = GetSolrovanParameterParams(solrovan_parameter);
            string query = BuildInsertQuery(PARAMETERS_TABLE, parameters);
            return SafeExecuteQuery(query, parameters);
        }

        public int UpdateSolrovanParameter(SolrovanParameter solrovan_parameter)
        {
            // Rows are matched by name rather than id, so every row with this name is updated; the
            // escaped name is embedded as a literal, and since name is also in the dictionary it
            // is written back unchanged.
            return  ExecuteUpdateQuery(PARAMETERS_TABLE, String.Format("name = '{0}'",EscapeSqlString(solrovan_parameter.Name)), GetSolrovanParameterParams(solrovan_parameter));
        }

        public SolrovanParameter GetSolrovanParameter(string name)
        {
            // Returns the first parameter with that name, or null when no row matches.
            return(from d in GetAllRows(PARAMETERS_TABLE, RowToSolrovanParameter,String.Format("name = '{0}'",EscapeSqlString(name)))
                   select d).FirstOrDefault();
            
        }

        private static Dictionary<string, object> GetSolrovanParameterParams(SolrovanParameter solrovan_parameter)
        {
            return new Dictionary<string, object>()
            {
                {"name", solrovan_parameter.Name},
                {"value", solrovan_parameter.Value},
                {"type", solrovan_parameter.Type}
            };
        }

        private static SolrovanParameter RowToSolrovanParameter(DataRow row)
        {
            int id = (int)row["id"];
            // Name, value and type are cast directly, so a NULL in any of them throws here.
            return new SolrovanParameter(id) { Name = (string)row["name"], Value = (string)row["value"], Type = (int)row["type"] };
        }

        #endregion
        #region Daypart
        public int AddDaypart(Daypart daypart)
        {
            Dictionary<string, object> parameters = GetDaypartParams(daypart);
            string query = BuildInsertQuery(DAYPART_TABLE, parameters);
            return SafeExecuteQuery(query, parameters);
        }

        public int UpdateDaypart(Daypart daypart)
        {
            // Keyed by id; GetDaypartParams does not include id, so the id column itself is never
            // rewritten.
            return ExecuteUpdateQuery(DAYPART_TABLE, "id = " + daypart.Id, GetDaypartParams(daypart));
        }

        public Daypart GetDaypart(int id)
        {
            // When no row has this id, Rows[0] throws instead of returning null, unlike
            // GetDiscountValue.
            DataTable table = Select(string.Format(SELECT_BY_ID, DAYPART_TABLE, id));
            return RowToDaypart(table.Rows[0]);
        }

        public List<Daypart> GetDayparts(int? tariff_scales_id = null)
        {
            // Null loads every daypart; a value restricts to one tariff scale, for example 7 gives
            // the filter "tariff_scales_id = 7".
            return tariff_scales_id != null ? GetAllRows(DAYPART_TABLE, RowToDaypart,
                string.Format("tariff_scales_id = {0}", tariff_scales_id)) :
                GetAllRows(DAYPART_TABLE, RowToDaypart);
        }

        public void DeleteDaypart(Daypart daypart)
        {
            ExecuteDeleteQuery(DAYPART_TABLE, "id = " + daypart.Id);
        }

        /// <summary>
        /// Same dictionary feeds both AddDaypart and UpdateDaypart, so its keys must match the
        /// table's column names exactly.
        /// </summary>
        static Dictionary<string, object> GetDaypartParams(Daypart daypart)
        {
            return new Dictionary<string, object>()
            {
                { "name", daypart.Name },
                { "tariff_scales_id", daypart.TariffScaleId },
                { "time_start", daypart.TimeStart },
                { "time_end", daypart.TimeEnd },
                { "block_types", daypart.BlockTypes },
                { "week_days", daypart.WeekDays },
                { "hide_empty_rows", daypart.HideEmptyRows },
                { "hide_empty_columns", daypart.HideEmptyColumns }
            };
        }

        /// <summary>
        /// Required columns are cast directly; block_types is unboxed straight to GridBlockType,
        /// which works only if the column type matches the enum's underlying type.
        /// </summary>
        Daypart RowToDaypart(DataRow row)
        {
            int id = (int)row["id"];
            Daypart daypart = new Daypart(id)
            {
                Name = (string)row["name"],
                TariffScaleId = (int)row["tariff_scales_id"],
                BlockTypes = (GridBlockType)row["block_types"],
                WeekDays = (int)row["week_days"],
            };

            // The time bounds and hide flags are optional: a NULL column leaves the value the
            // Daypart constructor set.
            if (!row.IsNull("time_start"))
                daypart.TimeStart = (TimeSpan)row["time_start"];
            if (!row.IsNull("time_end"))
                daypart.TimeEnd = (TimeSpan)row["time_end"];
            if (!row.IsNull("hide_empty_rows"))
                daypart.HideEmptyRows = (bool)row["hide_empty_rows"];
            if (!row.IsNull("hide_empty_columns"))
                daypart.HideEmptyColumns = (bool)row["hide_empty_columns"];

            return daypart;
        }
        #endregion
        #region DiscountType
        /// <summary>
        /// Добавить тип скидок
        /// </summary>
        /// <param name="type">Тип скидок</param>
        /// <returns>Идентификатор добавленного в БД типа скидок</returns>
        public int AddDiscountType(DiscountType type)
        {
            // The parameter dictionary is built twice, once for the column list and once for the
            // values; unlike the other builders it carries id, so the type's own Id goes into the
            // insert, and GetNewDiscountTypeIdentity can provide a fresh number.
            string query = BuildInsertQuery(DISCOUNT_TYPES_TABLE, GetDiscountTypeParams(type));
            return SafeExecuteQuery(query, GetDiscountTypeParams(type));
        }

        /// <summary>
        /// Обновить тип скидок
        /// </summary>
        /// <param name="type">Тип скидок</param>
        public void UpdateDiscountType(DiscountType type)
        {
            // The dictionary includes id, so the update also sets id to its current value.
            ExecuteUpdateQuery(DISCOUNT_TYPES_TABLE, "id = " + type.Id, GetDiscountTypeParams(type));
        }

        public DiscountType GetDiscountType(int id)
        {
            // Throws rather than returning null when no row has this id.
            var table = Select("SELECT * FROM " + DISCOUNT_TYPES_TABLE + " WHERE id = " + id);
            return RowToDiscountType(table.Rows[0]);
        }

        /// <summary>
        /// Получить все типы скидок, имеющиеся в БД
        /// </summary>
        /// <returns>Все типы скидок, имеющиеся в БД</returns>
        public List<DiscountType> GetDiscountTypes()
        {
            return GetAllRows(DISCOUNT_TYPES_TABLE, RowToDiscountType);
        }

        public List<DiscountType> GetDiscountTypes(List<string> discounts_id)
        {
            // Non-numeric entries are dropped before joining, for example ["3", "x", "5"] becomes
            // "3, 5" and the filter "id in (3, 5)".
            var types = String.Join(", ", discounts_id.Where(IsInteger).ToArray());
            // With nothing left the method returns an empty list without querying, since "id in
            // ()" would not be valid SQL.
            if (types.Length == 0)
                return new List<DiscountType>();
            return GetAllRows(DISCOUNT_TYPES_TABLE, RowToDiscountType, String.Format("id in ({0})", types));
        }

        /// <summary>
        /// Функция, отображающая атрибуты типа скидок на атрибуты строки таблицы в БД
        /// </summary>
        /// <param name="type">Тип скидок</param>
        /// <returns>Словарь, содержащий отображение атрибутов, специфичных для скидок</returns>
        static Dictionary<string, object> GetDiscountTypeParams(DiscountType type)
        {
            // Only id, name, apply method and base discount are stored; the apply type lives on
            // each discount value row instead and is copied onto the type when a value is loaded.
            return new Dictionary<string, object>()
            {
                {"id", type.Id},
                {"name", type.Name},
                {"apply_method", type.ApplyMethod.Value},
                { "base_discount_id", type.BaseDiscountID }
            };
        }

        static DiscountType RowToDiscountType(DataRow row)
        {
            var id = (int)row["id"];
            // apply_method is unboxed as Int16 and mapped through FromValue; a NULL
            // base_discount_id becomes null.
            return new DiscountType(id)
            {
                Name = (string)row["name"],
                ApplyMethod = DiscountApplyMethod.FromValue((Int16)row["apply_method"]),
                BaseDiscountID = !row.IsNull("base_discount_id") ? (int?)row["base_discount_id"] : null
            };
        }

        public int GetNewDiscountTypeIdentity()
        {
            try
            {
                // Next id is the highest existing one plus one, for example ids 1, 4 and 9 give
                // 10.
                var table = this.Select("select (MAX(id)) as MaxId from mp_discount_types");
                // On an empty table MAX returns NULL, and Convert.ToInt32 on DBNull throws, which
                // the catch turns into -1.
                return Convert.ToInt32(table.Rows[0]["MaxId"]) + 1;
            }
            catch (Exception)
            { /* ничего не делаем, возвратим -1 */ }
            // Reached for any failure of the query or conversion, so callers get -1 instead of an
            // exception and must treat it as no id.
            return -1;
        }
        /// <summary>
        /// Удалить тип скидок
        /// </summary>
        /// <param name="type">Удаляемый тип скидок</param>
        internal void DeleteDiscountType(DiscountType type)
        {
            ExecuteDeleteQuery(DISCOUNT_TYPES_TABLE, "id = " + type.Id);
        }
        #endregion

        #region DiscountValue
        /// <summary>
        /// Добавить значение скидок
        /// </summary>
        /// <param name="value">Значение скидок</param>
        /// <returns>Идентификатор добавленного в БД значения скидок</returns>
        public int AddDiscountValue(MediaPlanner.ObjectModel.DiscountValue value)
        {
            // Returns the id reported by ExecuteInsertQuery for the new row.
            return ExecuteInsertQuery(DISCOUNT_VALUES_TABLE, GetDiscountValueParams(value));
        }

        /// <summary>
        /// Обновить значение скидок
        /// </summary>
        /// <param name="value">Значение скидок</param>
        public void UpdateDiscountValue(MediaPlanner.ObjectModel.DiscountValue value)
        {
            ExecuteUpdateQuery(DISCOUNT_VALUES_TABLE, "id = " + value.Id, GetDiscountValueParams(value));
        }

        /// <summary>
        /// Функция, отображающая атрибуты значения скидки на атрибуты строки таблицы в БД
        /// </summary>
        /// <param name="value">Значение скидки</param>
        /// <returns>Словарь, содержащий отображение атрибутов, специфичных для скидок</returns>
        static Dictionary<string, object> GetDiscountValueParams(MediaPlanner.ObjectModel.DiscountValue value)
        {
            // Bounds are written twice: truncated to Int16 in default_value, min_value and
            // max_value, and as doubles in the _f columns, for example 12.75 stores 12 and 12.75;
            // RowToDiscountValue reads only the _f columns. A null Type writes DBNull to both
            // apply_type and type_id.
            Dictionary<string, object> result = new Dictionary<string, object>()
            {
                {"name", value.Name},
                {"tariff_scales_id", value.TariffScale.Id},
                {"default_value", (Int16)value.DefaultValue},
                {"min_value", (Int16)value.MinValue},
                {"max_value", (Int16)value.MaxValue},
                {"apply_method", value.ApplyMethod.Value},
                {"apply_type",  value.Type == null ? DBNull.Value : (object)Convert.ToInt32(value.Type.ApplyType)},
                {"type_id", value.Type == null ? DBNull.Value : (object)value.Type.Id},
                {"combination_type", Convert.ToInt32(value.DiscountCombinationType)},
                {"default_value_f", value.DefaultValue},
                {"min_value_f", value.MinValue},
                {"max_value_f", value.MaxValue},
                {"use_in_max_discount_calculation", value.UseInMaxDiscountCalculation}
            };
            return result;
        }

        /// <summary>
        /// Получить значение скидки по идентификатору
        /// </summary>
        /// <param name="id">Идентификатор значения скидки</param>
        /// <returns>Значение скидки с заданным идентификатором</returns>
        public DiscountValue GetDiscountValue(int id)
        {
            // Unlike GetDiscountType and GetDaypart, a missing id returns null instead of
            // throwing.
            var table = Select("SELECT * FROM " + DISCOUNT_VALUES_TABLE + " WHERE id = " + id);
            if (table.Rows.Count == 0)
                return null;
            return RowToDiscountValue(table.Rows[0]);
        }

        /// <summary>
        /// Получить список всех значений скидки на заданном тарифном сетке
        /// </summary>
        /// <param name="tariff_scale">Тарифная сетка</param>
        /// <returns>Список значений скидки</returns>
        public List<DiscountValue> GetDiscountValues(TariffScale tariff_scale)
        {
            // tariff_scale must be non-null, since its Id is read to build the filter.
            return GetAllRows(DISCOUNT_VALUES_TABLE, RowToDiscountValue, "tariff_scales_id = " + tariff_scale.Id);
        }

        /// <summary>
        /// Each row triggers GetTariffScale and, when type_id is set, GetDiscountType, so loading N
        /// values can cost up to 2N further queries.
        /// </summary>
        DiscountValue RowToDiscountValue(DataRow row)
        {
            var id = (int)row["id"];
            var value = new DiscountValue(id);

            value.Name = (string)row["name"];
            // Only the double _f columns are read; the Int16 copies written by
            // GetDiscountValueParams are ignored on load.
            value.TariffScale = GetTariffScale((int)row["tariff_scales_id"]);
            value.DefaultValue = (double)row["default_value_f"];
            value.MinValue = (double)row["min_value_f"];
            value.MaxValue = (double)row["max_value_f"];
            value.ApplyMethod = DiscountApplyMethod.FromValue((Int16)row["apply_method"]);
            if (!row.IsNull("use_in_max_discount_calculation"))
                value.UseInMaxDiscountCalculation = (bool)row["use_in_max_discount_calculation"];

            // A NULL type_id leaves Type null, and then the stored apply_type is ignored.
            var type_id = row["type_id"] != DBNull.Value ? (int?)row["type_id"] : null;
            value.Type = type_id != null ? GetDiscountType((int)type_id) : null;
            var type_apply_type = row["apply_type"] != DBNull.Value ? (Int16?)row["apply_type"] : null;
            // GetDiscountType builds a new DiscountType for each call, so the row's apply_type is
            // set only on this value's copy of the type.
            if (value.Type != null && type_apply_type != null)
                value.Type.ApplyType = (DiscountApplyType)type_apply_type.Value;
            // A NULL combination_type maps to enum value 0.
            value.DiscountCombinationType = (DiscountCombinationType)(row["combination_type"] == DBNull.Value ? 0 : Convert.ToInt32(row["combination_type"]));
            return value;
        }

        /// <summary>
        /// Удалить значение скидки
        /// </summary>
        /// <param name="value">Удаляемое значение скидки</param>
        public void DeleteDiscountValue(MediaPlanner.ObjectModel.DiscountValue value)
        {
            ExecuteDeleteQuery(DISCOUNT_VALUES_TABLE, "id = " + value.Id);
        }
        #endregion

        #region OrganizationAttribute
        /// <summary>
        /// Получить атрибут по его идентификатору
        /// </summary>
        /// <param name="id">Идентификатор атрибута</param>
        /// <returns>Атрибут организации</returns>
        internal OrganizationAttribute GetOrganizationAttribute(int id)
        {
            // Throws rather than returning null when no attribute has this id.
            var table = Select("SELECT * FROM " + OrganizationAttributesTable + " WHERE id = " + id);
            return RowToOrganizationAttrbute(table.Rows[0]);
        }

        /// <summary>
        /// Получить все атрибуты организации 
        /// </summary>
        /// <param name="organization">Организация</param>
        /// <returns>Атрибуты организации</returns>
        public List<OrganizationAttribute> GetOrganizationAttributes(Organization organization)
        {
            return GetAllRows(OrganizationAttributesTable, RowToOrganizationAttrbute,
                "organization_id = " + organization.Id);
        }

        OrganizationAttribute RowToOrganizationAttrbute(DataRow row)
        {
            var id = (int)row["id"];
            var attribute = new OrganizationAttribute(id);
            attribute.Name = (string)row["name"];
            // A NULL value becomes an empty string, so after a load and save the column holds ""
            // instead of NULL.
            attribute.Value = row["value"] == DBNull.Value ? string.Empty : (string)row["value"];
            // Each attribute loads its organization through GetOrganization, one lookup per row.
            attribute.Organization = GetOrganization((int)row["organization_id"]);
            return attribute;
        }

        /// <summary>
        /// Добавить атрибут организации
        /// </summary>
        /// <param name="attribute">Атрибут</param>
        /// <returns>Идентификатор атрибута</returns>
        internal int AddOrganizationAttribute(OrganizationAttribute attribute)
        {
            return ExecuteInsertQuery(OrganizationAttributesTable, GetOrganizationAttributeParams(attribute));
        }

        /// <summary>
        /// attribute.Organization must be non-null; id is left out, so the same dictionary serves
        /// insert and update.
        /// </summary>
        Dictionary<string, object> GetOrganizationAttributeParams(OrganizationAttribute attribute)
        {
            var parameters = new Dictionary<string, object>();
            parameters.Add("organization_id", attribute.Organization.Id);
            parameters.Add("name", attribute.Name);
            parameters.Add("value", attribute.Value);
            return parameters;
        }

        /// <summary>
        /// Обновить атрибут организации
        /// </summary>
        /// <param name="attribute">Атрибут</param>
        internal void UpdateOrganizationAttribute(OrganizationAttribute attribute)
        {
            ExecuteUpdateQuery(OrganizationAttributesTable, "id = " + attribute.Id,
                GetOrganizationAttributeParams(attribute));
        }

        /// <summary>
        /// Удалить атрибут организации
        /// </summary>
        /// <param name="attribute">Атрибут</param>
        internal void DeleteOrganizationAttribute(OrganizationAttribute attribute)
        {
            ExecuteDeleteQuery(OrganizationAttributesTable, "id = " + attribute.Id);
        }
        #endregion

        #region Payments
        /// <summary>
        /// Создание таблицы с платежами для договоров используемых в разделе управления договорами.
        /// </summary>
        internal DataTable CreatePaymentsTableView()
        {
            //в платежах из под управления договорами показываем через какую медиаплан был создан платеж.
            String query = "select mp_payments.id,\r\n"+
                           "         mp_payments.payment_date,\r\n"+
                           "         mp_payments.price,\r\n"+
                           "         mp_payments.order_number,\r\n"+
                           "         mp_accounts.number as account_number,\r\n"+
                           "         mp_account_mediaplans.mediaplan_id as mediaplan_id\r\n"+
                           "         from mp_payments INNER JOIN mp_accounts ON mp_payments.account_id = mp_accounts.id\r\n"+
                           "left join mp_account_mediaplans on mp_accounts.id = mp_account_mediaplans.account_id";
            // The inner join keeps only payments whose account row exists; the left join keeps
            // payments of accounts not linked to any media plan, with mediaplan_id NULL, and
            // yields one row per linked media plan, so a payment can appear more than once.
            return Select(query);
        }
        /// <summary>
        /// Создать таблицу платежей для просмотра при редактировании плана
        /// </summary>
        internal DataTable CreatePaymentsTableView(int? accountId)
        {
            // A null id is replaced by -1 so the WHERE clause stays valid SQL; the result keeps
            // the same columns and holds only rows whose account id is -1.
            if (accountId == null)
                accountId = -1;
            String query = "select mp_payments.id,\r\n" +
                           "         mp_payments.payment_date,\r\n" +
                           "         mp_payments.price,\r\n" +
                           "         mp_payments.order_number,\r\n" +
                           "         mp_accounts.number as account_number,\r\n" +
                           "         mp_account_mediaplans.mediaplan_id as mediaplan_id\r\n" +
                           "         from mp_payments INNER JOIN mp_accounts ON mp_payments.account_id = mp_accounts.id\r\n" +
                           "left join mp_account_mediaplans on mp_accounts.id = mp_account_mediaplans.account_id\r\n"+
                           "where mp_accounts.id = " + accountId;
            return Select(query);
        }
        /// <summary>
        /// Unlike the other overloads this one has no mediaplan_id column and no left join, so each
        /// payment of the account appears once, and only when the account belongs to the given
        /// counterparty.
        /// </summary>
        internal DataTable CreatePaymentsTableView(long covenanteeId, long accountId)
        {
            String query = "select mp_payments.id,\r\n" +
                           "         mp_payments.payment_date,\r\n" +
                           "         mp_payments.price,\r\n" +
                           "         mp_payments.order_number,\r\n" +
                           "		 mp_accounts.number as account_number\r\n" +
                           "         from mp_payments INNER JOIN mp_accounts \r\n" +
                           "         ON mp_payments.account_id = mp_accounts.id \r\n" +
                           "         where mp_accounts.covenantee_id = " + covenanteeId + "and mp_accounts.id = " + accountId;
            return Select(query);
        }

        /// <summary>
        /// Получить платеж по его идентификатору
        /// </summary>
        /// <param name="id">Идентификатор платежа</param>
        /// <returns>Платеж с указанным идентификатором</returns>
        internal Payment GetPayment(int id)
        {
            // Throws rather than returning null when no payment has this id.
            var table = Select("SELECT * FROM " + PaymentsTable + " WHERE id = " + id);
            return RowToPayment(table.Rows[0]);
        }

        /// <summary>
        /// Получить список платежей учетной записи
        /// </summary>
        /// <param name="account">Учетная запись</param>
        /// <returns>Список платежей учетной записи</returns>
        public List<Payment> GetPayments(Account account)
        {
            return GetAllRows(PaymentsTable, RowToPayment, "account_id = " + account.Id);
        }

        /// <summary>
        /// Преобразовать строку таблицы в экземпляр класса Payment
        /// </summary>
        /// <param name="row">Строка таблицы</param>
        /// <returns>Экземпляр класса Payment</returns>
        Payment RowToPayment(DataRow row)
        {
            var id = (int)row["id"];
            var payment = new Payment(id);
            // Each payment loads its account through GetAccount, one lookup per row.
            payment.Account = GetAccount((int)row["account_id"]);
            payment.PaymentDate = (DateTime)row["payment_date"];
            // price must come back as a decimal and order_number as a non-null string, or the
            // direct casts throw.
            payment.Price = (decimal)row["price"];
            payment.OrderNumber = (string)row["order_number"];
            // A NULL barter column reads as false.
            payment.Barter = !row.IsNull("barter") && (bool)row["barter"];
            
            return payment;
        }

        /// <summary>
        /// Удалить платеж
        /// </summary>
        /// <param name="payment">Удаляемый платеж</param>
        internal void DeletePayment(Payment payment)
        {
            ExecuteDeleteQuery(PaymentsTable, "id = " + payment.Id);
        }

        /// <summary>
        /// Добавить платеж
        /// </summary>
        /// <param name="payment">Платеж</param>
        /// <returns>Идентификатор платежа</returns>
        internal int AddPayment(Payment payment)
        {
            return ExecuteInsertQuery(PaymentsTable, GetPaymentParams(payment));
        }

        /// <summary>
        /// Получить список атрибутов платежа
        /// </summary>
        /// <param name="payment">Платеж</param>
        /// <returns>Список атрибутов платежа</returns>
        Dictionary<string, object> GetPaymentParams(Payment payment)
        {
            // Leaves out id, so the same dictionary serves AddPayment and UpdatePayment, which
            // keys by id separately.
            var parameters = new Dictionary<string, object>();
            parameters.Add("account_id", payment.Account.Id);
            parameters.Add("payment_date", payment.PaymentDate);
            parameters.Add("price", payment.Price);
            parameters.Add("order_number", payment.OrderNumber);
            parameters.Add("barter", payment.Barter);
            return parameters; 
        }

        /// <summary>
        /// Обновить платеж
        /// </summary>
        /// <param name="payment">Платеж</param>
        internal void UpdatePayment(Payment payment)
        {
            ExecuteUpdateQuery(PaymentsTable, "id = " + payment.Id, GetPaymentParams(payment));
        }
        #endregion

        /// <summary>
        /// Highest plan_number across the whole phonograms table, queried through
        /// component.DataAccessor and converted to short.
        /// </summary>
        public short GetMaxPlanNumber()
        {
            return Convert.ToInt16(component.DataAccessor.SelectScalar("select max(plan_number) from " + PhonogramsTable, null));
        }

        /// <summary>
        /// Если медиаплан передается в качестве параметра, то находим максимальный номер плана для этого медиаплана,
        /// иначе ищем по всем медиапланам.
        /// </summary>
        public short GetMaxPlanNumber(MediaPlan mp)
        {
            // A null plan searches every media plan like the overload above; plan 42 appends "
            // where mediaplan_id = 42".
            return Convert.ToInt16(component.DataAccessor.SelectScalar("select max(plan_number) from " + PhonogramsTable + 
                (mp != null ? (" where mediaplan_id = " + mp.Id) : ""), null));
        }

        /// <summary>
        /// A covenantee_id of -1 loads phonograms of every counterparty; any other value restricts
        /// both queries to that counterparty. Rows are split by template_type: 1 goes to
        /// TableToSponsoringSpots, every other value to TableToPhonograms.
        /// </summary>
        public List<Phonogram> GetPhonograms(int covenantee_id)
        {
            var phonograms = new List<Phonogram>();

            string phonogramSelect = @"
                SELECT * FROM mp_phonograms 
                JOIN mp_mediaplans ON mp_mediaplans.id = mp_phonograms.mediaplan_id
            ";
            // Both selects share the same join, so each phonogram row carries its media plan's
            // columns, including covenantee_id.
            string transfersSelect = phonogramSelect + " WHERE template_type <> 1";
            string sponsorSelect = phonogramSelect + " WHERE template_type = 1";
            // The counterparty condition is appended after the template_type filter, giving "WHERE
            // template_type <> 1 AND covenantee_id = 5" for counterparty 5.
            if (covenantee_id != -1)
            {
                transfersSelect += string.Format(" AND covenantee_id = {0}", covenantee_id);
                sponsorSelect += string.Format(" AND covenantee_id = {0}", covenantee_id);
            }
            // Each query is passed through the ignore filter helper with the default condition on
            // mp_mediaplans.ignoreByMediaPlaner.
            transfersSelect = MediaPlannerUtils.AppendIgnoreByMediaPlanerFilter(component, transfersSelect, false, "mp_mediaplans.ignoreByMediaPlaner = 0");
            sponsorSelect = MediaPlannerUtils.AppendIgnoreByMediaPlanerFilter(component, sponsorSelect, false, "mp_mediaplans.ignoreByMediaPlaner = 0");

            // Predicate for the attribute load: "0 = 0" matches every row when no counterparty is
            // chosen, otherwise it repeats the counterparty condition.
            string _str = covenantee_id == -1 ? "0 = 0" : string.Format("covenantee_id = {0}", covenantee_id);
            phonograms.AddRange(TableToPhonograms(Select(transfersSelect), _str, false));
            // Returned list holds the transfer phonograms first, followed by the sponsoring spots.
            phonograms.AddRange(TableToSponsoringSpots(Select(sponsorSelect), _str, false));
            return phonograms;
        }
        /// <summary>
        /// Turns joined phonogram rows into Phonogram objects grouped by media plan and plan
        /// number. The first row of a group creates the Phonogram and fills its header fields;
        /// every row, the first included, adds an inner item that references an external phonogram
        /// or holds text. Inconsistent rows are logged during the loop and repaired in the database
        /// after it, then attributes are loaded for all groups in one call.
        /// </summary>
        private List<Phonogram> TableToPhonograms(DataTable dt, string attrPredicate, bool isReplacement)
        {
            // Keys are (mediaplan_id, plan_number) pairs; rows without a media plan share keys of
            // the form (null, n).
            Dictionary<Pair<int?, short>, Phonogram> phs = new Dictionary<Pair<int?, short>, Phonogram>();
            Set<int> ids_to_remove = new Set<int>();
            Set<int> sponsoring_spot_fixes = new Set<int>();
            // Broadcasts are fetched once before the loop and searched in memory for each new
            // group.
            var broadcasts = BroadcastUtils.GetBroadcasts();

            foreach (DataRow row in dt.Rows)
            {
                short plan_number = (short)row["plan_number"];
                int? parent_id = !row.IsNull("mediaplan_id") ? (int?)row["mediaplan_id"] : null;
                int? parent_phonogram_id = row["parent_id"] != DBNull.Value ? (int?)row["parent_id"] : null;
                // Outside replacement mode, rows with plan number 0 and no parent phonogram are
                // skipped entirely: they form no group, add no inner item and are not repaired.
                if (!isReplacement && plan_number == 0 && parent_phonogram_id == null)
                    continue;

                // Pair compares by its two values, so rows with the same media plan and plan
                // number fall into one group.
                Pair<int?, short> ph_id_number = new Pair<int?, short>(parent_id, plan_number);
                if (!phs.ContainsKey(ph_id_number))
                {
                    Phonogram ph = new Phonogram(component);
                    ph.Id = (int)row["id"];
                    ph.MediaPlan = parent_id != null ? GetMediaPlan((int)parent_id, true) : null;
                    ph.PlanNumber = plan_number;
                    if (row.IsNull("covenantee_id"))
                        ph.CovenanteeID = null;
                    else
                    {
                        int covenantee_id = (int)row["covenantee_id"];
                        ph.Covenantee = GetCovenantee(covenantee_id);
                        ph.CovenanteeID = covenantee_id;
                    }
                    ph.Type = SpotShowTypeExt.GetCustomSpotShowType(component.SpotShowTypes, Convert.ToInt32(row["type"]));
                    // A show-spot type with no physical phonogram is logged, switched in memory to
                    // the sponsorship type, and queued so the row is rewritten as a sponsoring
                    // spot after the loop.
                    if (ph.Type.IsShowSpot() && row.IsNull("ph_id"))
                    {
                        component.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR,
                            string.Format("Ошибка в БД: ролику {0}, имеющему тип 'Прокат ролика', не назначен физический ролик." +
                                "Преобразован в тип 'Спонсорский прокат'", ph.Id));
                        sponsoring_spot_fixes.Add(ph.Id);
                        ph.Type = SpotShowTypeExt.GetCustomSpotShowType(component.SpotShowTypes, (int)SpotShowType.SponsorShip);
                    }
                    // Text is kept only for sponsoring-spot templates; every other type gets an
                    // empty string even when the column has text.
                    ph.Text = ph.Type.Template == SpotType.SponsoringSpot && !row.IsNull("text") ? (string)row["text"] : string.Empty;
                    // A NULL placement_method defaults to Withinbreak, and a NULL
                    // use_planned_duration on the next line defaults to false.
                    ph.PlacementMethod = (TrailerPlacementMethod)(!row.IsNull("placement_method") ? (int)row["placement_method"] : (int)TrailerPlacementMethod.Withinbreak);
                    ph.UsePlannedDuration = !row.IsNull("use_planned_duration") ? (bool)row["use_planned_duration"] : false;
                    // Spot count is requested with media plan id 0 when there is no plan; the last
                    // argument is 1 when the plan's status is StateSigned or later in enum order,
                    // otherwise 0.
                    ph.SpotsCount = GetSpotsCount(ph.MediaPlan != null ? ph.MediaPlan.Id : 0, (int)ph.PlanNumber, ph.MediaPlan != null && ph.MediaPlan.Status >= MediaPlanStatus.StateSigned ? 1 : 0);
                    ph.SubstSpots = GetReplacementSpots(ph);
                    if (!row.IsNull("broadcast_id"))
                    {
                        int broadcast_id = (int)row["broadcast_id"];
                        // A broadcast id missing from the preloaded list leaves Broadcast null.
                        ph.Broadcast = broadcasts.FirstOrDefault(x => x.Id == broadcast_id);
                    }
                    phs.Add(ph_id_number, ph);
                }
                else
                {
                    // A later row of an existing group is treated as a duplicate only when its
                    // template is not a sponsoring spot; its id is queued for deletion and the
                    // first row's id is logged. The row is still added below as an inner item of
                    // the existing group.
                    SpotType type = (SpotType)Convert.ToInt32(row["template_type"]);
                    if (type != SpotType.SponsoringSpot)
                    {
                        Phonogram first = phs[ph_id_number];
                        ids_to_remove.Add((int)row["id"]);
                        component.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR,
                            string.Format("Ошибка в БД: найдены ролики с дублирующимися номерами. Id исходного ролика - {0}", first.Id));
                    }
                }

                ReferenceSet<IPhonogramItem>.ReferenceItem ph_item = new ReferenceSet<IPhonogramItem>.ReferenceItem();
                // "as int?" yields null for DBNull, so rows without a physical phonogram take the
                // text branch.
                var reference_id = row["ph_id"] as int?;
                if (reference_id != null)
                {
                    ph_item.Value = GetExternalPhonogram(reference_id.Value);
                    ph_item.PhId = (int)reference_id;
                }
                else
                {
                    TextPhonogram txt_ph = new TextPhonogram();
                    txt_ph.Text = row["text"] as string;
                    // A NULL duration becomes 0 seconds on the text phonogram.
                    txt_ph.Duration = !row.IsNull("duration") ? (int)row["duration"] : 0;
                    ph_item.Value = txt_ph;
                }
                ph_item.Id = (int)row["id"];
                // plan_number_pos gives the inner item's position and must come back as a short.
                ph_item.Number = (short)row["plan_number_pos"];
                phs[ph_id_number].InnerPhonograms.Add(ph_item);
            }

            // Удаляем ролики с внутренней ошибкой и выводим в лог
            if (ids_to_remove.Count > 0)
            {
                List<string> ids = new List<string>();
                foreach (int id in ids_to_remove)
                    ids.Add(id.ToString());
                // Runs once after the loop with all queued ids, for example {12, 15} gives "id IN
                // (12, 15)"; the set keeps each id once.
                ExecuteDeleteQuery(PhonogramsTable, string.Format("id IN ({0})", string.Join(", ", ids.ToArray())));
            }
            if (sponsoring_spot_fixes.Count > 0)
            {
                List<string> ids = new List<string>();
                foreach (int id in sponsoring_spot_fixes)
                    ids.Add(id.ToString());
                var update_params = new Dictionary<string, object>();
                // Repaired rows get both type and template_type set to the sponsoring-spot value
                // and their text cleared, matching the in-memory change made during the loop.
                update_params["type"] = Convert.ToInt32(SpotType.SponsoringSpot);
                update_params["template_type"] = Convert.ToInt32(SpotType.SponsoringSpot);
                update_params["text"] = "";
                ExecuteUpdateQuery(PhonogramsTable, "id IN (" + string.Join(", ", ids.ToArray()) + ")", update_params);
            }
            // Attributes are loaded in one call for all groups, and only when a predicate is given
            // and at least one group exists.
            if (!string.IsNullOrEmpty(attrPredicate) && phs.Values.Count > 0)
                GetPhonogramsAtrributes(attrPredicate, phs.Values);

            // The counterparty cache is emptied at the end of every call, even when no rows were
            // read.
            ClearCovenanteeCache();

            return new List<Phonogram>((IEnumerable<Phonogram>)phs.Values);
        }
    }
}
