namespace RouterManualControl
{
    /// <summary>
    /// An action that executes a preset.
    /// </summary>
    public interface IPresetAction
    {
        PresetItem Preset { get; set; }
    }
}
