using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// True when another preset already has this preset's name.
    /// </summary>
    public delegate bool CheckPresetName(PresetItem presetItem);
}
