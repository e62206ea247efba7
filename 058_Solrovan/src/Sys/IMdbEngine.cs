using Solrovan;
using Solrovan.Sys;
using System;
using System.Collections.Generic;

namespace Solrovan.Sys
{
    /// <summary>
    /// Name and integer version of one media database component.
    /// </summary>
    public class MdbComponentInfo
    {
        public string Name;
        public int VerI;
    }
    
    /// <summary>
    /// API to a Media DB functionality like Audio/Video/Document creating, playing, browsing...
    /// </summary>
    public static class MdbEngine
    {
        internal static IMdbEngine Implementation;

        /// <summary>
        /// gui_owner_hwnd is the owner window handle for any dialog the call opens.
        /// </summary>
        public static bool PlayDbItem(int gui_owner_hwnd, int db_id)
        {
            return Implementation.PlayDbItem(gui_owner_hwnd, db_id);
        }

        public static bool EditDbItem(int gui_owner_hwnd, int db_id)
        {
            return Implementation.EditDbItem(gui_owner_hwnd, db_id);
        }

        /// <summary>
        /// dst_array is an out parameter and receives the selected ids.
        /// </summary>
        public static bool BrowseForDbItems(int gui_owner_hwnd, MediaType type, out int[] dst_array)
        {
            return Implementation.BrowseForDbItems(gui_owner_hwnd, type, out dst_array);
        }

        /// <summary>
        /// Both selected_type and dst_array are ref and carry the selection back to the caller.
        /// </summary>
        public static bool BrowseForDbCategories(int gui_owner_hwnd, MediaType type, ref MediaType selected_type, ref string[] dst_array)
        {
            return Implementation.BrowseForDbCategories(gui_owner_hwnd, type, ref selected_type, ref dst_array);
        }
        public static string GetDbConnectionString(DB_STR_TYPE db_str_type)
        {
            return Implementation.GetDbConnectionString(db_str_type);
        }

        /// <summary>
        /// Private and unused within this class; kept only as pass-throughs.
        /// </summary>
        private static bool TurnedOn
        {
            get { return Implementation.TurnedOn; }
        }
        private static bool IsConnected
        {
            get { return Implementation.IsConnected; }
        }

        public static IMediaElem CreateNewMediaElem()
        {
            return Implementation.CreateNewMediaElem();
        }

        public static bool EditMediaElemProp(int gui_owner_hwnd, IMediaElem elem)
        {
            return Implementation.EditMediaElemProp(gui_owner_hwnd, elem);
        }

        public static IMediaElem CreateMediaElemFromFile(string file_name)
        {
            return Implementation.CreateMediaElemFromFile(file_name);
        }

        /// <summary>
        /// Получает элемент из базы по заданному id.
        /// </summary>
        public static IMediaElem MdbGetById(uint id)
        {
            return Implementation.MdbGetById(id);
        }

        public static IMediaElem MdbInsert(IMediaElem source)
        {
            return Implementation.MdbInsert(source);
        }

        /// <summary>
        ///   Searches for a media element by given Db Id.
        /// </summary>
        /// <param name="db_id">Database Id</param>
        public static IMediaElem FindElemByDbId(uint db_id)
        {
            return Implementation.FindElemByDbId(db_id);
        }

        /// <summary>
        /// A null version leaves the version out of the lookup by id number and type.
        /// </summary>
        public static uint FindElemIdByIdNumber(String ib_number, uint? version, MediaType type)
        {
             return Implementation.FindElemIdByIdNumber(ib_number, version, type);
        }

        /// <summary>
        /// Makes an SQL-request to the database.
        /// </summary>
        /// <param name="req">"SELECT Id FROM ..." request.</param>
        public static List<uint> GetIdsByRequest(string req)
        {
            return Implementation.GetIdsByRequest(req);
        }

        /// <summary>
        /// Makes an SQL-request to the database.
        /// </summary>
        /// <param name="req">any correct "SELECT ... " request.</param>
        public static List<IMediaElem> GetMediaElemsByRequest(string req)
        {
            return Implementation.GetMediaElemsByRequest(req);
        }

        /// <summary>
        /// Just another access to database. Should be used with utmost care.
        /// </summary>
        public static IDataTreeTable GetDataTreeTable()
        {
            return Implementation.GetDataTreeTable();
        }
    }
}
