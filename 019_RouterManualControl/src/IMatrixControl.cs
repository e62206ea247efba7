using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// One matrix as the windows see it: its status and pins, routing requests, and the managers
    /// of the items it keeps.
    /// </summary>
    public interface IMatrixControl
    {
        IMatrixSettings Settings { get; }
        IMatrixStatus Status { get; }

        ICustomItemManager PresetManager { get; }
        ICustomItemManager MacrosManager { get; }
        ICustomItemManager TemplateManager { get; }
        IClippedManager ScheduleManager { get; }
        ISubscribeMeter SubscribeMeter { get; }
        ICustomItemManager IndicatorLayoutManager { get; }
        ICustomItemManager IndicatorSettingsManager { get; }
        ICustomItemManager MatrixLayoutManager { get; }
        ICustomItemManager ConfigManager { get; }
        ICustomItemManager PflManager { get; }

        bool IsActive();
        void Activate();
        void Deactivate();

        void SetConnectRequest(List<MatrixMixArgs> mixArgsItems);
        void SetConnectRequest(ICommutationAction action);
        void GetConfigRequest();
        void SetPinState(List<MatrixStateArgs> stateArgsItems);

        List<MatrixPin> GetMatrixConfig();
        List<MatrixPin> GetInputPins();
        List<MatrixPin> GetOutputPins();
        MatrixPin FindPin(string id, InputType type);

        event MatrixStatusChange OnMatrixStatusChange;
        event MatrixConfigChange OnMatrixConfigChange;
    }
}
