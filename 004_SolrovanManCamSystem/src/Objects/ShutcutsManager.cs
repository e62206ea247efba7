/*
 * Keeps shortcuts unique by name and persists them through an IValueContainer. Add merges a
 * duplicate name into the existing entry, and Find and Remove match on ShortCutName. Load appends
 * shortcuts built from stored names, object names and types, with empty descriptions that a later
 * Add of the same name can fill in. The default class builds five fixed shortcuts for the remote
 * control.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Solrovan.ManCamSystem;
using Solrovan.Actions;


namespace Solrovan.ManCamSystem.Objects
{
    public class ShutcutsManager
    {
        string rootNodeName = "ShutcutsSettings";
        string shutcutNodeName = "ShutcutNode";

        List<MCSShortcut> shortcuts = new List<MCSShortcut>();

        public ShutcutsManager()
        {
        }

        public List<MCSShortcut> Shortcuts
        {
            get { return shortcuts; }
            set { shortcuts = value; }
        }

        public void Add(MCSShortcut shortcut)
        {
            // A duplicate name never adds a second entry. It only supplies the description when
            // the existing one is empty, and keeps the existing type and object name.
            MCSShortcut objMaster = Find(shortcut.ShortCutName);
            if (objMaster != null)
            {
                if (string.IsNullOrEmpty(objMaster.ShortCutDescription))
                {
                    objMaster.ShortCutDescription = shortcut.ShortCutDescription;

                }
                return;
            }
            
            this.shortcuts.Add(shortcut);
        }

        public MCSShortcut Find(string shortcutName)
        {
            // Returns the first entry with an equal name, or null when none matches.
            return shortcuts.Find(delegate(MCSShortcut item)
            {
                return shortcutName == item.ShortCutName;
            });
        }

        public void Remove(MCSShortcut shortcut)
        {
            // Every entry with the same name is removed, not just the given instance.
            shortcuts.RemoveAll(delegate(MCSShortcut item)
                    {
                        return shortcut.ShortCutName == item.ShortCutName;
                    });
        }

        public void Remove(string shortcutName)
        {
            shortcuts.RemoveAll(delegate(MCSShortcut item)
                    {
                        return shortcutName == item.ShortCutName;
                    });
        }

        public void Load(IRemoteControl remoteControl, IValueContainer container)
        {
            if (container == null)
            {
                return;
            }

            int ShortcutsCount = Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}", rootNodeName, "ShortcutsCount")));

            for (int i = 0; i < ShortcutsCount; i++)
            {
                string shortcutItemNodeName = string.Format("{0}_{1}", shutcutNodeName, i);
                string name = Convert.ToString(container.GetValue(string.Format("{0}\\{1}\\{2}", rootNodeName, shortcutItemNodeName, "Name")));
                // An entry with an empty or missing name is skipped, but its index is still used
                // up, so later entries keep their node names.
                if (!string.IsNullOrEmpty(name))
                {
                    string objectName = Convert.ToString(container.GetValue(string.Format("{0}\\{1}\\{2}", rootNodeName, shortcutItemNodeName, "ObjectName")));
                    MCSShortcutType shortcutType = (MCSShortcutType)Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}\\{2}", rootNodeName, shortcutItemNodeName, "ShortcutType")));
                    // Loaded shortcuts are not merged through Add, so a name stored twice yields
                    // two entries.
                    shortcuts.Add(new MCSShortcut(remoteControl, shortcutType, name, "", objectName));
                }
            }
        }

        public void Save(IValueContainer container)
        {
            if (container == null)
            {
                return;
            }

            // Indices are written from 0 with no gaps, and the type is stored as an integer and
            // cast back to the enum on load.
            container.SetValue(string.Format("{0}\\{1}", rootNodeName, "ShortcutsCount"), shortcuts.Count);

            int i = 0;
            foreach (MCSShortcut shortcut in shortcuts)
            {
                string shortcutItemNodeName = string.Format("{0}_{1}", shutcutNodeName, i++);

                container.SetValue(string.Format("{0}\\{1}\\{2}", rootNodeName, shortcutItemNodeName, "Name"), shortcut.ShortCutName);
                container.SetValue(string.Format("{0}\\{1}\\{2}", rootNodeName, shortcutItemNodeName, "ObjectName"), shortcut.ObjectName);
                container.SetValue(string.Format("{0}\\{1}\\{2}", rootNodeName, shortcutItemNodeName, "ShortcutType"), Convert.ToInt32(shortcut.ShortcutType));
            }
        }
    }

    public class DefaultRemoteControlShortcut : IDefaultShortcut
    {
        public const string AutomaticMode = "AutomaticMode";
        public const string ManualMode = "ManualMode";
        public const string RemoteOn = "RemoteOn";
        public const string RemoteOff = "RemoteOff";
        public const string PlayActiveCameraTitration = "PlayActiveCameraTitration";

        List<MCSShortcut> shortcuts = new List<MCSShortcut>();

        public DefaultRemoteControlShortcut(IRemoteControl remoteControl)
        {
            // Each default gets a fixed name and a localised description, with its type left at
            // the enum default and its object name null.
            MCSShortcut[] shortcutsArray = new MCSShortcut[] { new MCSShortcut(remoteControl, AutomaticMode, Properties.Resources.Str_AutomaticMode),
                                                               new MCSShortcut(remoteControl, ManualMode, Properties.Resources.Str_ManualMode),
                                                               new MCSShortcut(remoteControl, RemoteOn, Properties.Resources.Str_RemoteOn),
                                                               new MCSShortcut(remoteControl, RemoteOff, Properties.Resources.Str_RemoteOff),
                                                               new MCSShortcut(remoteControl, PlayActiveCameraTitration, Properties.Resources.Str_PlayActiveCameraTitration)
                                                             };
            shortcuts.AddRange(shortcutsArray.ToArray<MCSShortcut>());
        }

        public List<MCSShortcut> Shortcuts
        {
            get { return shortcuts; }
        }

        /// <summary>
        /// Returns the first exact name match, or null.
        /// </summary>
        public MCSShortcut Get(string shurtCutName)
        {
            foreach (MCSShortcut shortcut in shortcuts)
            {
                if (shortcut.ShortCutName == shurtCutName)
                {
                    return shortcut;
                }
            }
            return null;
        }
    }
}
