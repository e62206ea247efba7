/*
 * Keeps a filtered log of notify elements as rows of a DataTable, exposed through a BindingSource.
 * AddNotify drops elements whose event fails the From/To/Type substring filters, gives each
 * remaining element a short id, and stores it in a dictionary under that id. It then appends a row
 * of the five default columns plus one string per ValueColumns entry, and trims the oldest rows
 * beyond MaxCount. RefreshValueColumns reshapes the table after ValueColumns changes and uses the
 * dictionary to fill the new columns of existing rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Solrovan.Events;

namespace Solrovan.ServicePlugins.NotifyMonitor.Controls
{
    internal class NotifyMonitorBl
    {
        public DataTable MainTable;
        public BindingSource MainSource { get; private set; }
        public List<ValueColumnSettings> ValueColumns { get; set; }

        /// <summary>
        /// Maps each row's Id to its element so that RefreshValueColumns can re-read event values;
        /// it stays in step with MainTable's rows.
        /// </summary>
        private Dictionary<string, NotifyElement> _notifyList = new Dictionary<string, NotifyElement>();
        /// <summary>
        /// Guards _notifyList and MainTable together in Clear, AddNotify and RefreshValueColumns.
        /// </summary>
        private object _locker = new object();

        public string From { get; private set; }
        public string To { get; private set; }
        public string Type { get; private set; }

        /// <summary>
        /// Left at 0, every AddNotify batch ends with all rows trimmed.
        /// </summary>
        public int MaxCount { get; set; }

        #region constructors
        public NotifyMonitorBl()
        {
            MainTable = CreateDT();
            MainSource = new BindingSource();
            MainSource.DataSource = MainTable;
            ValueColumns = new List<ValueColumnSettings>();
            From = "";
            To = "";
            Type = "";
        }

        private DataTable CreateDT()
        {
            var tempDT = new DataTable();
            DefaultColumns().ForEach(x => tempDT.Columns.Add(x, typeof(string)));
            return tempDT;
        }
        #endregion constructors

        public void Clear()
        {
            lock (_locker)
            {
                _notifyList.Clear();
                MainTable.Rows.Clear();
            }
        }

        /// <summary>
        /// New filters apply only to later AddNotify calls; rows already logged are not refiltered.
        /// </summary>
        public void SetCondition(string from, string to, string type)
        {
            if (From != from || To != to || Type != type)
            {
                From = from;
                To = to;
                Type = type;
            }
        }

        public void AddNotify(List<NotifyElement> notifyList)
        {
            lock (_locker)
            {
                foreach (var element in notifyList)
                {
                    if (!CheckCondition(element.nEvent))
                        continue;

                    // Dictionary.Add throws if this id is already present.
                    var id = MonitorCommon.ShortId();
                    _notifyList.Add(id, element);

                    // Rows.Add fills columns by position, so these values follow the default
                    // column order, followed by the values in ValueColumns order.
                    var rowValueList = new List<object> { id, element.nTime, element.nEvent.Sender, element.nEvent.Receiver, element.nEvent.Type };
                    rowValueList.AddRange(GetRowValuesStrArr(element.nEvent));

                    MainTable.Rows.Add(rowValueList.ToArray());
                }

                RemoveOldLog();
            }
        }

        /// <summary>
        /// Relies on row 0 being the oldest row. Rows added by AddNotify are in the Added state, so
        /// Delete removes them outright and the next row shifts to index 0. For example, with
        /// MaxCount 100 and 103 entries, the first three rows go.
        /// </summary>
        private void RemoveOldLog()
        {
            if (_notifyList.Count <= MaxCount)
                return;

            var removeCount = _notifyList.Count - MaxCount;
            for (var i = 0; i < removeCount; i++)
            {
                var id = MainTable.Rows[0]["Id"].ToString();
                _notifyList.Remove(id);
                MainTable.Rows[0].Delete();
            }
        }

        /// <summary>
        /// Empty filters match anything; the others are case-sensitive substring tests, so From
        /// "Svc" matches Sender "MySvc1".
        /// </summary>
        private bool CheckCondition(IEvent evt)
        {
            if (!string.IsNullOrEmpty(From) && !evt.Sender.Contains(From))
                return false;
            if (!string.IsNullOrEmpty(To) && !evt.Receiver.Contains(To))
                return false;
            if (!string.IsNullOrEmpty(Type) && !evt.Type.Contains(Type))
                return false;
            return true;
        }

        /// <summary>
        /// An empty path or a null value yields an empty string. The cast requires every event to
        /// also implement IValueContainer.
        /// </summary>
        private string GetValueStr(IEvent evt, string path)
        {
            var retval = string.Empty;
            if (string.IsNullOrEmpty(path))
                return retval;

            var val = ((IValueContainer)evt).GetValue(path);
            if (val == null)
                return retval;

            return val.ToString();
        }

        private List<object> GetRowValuesStrArr(IEvent evt)
        {
            var retval = new List<object>();
            ValueColumns.ForEach(x => retval.Add(GetValueStr(evt, x.ValuePath)));
            return retval;
        }

        /// <summary>
        /// Columns to drop are collected first, because removing from MainTable.Columns inside the
        /// foreach would break the enumeration.
        /// </summary>
        public void RefreshValueColumns()
        {
            lock (_locker)
            {
                var removeList = new List<string>();
                foreach (DataColumn col in MainTable.Columns)
                {
                    if (DefaultColumns().Contains(col.ColumnName))
                        continue;

                    if (!ValueColumns.Exists(x => x.Name == col.ColumnName))
                        removeList.Add(col.ColumnName);
                }

                removeList.ForEach(x => MainTable.Columns.Remove(x));

                // For example, if ValueColumns is [A, B] and the table holds A and C, then C is
                // removed and B is added.
                var newNames = new List<string>();
                ValueColumns.FindAll(x => !MainTable.Columns.Contains(x.Name)).ForEach(x =>
                {
                    MainTable.Columns.Add(x.Name, typeof(string));
                    newNames.Add(x.Name);
                });

                // Keep the value columns in ValueColumns order, which AddNotify relies on.
                for (var i = 0; i < ValueColumns.Count; i++)
                    MainTable.Columns[ValueColumns[i].Name].SetOrdinal(DefaultColumns().Count + i);

                // Only the new columns are backfilled, using each row's Id to find its stored
                // event.
                for (var i = 0; i < MainTable.Rows.Count; i++)
                {
                    var id = MainTable.Rows[i]["Id"].ToString();
                    foreach (var name in newNames)
                        MainTable.Rows[i][name] = GetValueStr(_notifyList[id].nEvent,
                                                                            ValueColumns.Find(x => x.Name == name).ValuePath);
                }
            }
        }

        /// <summary>
        /// Returns a fresh list on each call, so callers cannot alter the defaults.
        /// </summary>
        public static List<string> DefaultColumns()
        {
            return new List<string> { "Id", "Time", "Sender", "Receiver", "Type" };
        }

    }
}
