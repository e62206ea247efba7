using System;
using CommonUtils.ModelProviders;
using Newtonsoft.Json;

namespace VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions
{
    /// <summary>
    /// One action of a sequence: its type and its parameters, kept in the file as JSON of the
    /// type's parameter class.
    /// </summary>
    public class SimpleActionConfig : BaseModel
    {
        public SimpleActionType Type { get; set; }

        public string ActionParamsJson { get; set; }

        [JsonIgnore]
        public BaseSimpleActionParams ActionParams { get; set; }

        public void DeserializeActionParams()
        {
            ActionParams = (BaseSimpleActionParams)JsonConvert.DeserializeObject(ActionParamsJson ?? "{}", GetParamsType(Type));
        }

        public void SerializeActionParams()
        {
            ActionParamsJson = ActionParams == null ? null : JsonConvert.SerializeObject(ActionParams);
        }

        public static Type GetParamsType(SimpleActionType type)
        {
            switch (type)
            {
                case SimpleActionType.SetScene: return typeof(ActivateSceneSimpleActionParams);
                case SimpleActionType.SetAutoMode:
                case SimpleActionType.SetGraphicsMode:
                case SimpleActionType.SetLowerThirdMode: return typeof(SetSceneModeSimpleActionParams);
                case SimpleActionType.SetStreamMode:
                case SimpleActionType.SetRecordMode: return typeof(SetMixerModeSimpleActionParams);
                case SimpleActionType.PlayMixerSource: return typeof(PlayMixerSourceSimpleActionParams);
                case SimpleActionType.PlayMixerSourceWithTexts: return typeof(PlayMixerSourceWithTextsSimpleActionParams);
                case SimpleActionType.SendCustomVmixCommand: return typeof(SendCustomVmixCommandSimpleActionParams);
                case SimpleActionType.ActivateDevicePreset: return typeof(ActivateDevicePresetSimpleActionParams);
                default: throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }
    }
}
