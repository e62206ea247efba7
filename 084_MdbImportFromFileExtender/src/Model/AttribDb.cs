/*
 * Reads the attribute table and media-record ids from SQL Server, and merges imported values into
 * a record's attribute lists. The constructor loads every ATTRIBS row into a cached table, and
 * GetUserAttributes turns that cache into typed attribute objects each time it is called.
 * FindElementByIdNumber runs its own query to map an ID number, optional version and media type to
 * a record id. Database errors are logged rather than thrown, so callers see 0 or an empty result
 * instead of an exception.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using Solrovan;

namespace MdbImportFromFileExtender.Model
{
    public class AttribDb
    {
        private string ConnectionString { get; set; }
        public AttribDb(string connectionString)
        {
            ConnectionString = connectionString;
            // Loading in the constructor means the attribute cache is filled before any caller can
            // use it; calling LoadAttributes again refreshes it.
            LoadAttributes();
        }

        private DataTable _dtAttribs;

        public void LoadAttributes()
        {
            _dtAttribs = ExecuteQuery("Select * from ATTRIBS");
            // The list built here is discarded.
            GetUserAttributes();
        }

        /// <summary>
        /// Returns 0 when no row matches or the query fails, and the first row's id when several
        /// match. Callers pass that 0 straight on as a record id.
        /// </summary>
        public uint FindElementByIdNumber(string idNumber, uint? idVersion, MediaType type)
        {
            int id = 0;
            try
            {
                StringBuilder stb = new StringBuilder();
                stb.Append("Select [id] from PH p where ");
                stb.Append("p.Deleted = 0");
                stb.Append(" AND p.ID_Number = @idNumber");
                // Type and version are numeric and go into the SQL text directly, while the ID
                // number is bound as a parameter; a null ID number is sent as an empty string.
                stb.AppendFormat(" AND p.Type = {0}", (int)type);
                if (idVersion.HasValue)
                    stb.AppendFormat(" AND p.Version = {0}", idVersion.Value);

                string requestString = stb.ToString();
                DataTable dt = ExecuteQuery(requestString, new SqlParameter("@idNumber", idNumber ?? string.Empty));
                if (dt != null && dt.Rows.Count > 0 && dt.Columns.Contains("id"))
                {
                    // Field<int> needs an int id column; any other column type throws, the error
                    // is logged, and 0 is returned.
                    id = dt.Rows[0].Field<int>("id");
                }
                
            }
            catch (System.Exception e)
            {
                DigiException.AssertAndLog("MdbImportFromFileExtender: database error", e);
            }
            return System.Convert.ToUInt32(id);
        }

        /// <summary>
        /// Returns an empty list unless the cache has id, Name and Type columns. Rows with a null
        /// or empty Name are skipped, and id and Type must be int or the cast throws.
        /// </summary>
        public List<AttributeWithType> GetUserAttributes()
        {
            List<AttributeWithType> arrAttribs = new List<AttributeWithType>();
            if (_dtAttribs != null && _dtAttribs.Columns.Contains("id") && _dtAttribs.Columns.Contains("Name") && _dtAttribs.Columns.Contains("Type"))
            {
                foreach (var row in _dtAttribs.AsEnumerable())
                {
                    if (string.IsNullOrEmpty(row["Name"] as string))
                        continue;
                    int intId = (int)row["id"];
                    int intTypeId = (int)row["Type"];
                    AttributeWithType at = new AttributeWithType(System.Convert.ToUInt32(intId), intTypeId)
                    {
                        Name = row["Name"] as string
                    };
                    arrAttribs.Add(at);
                }
            }
            return arrAttribs;
        }
        /// <summary>
        /// Any exception from opening, running or casting the result gives default(T), for example
        /// 0 for int.
        /// </summary>
        private T ExecuteScalar<T>(string queryString)
        {
            T t = default(T);
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                SqlCommand command = new SqlCommand(queryString, connection);
                try
                {
                    connection.Open();
                    t = (T)command.ExecuteScalar();
                }
                catch (System.Exception)
                {
                }
            }
            return t;
        }

        /// <summary>
        /// Any connection or query error is logged and yields an empty table, so callers cannot
        /// tell a failure from a query with no rows.
        /// </summary>
        private DataTable ExecuteQuery(string queryString, params SqlParameter[] parameters)
        {
            DataTable dtResult = new DataTable();
            try
            {
                using (SqlConnection connection = new SqlConnection(ConnectionString))
                {
                    connection.Open();
                    using (SqlDataAdapter adapter = new SqlDataAdapter(queryString, connection))
                    {
                        if (parameters != null)
                            adapter.SelectCommand.Parameters.AddRange(parameters);
                        adapter.Fill(dtResult);
                    }
                }

            }
            catch (System.Exception e)
            {
                DigiException.AssertAndLog("MdbImportFromFileExtender: database error", e);
            }
            return dtResult;
        }

        /// <summary>
        /// Appends valNew only when no existing value has exactly that Name, then writes the whole
        /// list back; a null list from the record counts as empty. For example, with existing
        /// "Rock", the value "Rock" leaves the list unchanged, but "rock" is appended.
        /// </summary>
        public void SetValueIfNeed(IMediaElem elem, AttributeWithType attrToSet, string valNew)
        {
            List<AttributeValue> arrAttValues = elem.GetAttibuteValues(attrToSet);
            if (arrAttValues == null)
                arrAttValues = new List<AttributeValue>();
            if (arrAttValues.All(c => c.Name != valNew))
                arrAttValues.Add(new AttributeValue(valNew));
            elem.SetAttibuteValues(attrToSet, arrAttValues);
        }
    }
}
