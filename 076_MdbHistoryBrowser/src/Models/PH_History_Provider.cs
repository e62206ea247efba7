/*
 * Reads a change-history table through Entity Framework to serve grouped history pages, lookup
 * lists and element titles. The connection and context are static, so every instance and static
 * member shares them. Each query method takes a monitor on that connection and runs on the lazily
 * built KeyEntities context. In finally it disposes and clears the context, so the next call
 * builds a fresh one. GetKeys first stamps group ids on new rows and returns ordered group keys,
 * and GetData then loads the rows for a chosen set of those keys.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.EntityClient;
using System.Linq;
using System.Reflection;
using System.Threading;
using Solrovan.Sys;
using System.Linq.Expressions;
using D3API.Common.Helpers;
using MdbHistoryBrowser.Properties;
using WrapperCollection;

namespace MdbHistoryBrowser.Models
{
    internal class PH_History_Provider : IItemsProvider<int, PH_HISTORY_GROUP>, IDisposable
    {
        #region Variables

        /// <summary>
        /// Shared by all instances; it is also the object every query locks on, and the one Dispose
        /// closes.
        /// </summary>
        internal static EntityConnection _entityConnection;
        private const string _checkTablesByVersionProp = "CheckTablesByVersion";
        /// <summary>
        /// Built on demand by KeyEntities and disposed at the end of each locked query, so it is
        /// null between those calls.
        /// </summary>
        internal static Entities _keyEntities;
        private const string _getAttributesProp = "Get Attributes";
        /// <summary>
        /// This and _names cache the results of Attributes and Names; null until a query succeeds,
        /// and cleared again by Dispose.
        /// </summary>
        private static string[] _attributes;
        /// <summary>
        /// Cap on how many sorted values the lookup-list methods return; their count output still
        /// reports the full distinct total.
        /// </summary>
        private const int _takeLimit = 1000;
        private static string[] _names;
        private bool _isDisposed;
        private const string _finalizeMsg = "PH_History_Provider was not disposed";
        /// <summary>
        /// Gives each row with no GroupID the smallest ID among rows with the same PH_ID, user and
        /// host whose ID lies in (ID-100, ID] and whose ModifyDate is within 5 seconds of this
        /// row's. Example: rows 50, 51, 52 for one element and user, saved at 0, 2 and 4 s, all get
        /// 50. A row 53 saved at 7 s gets 52, because each row is compared with its own time.
        /// </summary>
        private string _sqlQuery =
                                    @"UPDATE ph_hist
                                    SET ph_hist.GroupID = 
                                    (	
	                                    SELECT MIN(ph_hist_sub.ID)
	                                    FROM PH_HISTORY as ph_hist_sub
	                                    WHERE ph_hist_sub.PH_ID = ph_hist.PH_ID
									        AND ph_hist_sub.ID <= ph_hist.ID
                                            AND ph_hist_sub.ID > ph_hist.ID - 100
		                                    AND ph_hist_sub.UserName = ph_hist.UserName
		                                    AND ph_hist_sub.HostName = ph_hist.HostName
		                                    AND ABS(DATEDIFF(second, ph_hist_sub.ModifyDate, ph_hist.ModifyDate)) < 5 
                                    )
                                    FROM [dbo].[PH_HISTORY] AS ph_hist
                                    WHERE ph_hist.GroupID IS NULL";
        #endregion

        /// <summary>
        /// Each construction replaces the static connection, so all instances and static members
        /// then use the most recently given connection string.
        /// </summary>
        public PH_History_Provider(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
            {
                throw new ArgumentNullException("MdbHistoryBrowser: Connection string can not be a null or empty");
            }
            _entityConnection = new EntityConnection(connectionString);
        }

        #region Check tables

        /// <summary>
        /// Reads the highest veri of the 'mdb.ph_history' entry in components: none gives
        /// TableNotExists, below 4 gives NeedUpdates, otherwise OK. Unlike the other queries it
        /// runs without the lock and leaves its context for the next locked call to dispose.
        /// </summary>
        public TableState CheckTablesByVersion()
        {
            if (_entityConnection == null)
            {
                return TableState.ConnectionNotExists;
            }

            // The sort happens in the query but the last element is taken after ToList, so the
            // highest version wins; e.g. veri 2, 3, 5 gives 5 and OK.
            components current = (from o in KeyEntities.components
                                               where o.name == "mdb.ph_history" orderby o.veri select o).ToList().LastOrDefault();
            if (current == null)
            {
                DebugLog.DoDbgLog(Client.Title, _checkTablesByVersionProp, string.Format("{0}:\t{1}", Client.Title, Resources.TableNotExists), EVT_LOG_TYPE.Error);
                return TableState.TableNotExists;
            }
            if (current.veri < 4)
            {
                DebugLog.DoDbgLog(Client.Title, _checkTablesByVersionProp, string.Format("{0}:\t{1}", Client.Title, Resources.NeedUpdates), EVT_LOG_TYPE.Error);
                return TableState.NeedUpdates;
            }
            return TableState.OK;
        }

        #endregion
        
        #region IItemsProvider<int,PH_History_GROUP> Members

        /// <summary>
        /// Optional extra filter applied by GetKeys only; GetData works from keys that have already
        /// passed it.
        /// </summary>
        public Expression<Func<PH_HISTORY, bool>> ItemExpression { get; set; }

        /// <summary>
        /// Creates the context on the existing connection when none is cached, with a 120-second
        /// command timeout; throws once Dispose has cleared the connection.
        /// </summary>
        public static Entities KeyEntities
        {
            get
            {
                if (_keyEntities == null)
                {
                    if (_entityConnection == null)
                    {
                        throw new ArgumentNullException("Enity connection can not be a null");
                    }
                    _keyEntities = new Entities(_entityConnection) {CommandTimeout = 120};
                }
                return _keyEntities;
            }
        }

        /// <summary>
        /// Stamps group ids, then returns the distinct group ids of matching rows in the order of
        /// the chosen column; an unknown propName sorts by GroupID. Any failure is logged and
        /// yields an empty sequence.
        /// </summary>
        public IEnumerable<int> GetKeys(string propName, ListSortDirection order)
        {
            IEnumerable<int> list;
            try
            {
                Monitor.Enter(_entityConnection);
                // Must run before the query below, which skips rows still lacking a GroupID.
                KeyEntities.ExecuteStoreCommand(_sqlQuery);
                IQueryable<PH_HISTORY> sel = KeyEntities.PH_HISTORY.Where(o => o.GroupID!=null);
                if (ItemExpression != null) sel = sel.Where(ItemExpression);
                
                switch (propName)
                {
                    case "PH_ID":
                        sel=order == ListSortDirection.Ascending ? sel.OrderBy(o => o.PH_ID) : sel.OrderByDescending(o => o.PH_ID);
                        break;
                    case "ModifyDate":
                       sel=order == ListSortDirection.Ascending ? sel.OrderBy(o => o.ModifyDate) : sel.OrderByDescending(o => o.ModifyDate);
                        break;
                    case "HostName":
                        sel=order == ListSortDirection.Ascending ? sel.OrderBy(o => o.HostName) : sel.OrderByDescending(o => o.HostName);
                        break;
                    case "UserName":
                        sel=order == ListSortDirection.Ascending ? sel.OrderBy(o => o.UserName) : sel.OrderByDescending(o => o.UserName);
                        break;
                    default:
                        sel=order == ListSortDirection.Ascending ? sel.OrderBy(o => o.GroupID) : sel.OrderByDescending(o => o.GroupID);
                        break;
                }
                
                // Distinct runs in memory after ToList, where it keeps first occurrences in order,
                // so the column sort survives; e.g. rows with groups 9, 4, 9, 2 give keys 9, 4, 2.
                list = sel.Select(o => o.GroupID.Value).ToList().Distinct();
            }
            catch (Exception ex)
            {
                string exp = ExceptionToStringExpander.GetExpandedException(ex);
                string msg = string.Format("{0}: Exception in KeyEntities.ExecuteStoreCommand {1}", Client.Title, exp);
                DebugLog.DoDbgLog(Client.Title, "GetKeys", msg, EVT_LOG_TYPE.Error);

                list = new int[0];
            }
            finally
            {
                // Disposing here means no entities tracked by one call carry over into the next,
                // which builds a new context.
                _keyEntities?.Dispose();
                _keyEntities = null;
                Monitor.Exit(_entityConnection);
            }
            return list;
        }

        /// <summary>
        /// Loads all rows of the given groups and returns one PH_HISTORY_GROUP per key, at that
        /// key's position. Only ObjectDisposedException is caught, logged and answered with null;
        /// other errors reach the caller after the context is released.
        /// </summary>
        public PH_HISTORY_GROUP[] GetData(int[] key)
        {
            PH_HISTORY[] chunk = null;
            PH_HISTORY_GROUP[] items = null;
            try
            {
                Monitor.Enter(_entityConnection);
                // Ordered by GroupID then OP_Code so each group's rows arrive together and in
                // operation order before grouping.
                chunk = KeyEntities.PH_HISTORY
                                   .Where(one => key.Contains(one.GroupID.Value))
                                   .OrderBy(one => one.GroupID)
                                   .ThenBy(one => one.OP_Code)
                                   .ToArray();
            }
            catch (ObjectDisposedException ex)
            {
                string exp = ExceptionToStringExpander.GetExpandedException(ex);
                string msg = string.Format("{0}: Exception in GetData {1}", Client.Title, exp);
                DebugLog.DoDbgLog(Client.Title, "GetData", msg, EVT_LOG_TYPE.Error);
                return items;
            }
            finally
            {
                _keyEntities?.Dispose();
                _keyEntities = null;
                Monitor.Exit(_entityConnection);
            }
            items = new PH_HISTORY_GROUP[key.Length];
            // Example: key [7, 3] with rows (3, op 1), (3, op 2), (7, op 1) gives items[1] built
            // from the first row with the second added, and items[0] built from the third. A key
            // with no rows leaves null at its position.
            foreach (PH_HISTORY item in chunk)
            {
                // Defaults to 0 when the GroupID is not in key; the query's Contains filter keeps
                // that from happening.
                int index = 0;
                for (int i = 0; i < key.Length; i++)
                {
                    if (key[i] == item.GroupID)
                    {
                        index = i;
                        break;
                    }
                }

                if (items[index]==null)
                {
                    items[index] = new PH_HISTORY_GROUP(item);
                }
                else
                {
                    items[index].Add(item);
                }                
            }
            return items;
        }

        /// <summary>
        /// Distinct attribute names, cached after the first success; a failure is logged and leaves
        /// null, so the next read queries again.
        /// </summary>
        public static string[] Attributes
        {
            get
            {
                if(_attributes!=null)return _attributes;
                try
                {
                    Monitor.Enter(_entityConnection);
                    _attributes = KeyEntities.ATTRIBS.Select(o => o.Name).Distinct().ToArray();
                }
                catch (Exception ex)
                {
                    string exp = ExceptionToStringExpander.GetExpandedException(ex);
                    string msg = string.Format("{0}: Exception in get Attributes {1}", Client.Title, exp);
                    DebugLog.DoDbgLog(Client.Title, _getAttributesProp, msg, EVT_LOG_TYPE.Error);
                }
                finally
                {
                    _keyEntities?.Dispose();
                    _keyEntities = null;
                    Monitor.Exit(_entityConnection);
                }
                return _attributes;
            }
        }

        /// <summary>
        /// The attribute and value names of the attribute values with the given ids (numbers in
        /// text; a bad id throws to the caller). An empty list when the query fails.
        /// </summary>
        public List<AttributeItem> GetAttributes(string[] attrValIds)
        {
            var ids = attrValIds.Select(int.Parse).ToArray();
            var result = new List<AttributeItem>();
            try
            {
                Monitor.Enter(_entityConnection);
                // Joins each value to its attribute through attr_id; ids with no matching value or
                // attribute are absent, so the list can be shorter than the input.
                var rows = KeyEntities.ATTRIB_VALS.Where(o => ids.Contains(o.id))
                                      .Join(KeyEntities.ATTRIBS, av => av.attr_id, a => a.id, (av, a) => new { av.id, AttrName = a.Name, ValName = av.Name })
                                      .ToList();
                result.AddRange(rows.Select(o => new AttributeItem(o.id, o.AttrName, o.ValName)));
            }
            catch (Exception ex)
            {
                string exp = ExceptionToStringExpander.GetExpandedException(ex);
                string msg = string.Format("{0}: Exception in GetAttributes {1}", Client.Title, exp);
                DebugLog.DoDbgLog(Client.Title, MethodBase.GetCurrentMethod().Name, msg, EVT_LOG_TYPE.Error);
            }
            finally
            {
                _keyEntities?.Dispose();
                _keyEntities = null;
                Monitor.Exit(_entityConnection);
            }
            return result;
        }

        /// <summary>
        /// Distinct value names of the attribute named attrName, optionally narrowed to names
        /// containing searchPattern, sorted and capped at _takeLimit. count is the full distinct
        /// total before the cap; on failure the error is logged, null is returned and count stays
        /// 0.
        /// </summary>
        public static string[] GetAttributesValues(string attrName, string searchPattern, out int count)
        {
            if (string.IsNullOrEmpty(attrName))throw new ArgumentNullException();
            count = 0;
            string[] values = null;
            try
            {
                Monitor.Enter(_entityConnection);
                var result = (KeyEntities.ATTRIBS.Where(o => o.Name == attrName)
                              .Join(KeyEntities.ATTRIB_VALS, oSel => oSel.id, iSel => iSel.attr_id, (i, o) => o.Name));
                if (!string.IsNullOrEmpty(searchPattern))
                {
                    result = result.Where(o => o.Contains(searchPattern));
                }
                result = result.Distinct();
                // Counted before Take, so a caller can tell when e.g. 1500 matches were cut to
                // 1000.
                count = result.Count();
                values = result.OrderBy(o => o).Take(_takeLimit).ToArray();
            }
            catch (Exception ex)
            {
                string exp = ExceptionToStringExpander.GetExpandedException(ex);
                string msg = string.Format("{0}: Exception in GetAttributesValues {1}", Client.Title, exp);
                DebugLog.DoDbgLog(Client.Title, MethodBase.GetCurrentMethod().Name, msg, EVT_LOG_TYPE.Error);
            }
            finally
            {
                _keyEntities?.Dispose();
                _keyEntities = null;
                Monitor.Exit(_entityConnection);
            }
            return values;
        }

        /// <summary>
        /// Same shape as GetAttributesValues over PH_HISTORY.UserName: distinct names containing
        /// searchPattern (all when it is empty), the full count out, at most _takeLimit sorted
        /// values, and null on failure.
        /// </summary>
        public static string[] GetUsersNames(string searchPattern, out int count)
        {
            count = 0;
            string[] values = null;
            try
            {
                Monitor.Enter(_entityConnection);
                IQueryable<PH_HISTORY> result = KeyEntities.PH_HISTORY;
                if (!string.IsNullOrEmpty(searchPattern))
                {
                    result = result.Where(o => o.UserName.Contains(searchPattern));
                }
                var selection = result.Select(o => o.UserName).Distinct();
                count = selection.Count();
                values = selection.OrderBy(o => o).Take(_takeLimit).ToArray();
            }
            catch (Exception ex)
            {
                string exp = ExceptionToStringExpander.GetExpandedException(ex);
                string msg = string.Format("{0}: Exception in GetUsersNames {1}", Client.Title, exp);
                DebugLog.DoDbgLog(Client.Title, MethodBase.GetCurrentMethod().Name, msg, EVT_LOG_TYPE.Error);
            }
            finally
            {
                _keyEntities?.Dispose();
                _keyEntities = null;
                Monitor.Exit(_entityConnection);
            }
            return values;
        }

        /// <summary>
        /// Same as GetUsersNames but over HostName.
        /// </summary>
        public static string[] GetHosts(string searchPattern, out int count)
        {
            count = 0;
            string[] values = null;
            try
            {
                Monitor.Enter(_entityConnection);
                IQueryable<PH_HISTORY> result = KeyEntities.PH_HISTORY;
                if (!string.IsNullOrEmpty(searchPattern))
                {
                    result = result.Where(o => o.HostName.Contains(searchPattern));
                }
                var selection = result.Select(o => o.HostName).Distinct();
                count = selection.Count();
                values = selection.OrderBy(o => o).Take(_takeLimit).ToArray();
            }
            catch (Exception ex)
            {
                string exp = ExceptionToStringExpander.GetExpandedException(ex);
                string msg = string.Format("{0}: Exception in GetHosts {1}", Client.Title, exp);
                DebugLog.DoDbgLog(Client.Title, MethodBase.GetCurrentMethod().Name, msg, EVT_LOG_TYPE.Error);
            }
            finally
            {
                _keyEntities?.Dispose();
                _keyEntities = null;
                Monitor.Exit(_entityConnection);
            }
            return values;
        }

        /// <summary>
        /// Exists when a PHSet row has this id, Deleted when none does, Unknown when the query
        /// fails.
        /// </summary>
        public static PhStateInDB ExistsElem(int phID)
        {
            PhStateInDB exists = PhStateInDB.Unknown;
            try
            {
                Monitor.Enter(_entityConnection);
                if (KeyEntities.PHSet.Any(o => o.id == phID))
                {
                    exists = PhStateInDB.Exists;
                }
                else
                {
                    exists = PhStateInDB.Deleted;
                }
            }
            catch (Exception ex)
            {
                string exp = ExceptionToStringExpander.GetExpandedException(ex);
                string msg = string.Format("{0}: Exception in ExistsElem {1}", Client.Title, exp);
                DebugLog.DoDbgLog(Client.Title, MethodBase.GetCurrentMethod().Name, msg, EVT_LOG_TYPE.Error);
            }
            finally
            {
                _keyEntities?.Dispose();
                _keyEntities = null;
                Monitor.Exit(_entityConnection);
            }
            return exists;
        }

        /// <summary>
        /// Returns the element's current Name with elemState Exists when PHSet has a non-empty one.
        /// Otherwise elemState stays Deleted and the title is the Value of the newest PH_HISTORY
        /// row of that element whose Name is "Name". Null when neither source gives one.
        /// </summary>
        public static string GetTitle(int phID,out PhStateInDB elemState)
        {
            string retVal = null;
            elemState = PhStateInDB.Deleted;
            try
            {
                Monitor.Enter(_entityConnection);
                retVal = KeyEntities.PHSet.Where(one=>one.id==phID).
                                    Select(one => one.Name).
                                    FirstOrDefault();
                if (!string.IsNullOrEmpty(retVal))
                {
                    elemState = PhStateInDB.Exists;
                    // Returning inside the try still runs finally, so the lock is released and the
                    // context disposed.
                    return retVal;
                }
                // The highest ID is taken as newest, so the last recorded value of the Name field
                // is used.
                retVal = KeyEntities.PH_HISTORY.
                                     Where(one=>one.PH_ID==phID).
                                     Where(one=>one.Name=="Name").
                                     OrderByDescending(one=>one.ID).
                                     Select(one => one.Value).
                                     FirstOrDefault();
            }
            catch (Exception ex)
            {
                string exp = ExceptionToStringExpander.GetExpandedException(ex);
                string msg = string.Format("{0}: Exception in GetTitle {1}", Client.Title, exp);
                DebugLog.DoDbgLog(Client.Title, MethodBase.GetCurrentMethod().Name, msg, EVT_LOG_TYPE.Error);
            }
            finally
            {
                _keyEntities?.Dispose();
                _keyEntities = null;
                Monitor.Exit(_entityConnection);
            }
            return retVal;
        }

        /// <summary>
        /// Distinct non-null Name values from the history rows, cached like Attributes and retried
        /// after a failure.
        /// </summary>
        public static string[] Names
        {
            get
            {
                if (_names != null) return _names;
                try
                {
                    Monitor.Enter(_entityConnection);
                    _names = KeyEntities.PH_HISTORY.Where(one => one.Name != null)
                                                   .OrderBy(one => one.Name)
                                                   .Select(one => one.Name)
                                                   .Distinct()
                                                   .ToArray();
                }
                catch (Exception ex)
                {
                    string exp = ExceptionToStringExpander.GetExpandedException(ex);
                    string msg = string.Format("{0}: Exception in Get Names {1}", Client.Title, exp);
                    DebugLog.DoDbgLog(Client.Title, "Get Names", msg, EVT_LOG_TYPE.Error);
                }
                finally
                {
                    _keyEntities?.Dispose();
                    _keyEntities = null;
                    Monitor.Exit(_entityConnection);
                }
                return _names;
            }
        }

        #endregion

        #region Dispose pattern

        /// <summary>
        /// Closes the shared context and connection and clears the caches. Because these are
        /// static, every other instance loses its connection too: CheckTablesByVersion then reports
        /// ConnectionNotExists and KeyEntities throws.
        /// </summary>
        public void Dispose()
        {
            if (_isDisposed) return;
            _isDisposed = true;

            if (_entityConnection == null) return;
            
            // Locks the same object the queries lock, so it waits for a running query to finish
            // before closing.
            lock (_entityConnection)
            {
                _keyEntities?.Dispose();
                _entityConnection?.Dispose();
            }
            _keyEntities = null;
            _entityConnection = null;
            _names = null;
            _attributes = null;
            GC.SuppressFinalize(this);
        }

        ~PH_History_Provider()
        {
            // Runs when Dispose was never called; the shared static connection and context are
            // left to the instances that may still be using them.
            if (!_isDisposed) _isDisposed = true;
            DebugLog.DoDbgLog(Client.Title,"Finalize", _finalizeMsg, EVT_LOG_TYPE.Info);    
        }
        #endregion  
    }
}
