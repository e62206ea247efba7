/*
 * Keeps a collection of setting items, and whenever one is updated it subscribes to
 * SET_VALUE:<name> events from that item's value server and sends a GET_VALUE:<name> request
 * there. When a SET_VALUE event arrives, EventSetValue finds the item with the same value name,
 * serializes the whole event to XML and writes it to the item's file. It then optionally launches
 * the item's program with the file name put into its arguments. The write blocks the caller and
 * makes up to three attempts, 200 ms apart.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using D3API.Common;
using D3API.Generic;
using Solrovan;
using Solrovan.Events;
using Solrovan.Sys;

namespace Solrovan.Plugins
{
    class DoValueXMLWriter
    {
        /// <summary>
        /// The constructor attaches UpdateItem to this collection's Update event, so each item it
        /// reports gets subscribed and queried.
        /// </summary>
        public volatile SettingItemCollection<SettingItem> Items = new SettingItemCollection<SettingItem>();
        /// <summary>
        /// Name placed in the Sender field of every GET_VALUE request.
        /// </summary>
        private string sender;
        private IEventServerConnection EventSubscription;

        public DoValueXMLWriter(string sender, IEventServerConnection event_subscription)
        {
            this.sender = sender;
            this.EventSubscription = event_subscription;
            Items.Update += UpdateItem;
        }
        /// <summary>
        /// UpdateItem
        /// </summary>
        public void UpdateItem(ISettingItem item)
        {
            SettingItem setting_item = (SettingItem)item;
            if (string.IsNullOrEmpty(setting_item.ValueName)) return;
            string type = $"SET_VALUE:{setting_item.ValueName}";
            // With a host in the parsed module id, the subscription names that host; otherwise the
            // overload without a host is used.
            if (!string.IsNullOrEmpty(setting_item.ValueServerAddressMID.Host))
                EventSubscription.Subscribe(type, setting_item.ValueServerAddressMID.Module, null, setting_item.ValueServerAddressMID.Host);
            else
                EventSubscription.Subscribe(type, setting_item.ValueServerAddressMID.Module, null);
            // After subscribing, a GET_VALUE request for the same name goes to the raw
            // ValueServerAddress string.
            IEvent ev = EventManager.CreateDigiEvent();
            ev.Type = $"GET_VALUE:{setting_item.ValueName}";
            ev.Receiver = setting_item.ValueServerAddress;
            ev.Sender = sender;
            EventManager.FireEvent(ev);
        }
        internal void Add(SettingItem item)
        {
            if (item == null) return;
            Items.Add(item);
        }

        internal void EventSetValue(IEvent incoming)
        {
            // The event type must split into exactly two parts, and the prefix is not checked. For
            // example "SET_VALUE:Temp" gives "Temp", while "SET_VALUE:a:b" has three parts and is
            // ignored.
            string[] cmd = incoming.Type.Split(':');
            if (cmd.Length != 2) return;
            string valueId = cmd[1];
            try
            {
                // Only the first item in Fixed with this exact name is used, and no match ends
                // quietly. A write failure that Do rethrows lands in the catch below and is
                // logged.
                var selected = Items.Fixed.Where(n => n.ValueName == valueId).FirstOrDefault();
                if (selected == null) return;
                Do(selected, incoming.SaveToXmlStr());
            }
            catch (Exception e)
            {
                DebugLog.DoDbgLog("MAIN", "DoValuesToXMLWriter", $"{e}", EVT_LOG_TYPE.ERR);
            }
        }

        private void Do(SettingItem item, string xml)
        {
            // application_path stays null when no ExecuteApp is set, which later skips the launch.
            // A null WorkPath counts as empty, so Path.Combine returns ExecuteApp alone.
            string application_path = default;
            if (!string.IsNullOrEmpty(item.ExecuteApp))
                application_path = Path.Combine((item.WorkPath ?? string.Empty), item.ExecuteApp);
            // Without a file name, neither the write nor the launch happens.
            if (string.IsNullOrEmpty(item.FileName)) return;
            try
            {
                // Blocks until the async write and its retries finish. After a final failure the
                // exception propagates and the program is not launched.
                Task.Run(() => TryWriteAsync(item, xml)).GetAwaiter().GetResult();
            }
            catch
            {
                throw;
            }
            if (application_path == null) return;
            try
            {
                // %FILE% is replaced by the quoted file name, so "-i %FILE%" with C:\a.xml becomes
                // -i "C:\a.xml". Launch errors are only logged.
                CmdShell.Run(application_path, (item.Arguments ?? string.Empty).Replace("%FILE%", $"\"{item.FileName}\""), true, false, item.WaitOption);
            }
            catch(Exception e)
            {
                DebugLog.DoDbgLog("MAIN", "DoValuesToXMLWriter", $"{e}", EVT_LOG_TYPE.ERR);
            }
        }
        private async Task TryWriteAsync(SettingItem item, string xml)
        {
            // An empty Codepage means UTF-8, and "ANSI" in any case maps to Encoding.Default. Any
            // other name goes to GetEncoding, which throws for unknown names before any attempt.
            System.Text.Encoding encoding = System.Text.Encoding.UTF8;
            if (!string.IsNullOrEmpty(item.Codepage))
            {
                if(string.Compare(item.Codepage,"ANSI", true) == 0)
                {
                    encoding = System.Text.Encoding.Default;
                }
                else
                {
                    encoding = System.Text.Encoding.GetEncoding(item.Codepage);
                }
            }

            for (int i = 0; i < 3; i++)
            {
                try
                {
                    // OpenOrCreate keeps the old content, so SetLength(0) truncates it before
                    // writing; FileShare.Read still lets readers open the file.
                    using (var fstr = new FileStream(item.FileName, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read))
                    {
                        fstr.SetLength(0);
                        using (var w = new StreamWriter(fstr, encoding))
                        {
                            await w.WriteLineAsync(xml).ConfigureAwait(false);
                            break;
                        }
                    }
                }
                catch (Exception e)
                {
                    // The third failure logs and rethrows; earlier failures fall through to the
                    // delay.
                    if (i == 2)
                    {
                        DebugLog.DoDbgLog("MAIN", "DoValuesToXMLWriter", $"File was not opened for write. Operation failed", EVT_LOG_TYPE.WARN);
                        throw e;
                    }
                    DebugLog.DoDbgLog("MAIN", "DoValuesToXMLWriter", $"File was not opened for write. Sleep 200ms", EVT_LOG_TYPE.WARN);

                }
                // Reached only after failed attempts one and two, because a success breaks out and
                // the third failure throws.
                await Task.Delay(200).ConfigureAwait(false);
            }
        }
    }
}
