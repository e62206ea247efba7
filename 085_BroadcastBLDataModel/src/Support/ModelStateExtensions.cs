/*
 * Maps a model's own ModelState flag onto the matching Entity Framework EntityState, which tells a
 * context whether the entity is new, modified, deleted or unchanged.
 */
using System.Data.Entity;
using D23API.Base;

namespace BroadcastBL.DataModel.Support
{
    public static class ModelStateExtensions
    {
        public static EntityState GetEntityState(this IBaseModel model)
        {
            switch (model.ModelState)
            {
                case ModelStateEnum.Unchanged:
                    return EntityState.Unchanged;
                case ModelStateEnum.New:
                    return EntityState.Added;
                case ModelStateEnum.Updated:
                    return EntityState.Modified;
                case ModelStateEnum.Deleted:
                    return EntityState.Deleted;
                // Any ModelState value other than the four listed ones falls back to Detached.
                default:
                    return EntityState.Detached;
            }
        }
    }
}
