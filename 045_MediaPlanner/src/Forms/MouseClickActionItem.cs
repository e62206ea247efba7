using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using storm.controls.planningGrid;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// A mouse action whose clicks are a settings property of type ImmutableList of MouseClickInfo:
    /// bound, it takes the clicks from the property and writes each change of Clicks back to it.
    /// </summary>
    public class MouseClickActionItem : MouseActionItem
    {
        private PropertyInfo bindingProperty;
        private object bindingObject;

        public MouseClickActionItem(string name)
            : base(name, true)
        {
            Clicks.ListChanged += (sender, e) => UpdateEditingObject();
        }

        public void BindToProperty(object obj, string propertyName)
        {
            PropertyInfo property = obj.GetType().GetProperty(propertyName);
            ImmutableList<MouseClickInfo> clicks = (ImmutableList<MouseClickInfo>)property.GetValue(obj, null);
            Clicks.Clear();
            if (clicks != null)
            {
                foreach (MouseClickInfo click in clicks)
                    Clicks.Add(new MouseActionItemDetail(click.IsDoubleClick, click.ModifierKeys, click.MouseButtons));
            }
            bindingProperty = property;
            bindingObject = obj;
        }

        private void UpdateEditingObject()
        {
            if (bindingProperty == null)
                return;
            bindingProperty.SetValue(bindingObject, new ImmutableList<MouseClickInfo>(
                Clicks.Select(x => new MouseClickInfo(x.DoubleClick, x.Button, x.Modifiers))), null);
        }
    }
}
