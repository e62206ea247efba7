/*
 * Creates a BroadcastDbEntities from the EF connection string the helper returns. When no string
 * is obtained, it logs a warning (only if AppModel.DebugLog is set) and returns null, so callers
 * must check for null. The string constructor it uses turns off lazy loading and automatic change
 * detection.
 */
using BroadcastBL.Model;
using DJinUtils.Helpers;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.SqlServer;

namespace BroadcastBL.DataModel.Contexts
{
    public static class BroadcastDbContextFactory
    {
        public static BroadcastDbEntities Build()
        {
            if (!DjinConnectionStringHelper.TryGetEFConnectionString(out var connStr))
            {
                AppModel.DebugLog?.Warning($"{nameof(BroadcastDbContextFactory)} - failed to parse connection string");
                return null;
            }

            return new BroadcastDbEntities(connStr);
        }
    }
}
