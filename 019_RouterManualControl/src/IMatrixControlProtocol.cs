using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// The requests a matrix control sends to its matrix and the answers it gets back.
    /// </summary>
    public interface IMatrixControlProtocol
    {
        IMatrixSettings Settings { get; }
        void Activate();
        void Deactivate();

        void GetStatusRequest(string reqId);
        void GetMatrixTypeRequest(string reqId);
        void GetConfigRequest(string reqId);
        void SetConnectRequest(string reqId, List<MatrixMixArgs> mixArgsItems);
        void SetPinState(string reqId, List<MatrixStateArgs> stateArgsItems);

        void CreatePreset(string reqId, IItemEvent itemEvent);
        void RemovePreset(string reqId, IItemEvent itemEvent);
        void RemovePresets(string reqId, IEnumerable<IItemEvent> itemEvents);
        void UpdatePreset(string reqId, IItemEvent itemEvent);
        void ExecutePreset(string reqId, IItemEvent itemEvent);
        void GetPresetsList(string reqId);

        void CreateMacros(string reqId, IItemEvent itemEvent);
        void RemoveMacros(string reqId, IItemEvent itemEvent);
        void RemoveMacroses(string reqId, IEnumerable<IItemEvent> itemEvents);
        void UpdateMacros(string reqId, IItemEvent itemEvent);
        void ExecuteMacros(string reqId, IItemEvent itemEvent);
        void GetMacrosList(string reqId);

        void CreateTemplate(string reqId, IDefaultItemEvent item);
        void RemoveTemplate(string reqId, IDefaultItemEvent item);
        void RemoveTemplates(string reqId, IEnumerable<IDefaultItemEvent> items);
        void UpdateTemplate(string reqId, IDefaultItemEvent item);
        void GetTemplatesList(string reqId);

        void CreateScheduleModifier(string reqId, IDefaultItemEvent item);
        void UpdateScheduleModifier(string reqId, IDefaultItemEvent item);
        void RemoveScheduleModifier(string reqId, IDefaultItemEvent item);
        void GetSchedule(string reqId, IScheduleBase schedule);

        void SubscribeMeters(string reqId, List<ICustomItem> items);

        void SetValue(string reqId, IDefaultItemSaveEvent2 item);
        void UpdateValue(string reqId, IDefaultItemSaveEvent2 item);
        void RemoveValue(string reqId, ICommonValueLocationPath commonValue);
        void RemoveValues(string reqId, IEnumerable<ICommonValueLocationPath> commonValues);
        void GetValuesList(string reqId, ICommonValueLocation commonValue);

        void GetConfiguration(string reqId);
        void SetConfiguration(string reqId, IDefaultItemSaveEvent item);

        void GetPflList(string reqId);
        void SetPfl(string reqId, IDefaultItemSaveEvent item);

        event MatrixEvent OnHostConnected;
        event MatrixEvent OnHostDisconnected;
        event MatrixStatusEvent OnMatrixReplyStatus;
        event MatrixConfig OnMatrixReplyConfig;
        event MatrixConfig OnMatrixChanged;
        event MatrixError OnMatrixError;
        event MatrixNormalReplyEvent OnMatrixNormalReplyEvent;
        event CustomItemReplyEvent OnLoadPresetItems;
        event CustomItemReplyEvent OnLoadMacrosItems;
        event CustomItemReplyEvent OnLoadTemplatesItems;
        event CustomItemReplyEvent OnLoadScheduleItems;
        event CustomItemReplyEvent OnLoadMeterItems;
        event CustomItemReplyEventEx OnLoadCustomValueItems;
        event CustomItemReplyEvent OnLoadMatrixSettingsItem;
        event CustomItemReplyEvent OnLoadPflItems;
    }
}
