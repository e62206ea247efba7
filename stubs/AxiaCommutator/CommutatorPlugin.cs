// Stand-in for the Axia commutator service (not in the tree), as far as 090's switching-plans
// editor needs it: a host plug-in that, once the host's main thread runs, sends its
// configuration (an event AXIA_COMM_CONFIG_CHANGED: the folder that keeps the switching plans,
// the commutator's outputs and inputs as nodes "output" and "input" with "id" and "name") to the
// end points its config names. It switches nothing.
//
// Config lines:
//   receiver <end point>                 (one line each)
//   PlanStoreFolder <folder>             (a relative folder is taken from the current one)
//   output <id> "<name>"
//   input <id> "<name>"
using System.Collections.Generic;
using System.IO;
using Solrovan;
using Solrovan.Events;
using Solrovan.Plugins;

namespace AxiaCommutator
{
    public class CommutatorPlugin : IBasePlugin, IConfigMember, IConfigPart
    {
        private readonly List<string> receivers = new List<string>();
        private readonly List<string[]> pins = new List<string[]>();
        private string name;
        private string planStoreFolder;

        public void SetSite(IPluginSite site)
        {
            name = site.UniqueId;
        }

        public void Shutdown()
        {
        }

        public bool ProcessConfig(string[] words)
        {
            switch (words[0])
            {
                case "receiver":
                    receivers.Add(words[1]);
                    return true;
                case "PlanStoreFolder":
                    planStoreFolder = Path.GetFullPath(words[1]);
                    return true;
                case "output":
                case "input":
                    pins.Add(words);
                    return words.Length == 3;
            }
            return false;
        }

        public void ConfigFinished()
        {
            SolrovanEnvironment.PluginManagerImpl.MainThreadContext.Post(_ => SendConfiguration(), null);
        }

        private void SendConfiguration()
        {
            foreach (var receiver in receivers)
            {
                var evt = EventManager.CreateDigiEvent();
                evt.Type = "AXIA_COMM_CONFIG_CHANGED";
                evt.Sender = name;
                evt.Receiver = receiver;
                evt.SetValue("PlanStoreFolder", planStoreFolder);
                foreach (var pin in pins)
                {
                    var node = evt.CreateNode(pin[0], "");
                    node.SetValue("id", pin[1]);
                    node.SetValue("name", pin[2]);
                }
                EventManager.FireEvent(evt);
            }
        }
    }
}
