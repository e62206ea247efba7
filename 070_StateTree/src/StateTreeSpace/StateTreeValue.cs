/*
 * A named leaf holding one untyped value, plus a declared type and a free Tag. Assigning Value
 * raises OnValueChanged with the previous value, whereas UpdateValueSoftly replaces it silently;
 * matrices use the silent path for bulk row updates. Key and ID both return the same name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StateTree.StateTreeSpace;

namespace StateTree.StateTreeSpace
{
    public class StateTreeValue : StateTreeChange, IStateTreeValue
    {
        private string treeKey;
        private object treeValue;
        private IStateTreeNode Parent;

        public StateTreeValue(string keyName, IStateTreeNode parent)
        {
            treeKey = keyName;
            this.Parent = parent;
        }

        public StateTreeValue(string keyName, object value, IStateTreeNode parent)
        {
            treeKey = keyName;
            treeValue = value;
            this.Parent = parent;
        }

        public IStateTreeNode ParentNode
        {
            get { return Parent; }
            set { Parent = value; }
        }

        /// <summary>
        /// Empty names are ignored, and a name that the parent's Find already resolves as a value
        /// is refused.
        /// </summary>
        public string ID
        {
            get { return treeKey; }
            set
            {
                if (string.IsNullOrEmpty(value)) return;
                if (((IStateTreeFinder)Parent).Find(value, StateTreeNodeType.NodeValue) != null) return;
                string prevKey = treeKey;
                treeKey = value;
                OnRename(prevKey, this);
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
        { get { return StateTreeNodeType.NodeValue; } }

        public string Key
        { get { return treeKey; } }

        /// <summary>
        /// The check is object reference inequality. Setting a freshly boxed 5 over another boxed 5
        /// still raises the event, while assigning the same string instance again does not.
        /// </summary>
        public object Value
        {
            get { return treeValue; }
            set
            {
                object prev = treeValue;
                treeValue = value;
                if (prev != treeValue) OnValueChanged(prev, this);
            }
        }

        public object Tag { get; set; }
        public StateTreeVariableType ValueType { get; set; }

        /// <summary>
        /// Replaces the value without raising OnValueChanged, so listeners learn of the change only
        /// through an event the caller raises itself.
        /// </summary>
        public void UpdateValueSoftly(object value)
        {
            treeValue = value;
        }
    }
}
