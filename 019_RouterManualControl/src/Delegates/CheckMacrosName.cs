using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// True when another macro already has this macro's name.
    /// </summary>
    public delegate bool CheckMacrosName(MacrosItem macrosItem);
}
