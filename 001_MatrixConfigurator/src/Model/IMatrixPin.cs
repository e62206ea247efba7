/*
 * Matrix pin values; IsReadOnly is get-only here but settable on MatrixPin.
 */
namespace MatrixConfigurator.Model
{
    public interface IMatrixPin
    {
        string DeviceId { get; set; }
        string MatrixId { get; set; }

        string Name { get; set; }

        InputType Type { get; set; }

        bool IsReadOnly { get; }

        bool Cue { get; set; }
    }
}
