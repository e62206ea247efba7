using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// Raised by the router settings manager after its settings are updated and saved.
    /// </summary>
    public delegate void SettingsUpdateEvent();
}
