using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using storm.controls.planningGrid;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Display item for a spot identifier style of the planning grid: its colour and font flags are
    /// bound to a PlanningGridTrailerStyle property of another object, and each edit writes a new
    /// style back.
    /// </summary>
    class TrailerDisplayItem : DisplayItem
    {
        private PropertyInfo bindingProperty;
        private object bindingObject;

        public PlanningGridTrailerStyle DefaultTrailerStyle { get; set; }

        /// <summary>
        /// Takes the style from the property; later edits write back to it.
        /// </summary>
        public void BindToProperty(object obj, string propertyName)
        {
            PropertyInfo property = obj.GetType().GetProperty(propertyName);
            PlanningGridTrailerStyle style = (PlanningGridTrailerStyle)property.GetValue(obj, null);
            ForeColor = style.Color;
            Bold = style.Bold;
            Italic = style.Italic;
            Underline = style.Underline;
            bindingProperty = property;
            bindingObject = obj;
        }

        protected override void UpdateEditingObject()
        {
            if (bindingProperty != null)
            {
                bindingProperty.SetValue(bindingObject, new PlanningGridTrailerStyle(ForeColor, Bold, Italic, Underline), null);
            }
        }

        public override void ResetSettings()
        {
            ForeColor = DefaultTrailerStyle.Color;
            Bold = DefaultTrailerStyle.Bold;
            Italic = DefaultTrailerStyle.Italic;
            Underline = DefaultTrailerStyle.Underline;
        }

        public override bool HasForeColor
        {
            get { return true; }
        }

        public override bool HasBackColor
        {
            get { return false; }
        }

        public override bool HasFont
        {
            get { return true; }
        }

        public override Color DefaultForeColorBase
        {
            get { return DefaultTrailerStyle.Color; }
        }

        public override Color DefaultBackColorBase
        {
            get { return Color.Empty; }
        }
    }
}
