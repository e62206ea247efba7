/*
 * Runs SQL statements through ADO.NET for table-specific subclasses. Each call opens its own
 * SqlConnection from the stored connection string, runs one statement and closes the connection.
 * Reads fill a DataTable with SqlDataAdapter and map rows through a delegate supplied by the
 * caller. Writes build INSERT, UPDATE or DELETE text from a column-to-value dictionary and run it
 * inside a transaction through SafeExecuteQuery. A failure to open the connection is reported as a
 * value rather than an exception: null for reads, -1 for writes and false for CheckConnection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using CommonUtils.ModelProviders;

namespace BroadcastBL.ExternalApi.Utils.DbAccessors {
	[Obsolete]
	public abstract class BaseDbAccessor {
		/// <summary>
		/// Строка подключения с базе данных
		/// </summary>
		readonly string _connectionString;

		protected BaseDbAccessor(string connection_string) {
			_connectionString = connection_string;
		}

		#region сырые запросы

		internal T ExecuteReadQuery<T>(string table_name, Func<DataRow, T> from_row, int id) {
			var table = ExecuteSelectQuery($"SELECT * FROM {table_name} WHERE id = {id}");
            // A missing id, or a null table after a failed connection, ends in an exception here
            // rather than a default value.
            return from_row(table.Rows[0]);
		}

		internal List<T> ExecuteReadAllRowsQuery<T>(string table_name, Func<DataRow, T> from_row, string filter) {
            // A null or empty filter selects the whole table; "deleted = 0" gives "SELECT * FROM
            // BROADCASTS WHERE deleted = 0".
            var where_clause = string.IsNullOrEmpty(filter) ? "" : " WHERE " + filter;
            return ConvertRows(ExecuteSelectQuery("SELECT * FROM " + table_name + where_clause), from_row);
		}

		/// <summary>
		/// Returns null when the connection fails. An exception from the query itself is rethrown.
		/// </summary>
		internal DataTable ExecuteSelectQuery(string select_query_text, Dictionary<string, object> parameters = null) {
			var table = new DataTable();
			//БД
			using (var db_connection = CreateConnection()) {
				// Returns null before any query runs when the connection cannot be opened.
				if (!OpenConnection(db_connection)) {
					return null;
				}
				try {
					using (var data_adapter = new SqlDataAdapter(select_query_text, db_connection)) {
						if (parameters != null) {
							foreach (var param in parameters) {
								data_adapter.SelectCommand.Parameters.AddWithValue(param.Key, param.Value);
							}
						}
						data_adapter.Fill(table);
					}
				} catch (Exception) {
					throw;
				} finally {
					// The connection is closed whether Fill succeeds or throws; an exception still
					// reaches the caller.
					CloseConnection(db_connection);
				}
			}
			return table;
		}

		internal int ExecuteInsertQuery(string table_name, Dictionary<string, object> parameters) {
			var query_text = BuildInsertQuery(table_name, parameters);
			// BuildInsertQuery removes the "::" entries from the dictionary before
			// SafeExecuteQuery binds the rest. That order ensures only entries with @ placeholders
			// become command parameters.
			return SafeExecuteQuery(query_text, parameters);
		}

		internal int ExecuteUpdateQuery(string table_name, string filter, Dictionary<string, object> parameters) {
			var query_text = BuildUpdateQuery(table_name, filter, parameters);
			return SafeExecuteQuery(query_text, parameters);
		}

		internal void ExecuteDeleteQuery(string table_name, string filter) {
			var query_text = BuildDeleteQuery(table_name, filter);
			SafeExecuteQuery(query_text, new Dictionary<string, object>());
		}

		int SafeExecuteQuery(string query_text, Dictionary<string, object> parameters) {
			SqlTransaction transaction = null;
			using (var db_connection = CreateConnection()) {
				try {
					// -1 marks a connection that could not be opened, which callers can tell apart
					// from the 0 returned when execution fails.
					if (!OpenConnection(db_connection))
						return -1;
					transaction = db_connection.BeginTransaction();

					var result = ExecuteQuery(query_text, transaction, db_connection, parameters);

					transaction.Commit();
					return result;
				} catch (Exception) {
					// The transaction is null when the failure happened before BeginTransaction.
					// After a rollback the method returns 0, so 0 means either a failure or no
					// rows affected.
					if (transaction != null) {
						transaction.Rollback();
					}
					return 0;
				} finally {
					CloseConnection(db_connection);
				}
			}
		}

		int ExecuteQuery(string query_text, SqlTransaction transaction, SqlConnection db_connection, Dictionary<string, object> parameters) {
			using (var cmd = new SqlCommand(query_text, db_connection)) {
				foreach (var param in parameters) {
					// A null value is sent as DBNull.Value, which is what ADO.NET needs to send
					// SQL NULL.
					cmd.Parameters.AddWithValue(param.Key, param.Value ?? DBNull.Value);
				}
				cmd.Transaction = transaction;
				return cmd.ExecuteNonQuery();
			}
		}

		static string BuildInsertQuery(string table_name, IDictionary<string, object> parameters) {
			var columns = new List<string>();
			var values = new List<string>();
			var direct_add = new List<string>();
			foreach (var param in parameters) {
				// A key starting with "::" puts its value text straight into the SQL. For example,
				// {"name": x, "::cnt": 5} gives "INSERT INTO T(name,cnt) VALUES (@name,5)".
				if (param.Key.StartsWith("::")) {
					columns.Add(param.Key.Substring(2));
					values.Add(param.Value.ToString());
					direct_add.Add(param.Key);
				} else {
					columns.Add(param.Key);
					values.Add("@" + param.Key);
				}
			}
			// The entries are removed after the loop because changing a dictionary while
			// enumerating it throws.
			foreach (var old_param in direct_add) {
				parameters.Remove(old_param);
			}
			var query = new StringBuilder()
				.Append("INSERT INTO " + table_name)
				.Append("(" + string.Join(",", columns.ToArray()) + ")")
				.Append(" VALUES ")
				.Append("(" + string.Join(",", values.ToArray()) + ")");
			return query.ToString();
		}

		static string BuildUpdateQuery(string table_name, string filter, IDictionary<string, object> parameters) {
			var sb = new StringBuilder();
			sb.Append("UPDATE " + table_name + " SET ");
			var items = new List<string>();
			var direct_add = new List<string>();
			foreach (var param in parameters) {
				if (param.Key.StartsWith("::")) {
					// "::cnt" = 5 gives "cnt = 5", while "name" gives "name = @name".
					items.Add($"{param.Key.Substring(2)} = {param.Value}");
					direct_add.Add(param.Key);
				} else {
					items.Add(param.Key + " = @" + param.Key);
				}
			}
			foreach (var old_param in direct_add) {
				parameters.Remove(old_param);
			}
			sb.Append(string.Join(",", items.ToArray()));
			sb.Append(" WHERE " + filter);
			return sb.ToString();
		}

		static string BuildDeleteQuery(string table_name, string filter) {
			return "DELETE FROM " + table_name + " WHERE " + filter;
		}

		#endregion

		#region обертки для БД

		/// <summary>
		/// Tests whether the database can be reached by opening and closing a connection, without
		/// running a query.
		/// </summary>
		public bool CheckConnection() {
			using (var db_connection = CreateConnection()) {
				if (!OpenConnection(db_connection)) {
					return false;
				}
				CloseConnection(db_connection);
			}
			return true;
		}

		SqlConnection CreateConnection() {
			return new SqlConnection(_connectionString);
		}

		bool OpenConnection(SqlConnection db_connection) {
			// Any exception from Open becomes false, which is how the callers above detect an
			// unreachable database.
			try {
				if (db_connection == null) {
					return false;
				}
				db_connection.Open();
			}
			catch (Exception) {
				return false;
			}
			return true;
		}

		void CloseConnection(SqlConnection db_connection) {
			if (db_connection == null) {
				return;
			}
			db_connection.Close();
		}

		#endregion

		static List<T> ConvertRows<T>(DataTable table, Func<DataRow, T> from_row) {
			// A null table from a failed connection becomes a null list, which
			// BroadcastCachedDataProvider treats as a failed read.
			if (table == null)
				return null;
			var items = new List<T>();
			foreach (DataRow row in table.Rows) {
				items.Add(from_row(row));
			}
			return items;
		}
	}
}
