namespace VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions
{
    public class ActivateDevicePresetSimpleActionParams : BaseSimpleActionParams, IDeviceBaseAction
    {
        public int DeviceId { get; set; }

        public int PresetId { get; set; }
    }
}
