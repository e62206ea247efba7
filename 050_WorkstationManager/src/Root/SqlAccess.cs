/*
 * Static helpers that run parameterised SQL Server commands and turn ODBC-style connection strings
 * into ADO.NET ones. ExecuteScalarCommand and ExecuteReaderCommand each convert the string with
 * GetAdoConnectionString, then open and dispose their own connection. ExecuteCommand instead takes
 * a connection from the caller and closes it afterwards only if it opened it itself. Every command
 * takes its parameters as a SqlParameter array, and a null array is treated as empty.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Linq;

namespace WorkstationManager.Root
{
    public class SqlAccess
    {
        /// <summary>
        /// Executes a command on the database, needs a parameterised command ie "Select * from User where username=@username"
        /// </summary>
        /// <param name="command_text">Command text.</param>
        /// <param name="connection">Connection.</param>
        /// <param name="parameters">Parameters.</param>
        public static void ExecuteCommand(string command_text, SqlConnection connection, SqlParameter[] parameters = null, SqlTransaction transaction = null)
        {
            // Records whether this call opened the connection, so a connection the caller already
            // had open, for example one carrying a transaction, is still open afterwards.
            bool opened_here = false;
            if (connection.State == System.Data.ConnectionState.Closed)
            {
                opened_here = true;
                connection.Open();
            }
            using (SqlCommand command = connection.CreateCommand())
            {
                if (transaction != null)
                    command.Transaction = transaction;

                command.CommandText = command_text;
                // A null parameter list is replaced by an empty array, so AddRange always receives
                // an array.
                command.Parameters.AddRange(parameters ?? new SqlParameter[] { });
                command.ExecuteNonQuery();
            }
            if (opened_here)
                connection.Close();
        }

        /// <summary>
        /// Opens a new connection, runs the command and returns the first column of the first row,
        /// or null when there are no rows. The connection is disposed on return.
        /// </summary>
        public static object ExecuteScalarCommand(string command_text, string connection_string, SqlParameter[] parameters = null, SqlTransaction transaction = null)
        {
            using (SqlConnection connection = new SqlConnection(GetAdoConnectionString(connection_string)))
            {
                connection.Open();
                using (SqlCommand command = connection.CreateCommand())
                {
                    if (transaction != null)
                        command.Transaction = transaction;

                    command.CommandText = command_text;
                    command.Parameters.AddRange(parameters ?? new SqlParameter[] { });
                    return command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Passes each result row to the callback in turn. The reader is only valid inside the
        /// callback, so values must be copied out there, and the connection closes once every row
        /// has been read.
        /// </summary>
        public static void ExecuteReaderCommand(string command_text, string connection_string, Action<SqlDataReader> method, SqlParameter[] parameters = null, SqlTransaction transaction = null)
        {
            using (SqlConnection connection = new SqlConnection(GetAdoConnectionString(connection_string)))
            {
                connection.Open();
                using (SqlCommand command = connection.CreateCommand())
                {
                    if (transaction != null)
                        command.Transaction = transaction;

                    command.CommandText = command_text;
                    command.Parameters.AddRange(parameters ?? new SqlParameter[] { });

                    using (SqlDataReader reader = command.ExecuteReader())
                        while (reader.Read())
                            method.Invoke(reader);
                }
            }
        }

        /// <summary>
        /// Rewrites an ODBC string with SqlClient keywords, or returns it untouched when the
        /// case-sensitive text UID= is absent. A missing driver, server, database, or user (in
        /// SQL-login mode) gives an empty string. Example:
        /// Driver=d1;SERVER=db1;UID=u;PWD=p;DATABASE=d becomes SERVER=db1;User
        /// ID=u;PWD=p;Trusted_Connection=no;DATABASE=d;
        /// </summary>
        public static string GetAdoConnectionString(string odbc_connection_string)
        {
            //if not an odbc string, return the ado.net string
            if (odbc_connection_string.IndexOf("UID=") == -1)
                return odbc_connection_string;

            string connection_string = string.Empty;
            OdbcConnectionStringBuilder conbuilder = new OdbcConnectionStringBuilder(odbc_connection_string);
                        
            if (string.IsNullOrEmpty(conbuilder.Driver))
                return "";

            string server = conbuilder["SERVER"].ToString();
            if (string.IsNullOrEmpty(server))
                return "";
            connection_string += "SERVER=" + server + ";";
           
            string trusted_connection = conbuilder.ContainsKey("Trusted_Connection") ? conbuilder["Trusted_Connection"].ToString() : "";
            if (!string.IsNullOrEmpty(trusted_connection) && string.Compare("yes", trusted_connection, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                //provider will throw exception if User ID is set to value and Trusted_Connection = yes
                connection_string += "User ID=;PWD=;";
                connection_string += "Trusted_Connection=yes;";
            }

            // An absent Trusted_Connection counts as no. A value that is neither yes nor no, such
            // as true, matches neither branch, so no credentials and no trust flag are written.
            if (string.IsNullOrEmpty(trusted_connection) || string.Compare("no", trusted_connection, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                string user = conbuilder["UID"].ToString();
                if (string.IsNullOrEmpty(user))
                    return "";
                connection_string += "User ID=" + user + ";";

                string pass = conbuilder["PWD"].ToString();
                connection_string += "PWD=" + pass + ";";

                connection_string += "Trusted_Connection=no;";
            }

            if (conbuilder.ContainsKey("Failover_Partner"))
            {
                string partner = conbuilder["Failover_Partner"].ToString();
                if (!string.IsNullOrEmpty(partner))
                {
                    connection_string += "Failover Partner=" + partner + ";";

                    //This must be set correctly for the failover to work
                    connection_string += "Network=dbmssocn;";
                }
            }

            // DATABASE is checked last, so a string without it is rejected only after the other
            // parts were built, and it still returns an empty string.
            string database = conbuilder["DATABASE"].ToString();
            if (string.IsNullOrEmpty(database))
                return "";
            connection_string += "DATABASE=" + database + ";";

            return connection_string;
        }
    }
}
