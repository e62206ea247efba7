// Stand-in for the routing matrix server (the Axia/Synapse matrix that 019's MatrixControlProtocol
// talks to over the host event bus, not in the tree). A host plug-in with an event end point that
// answers "matrix_request" events: status and pin configuration from its config lines, routing
// (set_connect, presets, macros), output protection, prelisten, stored values (layouts, filters,
// indicator settings), schedule templates and modifiers, and meter subscriptions, kept in memory.
// Changes are announced with "matrix_notify" events; subscribed meters get "MTR" events with
// made-up levels.
//
// The schedule of a day: the actions of its active Base template (the one with the latest start
// date not after the day) and of every active Merged template, when the day is within the
// template's dates and on one of its week days (none given: every day), each at the day plus the
// action's start time. A modifier of one such action on its day moves it or gives it another
// action; a modifier without an action leaves it out (Deleted). Each action is carried out when its
// time comes and its result is kept; "matrix_schedule_changed" then sends the schedule of the last
// interval asked for.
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
        private readonly Dictionary<string, IValueContainer> templates = new Dictionary<string, IValueContainer>();
        private readonly Dictionary<string, IValueContainer> modifiers = new Dictionary<string, IValueContainer>();
        private readonly Dictionary<string, int> results = new Dictionary<string, int>();
        private static readonly long FileTimeStart = new DateTime(1601, 1, 1).Ticks;
        private DateTime scheduleFrom, scheduleTo, lastRun = DateTime.Now;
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
            bool scheduleChanged = false;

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
                case "get_templates":
                    Copy(templates.Values, reply);
                    break;
                case "create_template":
                case "update_template":
                    notify = Store(request, "template", templates);
                    scheduleChanged = true;
                    break;
                case "remove_templates":
                    notify = Remove(request, "template", templates);
                    scheduleChanged = true;
                    break;
                case "create_schedule_modifier":
                case "update_schedule_modifier":
                    Store(request, "schedule_modifier", modifiers);
                    scheduleChanged = true;
                    break;
                case "remove_schedule_modifier":
                    Remove(request, "schedule_modifier", modifiers);
                    scheduleChanged = true;
                    break;
                case "get_schedule":
                    var interval = Children(request, "schedule_interval").Single();
                    scheduleFrom = FromFileTime(interval.GetValue("StartTime"));
                    scheduleTo = FromFileTime(interval.GetValue("EndTime"));
                    WriteSchedule(reply);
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
            if (scheduleChanged)
                EventManager.FireEvent(ScheduleChanged());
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

        private bool ExecutePreset(string id)
        {
            IValueContainer preset;
            if (!presets.TryGetValue(id, out preset))
                return false;
            foreach (IValueContainer commutation in Children(preset, "commutation"))
                Connect(Text(commutation, "OutputPinId"), Text(commutation, "InputPinId"), Convert.ToInt32(commutation.GetValue("Action")));
            return true;
        }

        private static DateTime FromFileTime(object ticks)
        {
            return new DateTime(Convert.ToInt64(ticks) + FileTimeStart);
        }

        /// <summary>
        /// The items of the schedule between two times: (item node, action node) pairs; the item
        /// node holds all but the action.
        /// </summary>
        private List<KeyValuePair<IValueContainer, IValueContainer>> Schedule(DateTime from, DateTime to)
        {
            var items = new List<KeyValuePair<IValueContainer, IValueContainer>>();
            for (var day = from.Date; day < to; day = day.AddDays(1))
            {
                var active = templates.Values.Where(t => Convert.ToBoolean(t.GetValue("IsActive"))
                    && FromFileTime(t.GetValue("StartDate")) <= day
                    && (Convert.ToInt64(t.GetValue("EndDate")) == 0 || FromFileTime(t.GetValue("EndDate")) >= day)
                    && (Convert.ToInt32(t.GetValue("WeekDays")) == 0 || (Convert.ToInt32(t.GetValue("WeekDays")) & (1 << ((int)day.DayOfWeek + 6) % 7)) != 0)).ToList();
                var base_template = active.Where(t => Convert.ToInt32(t.GetValue("TemplateType")) == 0).OrderBy(t => Convert.ToInt64(t.GetValue("StartDate"))).LastOrDefault();
                foreach (var template in active.Where(t => t == base_template || Convert.ToInt32(t.GetValue("TemplateType")) != 0))
                    foreach (IValueContainer template_action in Children(template, "action"))
                    {
                        var action = template_action;
                        var item = EventManager.CreateDigiEvent();
                        item.SetValue("Id", string.Format("{0}/{1}/{2:yyyyMMdd}", Text(template, "Id"), Text(action, "Id"), day));
                        item.SetValue("UserName", Text(template, "UserName"));
                        item.SetValue("Description", Text(action, "Description"));
                        item.SetValue("TemplateId", Text(template, "Id"));
                        item.SetValue("TemplateActionId", Text(action, "Id"));
                        var time = day.AddTicks(Convert.ToInt64(action.GetValue("StartTime")));
                        var modifier = modifiers.Values.FirstOrDefault(m => Text(m, "TemplateId") == Text(template, "Id")
                            && Text(m, "TemplateActionId") == Text(action, "Id") && FromFileTime(m.GetValue("StartTime")).Date == day);
                        if (modifier != null)
                        {
                            time = FromFileTime(modifier.GetValue("StartTime"));
                            action = Children(modifier, "action").FirstOrDefault();
                            item.SetValue("ModifierId", Text(modifier, "Id"));
                            item.SetValue("ExecType", 1);
                            item.SetValue("Deleted", action == null);
                        }
                        if (time < from || time >= to)
                            continue;
                        item.SetValue("StartTime", time.Ticks - FileTimeStart);
                        int result;
                        item.SetValue("ExecResult", results.TryGetValue(Text(item, "Id"), out result) ? result : 0);
                        items.Add(new KeyValuePair<IValueContainer, IValueContainer>(item, action));
                    }
            }
            return items;
        }

        private void WriteSchedule(IValueContainer evt)
        {
            evt.SetValue("TimeFrom", scheduleFrom.Ticks - FileTimeStart);
            evt.SetValue("TimeTo", scheduleTo.Ticks - FileTimeStart);
            foreach (var item in Schedule(scheduleFrom, scheduleTo))
            {
                var node = evt.CreateNode("schedule_item", "");
                ValueContainerHelper.CopyContainer(item.Key, node);
                if (item.Value != null)
                    ValueContainerHelper.CopyContainer(item.Value, node.CreateNode("action", ""));
            }
        }

        private IEvent ScheduleChanged()
        {
            var notify = NewEvent("matrix_notify", null);
            notify.SetValue("cmd_id", "matrix_schedule_changed");
            WriteSchedule(notify);
            return notify;
        }

        /// <summary>
        /// Carries out the schedule's actions whose time came since the last run: 1 succeeded, 2
        /// failed (no such preset, macro or output).
        /// </summary>
        private void RunSchedule()
        {
            var now = DateTime.Now;
            var due = Schedule(lastRun, now).Where(item => item.Value != null).ToList();
            lastRun = now;
            foreach (var item in due)
            {
                bool done = false;
                IValueContainer macro;
                var commutation = Children(item.Value, "commutation_action").FirstOrDefault();
                var preset_action = Children(item.Value, "preset_action").FirstOrDefault();
                var macro_action = Children(item.Value, "macros_action").FirstOrDefault();
                if (commutation != null)
                {
                    done = Find(Text(commutation, "OutputPinId")) != null;
                    Connect(Text(commutation, "OutputPinId"), Text(commutation, "InputPinId"), Convert.ToInt32(commutation.GetValue("Action")));
                }
                else if (preset_action != null)
                    done = ExecutePreset(Text(preset_action, "PresetId"));
                else if (macro_action != null && macros.TryGetValue(Text(macro_action, "MacrosId"), out macro))
                {
                    done = true;
                    foreach (IValueContainer preset in Children(macro, "preset"))
                        ExecutePreset(Text(preset, "Id"));
                }
                results[Text(item.Key, "Id")] = done ? 1 : 2;
            }
            if (due.Count == 0)
                return;
            EventManager.FireEvent(ConfigChanged());
            if (scheduleTo > scheduleFrom)
                EventManager.FireEvent(ScheduleChanged());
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
                RunSchedule();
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
