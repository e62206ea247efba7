namespace VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions
{
    public class ActivateSceneSimpleActionParams : BaseSimpleActionParams, ISceneBaseAction
    {
        public int SceneId { get; set; }
    }
}
