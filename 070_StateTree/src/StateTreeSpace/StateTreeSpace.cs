/*
 * A namespace node that owns four separate child lists: nested namespaces, objects, matrices and
 * logs. Names are unique within each list but may repeat across lists. Create methods work as
 * get-or-create and raise OnCreate only for new children. Delete methods remove the child, raise
 * OnDelete, then detach it. Find walks a slash-separated path by recursing into child namespaces,
 * ending at a child of the requested kind or at an object's property. The enumerated kind is state
 * set by SetEnumeratorType, and it persists across enumerations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using StateTree.StateTreeSpace;
using D3API.Common.Generic;

namespace StateTree.StateTreeSpace
{
    public class StateTreeSpace : StateTreeChange, IStateTreeSpace
    {
        private string id = string.Empty;
        private ThreadSafeList<IStateTreeSpace> ChildSpaces = new ThreadSafeList<IStateTreeSpace>();
        private ThreadSafeList<IStateTreeObject> StateObjects = new ThreadSafeList<IStateTreeObject>();
        private ThreadSafeList<IStateTreeMatrix> StateMatrixList = new ThreadSafeList<IStateTreeMatrix>();
        private ThreadSafeList<IStateTreeLog> StateLogList = new ThreadSafeList<IStateTreeLog>();
        /// <summary>
        /// Public field behind ParentNode. The root holds null here, which ends the Path walk.
        /// </summary>
        public IStateTreeNode Parent;
        private StateTreeNodeType nodeEnumeratorType = StateTreeNodeType.NodeNamespace;

        public StateTreeSpace(string name)
        {
            id = name;
        }

        public StateTreeSpace(string name, IStateTreeSpace parent)
        {
            this.Parent = parent;
            id = name;
        }

        public string ID
        {
            get { return id; }
            set
            {
                // The check looks among the sibling namespaces under the parent, so two sibling
                // namespaces cannot share a name.
                IStateTreeSpace parentSpace = Parent as IStateTreeSpace;
                if (parentSpace != null)
                {
                    IStateTreeNode sibling = parentSpace.Find(value, StateTreeNodeType.NodeNamespace);
                    if (sibling != null && !object.ReferenceEquals(sibling, this)) return;
                }
                if (string.IsNullOrEmpty(value)) return;
                string prevKay = id;
                id = value;
                OnRename(prevKay, this);
            }
        }

        /// <summary>
        /// Ancestor IDs joined with a backslash, root first, not including this namespace's own ID;
        /// Find, by contrast, takes '/'-separated paths.
        /// </summary>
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
        { get { return StateTreeNodeType.NodeNamespace; } }

        public IStateTreeNode ParentNode
        {
            get { return Parent; }
            set { Parent = value; }
        }

        /// <summary>
        /// An empty name gives null, and an existing child namespace of that name is returned
        /// without raising OnCreate.
        /// </summary>
        public IStateTreeSpace CreateSpace(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            IStateTreeSpace existingSpace = FindSpace(name);
            if (existingSpace != null) return existingSpace;

            IStateTreeSpace treeSpace = new StateTreeSpace(name, (IStateTreeSpace)this);
            ChildSpaces.Add(treeSpace);
            OnCreate(treeSpace);

            return treeSpace;
        }

        public IStateTreeObject CreateObject(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            IStateTreeObject existingTreeObj = FindStateObject(name);
            if (existingTreeObj != null) return existingTreeObj;

            IStateTreeObject treeObject = new StateTreeObject(name, (IStateTreeSpace)this);
            StateObjects.Add(treeObject);
            OnCreate(treeObject);
            return treeObject;
        }
        public IStateTreeMatrix CreateMatrix(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            IStateTreeMatrix existingTreeObj = FindStateMatrix(name);
            if (existingTreeObj != null) return existingTreeObj;

            IStateTreeMatrix treeObject = new StateTreeMatrix(name, (IStateTreeSpace)this);
            StateMatrixList.Add(treeObject);
            OnCreate(treeObject);
            return treeObject;
        }

        public IStateTreeLog CreateLog(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            IStateTreeLog existingTreeObj = FindStateLog(name);
            if (existingTreeObj != null) return existingTreeObj;

            IStateTreeLog treeObject = new StateTreeLog(name, (IStateTreeSpace)this);
            StateLogList.Add(treeObject);
            OnCreate(treeObject);
            return treeObject;
        }

        /// <summary>
        /// Example with NodeValue and path "a/b/temp". There are three segments, so namespace a is
        /// searched with "b/temp". There, two segments with NodeValue pick object b, which returns
        /// its property temp. A one-segment NodeValue path returns null, and so does any missing
        /// step along the way.
        /// </summary>
        public IStateTreeNode Find(string path, StateTreeNodeType nodeType)
        {
            PathManager pm = new PathManager(path);
            if (0 == pm.DeepItemsCount) return null;

            if (1 == pm.DeepItemsCount)
                switch (nodeType)
                {
                    case StateTreeNodeType.NodeNamespace: 
                        return FindSpace(pm.CurrentItem);
                    case StateTreeNodeType.NodeObject: 
                        return FindStateObject(pm.CurrentItem);
                    case StateTreeNodeType.NodeMatrix: 
                        return FindStateMatrix(pm.CurrentItem);
                    case StateTreeNodeType.NodeLog: 
                        return FindStateLog(pm.CurrentItem);
                    default: return null;
                }

            // With two segments, container kinds descend into the child namespace named by the
            // first segment, while NodeValue treats that segment as an object in this namespace.
            if (2 == pm.DeepItemsCount)
                switch (nodeType)
                {
                    case StateTreeNodeType.NodeNamespace:
                    case StateTreeNodeType.NodeObject:
                    case StateTreeNodeType.NodeMatrix:
                    case StateTreeNodeType.NodeLog:
                        IStateTreeSpace ns = FindSpace(pm.CurrentItem);
                        if (ns == null) return null;
                        return ns.Find(pm.LastPath, nodeType);
                    case StateTreeNodeType.NodeValue:
                        IStateTreeObject stateObject = FindStateObject(pm.CurrentItem);
                        if (stateObject == null) return null;
                        return stateObject.Find(pm.LastPath, nodeType);
                    default: return null;
                }

            // With three or more segments, the first must name a child namespace, which then
            // resolves the rest.
            IStateTreeSpace space = FindSpace(pm.CurrentItem);
            if (space == null) return null;
            return space.Find(pm.LastPath, nodeType);
        }

        /// <summary>
        /// An absent name is ignored. Detaching only after OnDelete means handlers still see the
        /// removed child's parent and Path.
        /// </summary>
        public void DeleteNode(string name)
        {
            IStateTreeSpace space = FindSpace(name);
            if (null == space) return;

            ChildSpaces.Remove(space);
            OnDelete(space);
            space.ParentNode = null;
        }

        public void DeleteObject(string name)
        {
            IStateTreeObject treeObject = FindStateObject(name);
            if (null == treeObject) return;

            StateObjects.Remove(treeObject);
            OnDelete(treeObject);
            treeObject.ParentNode = null;
        }
        public void DeleteMatrix(string name)
        {
            IStateTreeMatrix treeObject = FindStateMatrix(name);
            if (null == treeObject) return;

            StateMatrixList.Remove(treeObject);
            OnDelete(treeObject);
            treeObject.ParentNode = null;
        }
        public void DeleteLog(string name)
        {
            IStateTreeLog treeObject = FindStateLog(name);
            if (null == treeObject) return;

            StateLogList.Remove(treeObject);
            OnDelete(treeObject);
            treeObject.ParentNode = null;
        }

        /// <summary>
        /// Only NodeNamespace yields child namespaces; every other stored kind, NodeMatrix and
        /// NodeLog included, yields objects.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            if (nodeEnumeratorType == StateTreeNodeType.NodeNamespace) return ChildSpaces.GetEnumerator();
            return StateObjects.GetEnumerator();
        }

        /// <summary>
        /// Unknown kinds, such as NodeValue, fall back to namespaces.
        /// </summary>
        public void SetEnumeratorType(StateTreeNodeType nodeType)
        {
            switch (nodeType)
            {
                case StateTreeNodeType.NodeNamespace: 
                case StateTreeNodeType.NodeObject:
                case StateTreeNodeType.NodeMatrix: 
                case StateTreeNodeType.NodeLog: 
                    nodeEnumeratorType = nodeType;
                    break;
                default: nodeEnumeratorType = StateTreeNodeType.NodeNamespace; break;
            }
        }

        /// <summary>
        /// Lookups compare IDs with ==, so names are matched case-sensitively.
        /// </summary>
        private IStateTreeSpace FindSpace(string name)
        {
            return ChildSpaces.Find(delegate(IStateTreeSpace space) { return space.ID == name; });
        }

        private IStateTreeObject FindStateObject(string name)
        {
            return StateObjects.Find(delegate(IStateTreeObject stateObject) { return stateObject.ID == name; });
        }
        private IStateTreeMatrix FindStateMatrix(string name)
        {
            return StateMatrixList.Find(delegate(IStateTreeMatrix stateMatrix) { return stateMatrix.ID == name; });
        }
        private IStateTreeLog FindStateLog(string name)
        {
            return StateLogList.Find(delegate(IStateTreeLog stateLog) { return stateLog.ID == name; });
        }

        /// <summary>
        /// Returns namespaces, objects, matrices and logs in that order, keeping only those whose
        /// ParentNode still points at this namespace.
        /// </summary>
        public List<IStateTreeNode> GetChildren()
        {
            List<IStateTreeNode> list = new List<IStateTreeNode>();

            list.AddRange(ChildSpaces.Where(x => x.ParentNode == this).ToList());
            list.AddRange(StateObjects.Where(x => x.ParentNode == this).ToList());
            list.AddRange(StateMatrixList.Where(x => x.ParentNode == this).ToList());
            list.AddRange(StateLogList.Where(x => x.ParentNode == this).ToList());

            return list;
        }
    }
}
