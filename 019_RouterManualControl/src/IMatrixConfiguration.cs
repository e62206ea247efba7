using Solrovan;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// The matrix configuration settings as the configurator edits them.
    /// </summary>
    public interface IMatrixConfiguration : ICustomItem, IDefaultItemLoadEvent, IDefaultItemSaveEvent
    {
        IValueContainer Node { get; set; }
    }
}
