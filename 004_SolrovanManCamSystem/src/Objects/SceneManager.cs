/*
 * Holds the list of scenes and loads or saves them through a value container. The count lives
 * under "DeviceMapList\PresetCount", and each scene is a child node named Rule_0, Rule_1 and so
 * on. The Sync methods pass a refreshed list of devices, detectors or physical devices to every
 * scene. The active-state methods set the Active flag that GetActiveScene reads.
 */
using System;
using System.Collections.Generic;

using Solrovan.ManCamSystem.Objects.Driver;

namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// Preset manager
    /// </summary>
    public class SceneManager
    {
        private string rootNodeName = "DeviceMapList";
        private string presetNodeName = "Rule";
        private List<ISceneItem> sceneItems = new List<ISceneItem>();

        public SceneManager()
        {
        }

        #region Properties

        public List<ISceneItem> SceneItems
        {
            get { return sceneItems; }
            set { sceneItems = value; }
        }

        #endregion

        public ISceneItem GetActiveScene()
        {
            // Returns the first active scene in list order, or null. Nothing here prevents several
            // scenes from being active at once.
            return sceneItems.Find(item => item.Active);
        }

        public bool SceneExists(string presetId)
        {
            return this.sceneItems.Exists(item => item.Id == presetId);
        }

        public ISceneItem FindScene(string presetId)
        {
            return this.sceneItems.Find(item => item.Id == presetId);
        }

        public ISceneItem FindSceneByName(string presetName)
        {
            return this.sceneItems.Find(item => item.Name == presetName);
        }

        public void AddScene(ISceneItem item)
        {
            this.sceneItems.Add(item);
        }

        public void DeleteScene(ISceneItem item)
        {
            this.sceneItems.Remove(item);
        }

        /// <summary>
        /// Loads presets
        /// </summary>
        /// <param name="container"></param>
        public void Load(IValueContainer container)
        {
            if (container == null)
            {
                return;
            }

            //load the number of presets
            int count = Convert.ToInt32(container.GetValue(string.Format("{0}\\PresetCount", rootNodeName)));

            // Each scene is read from a Rule_i child node of the container itself, not from under
            // DeviceMapList. A missing node gives null, which SceneItem.LoadSettings accepts by
            // returning early, so an empty scene is still added.
            for (int i = 0; i < count; i++)
            {
                // Loaded scenes are appended to the current list, which is not cleared first.
                ISceneItem item = new SceneItem();

                string presetKey = string.Format("{0}_{1}", presetNodeName, i);
                IValueContainer presetContainer = container.FindNode(presetKey);

                item.LoadSettings(presetContainer);
                
                this.sceneItems.Add(item);
            }
        }

        /// <summary>
        /// Saves presets
        /// </summary>
        /// <param name="container"></param>
        public void Save(IValueContainer container)
        {
            if (container == null)
            {
                return;
            }

            //save the number of presets
            container.SetValue(string.Format("{0}\\PresetCount", rootNodeName), this.sceneItems.Count);

            int presetId = 0;
            // The foreach casts each entry to SceneItem, so an ISceneItem of any other type throws
            // InvalidCastException here and in the sync and reset loops below.
            foreach (SceneItem item in this.sceneItems)
            {
                string presetKey = string.Format("{0}_{1}", presetNodeName, presetId);

                IValueContainer presetContainer = container.CreateNode(presetKey, presetKey);

                // presetId counts up with the loop, so the node names match the indexes Load
                // reads.
                item.SaveSettings(presetContainer);

                ++presetId;
            }
        }

        /// <summary>
        /// Synchronizes with exist video devices.
        /// </summary>
        public void SyncWithVirtualDevices(List<VideoDevice> videoDevices)
        {
            foreach (SceneItem item in this.sceneItems)
            {
                item.SyncWithVirtualDevices(videoDevices);
            }
        }

        public void SyncWithDeviceDetectors(List<ICustomItem> detectors)
        {
            foreach (SceneItem item in this.sceneItems)
            {
                item.SyncWithDeviceDetectors(detectors);
            }
        }

        public void SyncWithPhysDevices(List<ICustomItem> physDevices)
        {
            foreach (SceneItem item in this.sceneItems)
            {
                item.SyncWithPhysDevices(physDevices);
            }
        }

        public void ResetAllActiveState()
        {
            foreach (SceneItem item in this.sceneItems)
            {
                item.Active = false;
            }
        }

        /// <summary>
        /// Sets only this scene's flag and does nothing for an unknown id. Other scenes keep their
        /// flags, so ResetAllActiveState must run first if exactly one scene should be active.
        /// </summary>
        public void SetActiveScene(string sceneId)
        {
            var item = this.FindScene(sceneId);

            if(item == null)
            {
                return;
            }

            item.Active = true;
        }

        public void SetActiveScene(ICustomItem item)
        {
            // Looks the scene up by the item's Id, so any ICustomItem with a matching Id works.
            var scene = this.FindScene(item.Id);

            if(scene == null)
            {
                return;
            }

            scene.Active = true;
        }
    }
}
