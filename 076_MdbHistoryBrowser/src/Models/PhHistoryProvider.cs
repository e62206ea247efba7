/*
 * Reads the PH_HISTORY change log and its related tables from SQL Server through Dapper, opening a
 * new connection for each call. GetKeys returns the GroupIDs that match Filter in the chosen
 * order, after UpdateGroupId has grouped any rows that have none. GetData then loads the rows for
 * a page of those keys and folds them into PH_HISTORY_GROUP objects in key order. The other
 * members serve lookups: cached attribute and name lists, capped value lists with full counts,
 * title and existence checks for a group's element, and a schema version check. Most failures are
 * logged and become null, empty or a fallback state instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using CommonUtils.Annotations;
using D3API.Common.Helpers;
using Dapper;
using Solrovan.Sys;
using WrapperCollection;

namespace MdbHistoryBrowser.Models
{
   internal class PhHistoryProvider : IItemsProvider<int, PH_HISTORY_GROUP>
   {
      private readonly string _connectionString;
      private const string CHECK_TABLES_BY_VERSION_PROP = nameof(CheckTablesByVersion);
      private const string GET_ATTRIBUTES_PROP = "Get Attributes";
      /// <summary>
      /// Caps the rows returned by the value-list queries; the paired COUNT query reports the full
      /// number, so callers can tell when a list was cut short.
      /// </summary>
      private const int TAKE_LIMIT = 1000;
      /// <summary>
      /// Both caches fill on the first successful query and stay null after a failed one, so the
      /// next get queries again.
      /// </summary>
      private string[] _attributes;
      private string[] _names;

      /// <summary>
      /// Starts empty; GetKeys reads its current text and parameters on each call, so changes made
      /// to this instance affect the next key query.
      /// </summary>
      [NotNull]
      public PhHistoryFilter Filter { get; } = PhHistoryFilter.Empty;

      public string[] Attributes
      {
         get
         {
            // On an exception the field stays null and that null is returned to the caller.
            if (_attributes is not null)
               return _attributes;

            using var connection = new SqlConnection(_connectionString);
            try
            {
               _attributes = connection.Query<string>(
                  "SELECT DISTINCT Name FROM ATTRIBS WHERE Name IS NOT NULL ORDER BY Name;").ToArray();
            }
            catch (Exception e)
            {
               var exceptionMess = ExceptionToStringExpander.GetExpandedException(e);
               var s =
                  $"{nameof(MdbHistoryBrowser)}: Exception in get {nameof(Attributes)} {exceptionMess}";
               DebugLog.DoDbgLog(nameof(MdbHistoryBrowser), GET_ATTRIBUTES_PROP, s, EVT_LOG_TYPE.ERROR);
            }

            return _attributes;
         }
      }

      public string[] Names
      {
         get
         {
            // Caches in the same way as Attributes, over the distinct non-null Name values in
            // PH_HISTORY.
            if (_names is not null)
               return _names;

            using var connection = new SqlConnection(_connectionString);
            try
            {
               _names = connection
                  .Query<string>("SELECT DISTINCT Name FROM PH_HISTORY WHERE Name IS NOT NULL ORDER BY Name;")
                  .ToArray();
            }
            catch (Exception e)
            {
               var exceptionMess = ExceptionToStringExpander.GetExpandedException(e);
               var s =
                  $"{nameof(MdbHistoryBrowser)}: Exception in Get {nameof(Names)} {exceptionMess}";
               DebugLog.DoDbgLog(nameof(MdbHistoryBrowser), "Get " + nameof(Names), s, EVT_LOG_TYPE.ERROR);
            }

            return _names;
         }
      }

      public PhHistoryProvider(string connection_string)
      {
         // Null and empty strings are both rejected.
         if (string.IsNullOrEmpty(connection_string))
            throw new ArgumentNullException($"{nameof(MdbHistoryBrowser)}: Connection string can not be a null or empty");

         _connectionString = connection_string;
      }

      /// <summary>
      /// No row for 'mdb.ph_history' means the table is missing, and a veri below 4 means the
      /// schema needs updates. Any exception, for example a connection that cannot open, is
      /// reported as ConnectionNotExists.
      /// </summary>
      public TableState CheckTablesByVersion()
      {
         using var connection = new SqlConnection(_connectionString);
         // Sorting veri descending lets QueryFirstOrDefault pick the highest recorded version.
         const string sql = "SELECT * FROM components WHERE name = 'mdb.ph_history' ORDER BY veri DESC;";
         try
         {
            var c = connection.QueryFirstOrDefault<components>(sql);
            if (c is null)
            {
               DebugLog.DoDbgLog(nameof(MdbHistoryBrowser), CHECK_TABLES_BY_VERSION_PROP,
                  $"{nameof(MdbHistoryBrowser)}:\t{Properties.Resources.TableNotExists}", EVT_LOG_TYPE.ERROR);
               return TableState.TableNotExists;
            }

            if (c.veri < 4)
            {
               DebugLog.DoDbgLog(nameof(MdbHistoryBrowser), CHECK_TABLES_BY_VERSION_PROP,
                  $"{nameof(MdbHistoryBrowser)}:\t{Properties.Resources.NeedUpdates}", EVT_LOG_TYPE.ERROR);
               return TableState.NeedUpdates;
            }

            return TableState.Ok;
         }
         catch (Exception e)
         {
            var exceptionMess = ExceptionToStringExpander.GetExpandedException(e);
            var s =
               $"{nameof(MdbHistoryBrowser)}: Exception in Check Tables By Version {exceptionMess}";
            DebugLog.DoDbgLog(nameof(MdbHistoryBrowser), "Check Tables By Version", s, EVT_LOG_TYPE.ERROR);
            return TableState.ConnectionNotExists;
         }
      }

      /// <summary>
      /// An empty input returns an empty list without connecting. Each id must parse as an int, and
      /// int.Parse runs before the try block, so a non-numeric id throws without being logged.
      /// </summary>
      public async Task<List<AttributeItem>> GetAttributesAsync(string[] attr_val_ids)
      {
         var result = new List<AttributeItem>();
         if (!attr_val_ids.Any())
            return result;

         var int_attributes = attr_val_ids.Select(int.Parse).ToArray();
         using var connection = new SqlConnection(_connectionString);
         try
         {
            // Dapper expands IN @int_attributes into one parameter per id and splits each row at
            // an id column, so av takes the value columns and a takes the attribute columns. Each
            // pair becomes one AttributeItem holding the value id, the attribute name and the
            // value name.
            var list = await connection.QueryAsync(@"
                SELECT av.id, av.Name, a.id, a.Name
                FROM ATTRIB_VALS AS av
                INNER JOIN ATTRIBS AS a ON av.attr_id = a.id
                WHERE av.id IN @int_attributes
            ", (ATTRIB_VALS av, ATTRIBS a) => new AttributeItem(av.id, a.Name, av.Name), new { int_attributes }, splitOn: "Id");

            result.AddRange(list);
         }

         catch (Exception e)
         {
            var exceptionMess = ExceptionToStringExpander.GetExpandedException(e);
            var s =
               $"{nameof(MdbHistoryBrowser)}: Exception in GetAttributes {exceptionMess}";
            DebugLog.DoDbgLog(nameof(MdbHistoryBrowser), "GetAttributes", s, EVT_LOG_TYPE.ERROR);
         }

         return result;
      }

      /// <summary>
      /// Returns up to TAKE_LIMIT distinct value names for the named attribute, and through count
      /// the number of all distinct matching names.
      /// </summary>
      public string[] GetAttributesValues(string attr_name, string search_pattern, out int count)
      {
         if (string.IsNullOrEmpty(attr_name))
            throw new ArgumentNullException(nameof(attr_name));

         const string sql = @"
                SELECT DISTINCT TOP (@limit) AV.Name
                FROM ATTRIBS AS A
                    INNER JOIN ATTRIB_VALS AS AV ON A.id = AV.attr_id
                WHERE A.Name = @attr_name
                    AND (@search_pattern IS NULL OR AV.Name LIKE @search_pattern ESCAPE '~')
                ORDER BY AV.Name;
                SELECT COUNT (DISTINCT AV.Name)
                FROM ATTRIBS AS A
                    INNER JOIN ATTRIB_VALS AS AV ON A.id = AV.attr_id
                WHERE A.Name = @attr_name
                    AND (@search_pattern IS NULL OR AV.Name LIKE @search_pattern ESCAPE '~');
            ";

         // A null or empty pattern becomes a SQL NULL, which matches every row. Otherwise the
         // pattern is lower-cased and wrapped in % for a contains match, so "Ab" becomes "%ab%".
         // ESCAPE '~' lets a caller write ~% or ~_ to match those characters literally.
         var parameters = new
         {
            limit = TAKE_LIMIT,
            attr_name,
            search_pattern = string.IsNullOrEmpty(search_pattern) ? null : "%" + search_pattern.ToLower(CultureInfo.InvariantCulture) + "%"
         };

         // If the query fails, QueryMultiple gives a null array and a count of 0.
         var names_count = QueryMultiple(sql, parameters);
         count = names_count.Item2;
         return names_count.Item1;
      }

      /// <summary>
      /// Works like GetAttributesValues, over the distinct UserName values in PH_HISTORY.
      /// </summary>
      public string[] GetUsersNames(string search_pattern, out int count)
      {
         const string sql = @"
                SELECT DISTINCT TOP (@limit) UserName FROM PH_HISTORY
                WHERE @search_pattern IS NULL OR UserName LIKE @search_pattern ESCAPE '~'
                ORDER BY UserName;
                SELECT COUNT(DISTINCT UserName) FROM PH_HISTORY
                WHERE @search_pattern IS NULL OR UserName LIKE @search_pattern ESCAPE '~';
            ";

         var names_count = QueryMultiple(sql, new
         {
            limit = TAKE_LIMIT,
            search_pattern = string.IsNullOrEmpty(search_pattern) ? null : "%" + search_pattern.ToLower(CultureInfo.InvariantCulture) + "%"
         });
         count = names_count.Item2;

         return names_count.Item1;
      }

      /// <summary>
      /// Works like GetUsersNames, over HostName instead.
      /// </summary>
      public string[] GetHosts(string search_pattern, out int count)
      {
         const string sql = @"
                SELECT DISTINCT TOP (@limit) HostName FROM PH_HISTORY
                WHERE @search_pattern IS NULL OR HostName LIKE @search_pattern ESCAPE '~'
                ORDER BY HostName;
                SELECT COUNT(DISTINCT HostName) FROM PH_HISTORY
                WHERE @search_pattern IS NULL OR HostName LIKE @search_pattern ESCAPE '~';
            ";

         var names_count = QueryMultiple(sql, new
         {
            limit = TAKE_LIMIT,
            search_pattern = string.IsNullOrEmpty(search_pattern) ? null : "%" + search_pattern.ToLower(CultureInfo.InvariantCulture) + "%"
         });
         count = names_count.Item2;

         return names_count.Item1;
      }

      /// <summary>
      /// Queries once per group: a state other than Unknown, or a PhID of 0, skips the lookup. A
      /// failed lookup leaves Unknown, so a later call tries again.
      /// </summary>
      public async Task CheckStateInDbAsync(PH_HISTORY_GROUP ph_history_group)
      {
         if (ph_history_group.StateInDB != PhStateInDB.Unknown)
            return;

         if (ph_history_group.PhID == 0)
            return;

         ph_history_group.StateInDB = await ExistsElemAsync(ph_history_group.PhID);
      }

      private async Task<PhStateInDB> ExistsElemAsync(int ph_id)
      {
         var result = PhStateInDB.Unknown;
         using var connection = new SqlConnection(_connectionString);
         try
         {
            // The query yields 1 or 0, read as a bool that selects Exists or Deleted; an exception
            // leaves Unknown.
            var value = await connection.ExecuteScalarAsync<bool>(@"
                SELECT CAST(
                   CASE WHEN EXISTS(SELECT id FROM PH where id = @ph_id) THEN 1 
                   ELSE 0 
                   END 
                AS INT);
            ", new { ph_id });

            result = value ? PhStateInDB.Exists : PhStateInDB.Deleted;
         }
         catch (Exception e)
         {
            var exceptionMess = ExceptionToStringExpander.GetExpandedException(e);
            var s =
               $"{nameof(MdbHistoryBrowser)}: Exception in ExistsElem {exceptionMess}";
            DebugLog.DoDbgLog(nameof(MdbHistoryBrowser), "ExistsElem", s, EVT_LOG_TYPE.ERROR);
         }

         return result;
      }

      /// <summary>
      /// TitleIsLoaded is set before any check or await, so each group is looked up at most once,
      /// even when the lookup finds nothing or fails. Groups that already carry a Name field, or
      /// that have PhID 0, get no query.
      /// </summary>
      public async Task LoadTitleAsync(PH_HISTORY_GROUP ph_history_group)
      {
         if (ph_history_group.TitleIsLoaded)
            return;

         ph_history_group.TitleIsLoaded = true;

         if (ph_history_group.PhItems.ContainsKey("Name"))
            return;

         if (ph_history_group.PhID == 0)
            return;

         var result = await GetTitleAsync(ph_history_group.PhID);
         var title = result.Item1;
         // Overwrites StateInDB even when CheckStateInDbAsync has already set it.
         ph_history_group.StateInDB = result.Item2;
         if (string.IsNullOrEmpty(title))
            return;

         // The title is stored under Ph_Title, apart from any Name entry.
         ph_history_group.PhItems["Ph_Title"] = new PhHistoryField("Ph_Title", title);
      }

      /// <summary>
      /// A non-empty name in PH means the element still exists. Otherwise the newest 'Name' value
      /// recorded in PH_HISTORY for that id becomes the title, marked Deleted. After an exception
      /// the state is also Deleted, with whatever title was read before the failure.
      /// </summary>
      private async Task<Tuple<string, PhStateInDB>> GetTitleAsync(int ph_id)
      {
         string result = null;
         using var connection = new SqlConnection(_connectionString);
         try
         {
            result = await connection.QueryFirstOrDefaultAsync<string>("SELECT Name FROM PH WHERE id = @ph_id;", new { ph_id });
            if (!string.IsNullOrEmpty(result))
               return new Tuple<string, PhStateInDB>(result, PhStateInDB.Exists);

            result = await connection.QueryFirstOrDefaultAsync<string>(@"
                SELECT Value FROM PH_HISTORY
                WHERE Name = 'Name' AND PH_ID = @ph_id
                ORDER BY ID DESC;
            ", new { ph_id });
         }
         catch (Exception e)
         {
            var exceptionMess = ExceptionToStringExpander.GetExpandedException(e);
            var s =
               $"{nameof(MdbHistoryBrowser)}: Exception in GetTitle {exceptionMess}";
            DebugLog.DoDbgLog(nameof(MdbHistoryBrowser), "GetTitle", s, EVT_LOG_TYPE.ERROR);
         }

         return new Tuple<string, PhStateInDB>(result, PhStateInDB.Deleted);
      }

      /// <summary>
      /// Only PH_ID, ModifyDate, HostName and UserName are sorted by directly; any other name,
      /// including null, sorts by GroupID. The ORDER BY text therefore comes only from these fixed
      /// strings and ASC or DESC.
      /// </summary>
      public IEnumerable<int> GetKeys(string prop_name, ListSortDirection order)
      {
         var field_name = prop_name == "PH_ID" || prop_name == "ModifyDate" ||
                          prop_name == "HostName" || prop_name == "UserName"
            ? prop_name ?? string.Empty
            : "GroupID";

         var direction = order == ListSortDirection.Ascending ? "ASC" : "DESC";
         var sql = $@"
                SELECT GroupID FROM PH_HISTORY
                WHERE GroupID IS NOT NULL                
            ";

         object parameters = null;
         // The filter text is placed in parentheses after the GroupID test, so an Or inside it
         // cannot escape the AND, and its parameters go with the query.
         if (!Filter.IsEmpty)
         {
            sql = $@"{sql} AND ({Filter.StringBuilder})";
            parameters = Filter.DynamicParameters;
         }

         sql = $"{sql} ORDER BY {field_name} {direction};";

         var values = Enumerable.Empty<int>();
         using var connection = new SqlConnection(_connectionString);
         try
         {
            // Runs before keys are read, so rows that had no GroupID get one and can appear in the
            // result.
            UpdateGroupId(connection);
            // Every row of a group repeats its GroupID, and Distinct reduces them to one key per
            // group.
            values = connection.Query<int>(sql, parameters).Distinct();
         }
         catch (Exception e)
         {
            var exceptionMess = ExceptionToStringExpander.GetExpandedException(e);
            var s =
               $"{nameof(MdbHistoryBrowser)}: Exception in {nameof(GetKeys)} {exceptionMess}";
            DebugLog.DoDbgLog(nameof(MdbHistoryBrowser), nameof(GetKeys), s, EVT_LOG_TYPE.ERROR);
         }

         return values;
      }

      /// <summary>
      /// Returns an array parallel to keys where each slot holds the group for that key, or null
      /// when no row carries it. Rows arrive ordered by GroupID, then OP_Code. Only
      /// ObjectDisposedException is caught, and in that case the method returns null.
      /// </summary>
      public PH_HISTORY_GROUP[] GetData(int[] keys)
      {
         List<PH_HISTORY> list;
         PH_HISTORY_GROUP[] result = null;
         using (var connection = new SqlConnection(_connectionString))
         {
            try
            {
               list = connection.Query<PH_HISTORY>(@"
                SELECT * FROM PH_HISTORY
                WHERE GroupID IN @keys
                ORDER BY GroupID, OP_Code;
            ", new { keys }).AsList();
            }
            catch (ObjectDisposedException e)
            {
               var exceptionMess = ExceptionToStringExpander.GetExpandedException(e);
               var s =
                  $"{nameof(MdbHistoryBrowser)}: Exception in {nameof(GetData)} {exceptionMess}";
               DebugLog.DoDbgLog(nameof(MdbHistoryBrowser), nameof(GetData), s, EVT_LOG_TYPE.ERROR);
               return result;
            }
         }

         result = new PH_HISTORY_GROUP[keys.Length];
         foreach (var item in list)
         {
            // Each row finds its slot by a linear search of keys; the WHERE GroupID IN @keys
            // filter means each row matches one of them.
            var index = 0;
            for (var i = 0; i < keys.Length; i++)
            {
               if (item.GroupID == keys[i])
               {
                  index = i;
                  break;
               }
            }

            // The first row of a group creates it, and later rows, already in OP_Code order, are
            // added to it.
            if (result[index] is null)
               result[index] = new PH_HISTORY_GROUP(item);
            else
               result[index].Add(item);
         }

         return result;
      }

      /// <summary>
      /// Gives each row that has no GroupID the smallest ID among rows with the same PH_ID,
      /// UserName and HostName, with an ID from 99 below its own up to its own, and a ModifyDate
      /// less than 5 seconds away. Example: rows 200, 203 and 205 for one element, saved by one
      /// user on one host within 2 seconds, all get GroupID 200. Rows that already have a GroupID
      /// are not changed.
      /// </summary>
      private void UpdateGroupId(IDbConnection connection)
      {
         connection.Execute(@"
                UPDATE PH_HISTORY
                SET GroupID =
                (
                    SELECT MIN(ph_hist_sub.ID)
                    FROM PH_HISTORY AS ph_hist_sub
                    WHERE ph_hist_sub.PH_ID = ph_hist.PH_ID
                        AND ph_hist_sub.ID <= ph_hist.ID
                        AND ph_hist_sub.ID > ph_hist.ID - 100
                        AND ph_hist_sub.UserName = ph_hist.UserName
                        AND ph_hist_sub.HostName = ph_hist.HostName
                        AND ABS(
		                    DATEDIFF(second, ph_hist_sub.ModifyDate, ph_hist.ModifyDate)
                        ) < 5
                )
                FROM PH_HISTORY AS ph_hist
                WHERE ph_hist.GroupID IS NULL;
            ");
      }

      /// <summary>
      /// Reads the two result sets of the batch in order: first the name list, then the single
      /// count. On any exception it logs under the calling member's name, supplied by
      /// CallerMemberName, and returns a null array with count 0.
      /// </summary>
      private Tuple<string[], int> QueryMultiple(
         string sql, object param, [CallerMemberName] string member_name = "")
      {
         using var connection = new SqlConnection(_connectionString);
         try
         {
            var multi = connection.QueryMultiple(sql, param);
            var names = multi.Read<string>().ToArray();
            var count = multi.ReadFirst<int>();
            return new Tuple<string[], int>(names, count);
         }
         catch (Exception e)
         {
            var exceptionMess = ExceptionToStringExpander.GetExpandedException(e);
            var s =
               $"{nameof(MdbHistoryBrowser)}: Exception in {member_name} {exceptionMess}";
            DebugLog.DoDbgLog(nameof(MdbHistoryBrowser), member_name, s, EVT_LOG_TYPE.ERROR);
            return new Tuple<string[], int>(null, 0);
         }
      }
   }
}
