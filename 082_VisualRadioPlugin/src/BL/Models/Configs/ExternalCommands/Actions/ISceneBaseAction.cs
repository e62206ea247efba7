/*
 * Action that names the scene it applies to by id.
 */
namespace VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions
{
    public interface ISceneBaseAction
    {
        int SceneId { get; }
    }
}
