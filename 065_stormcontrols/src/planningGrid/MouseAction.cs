using System;

namespace storm.controls.planningGrid
{
    /// <summary>
    /// Identity of something a mouse button does on the grid (select, drag); a MouseActionBinding
    /// ties it to a button. Instances are compared by reference.
    /// </summary>
    [Serializable]
    public class MouseAction
    {
    }
}
