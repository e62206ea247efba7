using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// The macro editor asks to save a macro; the result goes to asyncResult.
    /// </summary>
    public delegate void TryToSaveMacros(System.Windows.Forms.Form ownerForm, MacrosItem item, IAcyncResult asyncResult);
}
