using System;
using System.Collections.Generic;

namespace MediaPlanner
{
    /// <summary>
    /// Holds several objects locked at once (the media plans of the advertising schedule), each
    /// through its own LockEditor; a lock that fails raises OnError with that editor as sender.
    /// </summary>
    public class MultiLockEditor
    {
        private readonly MediaPlannerControl component;
        private readonly Dictionary<string, LockEditor> editors = new Dictionary<string, LockEditor>();

        public MultiLockEditor(MediaPlannerControl component)
        {
            this.component = component;
        }

        public event EventHandler OnError;

        public void AddToLock(string name)
        {
            if (editors.ContainsKey(name))
                return;
            LockEditor editor = new LockEditor(component, name);
            editor.OnError += (sender, e) =>
            {
                if (OnError != null)
                    OnError(sender, e);
            };
            if (editor.Lock())
                editors[name] = editor;
            else
                editor.Dispose();
        }

        /// <summary>
        /// Releases the object's lock; false when it is not held here.
        /// </summary>
        public bool Unlock(string name)
        {
            LockEditor editor;
            if (!editors.TryGetValue(name, out editor))
                return false;
            editor.Unlock();
            editor.Dispose();
            editors.Remove(name);
            return true;
        }
    }
}
