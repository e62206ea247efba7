// Stand-in for the routing matrix server (the Axia/Synapse matrix that 019's MatrixControlProtocol
// talks to over the host event bus, not in the tree). A host plug-in with an event end point that
// answers "matrix_request" events: status and pin configuration from its config lines, routing
// (set_connect, presets, macros), output protection, prelisten, stored values (layouts, filters,
// indicator settings) and meter subscriptions, kept in memory. Changes are announced with
// "matrix_notify" events; subscribed meters get "MTR" events with made-up levels.
//
// Config lines:
//   name <end point name>                       (default: the plug-in's unique id)
//   type Axia|Synapse
//   pin <id> input|output "<name>" [protected] [pfl]
//   route <output id> <input id>
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Solrovan;
using Solrovan.Events;
using Solrovan.Plugins;

namespace MatrixServer
{
    public class MatrixServerPlugin : IBasePlugin, IConfigMember, IConfigPart, IEventEndPoint
    {
        private readonly object sync = new object();
        private readonly List<MatrixServerPin> pins = new List<MatrixServerPin>();
        private readonly Dictionary<string, IValueContainer> presets = new Dictionary<string, IValueContainer>();
        private readonly Dictionary<string, IValueContainer> macros = new Dictionary<string, IValueContainer>();
        private readonly Dictionary<string, IValueContainer> values = new Dictionary<string, IValueContainer>();
        private readonly Dictionary<string, string> pfl = new Dictionary<string, string>();
        private readonly Dictionary<string, HashSet<string>> meterSubscribers = new Dictionary<string, HashSet<string>>();
        private IValueContainer settings;
        private string matrixType = "Axia";
        private IEventServerConnection connection;
        private Timer meterTimer;
        private double phase;

        public string Name { get; private set; }

        public void SetSite(IPluginSite site)
        {
            Name = site.UniqueId;
        }

        public bool ProcessConfig(string[] words)
        {
            switch (words[0])
            {
                case "name":
                    Name = words[1];
                    return true;
                case "type":
                    matrixType = words[1];
                    return true;
                case "pin":
                    if (words.Length < 4)
                        return false;
                    var pin = new MatrixServerPin
                    {
                        Id = words[1],
                        Type = words[2] == "output" ? MatrixServerPin.TypeOutput : MatrixServerPin.TypeInput,
                        UserName = words[3],
                    };
                    if (words.Contains("protected"))
                        pin.StateFlags |= MatrixServerPin.StateProtected;
                    if (words.Contains("pfl"))
                        pin.DefCaps |= MatrixServerPin.CapsCuePin;
                    pins.Add(pin);
                    return true;
                case "route":
                    var output = Find(words[1]);
                    if (output == null)
                        return false;
                    output.Mixes.Add(words[2]);
                    return true;
            }
            return false;
        }

        public void ConfigFinished()
        {
            connection = EventManager.Connect(this, "MatrixServer_" + Name);
            meterTimer = new Timer(_ => SendMeters(), null, 200, 200);
        }

        public void Shutdown()
        {
            if (meterTimer != null)
                meterTimer.Dispose();
            if (connection != null)
                connection.Disconnect();
            connection = null;
        }

        public string EventEndPointName
        {
            get { return Name; }
        }

        public bool OnAcceptEvent(IEvent evt)
        {
            return true;
        }

        public IEvent OnEvent(IEvent evt)
        {
            if (evt.Type != "matrix_request")
                return null;
            lock (sync)
                Handle(evt);
            return null;
        }

        private MatrixServerPin Find(string id)
        {
            return pins.FirstOrDefault(p => p.Id == id);
        }

        private static string Text(IValueContainer node, string name)
        {
            return Convert.ToString(node.GetValue(name));
        }

        private IEvent NewEvent(string type, string receiver)
        {
            var evt = EventManager.CreateDigiEvent();
            evt.Type = type;
            evt.Sender = Name;
            evt.Receiver = receiver;
            return evt;
        }

        private void Handle(IEvent request)
        {
            string cmd = Text(request, "cmd_id");
            var reply = NewEvent("matrix_reply", request.Sender);
            reply.SetValue("cmd_id", cmd);
            reply.SetValue("req_id", Text(request, "req_id"));
            reply.SetValue("res", "ok");
            IEvent notify = null;

            switch (cmd)
            {
                case "get_status":
                    WriteStatus(reply);
                    break;
                case "get_config":
                    WriteConfig(reply);
                    break;
                case "set_connect":
                    foreach (IValueContainer args in request.Cast<IValueContainer>().Where(n => n.ContainerName == "mix_args").ToList())
                        Connect(Text(args, "OutputPinId"), Text(args, "InputPinId"), Convert.ToInt32(args.GetValue("Action")));
                    notify = ConfigChanged();
                    break;
                case "set_pin_state":
                    foreach (IValueContainer args in request.Cast<IValueContainer>().Where(n => n.ContainerName == "state_args").ToList())
                    {
                        var pin = Find(Text(args, "Id"));
                        int mask = Convert.ToInt32(args.GetValue("ActionMask"));
                        if (pin == null)
                            continue;
                        if ((mask & 0x0800) != 0)
                            pin.StateFlags |= MatrixServerPin.StateProtected;
                        if ((mask & 0x1000) != 0)
                            pin.StateFlags &= ~MatrixServerPin.StateProtected;
                    }
                    notify = ConfigChanged();
                    break;
                case "get_presets_list":
                    Copy(presets.Values, reply);
                    break;
                case "get_macros_list":
                    Copy(macros.Values, reply);
                    break;
                case "create_preset":
                case "update_preset":
                    notify = Store(request, "preset", presets);
                    break;
                case "remove_presets":
                    notify = Remove(request, "preset", presets);
                    break;
                case "create_macro":
                case "update_macro":
                    notify = Store(request, "macro", macros);
                    break;
                case "remove_macros":
                    notify = Remove(request, "macro", macros);
                    break;
                case "exec_preset":
                    foreach (IValueContainer node in Children(request, "preset"))
                        ExecutePreset(Text(node, "Id"));
                    notify = ConfigChanged();
                    break;
                case "exec_macro":
                    foreach (IValueContainer node in Children(request, "macro"))
                    {
                        IValueContainer macro;
                        if (macros.TryGetValue(Text(node, "Id"), out macro))
                            foreach (IValueContainer preset in Children(macro, "preset"))
                                ExecutePreset(Text(preset, "Id"));
                    }
                    notify = ConfigChanged();
                    break;
                case "list_values":
                    string location = Text(request, "Id") + "\\";
                    Copy(values.Where(v => v.Key.StartsWith(location)).Select(v => v.Value), reply);
                    break;
                case "set_value":
                    notify = Store(request, "value", values);
                    break;
                case "remove_value":
                    notify = Remove(request, "value", values);
                    break;
                case "set_pfl":
                    notify = NewEvent("matrix_notify", null);
                    notify.SetValue("cmd_id", "pfl_changed");
                    foreach (IValueContainer node in Children(request, "pfl"))
                    {
                        string dst = Text(node, "DstPinId");
                        pfl[dst] = Text(node, "SrcPinId");
                        var changed = notify.CreateNode("pfl", "");
                        changed.SetValue("Id", dst);
                        changed.SetValue("DstPinId", dst);
                        changed.SetValue("SrcPinId", pfl[dst]);
                    }
                    break;
                case "get_settings":
                    if (settings != null)
                    {
                        Copy(settings.Cast<IValueContainer>(), reply);
                        foreach (IValue value in settings.Values)
                            if (value.Name != "cmd_id" && value.Name != "req_id")
                                reply.SetValue(value.Name, value.Value);
                    }
                    break;
                case "set_settings":
                    settings = request;
                    break;
                case "subscribe_meters":
                    meterSubscribers[request.Sender] = new HashSet<string>(Children(request, "pin").Select(n => Text(n, "Id")));
                    break;
            }

            EventManager.FireEvent(reply);
            if (notify != null)
                EventManager.FireEvent(notify);
        }

        private static List<IValueContainer> Children(IValueContainer node, string name)
        {
            return node.Cast<IValueContainer>().Where(n => n.ContainerName == name).ToList();
        }

        private static void Copy(IEnumerable<IValueContainer> nodes, IValueContainer target)
        {
            foreach (var node in nodes)
                ValueContainerHelper.CopyContainer(node, target.CreateNode(node.ContainerName, ""));
        }

        /// <summary>
        /// Keeps each node of the request by its Id and announces it.
        /// </summary>
        private IEvent Store(IEvent request, string name, Dictionary<string, IValueContainer> store)
        {
            var notify = NewEvent("matrix_notify", null);
            notify.SetValue("cmd_id", "matrix_data_changed");
            foreach (IValueContainer node in Children(request, name))
            {
                store[Text(node, "Id")] = node;
                ValueContainerHelper.CopyContainer(node, notify.CreateNode(name, ""));
            }
            return notify;
        }

        /// <summary>
        /// Forgets each node of the request by its Id and announces it as deleted.
        /// </summary>
        private IEvent Remove(IEvent request, string name, Dictionary<string, IValueContainer> store)
        {
            var notify = NewEvent("matrix_notify", null);
            notify.SetValue("cmd_id", "matrix_data_changed");
            foreach (IValueContainer node in Children(request, name))
            {
                string id = Text(node, "Id");
                store.Remove(id);
                var deleted = notify.CreateNode(name, "");
                deleted.SetValue("Id", id);
                deleted.SetValue("Deleted", true);
            }
            return notify;
        }

        private void ExecutePreset(string id)
        {
            IValueContainer preset;
            if (!presets.TryGetValue(id, out preset))
                return;
            foreach (IValueContainer commutation in Children(preset, "commutation"))
                Connect(Text(commutation, "OutputPinId"), Text(commutation, "InputPinId"), Convert.ToInt32(commutation.GetValue("Action")));
        }

        /// <summary>
        /// Action numbers of MatrixTypes.MixAction: 0 replace, 1 set, 2 add, 3 delete.
        /// </summary>
        private void Connect(string outputId, string inputId, int action)
        {
            var output = Find(outputId);
            if (output == null)
                return;
            switch (action)
            {
                case 2:
                    if (!output.Mixes.Contains(inputId))
                        output.Mixes.Add(inputId);
                    break;
                case 3:
                    if (string.IsNullOrEmpty(inputId))
                        output.Mixes.Clear();
                    else
                        output.Mixes.Remove(inputId);
                    break;
                default:
                    output.Mixes.Clear();
                    if (Find(inputId) != null)
                        output.Mixes.Add(inputId);
                    break;
            }
        }

        private void WriteStatus(IValueContainer evt)
        {
            evt.SetValue("Status", 1);
            evt.SetValue("MatrixType", matrixType);
        }

        private void WriteConfig(IValueContainer evt)
        {
            WriteStatus(evt);
            foreach (var pin in pins)
            {
                var node = evt.CreateNode("pin", "");
                node.SetValue("Id", pin.Id);
                node.SetValue("UserName", pin.UserName);
                node.SetValue("Type", pin.Type);
                node.SetValue("NumChannels", 2);
                node.SetValue("DefCapsFlags", pin.DefCaps);
                node.SetValue("StateFlags", pin.StateFlags);
                node.SetValue("OperationState", MatrixServerPin.OpStateOnline);
                // An output lists the inputs it gets, an input the outputs it feeds.
                var crossed = pin.Type == MatrixServerPin.TypeOutput ? pin.Mixes
                    : pins.Where(p => p.Mixes.Contains(pin.Id)).Select(p => p.Id).ToList();
                foreach (var id in crossed)
                    node.CreateNode("mix", "").SetValue("AudioCrossId", id);
            }
        }

        private IEvent ConfigChanged()
        {
            var notify = NewEvent("matrix_notify", null);
            notify.SetValue("cmd_id", "matrix_changed");
            WriteConfig(notify);
            return notify;
        }

        private void SendMeters()
        {
            List<KeyValuePair<string, HashSet<string>>> subscribers;
            lock (sync)
            {
                subscribers = meterSubscribers.ToList();
                phase += 0.3;
            }
            foreach (var subscriber in subscribers)
            {
                var evt = NewEvent("MTR", subscriber.Key);
                foreach (var id in subscriber.Value)
                {
                    var node = evt.CreateNode("meter", "");
                    node.SetValue("Id", id);
                    node.SetValue("l", -20 + 8 * Math.Sin(phase));
                    node.SetValue("r", -20 + 8 * Math.Cos(phase));
                }
                EventManager.FireEvent(evt);
            }
        }
    }
}
