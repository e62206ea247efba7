using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// The layout filter editor asks to save a layout; the result goes to asyncResult.
    /// </summary>
    public delegate void TryToSaveLayout(System.Windows.Forms.Form ownerForm, IMatrixLayoutItem item, IAcyncResult asyncResult);
}
