using System.Linq;
using Host;
using Solrovan.Events;
using VisualRadioPlugin;
using VisualRadioPlugin.BL.Components.Specific.ActionSequences.Events;
using VisualRadioPlugin.BL.Components.Specific.Devices.Events;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;
using VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions;
using VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Conditions;
using VisualRadioPlugin.Drivers.Emulation;
using VisualRadioPlugin.Utils.EventManagers.Events;
using Xunit;

namespace VisualRadio.Tests
{
    /// <summary>
    /// The scene manager's external actions, started from samples/visualradio.cfg, under a licence
    /// that only the test grants: a sequence of the config run on request, and the sequences that
    /// a player's progress notice triggers.
    /// </summary>
    public class ActionTests
    {
        private static SimpleActionConfig ActivatePreset(int preset_id)
        {
            var action = new SimpleActionConfig { Type = SimpleActionType.ActivateDevicePreset, ActionParams = new ActivateDevicePresetSimpleActionParams { DeviceId = 1, PresetId = preset_id } };
            action.SerializeActionParams();
            return action;
        }

        [Fact]
        public void ASequenceActivatesItsPresetsOneAfterTheOther()
        {
            var device = new DeviceConfig
            {
                Id = 1, Name = "Emulation", ProtocolType = CameraProtocolType.Emulation,
                Presets = { new DevicePresetConfig { Id = 2, Preset = new EmulationCameraPreset() }, new DevicePresetConfig { Id = 3, Preset = new EmulationCameraPreset() } }
            };
            device.SerializePresets();
            using (var folder = new SampleFolder(new PluginConfig
            {
                ConfigVersion = "1", Devices = { device },
                ActionSequences = { new ActionSequenceConfig { Id = 5, Name = "Wide, then close", SimpleActions = { ActivatePreset(2), ActivatePreset(3) } } }
            }))
            using (var host = new PluginHost())
            {
                host.Load(folder.HostConfig);
                Assert.Empty(host.Errors);
                var plugin = (VisualRadioScenePlugin)host.Plugins.Single().Plugin;
                var local = new LocalCatcher(plugin.EventManager);
                using (new GrantedLicence())
                {
                    plugin.EventManager.FireEvent(new ExecuteActionSequenceEvent(this, LocalEventType.Request, 5, null));
                    var replies = Enumerable.Range(0, 2).Select(i => local.Next<DeviceSetPresetEvent>(5000, e => e.Type != LocalEventType.Request)).ToList();
                    Assert.Equal(new[] { "Done 2", "Done 3" }, replies.Select(e => e?.Type + " " + e?.PresetId));
                }
            }
        }

        [Fact]
        public void APlayingElementOfTheConditionsMediaTypeTriggersItsSequenceWithItAndTheNextElement()
        {
            using (var folder = new SampleFolder(new PluginConfig
            {
                ConfigVersion = "1", PlayerId = "NotifyPlayer",
                ExternalConditions =
                {
                    new ExternalConditionConfig
                    {
                        Id = 1, Name = "Music", Type = ExternalConditionType.AnyElement, ElementMediaType = MediaType.Music,
                        SequenceConfigs = { new ActionSequenceConfig { Id = 6, Name = "On music", ExecuteType = ExecuteType.Begin } }
                    }
                }
            }))
            using (var host = new PluginHost())
            {
                host.Load(folder.HostConfig);
                Assert.Empty(host.Errors);
                var plugin = (VisualRadioScenePlugin)host.Plugins.Single().Plugin;
                var local = new LocalCatcher(plugin.EventManager);
                using (new GrantedLicence())
                {
                    // As the player notifies its progress: a song 5 s in, a jingle next.
                    var evt = EventManager.CreateDigiEvent();
                    evt.Type = "PLAYER_PLAYBACK_STATUS";
                    evt.Sender = "NotifyPlayer";
                    evt.Receiver = "NOTIFY";
                    var progress = evt.CreateNode("PROGRESS", "");
                    progress.SetValue("ELEMS", 2);
                    var elems = new[] { new { Name = "Song", Type = MediaType.Music, Pos = 50 }, new { Name = "Jingle", Type = MediaType.Jingles, Pos = 0 } };
                    for (var i = 0; i < elems.Length; i++)
                    {
                        var elem = progress.CreateNode("ELEM_" + i, "");
                        elem.SetValue("ID", i);
                        elem.SetValue("BLOCK_ID", 1);
                        elem.SetValue("BLK_FILE_NAME", "");
                        elem.SetValue("ELEM_TYPE", (int)elems[i].Type);
                        elem.SetValue("NAME", elems[i].Name);
                        elem.SetValue("ARTIST", "");
                        elem.SetValue("POS_S10", elems[i].Pos);
                        elem.SetValue("SIZE_S10", 1800);
                    }
                    EventManager.FireEvent(evt);

                    var run = local.Next<ExecuteSpecificActionSequenceEvent>();
                    Assert.Equal(6, run.Config.Id);
                    Assert.Equal("Song, then Jingle", run.ActionParams.CurrentElem.Name + ", then " + run.ActionParams.NextElem.Name);
                }
            }
        }
    }
}
