/*
 * Holds the remote control's layout options and its address, shortcut and clip action managers,
 * and persists them under one user-scope settings node. The constructor gathers the video devices
 * of every schedule folder. Load reads the stored values, adds default and per-device shortcuts,
 * and prunes leftover device shortcuts. Save writes everything back into the same node.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Windows.Forms;

using Solrovan.AirSchedule;
using Solrovan.ManCamSystem.Objects;
using Solrovan.ManCamSystem.Properties;
using Solrovan.Plugins;

namespace Solrovan.ManCamSystem.RemoteControl
{
    public class RemoteControlManagerSettings
    {
        private int maxButtonsCount;
        private bool useAutomaticView = true;
        private bool clipControlView;

        private ModuleAddressManager addressManager = new ModuleAddressManager();
        private ShutcutsManager shutcutsManager = new ShutcutsManager();
        private MovieActionManager actionManager = new MovieActionManager();
        /// <summary>
        /// Filled once in the constructor and used by Load to build one selection shortcut per
        /// device and one titration shortcut per non-player device.
        /// </summary>
        private List<VideoDevice> shortCutDevices = new List<VideoDevice>();

        private IValueContainer settingsContainer;

        private static readonly string rootNodeName = "RemoteControlManagerSettings";

        public RemoteControlManagerSettings(IPluginSitePersist environment)
        {
            settingsContainer = environment.GetSettingsNode(SettingsScope.User);

            foreach (IScheduleFolder folder in ScheduleManager.GetScheduleFolders(true))
            {
                Schedule schedule = new Schedule(folder);
                shortCutDevices.AddRange(schedule.VideoDevices);
            }
        }

        public ModuleAddressManager ModuleAddressManager
        {
            get { return addressManager; }
            set { addressManager = value; }
        }

        public ShutcutsManager ShutcutsManager
        {
            get { return shutcutsManager; }
            set { shutcutsManager = value; }
        }

        public MovieActionManager MovieActionManager
        {
            get { return actionManager; }
            set { actionManager = value; }
        }

        public int MaxButtonsCount
        {
            get
            {
                // A stored 0 or a negative count reads as 4, so Save never writes a value below 1.
                return (maxButtonsCount <= 0) ? 4 : maxButtonsCount;
            }

            set
            {
                maxButtonsCount = value;
            }
        }

        public bool UseAutomaticView
        {
            get { return useAutomaticView; }
            set { useAutomaticView = value; }
        }

        public bool ClipControlView
        {
            get { return clipControlView; }
            set { clipControlView = value; }
        }

        public void Load(IRemoteControl remoteControl)
        {
            // When no node exists, the layout fields keep their defaults (count 4, automatic view
            // on, clip control view off), and the shortcut and action managers are still loaded
            // with a null container.
            IValueContainer rootContainer = settingsContainer.FindNode(rootNodeName);
            if (rootContainer != null)
            {
                object value = rootContainer.GetValue("Layout\\MaxButtonsCount");
                if (value != null)
                {
                    MaxButtonsCount = Convert.ToInt32(value);
                }

                value = rootContainer.GetValue("Layout\\UseAutomaticView");
                if (value != null)
                {
                    // Flags are stored as integers, and any nonzero number reads as true, which
                    // matches the 0 or 1 written by Save.
                    UseAutomaticView = Convert.ToBoolean(Convert.ToInt32(value));
                }

                value = rootContainer.GetValue("Layout\\ClipControlView");
                if (value != null)
                {
                    ClipControlView = Convert.ToBoolean(Convert.ToInt32(value));
                }

                addressManager.Load(rootContainer);
            }

            // This module is registered on every Load call, after any stored addresses have been
            // read.
            addressManager.AddModule("VisualRadioPlugin", ModuleAddressType.SolrovanEvt);
            // Saved shortcuts load first, then the defaults and device shortcuts are added on top
            // of them. Stale device entries are removed last, once the new set is in place.
            shutcutsManager.Load(remoteControl, rootContainer);

            // Default shortcuts
            IDefaultShortcut remoteControlShortcuts = new DefaultRemoteControlShortcut(remoteControl);
            foreach (MCSShortcut shortcut in remoteControlShortcuts.Shortcuts)
            {
                shutcutsManager.Add(shortcut);
            }

            // Suffixes count from 1 in the order of shortCutDevices, so a device's name depends on
            // its position: with three devices the names are Device_1 to Device_3, and the counter
            // ends at 4.
            int startDeviceShotcutNameIndexPostfix = 1;

            foreach (VideoDevice device in shortCutDevices)
            {
                string shortshutNamePrefix = string.Format("Device_{0}", startDeviceShotcutNameIndexPostfix);
                string title = string.Format("{0} \"{1}\" {2} {3}:{4}", Resources.Str_SelectDevice, device.Name, Resources.Str_For, Resources.Str_Schedule, device.ScheduleName);
                MCSShortcut shortcut = new MCSShortcut(remoteControl, MCSShortcutType.Device, shortshutNamePrefix, title, device.Name);
                shutcutsManager.Add(shortcut);

                startDeviceShotcutNameIndexPostfix++;
            }

            // The counter now points one past the last device shortcut created, which is where
            // pruning begins.
            ClearOldShutcuts("Device", startDeviceShotcutNameIndexPostfix);

            startDeviceShotcutNameIndexPostfix = 1;
            // The counter restarts and only advances for non-player devices, so a player device
            // between two others yields TitrationDevice_1 and TitrationDevice_2.
            foreach (VideoDevice device in shortCutDevices)
            {
                // VideoPlayer устройство оставим без кнопок титрования
                if (device.DeviceType != VideoDeviceType.Player)
                {
                    string shortshutNamePrefix = string.Format("TitrationDevice_{0}", startDeviceShotcutNameIndexPostfix);
                    string title = string.Format("{0} \"{1}\" {2} {3}:{4}", Resources.Str_TitrateDevice, device.Name, Resources.Str_For, Resources.Str_Schedule, device.ScheduleName);
                    MCSShortcut shortcut = new MCSShortcut(remoteControl, MCSShortcutType.Device, shortshutNamePrefix, title, device.Name);
                    shutcutsManager.Add(shortcut);

                    startDeviceShotcutNameIndexPostfix++;
                }
            }

            ClearOldShutcuts("TitrationDevice", startDeviceShotcutNameIndexPostfix);

            actionManager.Load(rootContainer);
        }

        // Перебираем и удаляем устаревшие сошктаки. Так может быть, что существовали 3 устройства, для которых где-то в параметрах
        // прописан был шотткат Device_1 .. Device_3. В представленном выше цикле заполняем до тех пор, пока есть устройства.
        // Но шоткат Device_4 остаётся в памяти, а его создание не предусмотрено. Сдесь ложим в память дефолтные шотткаты,
        // а потом совершаем проверку и удаление устаревших.
        private void ClearOldShutcuts(string baseName, int startNamePostfixIndex)
        {
            // Removes shortcuts named baseName_N for N counting up from startNamePostfixIndex, and
            // stops at the first missing name. With two devices and stored Device_3, Device_4 and
            // Device_6, it removes Device_3 and Device_4 but leaves Device_6.
            MCSShortcut shortcut = null;

            while (true)
            {
                shortcut = shutcutsManager.Find(string.Format("{0}_{1}", baseName, startNamePostfixIndex++));
                if (shortcut == null)
                {
                    break;
                }

                shutcutsManager.Remove(shortcut);
            }
        }

        public void Save()
        {
            // The root node is created on the first save so that Load finds it next time.
            IValueContainer rootContainer = settingsContainer.FindNode(rootNodeName);
            if (rootContainer == null)
            {
                rootContainer = settingsContainer.CreateNode(rootNodeName, rootNodeName);
            }

            // Writing through the getters stores 4 instead of a nonpositive count, and stores the
            // booleans as 0 or 1.
            rootContainer.SetValue("Layout\\MaxButtonsCount", MaxButtonsCount);
            rootContainer.SetValue("Layout\\UseAutomaticView", Convert.ToInt32(UseAutomaticView));
            rootContainer.SetValue("Layout\\ClipControlView", Convert.ToInt32(ClipControlView));

            addressManager.Save(rootContainer);
            shutcutsManager.Save(rootContainer);
            actionManager.Save(rootContainer);
        }
    }
}
