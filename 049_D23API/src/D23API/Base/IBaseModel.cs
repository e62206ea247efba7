/*
 * Contract for change-notifying models: an integer Id, a ModelState that marks a model as
 * detached, unchanged, added, deleted or modified, and SetModelState with an optional forced flag.
 * Every alias in ModelStateEnum reuses one of the five base values.
 */
using System.ComponentModel;

namespace D23API.Base
{
    public interface IBaseModel : INotifyPropertyChanged
    {
        int Id { get; }
        ModelStateEnum ModelState { get; }

        void SetModelState(ModelStateEnum state, bool forced = false);
    }

    public enum ModelStateEnum
    {
        Detached,
        Unchanged,
        Added,
        Deleted,
        Modified,

        // Names other parts use (BroadcastBL 057, 085)
        Load = Unchanged,
        InSync = Unchanged,
        Clean = Unchanged,
        New = Added,
        Create = Added,
        Delete = Deleted,
        Updated = Modified,

        // Names MediaIntegration (075) uses
        None = Detached,
        Ok = Unchanged
    }
}
