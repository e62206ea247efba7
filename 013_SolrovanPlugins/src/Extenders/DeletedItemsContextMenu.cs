/*
 * Adds a context-menu action that opens a dialog listing the insert and delete history of one MDB
 * item. The item is chosen by a target that converts to a non-zero integer ID. DeletedMenuExtender
 * returns a fresh DeletesItemsHistoryAction for any object. CanDo and Do parse the target the same
 * way, so both refuse an ID of 0. Do opens its own SqlConnection, passes it to MdbHistoryForm to
 * load the insert entry and then the delete entry, shows the form modally and then closes the
 * connection.
 */
using Solrovan.Sys;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Solrovan.Plugins.Extenders
{
    #region Actions
    internal class ActDescr : Solrovan.Actions.IActionDescription
    {
        public string UID { get { return _UID; } set { throw new Solrovan.DigiAssException("Do not set UID for Action"); } }
        public string Title { get { return _Title; } }
        public string Description { get { return _LongText; } }

        private string _UID = "";
        private string _Title = "";
        private string _LongText = "";
        public ActDescr(string uid, string title, string long_text = "")
        {
            _UID = uid;
            _Title = title;
            _LongText = long_text;
        }
    }

    internal class DeletesItemsHistoryAction : Solrovan.Actions.IAction
    {
        ActDescr Desc;
        SqlConnection connection;

        public DeletesItemsHistoryAction()
        {
            Desc = new ActDescr("DeletesItemsHistory", Properties.Resource.ActionHistory, Properties.Resource.ActionDescription);
        }

        /// <summary>
        /// Accepts any target that ToInt turns into a non-zero number; null, unconvertible values
        /// and a literal 0 all give 0 and are refused.
        /// </summary>
        public bool CanDo(object target, object arguments)
        {
            if (ToInt(target) == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Drops any earlier connection first, so at most one is held. Returns true only if Open
        /// succeeds and reports Open. An exception is logged and gives false, and the unopened
        /// connection stays in the field for DbDisconnection to clear.
        /// </summary>
        private bool DbConnection(string ConnectionString)
        {
            DbDisconnection();
            connection = new SqlConnection(ConnectionString);
            try
            {
                connection.Open();
                return connection.State == ConnectionState.Open;
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("MAIN", "Mdb.DeletedItemsContextMenu", ex.ToString(), EVT_LOG_TYPE.EVT_ERR);
            }
            return false;
        }
        
        private void DbDisconnection()
        {
            try
            {
                if (connection?.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("MAIN", "Mdb.DeletedItemsContextMenu", ex.ToString(), EVT_LOG_TYPE.EVT_ERR);
            }
            finally { connection = null; }
        }

        public void Do(object target, object arguments)
        {
            int PH_ID = ToInt(target);
            if (PH_ID == 0)
            {
                return;
            }
            try
            {
                MdbHistoryForm form = new MdbHistoryForm();
                string ConnectionString = MdbEngine.GetDbConnectionString(DB_STR_TYPE.MDB);
                if (!DbConnection(ConnectionString))
                {
                    return;
                }
                // Insert is loaded before delete, so the insert row, when found, is listed first;
                // each call adds at most one row and the dialog opens whatever they return.
                form.LoadHistoryByInsertedPH(PH_ID, connection);
                form.LoadHistoryByDeletedPH(PH_ID, connection);
                form.ShowDialog();
            }
            catch(Exception ex)
            {
                DebugLog.DoDbgLog("MAIN", "Mdb.DeletedItemsContextMenu", ex.ToString(), EVT_LOG_TYPE.EVT_ERR);
            }
            finally
            {
                DbDisconnection();
            }
        }

        public Solrovan.Actions.IActionDescription Info { get { return Desc; } }

        /// <summary>
        /// Converts with Convert.ToInt32 and swallows any failure, returning def instead: "42"
        /// gives 42, "abc" gives 0, and a double 3.6 rounds to 4.
        /// </summary>
        private int ToInt(object o, int def = 0)
        {
            if (o == null) { return def; }
            int result = def;
            try 
            { 
                result = Convert.ToInt32(o);  
            }
            catch (Exception) { }
            return result;
        }
    }
    #endregion

    [Extender("Mdb.DeletedItemsContextMenu")]
    [DependsFrom(typeof(Plugins.MdbHistoryViewer))]
    public class DeletedMenuExtender : IBasePlugin, Solrovan.Actions.IActionExtender
    {
        IPluginSite PluginSite = null;

        public void SetSite(IPluginSite site)
        {
            PluginSite = site;
        }

        public void Shutdown() { PluginSite = null; }

        /// <summary>
        /// Ignores the object and returns a new action each time; whether it applies is decided by
        /// the action's CanDo.
        /// </summary>
        public IEnumerable<Solrovan.Actions.IAction> GetActionsFor(object any_object)
        {
            return new List<Solrovan.Actions.IAction> { new DeletesItemsHistoryAction() };
        }
    }
}
