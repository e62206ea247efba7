/*
 * Reads and changes rows of the WORKSTATION table through SqlAccess. GetWorkstations builds a
 * Workstation for each row. The server computes whether each row is active, and the hex licence
 * file text is decoded into bytes. The update and delete methods each open a new connection from
 * the given string and run one parameterised statement keyed on ID.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace WorkstationManager.Root.Workstations
{
    public class WorkstationsDataLayer
    {
        public List<Workstation> GetWorkstations(string connection_string, int active_timeout_seconds)
        {
            List<Workstation> workstations = new List<Workstation>();
            // A row is active while the current UTC time is earlier than UPDATE_TIME plus
            // @active_timeout seconds. With a timeout of 120 and an UPDATE_TIME of 10:00:00, the
            // row stays active until 10:02:00. A NULL UPDATE_TIME makes the comparison unknown, so
            // the row reads as inactive.
            SqlAccess.ExecuteReaderCommand(@"SELECT ID, 
                         WORKSTATION_ID, 
                         LICENCE_FILE, 
                         STARTUP_PATH, 
                         APPLICATION_NAME, 
                         CAST(case when GETUTCDATE() < dateadd(SECOND, @active_timeout, UPDATE_TIME) then 1 else 0 end as bit) AS IS_ACTIVE, 
                         LICENCE_TYPE,
                         INSTANCE_NAME,
                         VKEY_ID
                 FROM WORKSTATION", connection_string, reader =>
            {
                // Ordinals follow the SELECT list, so any change to that column order must be
                // matched here. The nullable INSTANCE_NAME and VKEY_ID columns become empty
                // strings.
                workstations.Add(new Workstation(reader.GetInt32(0), reader.GetString(1), StringToByteArray(reader.GetString(2)), reader.GetString(3), reader.GetString(4), reader.GetBoolean(5), (LicenceTypes)reader.GetInt32(6), reader.IsDBNull(7) ? "": reader.GetString(7), reader.IsDBNull(8) ? "" : reader.GetString(8)));
            },
            new SqlParameter[] { new SqlParameter("@active_timeout", active_timeout_seconds) });
            return workstations;
        }

        /// <summary>
        /// Decodes two hex digits per byte, so '0AFF' gives {0x0A, 0xFF}.
        /// </summary>
        public static byte[] StringToByteArray(string hex)
        {
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < hex.Length; i += 2)
            {
                string str = hex.Substring(i, 2);
                bytes[i / 2] = byte.Parse(str, System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            return bytes;
        }

        /// <summary>
        /// Clearing UPDATE_TIME makes GetWorkstations report the row as inactive until UPDATE_TIME
        /// is set again.
        /// </summary>
        public bool ResetTime(string connection_string, int id)
        {
            SqlAccess.ExecuteCommand("UPDATE [dbo].[WORKSTATION] SET [dbo].[WORKSTATION].[UPDATE_TIME] = NULL WHERE [dbo].[WORKSTATION].[ID] = @id", new SqlConnection(SqlAccess.GetAdoConnectionString(connection_string)), new SqlParameter[] { new SqlParameter("@id", id) });
            return true;
        }

        public bool DeleteWorkstation(string connection_string, int id)
        {
            SqlAccess.ExecuteCommand("DELETE FROM [dbo].[WORKSTATION] WHERE [dbo].[WORKSTATION].[ID] = @id", new SqlConnection(SqlAccess.GetAdoConnectionString(connection_string)), new SqlParameter[] { new SqlParameter("@id", id) });
            return true;
        }

        public bool SetLicenceType(string connection_string, int id, int licence_type)
        {
            SqlAccess.ExecuteCommand("UPDATE [dbo].[WORKSTATION] SET [dbo].[WORKSTATION].[LICENCE_TYPE] = @licence_type WHERE [dbo].[WORKSTATION].[ID] = @id", new SqlConnection(SqlAccess.GetAdoConnectionString(connection_string)), new SqlParameter[] { new SqlParameter("@licence_type", licence_type), new SqlParameter("@id", id) });
            return true;
        }
    }
}
