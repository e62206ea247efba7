using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// An action that routes one input to one output.
    /// </summary>
    public interface ICommutationAction
    {
        MatrixPin InputPin { get; set; }
        MatrixPin OutputPin { get; set; }
        MixAction Action { get; set; }
    }
}
