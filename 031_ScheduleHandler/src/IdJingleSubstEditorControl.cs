using D3API.Gui;

namespace ScheduleHandler
{
    /// <summary>
    /// Settings editor of the ID/jingle substitution (IdJingleSubstSettings): its properties and
    /// its maps (ReplaceElementsList) in a property grid.
    /// </summary>
    public class IdJingleSubstEditorControl : TunableEditor
    {
    }
}
