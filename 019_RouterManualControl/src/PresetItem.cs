using System;
using System.Collections.Generic;
using MatrixTypes;
using Solrovan;
using Solrovan.Events;
using D3API.Common.ValueContainer;

namespace RouterManualControl
{
    /// <summary>
    /// A named set of routings the matrix applies at once. Stored as a "preset" node with Id and
    /// UserName and one "commutation" node per routing; a macro keeps presets by Id only.
    /// </summary>
    public class PresetItem : ICustomItem, IItemEvent, IDefaultItemLoadEvent, ICustomItemState, ICustomItemDeleted, ICloneable
    {
        private string id = string.Empty;
        private string userName = string.Empty;
        private bool deleted;
        private ItemState state;
        private List<Commutation> commutationList = new List<Commutation>();

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        public bool Deleted
        {
            get { return deleted; }
            set { deleted = value; }
        }

        public ItemState State
        {
            get { return state; }
            set { state = value; }
        }

        public List<Commutation> CommutationList
        {
            get { return commutationList; }
            set { commutationList = value; }
        }

        /// <summary>
        /// Takes the name and routings of the same preset from the matrix's list (a macro's preset
        /// holds only its Id).
        /// </summary>
        public void SyncItem(PresetItem item)
        {
            if (item == null)
                return;
            userName = item.UserName;
            commutationList.Clear();
            foreach (Commutation commutation in item.CommutationList)
                commutationList.Add((Commutation)commutation.Clone());
        }

        /// <summary>
        /// Reads the "preset" node the matrix sends; pins carry their Id only.
        /// </summary>
        public void Load(IValueContainer container)
        {
            commutationList.Clear();
            id = VCLoader.Load(container, "Id", "");
            userName = VCLoader.Load(container, "UserName", "");
            deleted = VCLoader.Load(container, "Deleted", false);
            foreach (IValueContainer node in container)
            {
                if (node.ContainerName != "commutation")
                    continue;
                Commutation commutation = new Commutation();
                commutation.Load(node);
                commutationList.Add(commutation);
            }
        }

        public void Save(IValueContainer container)
        {
            if (container == null)
                return;
            IValueContainer presetNode = container.CreateNode("preset", "");
            presetNode.SetValue("Id", id);
            presetNode.SetValue("UserName", userName);
            foreach (Commutation commutation in commutationList)
                commutation.Save(presetNode);
        }

        public void Remove(IEvent evt)
        {
            evt.CreateNode("preset", "").SetValue("Id", id);
        }

        public void Execute(IEvent evt)
        {
            evt.CreateNode("preset", "").SetValue("Id", id);
        }

        public object Clone()
        {
            PresetItem item = new PresetItem();
            item.Id = id;
            item.UserName = userName;
            item.Deleted = deleted;
            item.State = state;
            foreach (Commutation commutation in commutationList)
                item.CommutationList.Add((Commutation)commutation.Clone());
            return item;
        }
    }
}
