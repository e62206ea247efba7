using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// A prelisten routing: the source pin heard on the destination (prelisten) pin.
    /// </summary>
    public interface IPflItem : ICustomItem, IDefaultItemLoadEvent
    {
        MatrixPin DstPin { get; set; }
        MatrixPin SrcPin { get; set; }
    }
}
