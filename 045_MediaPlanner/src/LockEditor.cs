using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MediaPlanner.DataAccess;

namespace MediaPlanner
{
    /// <summary>
    /// Holds an object (a media plan, named "name_id") for editing through a row of
    /// locked_objects: the row names the owner (user and machine) and is renewed every 20
    /// seconds while held; a row not renewed for 60 seconds no longer counts. Within this
    /// program the editor that took the lock is its only holder, so two windows of one user
    /// do not both edit an object.
    /// </summary>
    public class LockEditor : IDisposable
    {
        public enum ErrorType
        {
            None,
            UserLocked,
            DbError
        }

        private const int LockLifetimeSeconds = 60;

        private static readonly Dictionary<string, LockEditor> heldLocks = new Dictionary<string, LockEditor>();

        private readonly MediaPlannerControl component;
        private readonly string name;
        private readonly string owner;
        private readonly Timer renewTimer = new Timer();

        public LockEditor(MediaPlannerControl component, string name)
        {
            this.component = component;
            this.name = name;
            owner = string.Format("{0} ({1})", component.GetCurrentUser().FullName, Environment.MachineName);
            renewTimer.Interval = 20000;
            renewTimer.Tick += (sender, e) => Lock();
        }

        public event EventHandler OnError;

        public ErrorType Error { get; private set; }

        public string ErrorText { get; private set; }

        public bool ContainsError
        {
            get { return Error != ErrorType.None; }
        }

        /// <summary>
        /// Takes the lock, or renews it when this editor holds it. On failure the error is set,
        /// OnError is raised and the result is false.
        /// </summary>
        public bool Lock()
        {
            LockEditor holder;
            lock (heldLocks)
            {
                if (heldLocks.TryGetValue(name, out holder) && holder != this)
                    return Fail(ErrorType.UserLocked, string.Format("'{0}' is being edited by {1}.", name, owner));
            }

            var args = new Dictionary<string, object> { { "obj_name", name }, { "owner_name", owner } };
            string lockOwner = (string)component.DataAccessor.SelectScalar(string.Format(@"
                DELETE FROM locked_objects WHERE obj_name = @obj_name AND DATEDIFF(second, last_update, GETDATE()) > {0};
                IF NOT EXISTS (SELECT 1 FROM locked_objects WHERE obj_name = @obj_name)
                    INSERT INTO locked_objects (obj_name, owner_name, last_update) VALUES (@obj_name, @owner_name, GETDATE());
                UPDATE locked_objects SET last_update = GETDATE() WHERE obj_name = @obj_name AND owner_name = @owner_name;
                SELECT TOP 1 owner_name FROM locked_objects WHERE obj_name = @obj_name;", LockLifetimeSeconds), args);

            if (lockOwner == null)
                return Fail(ErrorType.DbError, string.Format("'{0}' could not be locked.", name));
            if (lockOwner != owner)
                return Fail(ErrorType.UserLocked, string.Format("'{0}' is being edited by {1}.", name, lockOwner));

            lock (heldLocks)
            {
                heldLocks[name] = this;
            }
            renewTimer.Start();
            return true;
        }

        /// <summary>
        /// Releases the lock if this editor holds it.
        /// </summary>
        public void Unlock()
        {
            renewTimer.Stop();
            lock (heldLocks)
            {
                LockEditor holder;
                if (!heldLocks.TryGetValue(name, out holder) || holder != this)
                    return;
                heldLocks.Remove(name);
            }

            var args = new Dictionary<string, object> { { "obj_name", name }, { "owner_name", owner } };
            component.DataAccessor.SelectScalar("DELETE FROM locked_objects WHERE obj_name = @obj_name AND owner_name = @owner_name", args);
        }

        public void ResetError()
        {
            Error = ErrorType.None;
            ErrorText = null;
        }

        public void Dispose()
        {
            renewTimer.Dispose();
        }

        private bool Fail(ErrorType error, string text)
        {
            renewTimer.Stop();
            Error = error;
            ErrorText = text;
            if (OnError != null)
                OnError(this, EventArgs.Empty);
            return false;
        }

        /// <summary>
        /// Whether the object has a live lock, and by whom.
        /// </summary>
        public static bool IsLocked(MediaPlannerControl component, string name, int id, out string lastLockUser)
        {
            lastLockUser = GetLockOwner(component.DataAccessor, string.Format("{0}_{1}", name, id));
            return lastLockUser != null;
        }

        public static bool IsObjectLocked(MediaPlanDBAccessor dataAccessor, string name)
        {
            return GetLockOwner(dataAccessor, name) != null;
        }

        /// <summary>
        /// The name with its single quotes doubled, for a quoted name in SQL text.
        /// </summary>
        public static string PrepareObject(string name)
        {
            return name.Replace("'", "''");
        }

        private static string GetLockOwner(MediaPlanDBAccessor dataAccessor, string name)
        {
            var args = new Dictionary<string, object> { { "obj_name", name } };
            return (string)dataAccessor.SelectScalar(string.Format(
                "SELECT TOP 1 owner_name FROM locked_objects WHERE obj_name = @obj_name AND DATEDIFF(second, last_update, GETDATE()) <= {0}",
                LockLifetimeSeconds), args);
        }
    }
}
