/*
 * A named tree node holding a flat set of typed properties, each a StateTreeValue whose parent is
 * this object. Properties are created on demand by name, reached through Find by name, and removed
 * with DeleteProperty. Creation and deletion are announced through OnCreate and OnDelete. Renames
 * ask the parent space first, so an object cannot take a name the space already resolves to
 * another object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using StateTree.StateTreeSpace;
using D3API.Common.Generic;

namespace StateTree.StateTreeSpace
{
    public class StateTreeObject : StateTreeChange, IStateTreeObject
    {
        private string id = string.Empty;
        private ThreadSafeList<IStateTreeValue> TreeValues = new ThreadSafeList<IStateTreeValue>();
        private IStateTreeNode Parent;

        public StateTreeObject(string name)
        {
            id = name;
        }

        public StateTreeObject(string name, IStateTreeSpace parent)
        {
            id = name;
            this.Parent = parent;
        }

        public string ID
        {
            get { return id; }
            set
            {
                if (((IStateTreeFinder)Parent).Find(value, StateTreeNodeType.NodeObject) != null) return;
                if (string.IsNullOrEmpty(value)) return;
                string prevKay = id;
                id = value;
                OnRename(prevKay, this);
            }
        }

        public string Path
        {
            get
            {
                IStateTreeNode node = this.ParentNode;
                List<string> parts = new List<string>();
                while (null != node)
                {
                    parts.Insert(0, node.ID);
                    node = node.ParentNode;
                }

                if (parts.Count <= 0) return string.Empty;
                return string.Join(@"\", parts.ToArray());
            }
        }

        public StateTreeNodeType NodeType
        { get { return StateTreeNodeType.NodeObject; } }

        public IStateTreeNode ParentNode
        {
            get { return Parent; }
            set { Parent = value; }
        }

        /// <summary>
        /// Works as get-or-create. An existing property is returned as is, with its type unchanged
        /// even when variableType differs, and no OnCreate is raised for it. An empty name returns
        /// null.
        /// </summary>
        public IStateTreeValue CreateProperty(string name, StateTreeVariableType variableType)
        {
            if (string.IsNullOrEmpty(name)) return null;
            IStateTreeValue existingNode = FindTreeValue(name);
            if (existingNode != null) return existingNode;

            IStateTreeValue treeValue = new StateTreeValue(name, (IStateTreeNode)this);
            treeValue.ValueType = variableType;
            TreeValues.Add(treeValue);
            OnCreate(treeValue);
            return treeValue;
        }

        /// <summary>
        /// Resolves only value lookups: the four container kinds return null. For other kinds only
        /// the first path segment is used, so "temp/x" finds the property temp.
        /// </summary>
        public IStateTreeNode Find(string path, StateTreeNodeType nodeType)
        {
            switch (nodeType)
            {
                case StateTreeNodeType.NodeNamespace:
                case StateTreeNodeType.NodeObject:
                case StateTreeNodeType.NodeMatrix:
                case StateTreeNodeType.NodeLog:
                    return null;
            }

            PathManager pm = new PathManager(path);
            if (0 == pm.DeepItemsCount) return null;
            return FindTreeValue(pm.CurrentItem);
        }

        private IStateTreeValue FindTreeValue(string name)
        {
            return TreeValues.Find(delegate(IStateTreeValue treeValue) { return treeValue.Key == name; });
        }

        /// <summary>
        /// An absent name is ignored. After OnDelete the property is detached from this object, so
        /// its Path becomes empty.
        /// </summary>
        public void DeleteProperty(string name)
        {
            IStateTreeValue treeValue = TreeValues.Find(delegate(IStateTreeValue tv) { return tv.ID == name; });
            if (null == treeValue) return;

            TreeValues.Remove(treeValue);
            OnDelete(treeValue);
            treeValue.ParentNode = null;
        }

        /// <summary>
        /// Enumerates the properties as IStateTreeValue items, in creation order.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return TreeValues.GetEnumerator();
        }
    }
}
