using System.Data.Entity;
using D23API.Base;

namespace MediaIntegration.Utils
{
    /// <summary>
    /// A model's state for saving: as an Entity Framework state, marking it deleted, and whether it
    /// is still in effect.
    /// </summary>
    public static class ModelStateExtensions
    {
        public static EntityState GetEntityState(this IBaseModel model)
        {
            switch (model.ModelState)
            {
                case ModelStateEnum.Unchanged:
                    return EntityState.Unchanged;
                case ModelStateEnum.Added:
                    return EntityState.Added;
                case ModelStateEnum.Modified:
                    return EntityState.Modified;
                case ModelStateEnum.Deleted:
                    return EntityState.Deleted;
                default:
                    return EntityState.Detached;
            }
        }

        /// <summary>
        /// A model that was never saved (Added) is dropped (Detached); a saved one is to be deleted.
        /// </summary>
        public static void SetDeletedOrDetachedState(this IBaseModel model)
        {
            model.SetModelState(model.ModelState == ModelStateEnum.Added || model.ModelState == ModelStateEnum.Detached
                ? ModelStateEnum.Detached
                : ModelStateEnum.Deleted, true);
        }

        public static bool NotDeletedNotDetached(this IBaseModel model)
        {
            return model.ModelState != ModelStateEnum.Deleted && model.ModelState != ModelStateEnum.Detached;
        }
    }
}
