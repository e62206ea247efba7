// Stand-in for the native host's media database engine: no database runs here. Connection
// strings come from the host config ("database <DB_STR_TYPE> <connection string>"); new media
// elements are made in memory and kept when inserted, and their properties dialog takes them as
// they are; lookups and requests find nothing; the data tree table is kept in memory.
using System.Collections.Generic;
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
        public bool EditDbItem(int gui_owner_hwnd, int db_id) { return false; }

        public bool BrowseForDbItems(int gui_owner_hwnd, MediaType type, out int[] dst_array)
        {
            dst_array = new int[0];
            return false;
        }

        public bool BrowseForDbCategories(int gui_owner_hwnd, MediaType default_type, ref MediaType selected_type, ref string[] dst_array)
        {
            return false;
        }

        public bool BrowseForDbCategories(int gui_owner_hwnd, BrowseDbFlags flags, MediaType default_type, ref MediaType selected_type, string[] default_array, ref string[] dst_array)
        {
            return false;
        }

        public string GetDbConnectionString(DB_STR_TYPE db_str_type)
        {
            string result;
            return ConnectionStrings.TryGetValue(db_str_type, out result) ? result : null;
        }

        public IMediaElem CreateNewMediaElem() { return new HostMediaElem(); }
        public bool EditMediaElemProp(int gui_owner_hwnd, IMediaElem elem) { return true; }
        public IMediaElem CreateMediaElemFromFile(string file_name) { return new HostMediaElem { FileName = file_name }; }
        public IMediaElem MdbGetById(uint id) { return null; }
        /// <summary>
        /// The media elements inserted, in order (no database keeps them).
        /// </summary>
        public readonly List<IMediaElem> Inserted = new List<IMediaElem>();
        public IMediaElem MdbInsert(IMediaElem source) { lock (Inserted) Inserted.Add(source); return source; }
        public IMediaElem FindElemByDbId(uint db_id) { return null; }
        public uint FindElemIdByIdNumber(string ib_number, uint? version, MediaType type) { return 0; }
        public List<uint> GetIdsByRequest(string req) { return new List<uint>(); }
        public List<IMediaElem> GetMediaElemsByRequest(string req) { return new List<IMediaElem>(); }
        public IList<DbAttributeInfo> GetAttributes() { return new List<DbAttributeInfo>(); }
        public IDataTreeTable GetDataTreeTable() { return DataTree; }
        public HostDataTreeTable DataTree { get; } = new HostDataTreeTable();
        public IEnumerable<MdbComponentInfo> GetMdbComponents() { return new MdbComponentInfo[0]; }
        public void DoCategoryAutodelete() { }
    }
}
