using System;
using System.Data.Entity.Core.EntityClient;
using System.Data.SqlClient;
using Solrovan.Sys;

namespace DJinUtils.Helpers
{
    /// <summary>
    /// Connection strings from the host's database settings.
    /// </summary>
    public static class DjinConnectionStringHelper
    {
        /// <summary>
        /// The Entity Framework connection string of the BroadcastBL model (BroadcastDbModel
        /// csdl/ssdl/msl) over the host's BROADCASTBL database; false when the host gives no
        /// connection string for it or one that does not parse.
        /// </summary>
        public static bool TryGetEFConnectionString(out string connection_string)
        {
            connection_string = null;
            try
            {
                var provider_string = MdbEngine.GetDbConnectionString(DB_STR_TYPE.BROADCASTBL);
                if (string.IsNullOrEmpty(provider_string))
                    return false;
                var sql = new SqlConnectionStringBuilder(provider_string);
                var ef = new EntityConnectionStringBuilder
                {
                    Metadata = "res://*/BroadcastDbModel.csdl|res://*/BroadcastDbModel.ssdl|res://*/BroadcastDbModel.msl",
                    Provider = "System.Data.SqlClient",
                    ProviderConnectionString = sql.ConnectionString
                };
                connection_string = ef.ConnectionString;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
