using System;
using D3API.Common.Generic;

namespace StateTree.StateTreeSpace
{
    /// <summary>
    /// Base of every tree node: keeps the node's subscribers and raises the tree events to them
    /// and then to the subscribers of each node above it, so a subscriber of a namespace hears of
    /// changes anywhere below it. A paused node raises nothing, for itself or for the nodes below
    /// it.
    /// </summary>
    public abstract class StateTreeChange : IStateTreeChange
    {
        private readonly ThreadSafeList<IStateTreeSubscriber> subscribers = new ThreadSafeList<IStateTreeSubscriber>();
        private volatile bool paused;

        public void Attach(IStateTreeSubscriber subscriber)
        {
            if (subscriber != null && !subscribers.Contains(subscriber))
                subscribers.Add(subscriber);
        }

        public void Detach(IStateTreeSubscriber subscriber)
        {
            subscribers.Remove(subscriber);
        }

        public bool IsPaused()
        {
            return paused;
        }

        public void PauseNotification()
        {
            paused = true;
        }

        public void ResumeNotification()
        {
            paused = false;
        }

        protected void OnCreate(IStateTreeNode treeNode)
        {
            Raise(s => s.OnCreate(treeNode));
        }

        protected void OnRename(string oldName, IStateTreeNode treeNode)
        {
            Raise(s => s.OnRename(oldName, treeNode));
        }

        protected void OnDelete(IStateTreeNode treeNode)
        {
            Raise(s => s.OnDelete(treeNode));
        }

        protected void OnValueChanged(object oldValue, IStateTreeNode treeNode)
        {
            Raise(s => s.OnValueChanged(oldValue, treeNode));
        }

        protected void OnObjectChanged(IStateTreeNode treeNode)
        {
            Raise(s => s.OnObjectChanged(treeNode));
        }

        private void Raise(Action<IStateTreeSubscriber> notify)
        {
            for (var node = this; node != null; node = (node as IStateTreeParent)?.ParentNode as StateTreeChange)
            {
                if (node.paused)
                    return;
                foreach (var subscriber in node.subscribers.ToArray())
                    notify(subscriber);
            }
        }
    }
}
