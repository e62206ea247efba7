/*
 * Holds view-switching timings and flags with built-in defaults, and saves or loads them through
 * an IValueContainer under keys prefixed with ViewLogicParamNode. The two minimum-hold settings
 * are lists, and each read of MinHoldCmnView or MinHoldLargeView picks one entry at random. Flags
 * are stored as the strings 1 and 0 and read back through an integer, so any nonzero value means
 * true. Each list is stored as a count followed by one node per index.
 */
using System;
using System.Collections.Generic;


namespace Solrovan.ManCamSystem.Objects
{
    public class ViewLogicParam
    {
        string rootNodeName = "ViewLogicParamNode";
        public bool IsChangeView = true;
        public int  ChangeView = 5000;
        public bool IsChangeToActiveMic = true;
        public int  ChangeToActiveMic = 10000;
        public bool  IsSwitchToCmnView1 = true;
        public int   SwitchToCmnView1 = 3000;
        public bool IsSwitchToCmnViewWhenSeveralActiveMics = true;
        public int SwitchToCmnViewWhenSeveralActiveMics = 3000;
        public bool IsMinHoldCmnView = true;
        /// <summary>
        /// These are the candidates for MinHoldCmnView; with the defaults, each read returns 3000,
        /// 5000 or 7000.
        /// </summary>
        List<int> minHoldCmnViewItems = new List<int>(new int[] { 3000, 5000, 7000 });
        public bool IsMinHoldLargeView = true;
        public bool IsSwitchWithCmnView;
        List<int> minHoldLargeViewItems = new List<int>(new int[] { 3000, 5000, 7000 });
        public string TitrationAction = string.Empty;
        public int TitrationSwitchCount = 7;

        public ViewLogicParam()
        {
        }

        /// <summary>
        /// Each read draws again, so two reads in a row may differ; keep the returned value when
        /// one choice must be used twice.
        /// </summary>
        public int MinHoldCmnView
        {
            get { return GetRandomValue(minHoldCmnViewItems); }
        }

        public int MinHoldLargeView
        {
            get { return GetRandomValue(minHoldLargeViewItems); }
        }

        public List<int> MinHoldCmnViewItems
        {
            get { return minHoldCmnViewItems; }
            set { minHoldCmnViewItems = value; }
        }

        public List<int> MinHoldLargeViewItems
        {
            get { return minHoldLargeViewItems; }
            set { minHoldLargeViewItems = value; }
        }

        private  int GetRandomValue(List<int> values)
        {
            // An empty list yields 0 instead of being indexed.
            if (values.Count == 0)
            {
                return 0;
            }
            Random rnd = new Random();
            // Next(0, Count) returns an index from 0 to Count - 1, so for three items it returns
            // 0, 1 or 2 and any entry can be picked.
            int cmnView = rnd.Next(0, values.Count);
            return values[cmnView];
        }

        public void LoadSettings(IValueContainer container)
        {
            if(container == null)
            {
                return;
            }

            // A missing key converts to 0, so that setting becomes false or 0 instead of keeping
            // its default.
            IsChangeView = Convert.ToBoolean(Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}", rootNodeName, "IsChangeView"))));
            ChangeView = Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}", rootNodeName, "ChangeView")));
            IsChangeToActiveMic = Convert.ToBoolean(Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}", rootNodeName, "IsChangeToActiveMic"))));
            ChangeToActiveMic = Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}", rootNodeName, "ChangeToActiveMic")));
            IsSwitchToCmnView1 = Convert.ToBoolean(Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}", rootNodeName, "IsSwitchToCmnView1"))));
            SwitchToCmnView1 = Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}", rootNodeName, "SwitchToCmnView1")));
            IsSwitchToCmnViewWhenSeveralActiveMics = Convert.ToBoolean(Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}", rootNodeName, "IsSwitchToCmnViewWhenSeveralActiveMics"))));
            SwitchToCmnViewWhenSeveralActiveMics = Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}", rootNodeName, "SwitchToCmnViewWhenSeveralActiveMics")));

            IsMinHoldCmnView = Convert.ToBoolean(Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}", rootNodeName, "IsMinHoldCmnView"))));
            int MinHoldCmnViewItemNodeCount = Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}", rootNodeName, "MinHoldCmnViewItemsCount")));
            // The list is replaced only when the stored count is positive. A count of 0, or no
            // count at all, keeps the current items, such as the three defaults.
            if (MinHoldCmnViewItemNodeCount > 0)
            {
                MinHoldCmnViewItems.Clear();
            }
            // Items are read from MinHoldCmnViewItemNode_0 up to the count minus one, in the order
            // SaveSettings wrote them.
            for (int i = 0; i < MinHoldCmnViewItemNodeCount; i++)
            {
                string MinHoldCmnViewItemNodeName = string.Format("MinHoldCmnViewItemNode_{0}", i);
                int MinHoldCmnView = Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}\\{2}", rootNodeName, MinHoldCmnViewItemNodeName, "MinHoldCmnView")));
                MinHoldCmnViewItems.Add(MinHoldCmnView);
            }

            IsMinHoldLargeView = Convert.ToBoolean(Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}", rootNodeName, "IsMinHoldLargeView"))));
            int MinHoldLargeViewItemNodeCount = Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}", rootNodeName, "MinHoldLargeViewItemsCount")));
            // The same rule applies here: the list is cleared only for a positive stored count.
            if (MinHoldLargeViewItemNodeCount > 0)
            {
                MinHoldLargeViewItems.Clear();
            }
            for (int i = 0; i < MinHoldLargeViewItemNodeCount; i++)
            {
                string MinHoldLargeViewItemNodeName = string.Format("MinHoldLargeViewItemNode_{0}", i);
                int MinHoldLargeView = Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}\\{2}", rootNodeName, MinHoldLargeViewItemNodeName, "MinHoldLargeView")));
                MinHoldLargeViewItems.Add(MinHoldLargeView);
            }

            // A missing key makes this flag false.
            IsSwitchWithCmnView = Convert.ToBoolean(Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}", rootNodeName, "IsSwitchWithCmnView"))));

            // A missing action name becomes an empty string.
            TitrationAction = Convert.ToString(container.GetValue(string.Format("{0}\\{1}", rootNodeName, "TitrationAction")));
            TitrationSwitchCount = Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}", rootNodeName, "TitrationSwitchCount")));
        }

        public void SaveSettings(IValueContainer container)
        {
            if (container == null)
            {
                return;
            }

            // Flags are written as the strings 1 or 0 and numbers as integers, and LoadSettings
            // reads both back through Convert.ToInt32.
            container.SetValue(string.Format("{0}\\{1}", rootNodeName, "IsChangeView"), Convert.ToInt32(IsChangeView).ToString());
            container.SetValue(string.Format("{0}\\{1}", rootNodeName, "ChangeView"), ChangeView);
            container.SetValue(string.Format("{0}\\{1}", rootNodeName, "IsChangeToActiveMic"), Convert.ToInt32(IsChangeToActiveMic).ToString());
            container.SetValue(string.Format("{0}\\{1}", rootNodeName, "ChangeToActiveMic"), ChangeToActiveMic);
            container.SetValue(string.Format("{0}\\{1}", rootNodeName, "IsSwitchToCmnView1"), Convert.ToInt32(IsSwitchToCmnView1).ToString());
            container.SetValue(string.Format("{0}\\{1}", rootNodeName, "SwitchToCmnView1"), SwitchToCmnView1);
            container.SetValue(string.Format("{0}\\{1}", rootNodeName, "IsSwitchToCmnViewWhenSeveralActiveMics"), Convert.ToInt32(IsSwitchToCmnViewWhenSeveralActiveMics).ToString());
            container.SetValue(string.Format("{0}\\{1}", rootNodeName, "SwitchToCmnViewWhenSeveralActiveMics"), SwitchToCmnViewWhenSeveralActiveMics);

            container.SetValue(string.Format("{0}\\{1}", rootNodeName, "IsMinHoldCmnView"), Convert.ToInt32(IsMinHoldCmnView).ToString());
            // The count goes first so LoadSettings knows how many MinHoldCmnViewItemNode_i entries
            // to read.
            container.SetValue(string.Format("{0}\\{1}", rootNodeName, "MinHoldCmnViewItemsCount"), MinHoldCmnViewItems.Count);
            for(int i = 0; i < MinHoldCmnViewItems.Count; i++)
            {
                string MinHoldCmnViewItemNodeName = string.Format("MinHoldCmnViewItemNode_{0}", i);
                container.SetValue(string.Format("{0}\\{1}\\{2}", rootNodeName, MinHoldCmnViewItemNodeName, "MinHoldCmnView"), MinHoldCmnViewItems[i]);
            }

            container.SetValue(string.Format("{0}\\{1}", rootNodeName, "IsMinHoldLargeView"), Convert.ToInt32(IsMinHoldLargeView).ToString());
            // The large-view list uses the same count-then-items layout, with
            // MinHoldLargeViewItemNode_i names.
            container.SetValue(string.Format("{0}\\{1}", rootNodeName, "MinHoldLargeViewItemsCount"), MinHoldLargeViewItems.Count);
            for (int i = 0; i < MinHoldLargeViewItems.Count; i++)
            {
                string MinHoldLargeViewItemNodeName = string.Format("MinHoldLargeViewItemNode_{0}", i);
                container.SetValue(string.Format("{0}\\{1}\\{2}", rootNodeName, MinHoldLargeViewItemNodeName, "MinHoldLargeView"), MinHoldLargeViewItems[i]);
            }

            // This flag is stored the same way as the others, as the string 1 or 0.
            container.SetValue(string.Format("{0}\\{1}", rootNodeName, "IsSwitchWithCmnView"), Convert.ToInt32(IsSwitchWithCmnView).ToString());

            container.SetValue(string.Format("{0}\\{1}", rootNodeName, "TitrationSwitchCount"), TitrationSwitchCount);
            container.SetValue(string.Format("{0}\\{1}", rootNodeName, "TitrationAction"), TitrationAction);
        }
    }
}
