// Stand-in for the native host's media database engine: no database runs here. Connection
// strings come from the host config ("database <DB_STR_TYPE> <connection string>"); new media
// elements are made in memory and kept when inserted (an element without an id gets the next
// one), and found by id; their properties dialog is HostItemProperties; the database's attributes
// are those its kept elements hold; other lookups and requests find nothing; the data tree table
// is kept in memory. The category browser asks the user for a media type and categories.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Solrovan;
using Solrovan.Sys;

namespace Host
{
    public class HostMdbEngine : IMdbEngine
    {
        public readonly Dictionary<DB_STR_TYPE, string> ConnectionStrings = new Dictionary<DB_STR_TYPE, string>();

        public bool TurnedOn => false;
        public bool IsConnected => false;

        public bool PlayDbItem(int gui_owner_hwnd, int db_id) { return false; }
        public bool EditDbItem(int gui_owner_hwnd, int db_id)
        {
            var elem = MdbGetById((uint)db_id);
            return elem != null && EditMediaElemProp(gui_owner_hwnd, elem);
        }

        public bool BrowseForDbItems(int gui_owner_hwnd, MediaType type, out int[] dst_array)
        {
            dst_array = new int[0];
            return false;
        }

        public bool BrowseForDbCategories(int gui_owner_hwnd, MediaType default_type, ref MediaType selected_type, ref string[] dst_array)
        {
            return BrowseForDbCategories(gui_owner_hwnd, BrowseDbFlags.BrUnknown, default_type, ref selected_type, dst_array, ref dst_array);
        }

        /// <summary>
        /// The native browser showed the database's category tree; here the user types the media
        /// type (a name or number) and the categories, separated by ';'. The given type, under its
        /// e... name, and categories are offered; an unknown or undefined type counts as a cancel.
        /// </summary>
        public bool BrowseForDbCategories(int gui_owner_hwnd, BrowseDbFlags flags, MediaType default_type, ref MediaType selected_type, string[] default_array, ref string[] dst_array)
        {
            var type = selected_type != MediaType.eUndefined ? selected_type : default_type;
            var name = Enum.GetNames(typeof(MediaType)).FirstOrDefault(n => n[0] == 'e' && n != "eUndefined" && Enum.Parse(typeof(MediaType), n).Equals(type));
            var text = HostInputBox.Ask(Control.FromHandle(new IntPtr(gui_owner_hwnd)), "Categories", "Media type and categories (e.g. eMusic Rock;Pop):",
                (name != null ? name + " " : "") + string.Join(";", default_array ?? new string[0]));
            var words = text?.Trim().Split(new[] { ' ' }, 2);
            MediaType typed;
            if (words == null || !Enum.TryParse(words[0], true, out typed) || typed == MediaType.eUndefined || !Enum.IsDefined(typeof(MediaType), typed))
                return false;
            selected_type = typed;
            dst_array = words.Length < 2 ? new string[0] : words[1].Split(';').Select(c => c.Trim()).Where(c => c.Length > 0).ToArray();
            return true;
        }

        public string GetDbConnectionString(DB_STR_TYPE db_str_type)
        {
            string result;
            return ConnectionStrings.TryGetValue(db_str_type, out result) ? result : null;
        }

        public IMediaElem CreateNewMediaElem() { return new HostMediaElem(); }
        public bool EditMediaElemProp(int gui_owner_hwnd, IMediaElem elem) { return HostItemProperties.Show((PluginHost)SolrovanEnvironment.PluginManagerImpl, Control.FromHandle(new IntPtr(gui_owner_hwnd)), elem); }
        public IMediaElem CreateMediaElemFromFile(string file_name) { return new HostMediaElem { FileName = file_name }; }
        public IMediaElem MdbGetById(uint id) { lock (Inserted) return Inserted.LastOrDefault(e => e.DbId == id); }
        /// <summary>
        /// The media elements inserted, in order (no database keeps them).
        /// </summary>
        public readonly List<IMediaElem> Inserted = new List<IMediaElem>();
        public IMediaElem MdbInsert(IMediaElem source)
        {
            lock (Inserted)
            {
                if (source.DbId == 0)
                    source.DbId = Inserted.Select(e => e.DbId).DefaultIfEmpty(0u).Max() + 1;
                Inserted.Add(source);
            }
            return source;
        }
        public IMediaElem FindElemByDbId(uint db_id) { return MdbGetById(db_id); }
        public uint FindElemIdByIdNumber(string ib_number, uint? version, MediaType type) { return 0; }
        public List<uint> GetIdsByRequest(string req) { return new List<uint>(); }
        public List<IMediaElem> GetMediaElemsByRequest(string req) { return new List<IMediaElem>(); }
        public IList<DbAttributeInfo> GetAttributes() { lock (Inserted) return Inserted.SelectMany(e => e.GetAttibutes()).OfType<DbAttributeInfo>().Distinct().ToList(); }
        public IDataTreeTable GetDataTreeTable() { return DataTree; }
        public HostDataTreeTable DataTree { get; } = new HostDataTreeTable();
        public IEnumerable<MdbComponentInfo> GetMdbComponents() { return new MdbComponentInfo[0]; }
        public void DoCategoryAutodelete() { }
    }
}
