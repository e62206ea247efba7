using System;
using System.Data.EntityClient;
using Solrovan.Sys;

namespace D3API.Common.Helpers
{
    /// <summary>
    /// Entity Framework connection strings over the host's media database (064, 076).
    /// </summary>
    public static class ConnectionString
    {
        /// <summary>
        /// The connection string of the EF model model_name (metadata resources
        /// res://*/model_name.csdl|.ssdl|.msl) over the media database connection the host gives;
        /// null when the host gives none.
        /// </summary>
        public static string GetEFConnectionString(string model_name)
        {
            var provider_connection = MdbEngine.GetDbConnectionString(DB_STR_TYPE.MDB);
            if (String.IsNullOrEmpty(provider_connection))
                return null;
            var builder = new EntityConnectionStringBuilder();
            builder.Provider = "System.Data.SqlClient";
            builder.Metadata = String.Format("res://*/{0}.csdl|res://*/{0}.ssdl|res://*/{0}.msl", model_name);
            builder.ProviderConnectionString = provider_connection;
            return builder.ToString();
        }
    }
}
