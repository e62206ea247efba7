/*
 * Pairs a device id with an ordered list of caption strings. Both are stored in a value container
 * as DeviceId, CaptionItemsCount and a CaptionItems child node holding Item_0, Item_1 and so on.
 */
using System.Collections.Generic;
using System.Linq;

namespace Solrovan.ManCamSystem.Objects
{
    public class TitrationItem
    {
        public TitrationItem()
        {
        }

        string deviceId = string.Empty;
        public string DeviceId
        {
            get { return deviceId; }
            set { deviceId = value; }
        }

        List<string> captionItems = new List<string>();
        public List<string> CaptionItems
        {
            get { return captionItems; }
            set { captionItems = value; }
        }

        /// <summary>
        /// DeviceId is set even when the CaptionItems node is missing. In that case the method
        /// returns before clearing, so the previous captions stay.
        /// </summary>
        public void LoadSettings(IValueContainer container)
        {
            if (container == null)
            {
                return;
            }
            DeviceId = System.Convert.ToString(container.GetValue("DeviceId"));
            int count = System.Convert.ToInt32(container.GetValue("CaptionItemsCount"));
            IValueContainer ItemsContainer = container.FindNode("CaptionItems");
            if (ItemsContainer == null)
            {
                return;
            }
            captionItems.Clear();
            // Reads exactly count items. An Item_i whose value reads as null converts to an empty
            // string, so the list length still equals the stored count.
            for (int i = 0; i < count; i++)
            {
                string item = System.Convert.ToString(ItemsContainer.GetValue(string.Concat("Item_", System.Convert.ToString(i))));
                captionItems.Add(item);
            }
        }

        public void SaveSettings(IValueContainer container)
        {
            if (container == null)
            {
                return;
            }
            container.SetValue("DeviceId", deviceId);
            container.SetValue("CaptionItemsCount", captionItems.Count);
            // Reuses an existing CaptionItems node. Entries beyond the new count are not removed,
            // but Load stops at CaptionItemsCount.
            IValueContainer ItemsContainer = container.FindNode("CaptionItems");
            if (ItemsContainer == null)
            {
                ItemsContainer = container.CreateNode("CaptionItems", "");
            }
            for (int i = 0; i < captionItems.Count; i++)
            {
                ItemsContainer.SetValue(string.Concat("Item_", System.Convert.ToString(i)), captionItems[i]);
            }
        }

        /// <summary>
        /// Joins captions with semicolons, so a and b give a;b, and an empty list gives an empty
        /// string.
        /// </summary>
        public override string ToString()
        {
            return string.Join(";", captionItems.ToArray());
        }
    }
}
