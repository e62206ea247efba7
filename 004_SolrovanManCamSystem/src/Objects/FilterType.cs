namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// Biquad filter kind: Off (pass-through), low/high pass, resonance, reject, rotation (all-pass), low/high shelf, band pass. BND is the last valid kind.
    /// </summary>
    public enum FilterType
    {
        Off,
        LPF,
        HPF,
        RES,
        REJ,
        ROT,
        LPS,
        HPS,
        BND
    }
}
