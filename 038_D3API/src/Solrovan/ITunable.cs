namespace Solrovan
{
    /// <summary>
    /// An object whose settings container can be read and replaced: a settings editor
    /// (D3API.Common.Tunable.TunableGrid and the editor controls named by an EditorAttribute),
    /// a scheduled task, a task trigger.
    /// </summary>
    public interface ITunable
    {
        object TunableSettings { get; set; }
    }
}
