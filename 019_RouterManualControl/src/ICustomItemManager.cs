using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// A manager of items the matrix keeps (presets, macros, templates, stored values): load, save, remove, execute.
    /// </summary>
    public interface ICustomItemManager : IClippedManager
    {
        void TrySaveItems(List<ICustomItem> items);
        void ExecuteItem(ICustomItem item);

        event UpdateCustomEvents OnTrySaveItems;
        event ExecuteCustomItem OnExecute;
    }
}
