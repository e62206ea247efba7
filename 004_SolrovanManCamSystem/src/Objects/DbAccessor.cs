/*
 * Wraps SQL Server access for camera-control data. It offers parameterised selects mapped to
 * objects through a row delegate, plus insert, update and delete statements built from a table
 * name, a filter string and a column-to-value dictionary. Each write opens its own connection and
 * transaction, commits on success, and on any exception rolls back, logs and returns 0 instead of
 * throwing. Selects use the one connection object held for the accessor's lifetime, log errors and
 * still return their table. Dictionary keys starting with "::" are written into the SQL as raw
 * text instead of bound parameters, and are removed from the caller's dictionary while the query
 * is built.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Solrovan.Sys;

namespace Solrovan.ManCamSystem.Objects
{
    public class DbAccessor : IDisposable
    {
        #region Delegate

        /// <summary>
        /// Same shape as Func&lt;TArg,TResult&gt;; used to map one DataRow to one result object.
        /// </summary>
        public delegate TResult Fun<TArg, TResult>(TArg arg);
        #endregion

        /// <summary>
        /// Used only by Select. SqlDataAdapter.Fill opens a closed connection for the call and
        /// closes it again, so it normally stays closed between calls.
        /// </summary>
        readonly SqlConnection _dbConnection;
        
        private string _connectionString;
        public DbAccessor(String connectionString)
        {
            _connectionString = connectionString;
            _dbConnection = new SqlConnection(connectionString);
        }

        /// <summary>
        /// Opens and closes a separate connection; any failure propagates as an exception, because
        /// nothing here catches it.
        /// </summary>
        public void CheckConnection()
        {
            using (var dbConnection = new SqlConnection(_connectionString))
            {
                dbConnection.Open();
                dbConnection.Close();
            }
        }

        public void Dispose()
        {
            if (_dbConnection.State == ConnectionState.Open)
            {
                _dbConnection.Close();
            }
            _dbConnection.Dispose();
        }


        #region Select query

        /// <summary>
        /// Errors are logged and not rethrown, and the table is returned either way, so a caller
        /// sees a failure only as missing rows.
        /// </summary>
        public DataTable Select(String selectQueryText)
        {
            DataTable resultTable = new DataTable();

            using (SqlDataAdapter selectCommand = new SqlDataAdapter(selectQueryText, _dbConnection))
            {
                try
                {
                    selectCommand.Fill(resultTable);
                }
                catch (Exception ex)
                {
                    DebugLog.DoDbgLog("SYSTEM_CAMERA_CONTROL", "MSG", $"{ex.Message}\n{ex.StackTrace}");
                }
            }
            return resultTable;
        }


        public DataTable Select(String selectQueryText, Dictionary<string, object> parameters)
        {
            DataTable resultTable = new DataTable();
            using (SqlDataAdapter selectCommand = new SqlDataAdapter(selectQueryText, _dbConnection))
            {
                if (! (parameters == null))
                {
                    foreach (KeyValuePair<string, object> pair in parameters)
                    {
                        selectCommand.SelectCommand.Parameters.AddWithValue(pair.Key, pair.Value);
                    }
                }
                try
                {
                    selectCommand.Fill(resultTable);
                }
                catch (Exception ex)
                {
                    DebugLog.DoDbgLog("SYSTEM_CAMERA_CONTROL", "MSG", $"{ex.Message}\n{ex.StackTrace}");
                }
            }
            return resultTable;
        }

        
        public int ExecuteUpdateQuery(string tableName, string filter, Dictionary<string, object> parameters)
        {
            string updateQuery = BuildUpdateQuery(tableName, filter, parameters);
            return SafeExecuteQuery(updateQuery, parameters);
        }

        public int ExecuteInsertQuery(string tableName, Dictionary<string, object> parameters)
        {
            string queryText = BuildInsertQuery(tableName, parameters);
            
            SqlTransaction sqlTransaction = null;
            using (SqlConnection dbConnection = new SqlConnection(_connectionString))
            {
                try
                {
                    dbConnection.Open();
                    sqlTransaction = dbConnection.BeginTransaction();
                    ExecuteQuery(queryText, sqlTransaction, dbConnection, parameters);

					int id = GetLastIdentity(tableName, sqlTransaction, dbConnection);
					sqlTransaction.Commit();
					return id;
                }
                catch (Exception ex)
                {
                    if (sqlTransaction != null) 
                          sqlTransaction.Rollback();
                          // Builds "key=value;" pairs for the log. For example, schedule_id 3 and
                          // camera_id "c1" give "schedule_id=3;camera_id=c1;". Any "::" keys have
                          // already been removed by this point.
                          string prm = "";
                          foreach(KeyValuePair<String,Object> p in parameters) 
                        {
                          prm = prm + String.Format("{0}={1};",p.Key,p.Value);
                        }
                        string strMsg = String.Format("An error with the database: {0}\n{1}\n{2}\n{3}", 
                            ex.Message,  ex.StackTrace,queryText,prm);
                          DebugLog.DoDbgLog("SYSTEM_CAMERA_CONTROL", "MSG", $"{strMsg}");
                }
                finally
                {
                    dbConnection.Close();
                }
            }

            // Reached only through the catch block, so 0 signals a failed insert.
            return 0;
        }

        /// <summary>
        /// No parameters are bound, so the filter must be complete SQL text. The affected row count
        /// is discarded.
        /// </summary>
        public void ExecuteDeleteQuery(string tableName, string filter)
        {
            string deleteQuery = BuildDeleteQuery(tableName, filter);
            SafeExecuteQuery(deleteQuery, new Dictionary<string, object>());
        }

        

        /// <summary>
        /// Each call gets its own connection and transaction. Returns the affected row count, or 0
        /// after rollback on any exception.
        /// </summary>
        private int SafeExecuteQuery(string queryText, Dictionary<string, object> parameters)
        {
            SqlTransaction sqlTransaction = null;
            using (SqlConnection dbConnection = new SqlConnection(_connectionString))
            {
                try
                {
                    dbConnection.Open();
                    sqlTransaction = dbConnection.BeginTransaction();
                    int affectedRows = ExecuteQuery(queryText, sqlTransaction,dbConnection, parameters);
                    sqlTransaction.Commit();
                    return affectedRows;
                }
                catch (Exception ex)
                {
                    if (sqlTransaction != null)
                        sqlTransaction.Rollback();
                    DebugLog.DoDbgLog("SYSTEM_CAMERA_CONTROL", "MSG", "Database error: " + ex.Message + "\n" + ex.StackTrace);
                }
                finally
                {
                    dbConnection.Close();
                }
            }

            return 0;
        }

        
        /// <summary>
        /// Null values are sent as DBNull.Value, so they are written as SQL NULL.
        /// </summary>
        private int ExecuteQuery(string queryText, SqlTransaction transaction, SqlConnection dbConnection, 
            Dictionary<string, object> parameters)
        {
            using (SqlCommand sqlCommand = new SqlCommand(queryText, dbConnection))
            {
                foreach (KeyValuePair<string, object> pair in parameters)
                {
                    sqlCommand.Parameters.AddWithValue(pair.Key, pair.Value ?? DBNull.Value);
                }
                // SqlClient requires the command to carry the transaction when its connection has
                // a pending local transaction; without this line ExecuteNonQuery throws.
                sqlCommand.Transaction = transaction;
                return sqlCommand.ExecuteNonQuery();
            }
        }

        private string BuildInsertQuery(string tableName, IDictionary<string, object> parameters)
        {
            StringBuilder insertQuery = new StringBuilder();
            insertQuery.Append(string.Format("INSERT INTO {0}", tableName));
            List<string> values = new List<string>();
            List<string> list = new List<string>();
            List<string> pros = new List<string>();


            foreach (KeyValuePair<string, object> parameter in parameters)
            {
                if (parameter.Key.StartsWith("::"))
                {
                    values.Add(parameter.Key.Substring(2));
                    list.Add(parameter.Value.ToString());
                    pros.Add(parameter.Key);
                }
                else
                {
                    values.Add(parameter.Key);
                    list.Add("@" + parameter.Key);
                }   
            }
            
            // Removal happens after the loop because a dictionary cannot be modified while it is
            // being enumerated.
            foreach (var item in pros)
            {
	            parameters.Remove(item);
            }
            
            insertQuery.Append("(" + string.Join(",", values.ToArray()) + ")");
            insertQuery.Append(" VALUES ");
            insertQuery.Append("(" + string.Join(",", list.ToArray()) + ")");
            return insertQuery.ToString();
        }

        private string BuildUpdateQuery(string tableName, string filter, IDictionary<string, object> parameters)
        {
            StringBuilder updateQuery = new StringBuilder();
            updateQuery.Append(string.Format("UPDATE {0} SET ", tableName));
            List<string> list = new List<string>();
            List<string> pros = new List<string>();

            foreach (KeyValuePair<string, object> parameter in parameters)
            {
                if (parameter.Key.StartsWith("::"))
                {
                    list.Add(string.Format("{0} = {1}", parameter.Key.Substring(2), parameter.Value));
                    pros.Add(parameter.Key);
                }
                else
                {
                    list.Add(string.Format("{0} = @{0}", parameter.Key));
                }
            }
            
            // Removed after enumeration for the same reason as in BuildInsertQuery.
            foreach (var item in pros)
            {
	            parameters.Remove(item);
            }
            
            updateQuery.Append(string.Join(",", list.ToArray()));
            updateQuery.Append(" WHERE " + filter);
            return updateQuery.ToString();
        }

        /// <summary>
        /// The filter is placed verbatim after WHERE.
        /// </summary>
        private string BuildDeleteQuery(string tableName, string filter)
        {
            StringBuilder deleteQuery = new StringBuilder();
            deleteQuery.AppendFormat("DELETE FROM {0} WHERE {1}", tableName, filter);
            return deleteQuery.ToString();
        }

        /// <summary>
        /// Runs on the caller's connection and transaction so the session-scoped identity is
        /// visible. When no identity exists, ExecuteScalar yields DBNull, whose empty text makes
        /// int.Parse throw; the insert's catch then rolls back and returns 0.
        /// </summary>
        private int GetLastIdentity(string tableName, SqlTransaction transaction, SqlConnection dbConnection)
        {
            // @@IDENTITY gives the last identity generated in this session only.
            using (SqlCommand sqlCommand = new SqlCommand("select @@IDENTITY", dbConnection))
            {
                sqlCommand.Transaction = transaction;
                return int.Parse(sqlCommand.ExecuteScalar().ToString());
            }
        }

        /// <summary>
        /// Produces one object per row, in table order; a table with no rows gives an empty list.
        /// </summary>
        private static List<T> ConvertRows<T>(DataTable table, Fun<DataRow, T> fromRow)
        {
            List<T> objList = new List<T>();
            foreach (DataRow row in table.Rows)
                objList.Add(fromRow(row));
            return objList;
        }

        /// <summary>
        /// Selects every row of the named table.
        /// </summary>
        private List<T> GetAllRows<T>(string tableName, Fun<DataRow, T> fromRow)
        {
            return ConvertRows<T>(this.Select("SELECT * FROM " + tableName), fromRow);
        }

        /// <summary>
        /// Appends the filter text after WHERE.
        /// </summary>
        private List<T> GetAllRows<T>(string tableName, Fun<DataRow, T> fromRow, string filter)
        {
            return ConvertRows<T>(this.Select("SELECT * FROM " + tableName + " WHERE " + filter), fromRow);
        }

        public List<T> GetAllRows<T>(Fun<DataRow, T> fromRow, string query)
        {
            return ConvertRows<T>(this.Select(query), fromRow);
        }

        /// <summary>
        /// Used by LoadPresets; parameter keys follow the rules of the parameterised Select.
        /// </summary>
        public List<T> GetAllRows<T>(Fun<DataRow, T> fromRow, string query, Dictionary<string, object> parameters)
        {
            return ConvertRows<T>(this.Select(query, parameters), fromRow);
        }

        #endregion


    }
}
