/*
 * Device pin values read by MatrixPin and copied by DevicePin.SetValues; DeviceId has no setter
 * because DevicePin may derive it.
 */
namespace MatrixConfigurator.Model
{
    public interface IDevicePin
    {
        double DetectOffTime { get; set; }
        double DetectTreshold { get; set; }

        string DeviceId { get; }

        int Number { get; set; }
        string AbonentId { get; set; }


        AxiaNode Parent { get; }

        InputType Type { get; set; }

        double ClipDetectOffTime { get; set; }
        double ClipDetectThreshold { get; set; }

        bool ClearDisabledMeters { get; set; }

    }
}
