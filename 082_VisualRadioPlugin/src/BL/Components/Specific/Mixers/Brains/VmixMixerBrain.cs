using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml.Linq;
using VisualRadioPlugin.BL.Components.Specific.Mixers.Events;
using VisualRadioPlugin.BL.Models.Configs;
using VisualRadioPlugin.BL.Models.Types;
using VisualRadioPlugin.Utils;
using VisualRadioPlugin.Utils.EventManagers;
using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.BL.Components.Specific.Mixers.Brains
{
    /// <summary>
    /// Carries out mixer requests on vMix mixers through the vMix HTTP API
    /// (http://ip:port/api/?Function=...&amp;Input=...), an input named as the mixer's
    /// VideoSourceConfig names it, and answers each with Done or Failed under the request's Guid.
    /// The mixer's state comes from the XML that /api/ returns.
    /// </summary>
    public class VmixMixerBrain : BaseEventSubscriber
    {
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        public VmixMixerBrain(ILocalEventManager event_manager) : base(event_manager)
        {
        }

        public override string LocalSubscriberName => nameof(VmixMixerBrain);

        public override void OnLocalEvent(ILocalEvent incoming)
        {
            if (incoming.Type != LocalEventType.Request)
                return;

            switch (incoming)
            {
                case MixerActionEvent evt when evt.EventParams?.MixerConfig?.MixerType == MixerType.Vmix:
                    Task.Run(() => OnMixerActionEvent(evt));
                    break;
                case GetMixerStateEvent evt when evt.MixerConfig?.MixerType == MixerType.Vmix:
                    Task.Run(() => OnGetMixerStateEvent(evt));
                    break;
            }
        }

        private async Task OnMixerActionEvent(MixerActionEvent evt)
        {
            var result = false;
            try
            {
                result = await ExecuteAsync(evt.Action, evt.EventParams).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                PluginLog.LogException(ex);
            }

            EventManager.FireEvent(new MixerActionEvent(this, result ? LocalEventType.Done : LocalEventType.Failed, evt.Guid, evt.Action, evt.EventParams));
        }

        private async Task OnGetMixerStateEvent(GetMixerStateEvent evt)
        {
            try
            {
                var state = await GetStateAsync(evt.MixerConfig).ConfigureAwait(false);
                EventManager.FireEvent(new GetMixerStateEvent(this, LocalEventType.Done, evt.Guid, evt.MixerConfig, state));
            }
            catch (Exception ex)
            {
                PluginLog.LogException(ex);
                EventManager.FireEvent(new GetMixerStateEvent(this, LocalEventType.Failed, evt.Guid, evt.MixerConfig));
            }
        }

        private async Task<bool> ExecuteAsync(MixerActionType action, BaseMixerEventParams event_params)
        {
            var mixer = event_params.MixerConfig;
            switch (action)
            {
                case MixerActionType.SetActiveSource:
                {
                    var p = (SetActiveSourceParams)event_params;
                    var input = InputName(mixer, p.MixerSourceId);
                    if (input == null) return false;
                    if (p.Overlay.HasValue)
                        return await SendAsync(mixer, $"OverlayInput{p.Overlay}In", input).ConfigureAwait(false);
                    if (p.Transition == SourceTransition.Cut)
                        return await SendAsync(mixer, "CutDirect", input).ConfigureAwait(false);
                    return await SendAsync(mixer, p.Transition.ToString(), input, $"&Duration={p.TransitionDuration}").ConfigureAwait(false);
                }

                case MixerActionType.GetActiveSource:
                {
                    var p = (GetActiveSourceParams)event_params;
                    var state = await GetStateAsync(mixer).ConfigureAwait(false);
                    var source = mixer.Sources.FirstOrDefault(x => x.Name == state.ActiveInputName);
                    if (source == null) return false;
                    p.Result = source.Id;
                    return true;
                }

                case MixerActionType.PlayLowerThird:
                {
                    var p = (PlayLowerThirdParams)event_params;
                    var input = InputName(mixer, p.VideoSourceId);
                    if (input == null) return false;
                    for (var i = 0; i < p.Texts.Count; i++)
                        if (!await SendAsync(mixer, "SetText", input, $"&SelectedIndex={i}&Value={Uri.EscapeDataString(p.Texts[i] ?? "")}").ConfigureAwait(false))
                            return false;
                    if (p.OverlayIn && p.Overlay.HasValue)
                        return await SendAsync(mixer, $"OverlayInput{p.Overlay}In", input).ConfigureAwait(false);
                    return true;
                }

                case MixerActionType.SetSceneGraphics:
                {
                    var p = (SetSceneGraphicsParams)event_params;
                    var result = true;
                    foreach (var graphic in p.GraphicConfigs.Where(x => x.Overlay.HasValue && x.VideoSourceId.HasValue))
                    {
                        var input = InputName(mixer, graphic.VideoSourceId.Value);
                        result &= input != null && await SendAsync(mixer, $"OverlayInput{graphic.Overlay}{(p.Mode ? "In" : "Out")}", input).ConfigureAwait(false);
                    }
                    return result;
                }

                case MixerActionType.SetStreamMode:
                    return await SendAsync(mixer, ((SetModeParams)event_params).Mode ? "StartStreaming" : "StopStreaming", null).ConfigureAwait(false);

                case MixerActionType.SetRecMode:
                    return await SendAsync(mixer, ((SetModeParams)event_params).Mode ? "StartRecording" : "StopRecording", null).ConfigureAwait(false);

                case MixerActionType.SetEmergencyMode:
                {
                    var p = (SetEmergencyModeParams)event_params;
                    var input = p.SplashScreenConfig?.VideoSourceId is int id ? InputName(mixer, id) : null;
                    if (input == null) return false;
                    return await SendAsync(mixer, "CutDirect", input).ConfigureAwait(false);
                }

                case MixerActionType.CustomCommand:
                {
                    var p = (SendCustomVmixCommandParams)event_params;
                    return await GetAsync(mixer, "/api/" + (p.CommandUri ?? "").TrimStart('/')).ConfigureAwait(false) != null;
                }

                default:
                    return false;
            }
        }

        private static string InputName(MixerConfig mixer, int video_source_id)
        {
            var name = mixer.Sources.FirstOrDefault(x => x.Id == video_source_id)?.Name;
            if (name == null)
                PluginLog.LogWarning($"VideoSourceConfig with ID {video_source_id} is not found (mixer '{mixer.Name}')");
            return name;
        }

        private static async Task<bool> SendAsync(MixerConfig mixer, string function, string input, string more = "")
        {
            var query = $"/api/?Function={function}" + (input == null ? "" : $"&Input={Uri.EscapeDataString(input)}") + more;
            return await GetAsync(mixer, query).ConfigureAwait(false) != null;
        }

        private static async Task<string> GetAsync(MixerConfig mixer, string path_and_query)
        {
            using (var response = await Client.GetAsync($"http://{mixer.IpAddress}:{mixer.Port}{path_and_query}").ConfigureAwait(false))
            {
                var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (response.IsSuccessStatusCode)
                    return body;
                PluginLog.LogWarning($"vMix '{mixer.Name}' refused '{path_and_query}': {(int)response.StatusCode} {body}");
                return null;
            }
        }

        private static async Task<MixerState> GetStateAsync(MixerConfig mixer)
        {
            var xml = await GetAsync(mixer, "/api/").ConfigureAwait(false);
            if (xml == null)
                return null;

            var root = XDocument.Parse(xml).Root;
            var active = (string)root?.Element("active");
            var input = root?.Element("inputs")?.Elements("input").FirstOrDefault(x => (string)x.Attribute("number") == active);
            return new MixerState
            {
                ActiveInputName = (string)input?.Attribute("title"),
                IsRecording = ParseBool((string)root?.Element("recording")),
                IsStreaming = ParseBool((string)root?.Element("streaming"))
            };
        }

        private static bool? ParseBool(string value)
        {
            return bool.TryParse(value, out var result) ? result : (bool?)null;
        }
    }
}
