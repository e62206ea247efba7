using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// The preset editor asks to save a preset; the result goes to asyncResult.
    /// </summary>
    public delegate void TryToSavePreset(System.Windows.Forms.Form ownerForm, PresetItem item, IAcyncResult asyncResult);
}
