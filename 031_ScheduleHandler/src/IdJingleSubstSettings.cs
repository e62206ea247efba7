/*
 * Holds the substitution rules that BlockHandlerAction reads: a list of maps from an old type and
 * group to a new type and group, plus LeaveChangedElement, ElementLayout and DurationDifference.
 * The settings load from XML through FromXml or from a value container through LoadFrom, and save
 * to a value container through SaveTo. Clone gives a deep copy. FindCategoryMaps selects the maps
 * that apply to one element's type and category. HandlerType belongs to neither serialized form;
 * only Clone carries it over.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using Solrovan;
using Solrovan.AirSchedule;
using D3API.Common.BlockHandler;

namespace ScheduleHandler
{
    [Editor(typeof(IdJingleSubstEditorControl), typeof(System.Windows.Forms.UserControl))]
    public class IdJingleSubstSettings : D3API.Common.BlockHandler.IBlockHandlerSettings, ICloneable, IVCSerializable, IVCDeserializable, IXmlStringSerializer
    {
        /// <summary>
        /// One rule: elements of OldElementType in OldElementGroup are replaced by media of
        /// NewElementType in NewElementGroup. Both groups default to empty, and an empty old group
        /// is matched by elements with no category name.
        /// </summary>
        public class ReplaceElementMap : ICloneable
        {
            public MediaType OldElementType;
            public MediaType NewElementType;
            public string OldElementGroup = string.Empty;
            public string NewElementGroup = string.Empty;

            public ReplaceElementMap()
            {
            }

            public object Clone()
            {
                return new ReplaceElementMap
                {
                    NewElementGroup = this.NewElementGroup,
                    NewElementType = this.NewElementType,
                    OldElementGroup = this.OldElementGroup,
                    OldElementType = this.OldElementType
                };
            }
        }

        private ElementLayout elementLayout;
        private int durationDifference;
        /// <summary>
        /// Defaults to true, so with no loaded settings, elements that have no candidate are kept.
        /// </summary>
        private bool leaveChangedElement = true;
        private List<ReplaceElementMap> replaceElementsList = new List<ReplaceElementMap>();

        public HandlerType HandlerType { get; set; }

        /// <summary>
        /// Reads the three scalars first, and each node must exist because a missing one yields a
        /// null XmlNode. Booleans are stored as integers, with nonzero meaning true. Every child
        /// named ElemMap adds a map, appended to any maps already present.
        /// </summary>
        public void FromXml(XmlNode xmlNode)
        {
            leaveChangedElement = Convert.ToBoolean(Convert.ToInt32(xmlNode["LeaveChangedElement"].InnerText));
            elementLayout = (ElementLayout)Convert.ToInt32(xmlNode["ElementLayout"].InnerText);
            durationDifference = Convert.ToInt32(xmlNode["DurationDifference"].InnerText);
            foreach (XmlNode elemMapNode in xmlNode.ChildNodes)
            {
                if (elemMapNode.Name != "ElemMap") continue;

                ReplaceElementMap replaceElemMap = new ReplaceElementMap();
                replaceElemMap.OldElementType = (MediaType)Convert.ToInt32(elemMapNode["oldElementType"].InnerText);
                replaceElemMap.OldElementGroup = elemMapNode["oldElementGroup"].InnerText;
                replaceElemMap.NewElementType = (MediaType)Convert.ToInt32(elemMapNode["newElementType"].InnerText);
                replaceElemMap.NewElementGroup = elemMapNode["newElementGroup"].InnerText;
                replaceElementsList.Add(replaceElemMap);
            }
        }

        public bool LeaveChangedElement
        {
            get { return leaveChangedElement; }
            set { leaveChangedElement = value; }
        }

        public ElementLayout ElementLayout
        {
            get { return elementLayout; }
            set { elementLayout = value; }
        }

        public int DurationDifference
        {
            get { return durationDifference; }
            set { durationDifference = value; }
        }

        public List<ReplaceElementMap> ReplaceElementsList
        {
            get { return replaceElementsList; }
            set { replaceElementsList = value; }
        }

        /// <summary>
        /// Maps are read as item_0 up to item_{count-1} under ReplacedElements, the layout SaveTo
        /// writes. Missing items are skipped, and without the ReplacedElements node only the
        /// scalars load. Maps are appended to the existing list.
        /// </summary>
        public void LoadFrom(IValueContainer src)
        {
            leaveChangedElement = Convert.ToBoolean(src.GetValue("LeaveChangedElement"));
            elementLayout = (ElementLayout)Convert.ToInt32(src.GetValue("ElementLayout"));
            durationDifference = Convert.ToInt32(src.GetValue("DurationDifference"));
            int replacesCount = Convert.ToInt32(src.GetValue("ReplaceElementsCount"));
            IValueContainer replacedElementsContainer = src.FindNode("ReplacedElements");
            if (replacedElementsContainer == null) return;

            for (int i = 0; i < replacesCount; i++)
            {
                IValueContainer elemMapContainer = replacedElementsContainer.FindNode($"item_{i}");
                if (elemMapContainer == null) continue;

                ReplaceElementMap elemMap = new ReplaceElementMap();
                elemMap.OldElementType = (MediaType)Convert.ToInt32(elemMapContainer.GetValue("oldElementType"));
                elemMap.OldElementGroup = (string)elemMapContainer.GetValue("oldElementGroup");
                elemMap.NewElementType = (MediaType)Convert.ToInt32(elemMapContainer.GetValue("newElementType"));
                elemMap.NewElementGroup = (string)elemMapContainer.GetValue("newElementGroup");
                replaceElementsList.Add(elemMap);
            }
        }

        /// <summary>
        /// Writes the flag as 0 or 1 and null groups as empty text, so LoadFrom's string casts read
        /// strings back.
        /// </summary>
        public void SaveTo(IValueContainer dst, ISerializeOptions options)
        {
            dst.SetValue("LeaveChangedElement", Convert.ToInt32(leaveChangedElement));
            dst.SetValue("ElementLayout", Convert.ToInt32(elementLayout));
            dst.SetValue("DurationDifference", durationDifference);
            dst.SetValue("ReplaceElementsCount", replaceElementsList.Count);
            IValueContainer replacedElementsContainer = dst.CreateNode("ReplacedElements");

            for (int i = 0; i < replaceElementsList.Count; i++)
            {
                ReplaceElementMap replaceElemMap = replaceElementsList[i];
                IValueContainer elemMapContainer = replacedElementsContainer.CreateNode($"item_{i}");

                elemMapContainer.SetValue("oldElementType", Convert.ToInt32(replaceElemMap.OldElementType));
                elemMapContainer.SetValue("oldElementGroup", replaceElemMap.OldElementGroup ?? "");
                elemMapContainer.SetValue("newElementType", Convert.ToInt32(replaceElemMap.NewElementType));
                elemMapContainer.SetValue("newElementGroup", replaceElemMap.NewElementGroup ?? "");
            }
        }

        /// <summary>
        /// Matches on OldElementType. A non-empty category must equal OldElementGroup ignoring
        /// case, so 'IDs' matches a map with group 'ids'. A null or empty category matches only
        /// maps with an empty old group. The result is a new list, empty when nothing matches.
        /// </summary>
        public List<ReplaceElementMap> FindCategoryMaps(MediaType mediaType, string category)
        {
            return replaceElementsList.FindAll((ReplaceElementMap elemMap) =>
            {
                return !string.IsNullOrEmpty(category) ?
                    (elemMap.OldElementType == mediaType && (elemMap.OldElementGroup.ToLower() == category.ToLower())) :
                    (elemMap.OldElementType == mediaType && string.IsNullOrEmpty(elemMap.OldElementGroup));
            });
        }

        /// <summary>
        /// Deep copy: each map is cloned into the new instance's initially empty list.
        /// </summary>
        public object Clone()
        {
            IdJingleSubstSettings copyInstance = new IdJingleSubstSettings();
            copyInstance.HandlerType = HandlerType;
            copyInstance.LeaveChangedElement = leaveChangedElement;
            copyInstance.ElementLayout = elementLayout;
            copyInstance.DurationDifference = durationDifference;
            foreach (var map in replaceElementsList)
                copyInstance.ReplaceElementsList.Add((ReplaceElementMap)map.Clone());
            return copyInstance;
        }
    }
}
