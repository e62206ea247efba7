/*
 * Data types for bound grid actions. ClickAction has no members and so compares by reference, and
 * both event-args types carry the chosen action plus a writable Handled flag. MouseClickInfo
 * describes a click by double-click flag, button and modifier keys, with value equality so two
 * separately built descriptions match.
 */
using System;
using System.Windows.Forms;

namespace storm.controls.planningGrid
{
    [Serializable]
    public class ClickAction
    {
    }
    public class ClickActionEventArgs : EventArgs
    {
        public readonly ClickAction Action;
        /// <summary>
        /// Left writable for handlers to set.
        /// </summary>
        public bool Handled;
        public ClickActionEventArgs(ClickAction action)
        {
            this.Action = action;
        }
    }
    public class MouseActionEventArgs : EventArgs
    {
        public readonly MouseAction Action;
        public bool Handled;
        public MouseActionEventArgs(MouseAction action)
        {
            this.Action = action;
        }
    }
    [Serializable]
    public sealed class MouseClickInfo
    {
        public readonly bool IsDoubleClick;
        public readonly MouseButtons MouseButtons;
        public readonly Keys ModifierKeys;
        public MouseClickInfo(bool isDoubleClick, MouseButtons mouseButtons, Keys modifierKeys)
        {
            this.IsDoubleClick = isDoubleClick;
            this.MouseButtons = mouseButtons;
            this.ModifierKeys = modifierKeys;
        }
        /// <summary>
        /// The same reference, including both null, is equal; exactly one null is not.
        /// </summary>
        public static bool operator ==(MouseClickInfo a, MouseClickInfo b)
        {
            if (object.ReferenceEquals(a, b))
            {
                return true;
            }
            if (object.ReferenceEquals(a, null) || object.ReferenceEquals(b, null))
            {
                return false;
            }
            return a.IsDoubleClick == b.IsDoubleClick
                && a.MouseButtons == b.MouseButtons
                && a.ModifierKeys == b.ModifierKeys;
        }
        public static bool operator !=(MouseClickInfo a, MouseClickInfo b)
        {
            return !(a == b);
        }
        public override bool Equals(object obj)
        {
            return (obj is MouseClickInfo && ((MouseClickInfo)obj) == this);
        }
        /// <summary>
        /// XOR of the three parts; equal descriptions always get equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return IsDoubleClick.GetHashCode()
                ^ MouseButtons.GetHashCode()
                ^ ModifierKeys.GetHashCode();
        }
    }
}
