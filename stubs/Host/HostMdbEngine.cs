// Stand-in for the native host's media database engine (MdbEngine): no media database runs here.
// It gives the connection string that the config's "mdb" line names, and its category browser is
// a small dialog where the user picks a media type and types a category. Everything that would
// read or write the database itself refuses or throws NotSupportedException.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Solrovan;
using Solrovan.Sys;

namespace Host
{
    public class HostMdbEngine : IMdbEngine
    {
        private readonly PluginHost _host;

        public HostMdbEngine(PluginHost host)
        {
            _host = host;
        }

        public bool TurnedOn => !string.IsNullOrEmpty(_host.MdbConnectionString);
        public bool IsConnected => false;

        /// <summary>
        /// The "mdb" config line's connection string, whatever kind is asked for ("" without one).
        /// </summary>
        public string GetDbConnectionString(DB_STR_TYPE db_str_type)
        {
            return _host.MdbConnectionString ?? "";
        }

        public bool BrowseForDbCategories(int gui_owner_hwnd, MediaType default_type, ref MediaType selected_type, ref string[] dst_array)
        {
            return BrowseForDbCategories(gui_owner_hwnd, BrowseDbFlags.BrUnknown, default_type, ref selected_type, new string[0], ref dst_array);
        }

        /// <summary>
        /// Shows the browser with selected_type and the first of dst_array (or default_array)
        /// preselected; OK gives the picked type and the typed category back.
        /// </summary>
        public bool BrowseForDbCategories(int gui_owner_hwnd, BrowseDbFlags flags, MediaType default_type, ref MediaType selected_type, string[] default_array, ref string[] dst_array)
        {
            var category = dst_array != null && dst_array.Length > 0 ? dst_array[0]
                : default_array != null && default_array.Length > 0 ? default_array[0] : "";
            using (var form = new HostDbBrowserForm(selected_type, category))
            {
                if (form.ShowDialog(Control.FromHandle(new IntPtr(gui_owner_hwnd))) != DialogResult.OK)
                    return false;
                selected_type = form.SelectedType;
                dst_array = new[] { form.Category };
                return true;
            }
        }

        public bool PlayDbItem(int gui_owner_hwnd, int db_id) { return false; }
        public bool EditDbItem(int gui_owner_hwnd, int db_id) { return false; }

        public bool BrowseForDbItems(int gui_owner_hwnd, MediaType type, out int[] dst_array)
        {
            dst_array = new int[0];
            return false;
        }

        /// <summary>
        /// Nothing to delete without a database.
        /// </summary>
        public void DoCategoryAutodelete() { }

        public IMediaElem CreateNewMediaElem() { throw NoDatabase(); }
        public bool EditMediaElemProp(int gui_owner_hwnd, IMediaElem elem) { throw NoDatabase(); }
        public IMediaElem CreateMediaElemFromFile(string file_name) { throw NoDatabase(); }
        public IMediaElem MdbGetById(uint id) { throw NoDatabase(); }
        public IMediaElem MdbInsert(IMediaElem source) { throw NoDatabase(); }
        public IMediaElem FindElemByDbId(uint db_id) { throw NoDatabase(); }
        public uint FindElemIdByIdNumber(string ib_number, uint? version, MediaType type) { throw NoDatabase(); }
        public List<uint> GetIdsByRequest(string req) { throw NoDatabase(); }
        public List<IMediaElem> GetMediaElemsByRequest(string req) { throw NoDatabase(); }
        public IList<DbAttributeInfo> GetAttributes() { throw NoDatabase(); }
        public IDataTreeTable GetDataTreeTable() { throw NoDatabase(); }
        public IEnumerable<MdbComponentInfo> GetMdbComponents() { throw NoDatabase(); }

        private static Exception NoDatabase()
        {
            return new NotSupportedException("The host stand-in has no media database.");
        }
    }
}
