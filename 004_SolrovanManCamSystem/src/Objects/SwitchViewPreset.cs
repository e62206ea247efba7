namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// Asks for a camera preset to be recalled by its id.
    /// </summary>
    public delegate void SwitchViewPreset(string presetId);
}
