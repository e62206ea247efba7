/*
 * Runs SQL Server work for the media planner and turns the results into objects. Each public
 * method opens its own connection through CreateConnection and OpenConnection and releases it in a
 * finally block through CloseConnection. Failures are reported through component and the method
 * returns a default value (an empty DataTable, -1, 0 or null), so callers never see an exception.
 * Batch changes to mp_positions and mp_position_replacement use SQL text from the Get…Query
 * methods, which BindArrayUpdate(query, xml) runs inside a transaction with the XML bound to
 * @_sXML. GetAllRows and the RowTo… converters turn selected rows into Position and
 * PositionAttribute objects.
 */
using MediaPlanner.Collections;
using MediaPlanner.ObjectModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using D3API;

namespace MediaPlanner.DataAccess
{
    public partial class MediaPlanDBAccessor : IDisposable
    {
        #region Query building

        private static string BuildUpdateQuery(string tableName, string filter, IDictionary<string, object> parameters)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format("UPDATE {0} SET ", tableName));
            List<string> queryComponents = new List<string>();
            List<string> removeComponents = new List<string>();
            foreach (var parameter in parameters)
            {
                // The prefix marks a raw expression: Substring(2) strips "::" to get the column
                // name, and the value is formatted into the SQL as text rather than bound.
                if (parameter.Key.StartsWith("::"))
                {
                    queryComponents.Add(string.Format("{0} = {1}", parameter.Key.Substring(2), parameter.Value));
                    removeComponents.Add(parameter.Key);
                }
                else
                {
                    queryComponents.Add(string.Format("{0} = @{0}", parameter.Key));
                }
            }

            // Keys are removed in a second loop because removing them from the dictionary while it
            // is being enumerated would throw.
            foreach (var item in removeComponents)
            {
                parameters.Remove(item);
            }

            sb.Append(string.Join(",", queryComponents.ToArray()));
            sb.Append(" WHERE " + filter);

            return sb.ToString();
        }

        /// <summary>
        /// Produces "DELETE FROM table WHERE filter" with both parts inserted verbatim and no
        /// parameters, so the caller must supply a complete condition.
        /// </summary>
        private static string BuildDeleteQuery(string tableName, string filter)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("DELETE FROM {0} WHERE {1}", tableName, filter);

            return sb.ToString();
        }
        #endregion Query building

        #region variants
        public DataTable BindArrayUpdate(string procedureName, string procType, string sXmlData)
        {
            var data = new DataTable();
            using (var dbConnection = CreateConnection())
            {
                try
                {
                    // If the connection cannot be opened, the caller gets an empty table and no
                    // message is sent from here.
                    if (!OpenConnection(dbConnection))
                    {
                        return data;
                    }

                    using (var adapter = new SqlDataAdapter(procedureName, dbConnection))
                    {
                        // The adapter's SelectCommand runs the procedure by name instead of as SQL
                        // text.
                        adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                        adapter.SelectCommand.Parameters.AddWithValue("@Type", procType);
                        adapter.SelectCommand.Parameters.AddWithValue("@sXML", sXmlData);

                        adapter.Fill(data);
                    }

                    return data;
                }
                catch (Exception exp)
                {
                    var sbError = new StringBuilder();
                    // The report holds the message, the stack trace, the procedure name, the type
                    // and the full XML payload, so the failing call can be reproduced from it.
                    sbError.AppendFormat("Database error. \nMessage {0}, \nStackTrace: {1}", exp.Message, exp.StackTrace);
                    sbError.AppendFormat("\nProcName:{0}", procedureName);
                    sbError.AppendFormat("\nProcType:{0}", procType);
                    sbError.AppendFormat("\nData:{0}", sXmlData);
                    // Code 2 is passed to SendMessage for every database error in this class
                    // except those in Select. After the report the caller still gets a table,
                    // possibly empty.
                    component.CallbackTable.SendMessage(2, sbError.ToString());

                    return data;
                }
                finally
                {
                    // Runs on success, on error and after the early return, so the connection is
                    // closed on every path that opened it.
                    CloseConnection(dbConnection);
                }
            }
        }

        public static string GetMpPositionsInsertQuery()
        {
            var query =

            @"

                DECLARE @sXML XML
                set @sXML = @_sXML

                DECLARE @tmpTable TABLE
                (
                id int,
                date datetime,
                block_number smallint,
                plan_number smallint,
                release_date datetime,
                version int,
                type int, 
                position int,
                placementMethod int,
                released bit,
                is_bonus bit,
                grid_block_id int,
                block_time time,
                clock_id int,
                discounts_enum nvarchar(128),
                sort_position int
                );

            ; WITH XmlData AS 
                (
                    SELECT
	                   List.Id.query('mediaplans_id').value('.', 'int') as mediaplans_id,
	                   List.Id.query('users_id').value('.', 'int') as users_id,
	                   List.Id.query('date').value('.', 'datetime') as date,
	                   List.Id.query('block_number').value('.', 'smallint') as block_number,
	                   List.Id.query('plan_number').value('.', 'smallint') as plan_number,
                       List.Id.query('first').value('.', 'bit') as first,
                       CAST(
                                 CASE 
                                      WHEN List.Id.query('release_date').value('.', 'datetime') = ''
                                         THEN NULL 
                                      ELSE List.Id.query('release_date').value('.', 'datetime')
                                 END as datetime
                       ) as release_date,
                       List.Id.query('version').value('.', 'int') as version,
	                   List.Id.query('type').value('.', 'int') as type,
	                   List.Id.query('position').value('.', 'int') as position,
	                   List.Id.query('placementMethod').value('.', 'int') as placementMethod,
                       CAST(
                                 CASE 
                                      WHEN List.Id.query('released').value('.', 'varchar')  = '0'
                                        THEN 0 
                                      WHEN List.Id.query('released').value('.', 'varchar')  = '1'
										THEN 1
									  ELSE NULL
                                 END as bit
                       ) as released,
	                   List.Id.query('is_bonus').value('.', 'bit') as is_bonus,
                       List.Id.query('grid_block_id').value('.', 'int') as grid_block_id,
                       List.Id.query('block_time').value('.', 'time') as block_time,
                       List.Id.query('clock_id').value('.', 'int') as clock_id,
                       List.Id.query('discounts_enum').value('.', 'nvarchar(128)') as discounts_enum,
                       List.Id.query('sort_position').value('.', 'int') as sort_position
                    FROM 
                        @sXML.nodes('/positions/position') AS List(Id)
                )
                INSERT INTO mp_positions(mediaplans_id, users_id, date, block_number, plan_number, first, release_date, version, type, position, placementMethod, released, is_bonus, grid_block_id, block_time, clock_id, discounts_enum, sort_position)
                OUTPUT INSERTED.id, INSERTED.date, INSERTED.block_number, INSERTED.plan_number, INSERTED.release_date, INSERTED.version, INSERTED.type, INSERTED.position, INSERTED.placementMethod, INSERTED.released, INSERTED.is_bonus, INSERTED.grid_block_id,
                INSERTED.block_time,  INSERTED.clock_id, INSERTED.discounts_enum, INSERTED.sort_position INTO @tmpTable
                SELECT DISTINCT mediaplans_id, users_id, date, block_number, plan_number, first, release_date, version, type, position, placementMethod, released, is_bonus, grid_block_id, block_time, clock_id, discounts_enum, sort_position FROM XmlData;

                SELECT *FROM @tmpTable;
            ";

            return query;
        }

        /// <summary>
        /// Returns a batch that overwrites every listed column of each mp_positions row whose id
        /// matches an element's id child. Elements whose id matches no row change nothing. Column
        /// parsing follows the insert query, including the NULL handling of release_date and
        /// released. Run through BindArrayUpdate(query, xml).
        /// </summary>
        public static string GetMpPositionsUpdateQuery()
        {
            var query = @"
                    DECLARE @sXML XML
                    set @sXML = @_sXML

                    DECLARE @tmpTable TABLE
                    (
                    id int,
                    date datetime,
                    block_number smallint,
                    plan_number smallint,
                    release_date datetime,
                    version int,
                    type int, 
                    position int,
                    placementMethod int,
                    released bit,
                    is_bonus bit,
                    grid_block_id int,
                    block_time time,
                    clock_id int,
                    discounts_enum nvarchar(128),
                    sort_position int
                    );

                    ;WITH XmlData AS 
                    (
                        SELECT
	                       List.Id.query('id').value('.', 'int') as id,
	                       List.Id.query('mediaplans_id').value('.', 'int') as mediaplans_id,
	                       List.Id.query('users_id').value('.', 'int') as users_id,
	                       List.Id.query('date').value('.', 'datetime') as date,
	                       List.Id.query('block_number').value('.', 'smallint') as block_number,
	                       List.Id.query('plan_number').value('.', 'smallint') as plan_number,
                           CAST(
                                 CASE 
                                      WHEN List.Id.query('release_date').value('.', 'datetime') = ''
                                         THEN NULL 
                                      ELSE List.Id.query('release_date').value('.', 'datetime')
                                 END as datetime
                            ) as release_date,
                           List.Id.query('version').value('.', 'int') as version,
	                       List.Id.query('type').value('.', 'int') as type,
	                       List.Id.query('position').value('.', 'int') as position,
	                       List.Id.query('placementMethod').value('.', 'int') as placementMethod,
                           CAST(
                                 CASE 
                                      WHEN List.Id.query('released').value('.', 'varchar')  = '0'
                                        THEN 0 
                                      WHEN List.Id.query('released').value('.', 'varchar')  = '1'
										THEN 1
									  ELSE NULL
                                 END as bit
                           ) as released,
	                       List.Id.query('is_bonus').value('.', 'bit') as is_bonus,
                           List.Id.query('grid_block_id').value('.', 'int') as grid_block_id,
                           List.Id.query('block_time').value('.', 'time') as block_time,
                           List.Id.query('clock_id').value('.', 'int') as clock_id,
                           List.Id.query('discounts_enum').value('.', 'nvarchar(128)') as discounts_enum,
                           List.Id.query('sort_position').value('.', 'int') as sort_position
                        FROM 
                            @sXML.nodes('/positions/position') AS List(Id)
                    )
                    UPDATE mp_positions SET 
	                       mp_positions.mediaplans_id = XmlData.mediaplans_id,
	                       mp_positions.users_id = XmlData.users_id,
	                       mp_positions.date = XmlData.date,
	                       mp_positions.block_number = XmlData.block_number,
	                       mp_positions.plan_number = XmlData.plan_number,
                           mp_positions.release_date = XmlData.release_date,
	                       mp_positions.version = XmlData.version,
	                       mp_positions.type = XmlData.type,
	                       mp_positions.position = XmlData.position,
                           mp_positions.placementMethod = XmlData.placementMethod,
                           mp_positions.released = XmlData.released,
                           mp_positions.is_bonus = XmlData.is_bonus,
                           mp_positions.grid_block_id = XmlData.grid_block_id,
                           mp_positions.block_time = XmlData.block_time,
                           mp_positions.clock_id = XmlData.clock_id,
                           mp_positions.discounts_enum = XmlData.discounts_enum,
                           mp_positions.sort_position = XmlData.sort_position
                    FROM   mp_positions INNER JOIN XmlData ON mp_positions.id = XmlData.id;

                    SELECT *FROM @tmpTable;
                 ";

            return query;
        }

        /// <summary>
        /// Returns a batch that reads only the id child of each position element and deletes the
        /// mp_positions rows with those ids. Other children of the element are ignored.
        /// </summary>
        public static string GetMpPositionsDeleteQuery()
        {
            var query = @" 
                    DECLARE @sXML XML
                    set @sXML = @_sXML

                    DECLARE @tmpTable TABLE
                    (
                    id int,
                    date datetime,
                    block_number smallint,
                    plan_number smallint,
                    release_date datetime,
                    version int,
                    type int, 
                    position int,
                    placementMethod int,
                    released bit,
                    is_bonus bit,
                    grid_block_id int,
                    block_time time,
                    clock_id int,
                    discounts_enum nvarchar(128),
                    sort_position int
                    );

                    ;WITH XmlData AS 
                    (
                        SELECT
	                       List.Id.query('id').value('.', 'int') as id
                        FROM 
                            @sXML.nodes('/positions/position') AS List(Id)
                    )
                    DELETE mp_positions FROM mp_positions JOIN XmlData ON mp_positions.id = XmlData.id;

                    SELECT *FROM @tmpTable;
            ";

            return query;
        }

        /// <summary>
        /// Returns a batch that inserts one mp_position_replacement row for each distinct position
        /// element. The element's id is read but not inserted, so the table generates new ids. The
        /// final SELECT returns each new id with its position_id and schedules_id, plus the version
        /// of the parent mp_positions row taken through an inner join. A new row whose position_id
        /// has no mp_positions row is inserted but not returned.
        /// </summary>
        public static string GetMpPositionsReplacementInsertQuery()
        {
            var query = @"
                    DECLARE @sXML XML
                    set @sXML = @_sXML

                    DECLARE @tmpTable TABLE
                    (
                    id int,
                    position_id int,
                    schedules_id int
                    );

                    ;WITH XmlData AS
                    (
                        SELECT
	                       List.Id.query('id').value('.', 'int') as id,
	                       List.Id.query('position_id').value('.', 'int') as position_id,
	                       List.Id.query('schedules_id').value('.', 'int') as schedules_id,
                           CAST(
                                 CASE 
                                      WHEN List.Id.query('release_date').value('.', 'datetime') = ''
                                         THEN NULL 
                                      ELSE List.Id.query('release_date').value('.', 'datetime')
                                 END as datetime
                               ) as release_date,	                       
	                       List.Id.query('placementMethod').value('.', 'int') as placementMethod,
                           CAST(
                                 CASE 
                                      WHEN List.Id.query('released').value('.', 'varchar')  = '0'
                                        THEN 0 
                                      WHEN List.Id.query('released').value('.', 'varchar')  = '1'
										THEN 1
									  ELSE NULL
                                 END as bit
                               ) as released,
	                       List.Id.query('is_bonus').value('.', 'bit') as is_bonus,
                           List.Id.query('sort_position').value('.', 'int') as sort_position,
                           List.Id.query('discounts_enum').value('.', 'nvarchar(128)') as discounts_enum
                        FROM 
                            @sXML.nodes('/positions/position') AS List(Id)
                    )
                    INSERT mp_position_replacement(position_id, schedules_id, release_date, placementMethod, released, is_bonus, sort_position, discounts_enum)
                    OUTPUT INSERTED.id, INSERTED.position_id, INSERTED.schedules_id INTO @tmpTable
                    SELECT DISTINCT position_id, schedules_id, release_date, placementMethod, released, is_bonus, sort_position, discounts_enum FROM XmlData;

                    SELECT tmp.*, pos.version as version FROM @tmpTable tmp inner join mp_positions pos on pos.id = tmp.position_id;
                ";

            return query;
        }

        /// <summary>
        /// Returns a batch that overwrites position_id, schedules_id, release data, placement,
        /// bonus, sort position and discounts of each mp_position_replacement row matched by the
        /// element's id. It uses the same release_date and released parsing as the insert queries.
        /// </summary>
        public static string GetMpPositionsReplacementUpdateQuery()
        {
            var query = @"
                    DECLARE @sXML XML
                    set @sXML = @_sXML

                    DECLARE @tmpTable TABLE
                    (
                    id int,
                    position_id int,
                    schedules_id int
                    );

                    ;WITH XmlData AS
                    (
                        SELECT
	                       List.Id.query('id').value('.', 'int') as id,
	                       List.Id.query('position_id').value('.', 'int') as position_id,
	                       List.Id.query('schedules_id').value('.', 'int') as schedules_id,
	                        CAST(
                                 CASE 
                                      WHEN List.Id.query('release_date').value('.', 'datetime') = ''
                                         THEN NULL 
                                      ELSE List.Id.query('release_date').value('.', 'datetime')
                                 END as datetime
                               ) as release_date,
	                       List.Id.query('placementMethod').value('.', 'int') as placementMethod,
	                       CAST(
                                 CASE 
                                      WHEN List.Id.query('released').value('.', 'varchar')  = '0'
                                        THEN 0 
                                      WHEN List.Id.query('released').value('.', 'varchar')  = '1'
										THEN 1
									  ELSE NULL
                                 END as bit
                               ) as released,
	                       List.Id.query('is_bonus').value('.', 'bit') as is_bonus,
                           List.Id.query('sort_position').value('.', 'int') as sort_position,
                           List.Id.query('discounts_enum').value('.', 'nvarchar(128)') as discounts_enum
                        FROM 
                            @sXML.nodes('/positions/position') AS List(Id)
                    )
                    UPDATE	mp_position_replacement  SET 
		                    mp_position_replacement.position_id = XmlData.position_id,
		                    mp_position_replacement.schedules_id = XmlData.schedules_id,
		                    mp_position_replacement.release_date = XmlData.release_date,
		                    mp_position_replacement.placementMethod = XmlData.placementMethod,
		                    mp_position_replacement.released = XmlData.released,
		                    mp_position_replacement.is_bonus = XmlData.is_bonus,
                            mp_position_replacement.sort_position = XmlData.sort_position,
                            mp_position_replacement.discounts_enum = XmlData.discounts_enum   
                    FROM	mp_position_replacement INNER JOIN XmlData ON mp_position_replacement.id = XmlData.id;
                    
                    SELECT tmp.*, pos.version as version FROM @tmpTable tmp inner join mp_positions pos on pos.id = tmp.position_id;
            ";

            return query;
        }

        /// <summary>
        /// Returns a batch that, for each position_id in the XML, deletes the replacement rows
        /// whose schedules_id is not listed for that position, so only the listed pairs remain.
        /// Example: the XML lists position 5 with schedules 1 and 2, and the table holds 5/1, 5/2
        /// and 5/3, so only 5/3 is deleted. Positions absent from the XML are left untouched. A
        /// position listed with no matching schedule loses all its rows.
        /// </summary>
        public static string GetMpPositionsReplacementDeleteQuery()
        {
            var query = @"
                    DECLARE @sXML XML
                    set @sXML = @_sXML

                    DECLARE @tmpTable TABLE
                    (
                    id int,
                    position_id int,
                    schedules_id int
                    );

                    ;WITH XmlData AS 
                    (
                        SELECT
	                       List.Id.query('position_id').value('.', 'int') as position_id,
	                       List.Id.query('schedules_id').value('.', 'int') as schedules_id
                        FROM 
                            @sXML.nodes('/positions/position') AS List(Id)
                    )
                    delete mp_position_replacement FROM mp_position_replacement JOIN XmlData ON 
                    mp_position_replacement.position_id = XmlData.position_id AND 
                    mp_position_replacement.schedules_id not in (select x.schedules_id from XmlData x where mp_position_replacement.position_id = x.position_id);
                    
                    SELECT tmp.*, pos.version as version FROM @tmpTable tmp inner join mp_positions pos on pos.id = tmp.position_id;
            ";

            return query;
        }

        public DataTable BindArrayUpdate(string query, string sXmlData)
        {
            var data = new DataTable();
            // A null or empty payload returns an empty table without opening a connection.
            if (string.IsNullOrEmpty(sXmlData))
            {
                return data;
            }

            SqlTransaction trans = null;
            using (var dbConnection = CreateConnection())
            {
                try
                {
                    if (!OpenConnection(dbConnection))
                    {
                        return data;
                    }

                    // The SET options are prepended to the batch. They apply the session settings
                    // that SQL Server expects for xml data type methods such as nodes() and
                    // value(). DATEFORMAT ymd makes date strings in the XML parse as
                    // year-month-day. Because query is reassigned, the error report below includes
                    // this prefix.
                    query = @"SET NUMERIC_ROUNDABORT OFF
                          SET ANSI_NULLS, ANSI_PADDING, ANSI_WARNINGS, ARITHABORT, CONCAT_NULL_YIELDS_NULL, QUOTED_IDENTIFIER ON 
                          SET DATEFORMAT ymd " + query;

                    // The transaction starts only after the connection is open. Until then trans
                    // stays null, which is why the catch tests it before rolling back.
                    trans = dbConnection.BeginTransaction();

                    using (var adapter = new SqlDataAdapter(query, dbConnection))
                    {
                        adapter.SelectCommand.Transaction = trans;
                        // A timeout of 0 lets the command run without a time limit, so large XML
                        // batches are not cut off.
                        adapter.SelectCommand.CommandTimeout = 0;
                        // The batches copy @_sXML into their own XML variable @sXML, so the
                        // parameter name must match this string exactly.
                        adapter.SelectCommand.Parameters.AddWithValue("@_sXML", sXmlData);

                        adapter.Fill(data);
                    }

                    trans.Commit();

                    return data;
                }
                catch (Exception exp)
                {
                    // Rolling back undoes any rows the batch inserted, updated or deleted before
                    // the failure.
                    if(trans != null)
                    {
                        trans.Rollback();
                    }

                    var sbError = new StringBuilder();
                    sbError.AppendFormat("Database error. \nMessage {0}, \nStackTrace: {1}", exp.Message, exp.StackTrace);
                    // The full SQL text and the XML are logged with the error, so the report can
                    // be long for large batches.
                    sbError.AppendFormat("\nQuery:{0}", query);
                    sbError.AppendFormat("\nData:{0}", sXmlData);
                    component.CallbackTable.SendMessage(2, sbError.ToString());

                    return data;
                }
                finally
                {
                    CloseConnection(dbConnection);
                }
            }
        }

        /// <summary>
        /// Runs one parameterized statement in its own transaction and returns the affected row
        /// count. It returns -1 when the connection does not open and 0 after an exception and
        /// rollback, so 0 cannot tell a failure apart from a statement that matched no rows.
        /// </summary>
        private int SafeExecuteQuery(string queryText, Dictionary<string, object> parameters)
        {
            SqlTransaction trans = null;
            using (var dbConnection = CreateConnection())
            {
                try
                {
                    if (!OpenConnection(dbConnection))
                    {
                        // This -1 marks a connection that did not open. The 0 returned from the
                        // catch marks a failed statement.
                        return -1;
                    }

                    trans = dbConnection.BeginTransaction();
                    int rows = ExecuteQuery(queryText, trans, dbConnection, parameters);
                    trans.Commit();

                    return rows;
                }
                catch (Exception exp)
                {
                    if (trans != null)
                    {
                        trans.Rollback();
                    }

                    component.CallbackTable.SendMessage(2, "Database error: " + exp.Message + "\n" + exp.StackTrace);
                    return 0;
                }
                finally
                {
                    CloseConnection(dbConnection);
                }
            }
        }

        /// <summary>
        /// Reads IDENT_CURRENT for the table, which is the last identity value generated for it in
        /// any session or scope. The command joins the caller's transaction and connection, so it
        /// must run before that transaction ends.
        /// </summary>
        private int GetLastIdentity(string tableName, SqlTransaction transaction, SqlConnection dbConnection)
        {
            string query = "select IDENT_CURRENT(@tableName)";

            using (SqlCommand command = new SqlCommand(query, dbConnection))
            {
                command.Parameters.AddWithValue("@tableName", (object)tableName ?? DBNull.Value);
                command.Transaction = transaction;
                // IDENT_CURRENT returns a numeric value, so it is converted through its string
                // form. A NULL result, such as for a table without an identity, becomes an empty
                // string and Int32.Parse throws.
                return Int32.Parse(command.ExecuteScalar().ToString());
            }
        }

        /// <summary>
        /// Runs a statement on the caller's connection and transaction, without opening, committing
        /// or catching anything itself, and returns ExecuteNonQuery's row count. The dictionary
        /// keys are used as parameter names exactly as given.
        /// </summary>
        private int ExecuteQuery(string queryText, SqlTransaction transaction, SqlConnection dbConnection, Dictionary<string, object> parameters)
        {
            using (SqlCommand command = new SqlCommand(queryText, dbConnection))
            {
                foreach (var pair in parameters)
                {
                    // Null values are sent as DBNull.Value, so a null in the dictionary becomes
                    // SQL NULL.
                    command.Parameters.AddWithValue(pair.Key, pair.Value ?? DBNull.Value);
                }

                command.Transaction = transaction;

                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Binds several parameter sets to one command by suffixing each name with the index of its
        /// set. The query text must therefore use those suffixed names. Connection, transaction and
        /// errors stay with the caller.
        /// </summary>
        private int ExecuteMultiQuery(string queryText, SqlTransaction transaction, SqlConnection dbConnection, List<Dictionary<string, object>> parameters)
        {
            using (SqlCommand command = new SqlCommand(queryText, dbConnection))
            {
                int i = 0;
                foreach (var parameterSet in parameters)
                {
                    foreach (var pair in parameterSet)
                    {
                        // Example: two sets of {"name": ...} become @name_0 and @name_1. The "@"
                        // is added here, so the keys must not already carry it.
                        command.Parameters.AddWithValue(string.Format("@{0}_{1}", pair.Key, i), pair.Value ?? DBNull.Value);
                    }
                    ++i;
                }

                command.Transaction = transaction;

                return command.ExecuteNonQuery();
            }
        }

        #endregion variants

        #region Query executing

        /// <summary>
        /// Returns Select's result for the text without parameters. An error therefore yields an
        /// empty table, as it does in Select.
        /// </summary>
        public DataTable ExecuteQuery(string queryText)
		{
            return Select(queryText, null);
		}

        /// <summary>
        /// Runs the text without a transaction or parameters and returns ADO.NET's row count. It
        /// returns -1 when the connection does not open or the statement throws, which is the same
        /// value ADO.NET itself returns for statements that report no row count.
        /// </summary>
        public int ExecuteNonQuery(string queryText)
        {
            using (var dbConnection = CreateConnection())
            {
                try
                {
                    if (!OpenConnection(dbConnection))
                    {
                        return -1;
                    }

                    // The command is not put in a using block. The connection is closed in the
                    // finally block.
                    var command = new SqlCommand(queryText, dbConnection);
                    return command.ExecuteNonQuery();
                }
                catch (Exception exp)
                {
                    component.CallbackTable.SendMessage(2, "Database error: " + exp.Message + "\n" + exp.StackTrace);
                    return -1;
                }
                finally
                {
                    CloseConnection(dbConnection);
                }
            }
        }

        /// <summary>
        /// Same as Select(text, null). Errors produce an empty table.
        /// </summary>
        public DataTable Select(string selectQueryText)
        {
            return Select(selectQueryText, null);
        }

        /// <summary>
        /// Runs the text for its side effects only. Failures are reported through component and the
        /// caller gets no signal of them.
        /// </summary>
        public void Query(string queryText)
        {
            using (var dbConnection = CreateConnection())
            {
                try
                {
                    if (!OpenConnection(dbConnection))
                    {
                        return;
                    }

                    var command = new SqlCommand(queryText, dbConnection);
                    command.ExecuteNonQuery();
                    return;
                }
                catch (Exception exp)
                {
                    component.CallbackTable.SendMessage(2, "Database error: " + exp.Message + "\n" + exp.StackTrace);
                    return;
                }
                finally
                {
                    CloseConnection(dbConnection);
                }
            }
        }

        /// <summary>
        /// Supports queries with parameters.
        /// </summary>
        public DataTable Select(string selectQueryText, Dictionary<string, object> parameters)
        {
            var data = new DataTable();
            using (var dbConnection = CreateConnection())
            {
                // OpenConnection is called before the try, so a failed open returns the empty
                // table without reaching the finally block's CloseConnection.
                if (!OpenConnection(dbConnection))
                {
                    return data;
                }

                try
                {
                    using (var adapter = new SqlDataAdapter(selectQueryText, dbConnection))
                    {
                        if (parameters != null)
                        {
                            foreach (var pair in parameters)
                            {
                                // Values are added as given. Unlike ExecuteQuery, null is not
                                // replaced with DBNull.Value here.
                                adapter.SelectCommand.Parameters.AddWithValue(pair.Key, pair.Value);
                            }
                        }

                        adapter.Fill(data);
                    }

                    return data;
                }
                catch (Exception exp)
                {
                    // Errors here go through component.SendMessage with EVT_ERROR and only the
                    // message text, not through CallbackTable with the stack trace as in the other
                    // methods.
                    component.SendMessage((int)Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, exp.Message);
                    return data;
                }
                finally
                {
                    CloseConnection(dbConnection);
                }
            }
        }

        /// <summary>
        /// Returns the first column of the first row, or null. A null result can mean that the
        /// query returned no rows, that the value is SQL NULL, that the connection did not open, or
        /// that the query failed.
        /// </summary>
        public object SelectScalar(string queryText, Dictionary<string, object> parameters)
        {
            using (var dbConnection = CreateConnection())
            {
                try
                {
                    if (!OpenConnection(dbConnection))
                    {
                        return null;
                    }
                    var command = new SqlCommand(queryText, dbConnection);

                    if (parameters != null)
                    {
                        foreach (var pair in parameters)
                        {
                            command.Parameters.AddWithValue(pair.Key, pair.Value);
                        }
                    }

                    var result = command.ExecuteScalar();
                    // DBNull is turned into null so that callers can use a single null test.
                    return result == DBNull.Value ? null : result;
                }
                catch (Exception exp)
                {
                    component.CallbackTable.SendMessage(2, "Database error: " + exp.Message + "\n" + exp.StackTrace);
                    return null;
                }
                finally
                {
                    CloseConnection(dbConnection);
                }
            }
        }

        #endregion Query executing

        #region Helper methods

        /// <summary>
        /// Selects every row of the table and converts each one with fromRow. If Select fails, the
        /// list is empty.
        /// </summary>
        private List<T> GetAllRows<T>(string tableName, Fun<DataRow, T> fromRow)
        {
            DataTable table = Select("SELECT * FROM " + tableName);
            return ConvertRows(table, fromRow);
        }

        /// <summary>
        /// The filter text goes verbatim after WHERE, so it must be a complete SQL condition.
        /// </summary>
        private List<T> GetAllRows<T>(string tableName, Fun<DataRow, T> fromRow, string filter)
        {
            DataTable table = Select("SELECT * FROM " + tableName + " WHERE " + filter);
            return ConvertRows(table, fromRow);
        }

        /// <summary>
        /// Runs a complete query text and converts its rows, for selects that go beyond a single
        /// table.
        /// </summary>
        private List<T> GetAllRows<T>(Fun<DataRow, T> fromRow, string query)
        {
            DataTable table = Select(query);
            return ConvertRows(table, fromRow);
        }

        /// <summary>
        /// Calls fromRow once per row in table order, so the list has one item per row, in the same
        /// order. An empty table gives an empty list.
        /// </summary>
        private static List<T> ConvertRows<T>(DataTable table, Fun<DataRow, T> fromRow)
        {
            List<T> result = new List<T>();

            foreach (DataRow row in table.Rows)
            {
                result.Add(fromRow(row));
            }

            return result;
        }

        #endregion Helper methods

        // Dispose

        #region IDisposable Pattern

        public void Dispose()
        {
        }

        #endregion IDisposable Pattern

        #region DataRow converters

        /// <summary>
        /// Builds a Position from an mp_positions row. id, block_number, date, first, plan_number,
        /// users_id, version and type are cast directly and must not be NULL. Each row also
        /// triggers a GetUser call and, when mediaplans_id is set, a GetMediaPlan call, so
        /// converting many rows makes one lookup per row.
        /// </summary>
        private Position RowToPosition(DataRow row)
        {
            int id = (int)row["id"];
            var pos = new Position(id);

            pos.BlockNumber = (Int16)row["block_number"];
            pos.Date = (DateTime)row["date"];
            pos.First = (bool)row["first"];
            // mediaplans_id may be NULL. In that case MediaPlan keeps whatever value the Position
            // constructor gives it.
            if (!row.IsNull("mediaplans_id"))
            {
                pos.MediaPlan = GetMediaPlan((int)row["mediaplans_id"], true);
            }
            pos.PlanNumber = (Int16)row["plan_number"];
            // released is tri-state: SQL NULL becomes a null bool?, matching the NULL that the XML
            // batches store for any value other than "0" or "1".
            pos.Released = row["released"] is DBNull ? (bool?)null : (bool)row["released"];
            pos.ReleaseDate = row["release_date"] == DBNull.Value ? (DateTime?)null : (DateTime)row["release_date"];
            pos.User = GetUser((int)row["users_id"]);
            pos.Version = (int)row["version"];
            pos.BlockType = (GridBlockType)(int)row["type"];
            // block_time is stored as SQL time, which ADO.NET returns as TimeSpan. NULL becomes a
            // null TimeSpan?.
            pos.BlockTime = row.IsNull("block_time") ? (TimeSpan?)null : (TimeSpan)row["block_time"];

            return pos;
        }

        /// <summary>
        /// Builds a PositionAttribute from an mp_position_replacement row, setting the key columns
        /// here and the shared attribute columns through FillPositionAttributeFromRow.
        /// </summary>
        private PositionAttribute RowToPositionAttribute(DataRow row)
        {
            int id = (int)row["id"];
            var posAttr = new PositionAttribute(id);
            posAttr.PositionId = (int)row["position_id"];
            posAttr.ScheduleId = (int)row["schedules_id"];
            FillPositionAttributeFromRow(row, posAttr);
            return posAttr;
        }

        /// <summary>
        /// Copies placement, bonus, sort position, discounts and release data from the row into the
        /// given object and returns that same object. placementMethod and sort_position are cast
        /// directly and must not be NULL.
        /// </summary>
        public PositionAttribute FillPositionAttributeFromRow(DataRow row, PositionAttribute positionAttr)
        {
            positionAttr.Placement = (TrailerPlacementMethod)row["placementMethod"];
            positionAttr.Bonus = row["is_bonus"] is DBNull ? (bool?)null : (bool)row["is_bonus"];
            positionAttr.SortPosition = (int)row["sort_position"];

            // discounts_enum holds integers separated by semicolons. NULL or empty leaves
            // DiscountsIdentifiers unchanged.
            if (!row.IsNull("discounts_enum"))
            {
                var ids = (string)row["discounts_enum"];
                if(!string.IsNullOrEmpty(ids))
                {
                    try
                    {
                        // Example: "3;7;12" becomes [3, 7, 12]. The list is assigned only after
                        // every part has been converted, so a bad part leaves the previous value
                        // in place.
                        positionAttr.DiscountsIdentifiers = new List<int>(ids.Split(';').Select(x => Convert.ToInt32(x)));
                    }
                    catch (Exception exp)
                    {
                        // A part that is not a number, such as the empty part after a trailing ";"
                        // in "3;", throws. The error is reported and conversion continues with the
                        // remaining fields.
                        component.CallbackTable.SendMessage(2, exp.Message);
                    }
                }
            }

            // The release fields are read after the discounts, so they are set even when discount
            // parsing fails.
            positionAttr.Released = row["released"] is DBNull ? (bool?)null : (bool)row["released"];
            positionAttr.ReleaseDate = row["release_date"] == DBNull.Value ? (DateTime?)null : (DateTime)row["release_date"];

            return positionAttr;
        }

        #endregion DataRow converters
    }
}
