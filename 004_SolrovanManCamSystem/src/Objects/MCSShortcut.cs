/*
 * A named shortcut that acts as an action. Do hands the shortcut itself to the remote control's
 * CallShortcutEvent, and Info returns the same object as its description. Its identity is the
 * shortcut name, which UID returns but never accepts.
 */
using System;

using Solrovan.ManCamSystem;
using Solrovan.Actions;


namespace Solrovan.ManCamSystem.Objects
{
    [Serializable]
    public class MCSShortcut : IAction, IActionDescription
    {       
        string  shortCutName;
        string  objectName;

        MCSShortcutType shortcutType;
        /// <summary>
        /// Fields marked NonSerialized come back null after deserialization, so only the name,
        /// object name and type survive.
        /// </summary>
        [NonSerialized]
        string  description;
        [NonSerialized]
        IRemoteControl remoteControl;       

        public MCSShortcut()
        {
        }

        public MCSShortcut(IRemoteControl remoteControl, string shortCutName, string description)
        {
            this.remoteControl = remoteControl;
            this.shortCutName = shortCutName;
            this.description = description;
        }

        public MCSShortcut(IRemoteControl remoteControl, MCSShortcutType shortcutType, string shortCutName, string description, string objectName)
        {
            this.remoteControl = remoteControl;
            this.shortcutType = shortcutType;
            this.shortCutName = shortCutName;
            this.description = description;
            this.objectName = objectName;
        }

        #region IUnique Member

        public virtual string UID
        {
            get
            {
                return this.shortCutName;
            }
            set
            {
                // Setting UID always throws; the name changes only through ShortCutName.
                throw new DigiAssException("Do not set UID for Action");
            }
        }

        #endregion

        #region IDescription Member

        public virtual string Title
        {
            get 
            {
                // The title is the description text, while Description is always empty.
                return this.description;
            }
        }

        public virtual string Description
        {
            get
            {
                return string.Empty;
            }
        }

        #endregion

        #region IAction Member

        public bool CanDo(object target, object arguments)
        {
            // Any target and arguments are accepted.
            return true;
        }

        public void Do(object target, object arguments)
        {
            // target and arguments are ignored, and only this shortcut is passed on.
            remoteControl.CallShortcutEvent(this);
        }

        #endregion

        #region IAction Member

        public IActionDescription Info
        {
            get { return this; }
        }

        #endregion

        #region Public members

        public string ShortCutName
        {
            get { return shortCutName; }
            set { shortCutName = value; }
        }

        public string ShortCutDescription
        {
            get { return this.description; }
            set { this.description = value; }
        }

        public string ObjectName
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public MCSShortcutType ShortcutType
        {
            get { return shortcutType; }
            set { shortcutType = value; }
        }
        #endregion
    }
}
