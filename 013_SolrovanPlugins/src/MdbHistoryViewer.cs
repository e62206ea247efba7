/*
 * Shows the insert and delete events of one PH record from the PH_HISTORY table in a details list,
 * one row per event, and copies rows to the clipboard as semicolon-separated text. Each
 * LoadHistoryBy... method pairs an SQL query with a row-reading delegate and hands both to
 * loadHistoryPH. loadHistoryPH runs the query on Connection, lets the delegate fold every result
 * row into one PhHistoryItem, and appends it as a list row with the item kept in its Tag. The
 * window and property-page members let a host embed the control.
 */
using Solrovan.Plugins.Properties;
using Solrovan.Sys;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;

namespace Solrovan.Plugins
{
    public partial class MdbHistoryViewer : UserControl, IPropertyWnd, IWindow, IBasePlugin, IWindowPlugin
    {
        private IPluginSite PluginSite = null;
        /// <summary>
        /// Set by the caller and used as it is by loadHistoryPH; this control never opens or closes
        /// it.
        /// </summary>
        public SqlConnection Connection = null;

        public MdbHistoryViewer()
        {
            InitializeComponent();
        }        
        
        public void SetSite(IPluginSite site)
        {
            PluginSite = site;
            // A new site starts with an empty list, so rows from earlier loads do not carry over.
            lstPHHistory.Items.Clear();
        }
        public void Shutdown() { PluginSite = null; }

        /// <summary>
        /// The control is created before it is reparented; an exception from either step makes the
        /// method return false.
        /// </summary>
        public bool CreateChildWnd(object parent_window)
        {
            try
            {
                this.CreateControl();
                Solrovan.Unisex.WindowRelator.SetParent(this, parent_window);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public void SetWindowPosSize(int x, int y, int cx, int cy)
        {
            this.Location = new System.Drawing.Point(x, y);
            this.Size = new System.Drawing.Size(cx, cy);
        }
        public void DestroyWindow()
        {
            this.Dispose();
        }

        /// <summary>
        /// One list row. NotEmpty exists because a struct always has a default value: the reader
        /// delegates set it only when they find the event row, and loadHistoryPH skips the item
        /// otherwise. PH_ID is not read from the query but filled in by loadHistoryPH.
        /// </summary>
        private struct PhHistoryItem
        {
            public bool NotEmpty;
            public string Operation;
            public int PH_ID;
            public PHType PH_Type;
            public string ID_Number;
            public string PH_Name;
            public string UserName;
            public string HostName;
            public DateTime ModifyDate;
            public List<string> Categories;
            
            /// <summary>
            /// Joins names with commas and no spaces. A null entry adds no text but still gets a
            /// separator once text exists: ["Pop", null, "Rock"] gives "Pop,,Rock", while [null,
            /// "Rock"] gives "Rock".
            /// </summary>
            internal string GetCategoriesString()
            {
                if (this.Categories == null || this.Categories.Count == 0)
                {
                    return String.Empty;
                }
                StringBuilder sb = new StringBuilder(this.Categories.Count);
                foreach(string s in this.Categories)
                {
                    if (sb.Length > 0)
                        sb.Append(',');
                    sb.Append(s);
                }
                return sb.ToString();
            }

            internal string ToCSV()
            {
                // Fields follow the list's column order and are written as they are, without
                // quoting; ModifyDate uses the default DateTime text for the current culture.
                return String.Format("{0};{1};{2};{3};{4};{5};{6};{7};{8}", this.ModifyDate, 
                    this.UserName, this.HostName, this.Operation, this.PH_ID, 
                    this.PHTypeToString(), this.PH_Name, this.GetCategoriesString(), this.ID_Number);
            }

            /// <summary>
            /// Unknown and any value outside the enum give an empty string.
            /// </summary>
            public string PHTypeToString()
            {
                switch (this.PH_Type)
                {
                    case  PHType.Commercials: return Properties.Resource.Str_PHType_Commercials;
                    case  PHType.Jingles:     return Properties.Resource.Str_PHType_Jingles;
                    case  PHType.Music:       return Properties.Resource.Str_PHType_Music;
                    case  PHType.Broadcasts:  return Properties.Resource.Str_PHType_Broadcasts;
                    case  PHType.News:        return Properties.Resource.Str_PHType_News;
                    default: return String.Empty;
                }
            }
        }
        /// <summary>
        /// Lets both loads share loadHistoryPH while each reads the result rows its own way.
        /// </summary>
        private delegate PhHistoryItem GetHPItemHandler(SqlDataReader reader);
        /// <summary>
        /// With a delete entry stamped 12:00:10, rows of the same PH_ID stamped from 12:00:05
        /// through 12:00:10 are returned. Rows joined to an attribute other than attr_id 1 are
        /// dropped, while rows with no attribute match are kept.
        /// </summary>
        public bool LoadHistoryByDeletedPH(int PH_ID)
        {
            #region
            /// This query searches for records in MDB's table "PH_HISTORY"
            /// using PH_ID as main search criteria. Then data is combined with key fields
            /// from table "PH" and with category names from "ATTRIB_VALS".
            /// 
            /// This method searches for 'Deleted' in JOIN query criteria field
            /// 
            /// Records written up to 5 seconds before the delete event are included.
            /// DATEADD(...) does it by SQL server methods.
            /// 
            #endregion
            string sql =
            "SELECT C.UserName, C.HostName, C.ModifyDate, C.Name AS HOName, C.PHName, C.PHType, C.ID_Number, D.Name As CategoryName, D.attr_id " +
            "FROM   (SELECT A.*, B.Name AS PHName, B.Type AS PHType, B.ID_Number " +
            "  FROM PH_HISTORY A INNER JOIN " +
            "(SELECT PH_HISTORY.ID, PH_HISTORY.ModifyDate, PH_HISTORY.PH_ID, PH.Name, PH.Type, PH.ID_Number " +
            "  FROM PH_HISTORY INNER JOIN PH ON PH_HISTORY.PH_ID = PH.id " +
            "  WHERE PH_HISTORY.PH_ID = @VPH_ID AND PH_HISTORY.Name LIKE 'Deleted') B " +
            "  ON A.PH_ID = B.PH_ID " +
            "WHERE A.ModifyDate <= B.ModifyDate AND DATEADD(second, 5, A.ModifyDate) >= B.ModifyDate) C " +
            "  LEFT JOIN ATTRIB_VALS D ON C.AttrVal_ID = D.ID WHERE (D.attr_id = 1 OR D.attr_id IS NULL) ORDER BY CategoryName;";
            return this.loadHistoryPH(PH_ID, sql, new GetHPItemHandler(getHPItem_Deleted));          
        }

        /// <summary>
        /// Gets first delete operation fields.
        /// </summary>
        /// <param name="reader">Data reader.</param>
        /// <returns>The delete record.</returns>
        private PhHistoryItem getHPItem_Deleted(SqlDataReader reader)
        {
            PhHistoryItem ret = new PhHistoryItem();
            while (reader.Read())
            {
                object[] items = new object[9];
                reader.GetValues(items);
                // Column 8 is D.attr_id, which is 1 for category values and DBNull for rows
                // without a matching attribute; column 3 is the history entry's Name.
                int isCategory = items[8] is DBNull ? 0 : (int)items[8];
                string fieldName = items[3] is DBNull ? null : (string)items[3];
                // Each row whose name starts with "Deleted" overwrites the event fields, so the
                // last such row read wins. Other rows supply category names, one per row, so a
                // repeated name is added again.
                if (fieldName != null && fieldName.StartsWith("Deleted"))
                {
                    ret.UserName = items[0] is DBNull ? null : (string)items[0];
                    ret.HostName = items[1] is DBNull ? null : (string)items[1];
                    ret.ModifyDate = items[2] is DBNull ? DateTime.MinValue : (DateTime)items[2];
                    ret.PH_Name = items[4] is DBNull ? null : (string)items[4];
                    // A null type becomes PHType.Unknown; other integers are cast directly, so a
                    // code outside 0 to 5 shows as an empty type string.
                    ret.PH_Type = items[5] is DBNull ? 0 : (PHType)(int)items[5];
                    ret.ID_Number = items[6] is DBNull ? null : (string)items[6];
                    ret.Operation = Resource.OperationDelete;
                    ret.NotEmpty = true;
                }
                else if (isCategory == 1)
                {
                    if (ret.Categories == null)
                        ret.Categories = new List<string>();
                    ret.Categories.Add(items[7] is DBNull ? null : (string)items[7]);
                }
            }
            return ret;
        }

        /// <summary>
        /// For an OP_Code 2 'Type' entry at 12:00:00, rows stamped 12:00:00 through 12:00:05 are
        /// read, the opposite direction from the delete query's window.
        /// </summary>
        public bool LoadHistoryByInsertedPH(int PH_ID)
        {
            #region
            /// This query searches for records in MDB's table "PH_HISTORY"
            /// using PH_ID as main search criteria. Then data is combined with key fields
            /// from table "PH" and with category names from "ATTRIB_VALS".
            /// 
            /// This method searches for 'Type' in JOIN query criteria field
            /// 
            /// The value of PH_HISTORY.Name = 'Type' is used to search the initial
            /// insert event (operation code = 2) for the particular PH_ID and get the
            /// insert time. Then we search records with modification time
            /// between the initial event time and (the initial event time + 5 seconds).
            /// DATEADD(...) does it by SQL server methods.
            /// 
            #endregion
            string sql = 
            "SELECT C.UserName, C.HostName, C.ModifyDate, C.Name AS HOName, C.PHName, C.PHType, C.ID_Number, D.Name As CategoryName, D.attr_id " +
            "FROM   (SELECT A.*, B.Name AS PHName, B.Type AS PHType, B.ID_Number " +
            "   FROM PH_HISTORY A INNER JOIN" +
            " (SELECT PH_HISTORY.ID, PH_HISTORY.ModifyDate, PH_HISTORY.PH_ID, PH.Name, PH.Type, PH.ID_Number FROM PH_HISTORY INNER JOIN PH ON PH_HISTORY.PH_ID = PH.id " +
            " WHERE PH_HISTORY.PH_ID = @VPH_ID AND PH_HISTORY.Name LIKE 'Type' AND PH_HISTORY.OP_Code = 2) B"+
            "   ON A.PH_ID = B.PH_ID " +
            "WHERE A.ModifyDate >= B.ModifyDate AND A.ModifyDate <= (DATEADD(second, 5, B.ModifyDate))) C " +
            "  LEFT JOIN ATTRIB_VALS D ON C.AttrVal_ID = D.ID WHERE (D.attr_id = 1 OR D.attr_id IS NULL) ORDER BY CategoryName;";
            return this.loadHistoryPH(PH_ID, sql, new GetHPItemHandler(getHPItem_Inserted));
        }

        /// <summary>
        /// Gets first insert operation fields.
        /// </summary>
        /// <param name="reader">Data reader.</param>
        /// <returns>The insert record.</returns>
        private PhHistoryItem getHPItem_Inserted(SqlDataReader reader)
        {
            PhHistoryItem ret = new PhHistoryItem();
            while (reader.Read())
            {
                object[] items = new object[9];
                reader.GetValues(items);
                int isCategory = items[8] is DBNull ? 0 : (int)items[8];
                string fieldName = items[3] is DBNull ? null : (string)items[3];
                // The event row here is the one whose name starts with "Name", not the 'Type' row
                // that anchors the time window in the SQL. As with deletes, a later matching row
                // overwrites an earlier one.
                if (fieldName != null && fieldName.StartsWith("Name"))
                {
                    ret.UserName     = items[0] is DBNull ? null : (string)items[0];
                    ret.HostName     = items[1] is DBNull ? null : (string)items[1];
                    ret.ModifyDate   = items[2] is DBNull ? DateTime.MinValue : (DateTime)items[2];
                    ret.PH_Name      = items[4] is DBNull ? null : (string)items[4];
                    ret.PH_Type      = items[5] is DBNull ? 0 : (PHType)(int)items[5];
                    ret.ID_Number    = items[6] is DBNull ? null : (string)items[6];
                    ret.Operation    = Resource.OperationInsert;
                    ret.NotEmpty     = true;
                }
                else if (isCategory == 1)
                {
                    if (ret.Categories == null)
                        ret.Categories = new List<string>();
                    ret.Categories.Add(items[7] is DBNull ? null : (string)items[7]);
                }
            }
            return ret;
        }

        public string PageId
        {
            // Falls back to a fixed id when no site is set; this id also tags this control's error
            // log entries.
            get { return PluginSite != null ? PluginSite.UniqueId : "MdbHistoryViewer"; }
        }
        public string PageName
        {
            get { return Resource.PageName; }
        }

        public bool CanDestroyWindow()
        {
            return true;
        }

        // A read-only page: it edits no object, its rows come from the LoadHistoryBy... calls.
        public bool GuiToObject(object object_to_edit) { return true; }
        public void ObjectToGui(object object_to_edit) { }
        public bool ValidateObject(object object_to_edit) { return true; }

        public void CopySelectedToClipboard()
        {
            StringBuilder sb = new StringBuilder();
            // Copies the selected rows, or every row when none is selected; the cast gives both
            // branches one type.
            ICollection items = lstPHHistory.SelectedItems.Count > 0 ? (ICollection)lstPHHistory.SelectedItems : lstPHHistory.Items; 
            foreach(ListViewItem item in items)
            {
                // Every row is added by loadHistoryPH with a PhHistoryItem in its Tag, so this
                // unboxing cast holds for rows made here.
                PhHistoryItem pitem = (PhHistoryItem)item.Tag;
                sb.AppendLine(pitem.ToCSV());
            }
            // An empty list leaves the clipboard unchanged, since Clipboard.SetText rejects an
            // empty string.
            if (sb.Length > 0)
            {
                Clipboard.SetText(sb.ToString());
            }
        }

        /// <summary>
        /// Returns false for a null delegate, for a result with no event row, and for any
        /// exception, which is logged under PageId. Only a true result adds a row and resizes the
        /// columns.
        /// </summary>
        private bool loadHistoryPH(int PH_ID, string sql, GetHPItemHandler get_phitem_method)
        {
            if (get_phitem_method == null)
                return false;
            try
            {
                // Binds PH_ID as the VPH_ID parameter; command and reader are disposed at the end
                // of the block, the connection is not.
                using (SqlCommand cm = new SqlCommand(sql, this.Connection)
                {
                    Parameters = { new SqlParameter("VPH_ID", PH_ID) }
                })
                using (SqlDataReader rd = cm.ExecuteReader())
                {
                    PhHistoryItem first_op = get_phitem_method(rd);
                    if (first_op.NotEmpty == false)
                    {
                        return false;
                    }
                    first_op.PH_ID = PH_ID;
                    // Cells are added in the designer's column order: date, user, computer,
                    // operation, ID, type, name, categories, ID number.
                    ListViewItem item = lstPHHistory.Items.Add(first_op.ModifyDate.ToString());
                    item.SubItems.Add(first_op.UserName);
                    item.SubItems.Add(first_op.HostName);
                    item.SubItems.Add(first_op.Operation);
                    item.SubItems.Add(first_op.PH_ID.ToString());
                    item.SubItems.Add(first_op.PHTypeToString());
                    item.SubItems.Add(first_op.PH_Name);
                    item.SubItems.Add(first_op.GetCategoriesString());
                    item.SubItems.Add(first_op.ID_Number);
                    // A boxed copy of the struct is stored, which CopySelectedToClipboard unboxes
                    // later.
                    item.Tag = first_op;
                }
                this.AutoColumnSize();
                return true;
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("MAIN", this.PageId, ex.ToString(), EVT_LOG_TYPE.EVT_ERR);
            }
            return false;
        }

        private void AutoColumnSize()
        {
            foreach(ColumnHeader header in lstPHHistory.Columns)
            {
                header.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            }
        }
        /// <summary>
        /// Column 5 of both queries is cast straight to this enum, so its numbers are the stored
        /// type codes.
        /// </summary>
        public enum PHType { Unknown=0, Commercials=1, Jingles=2, Music=3, Broadcasts=4, News=5 }
    }
}
