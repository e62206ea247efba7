/*
 * Display item whose foreground and background colors can be tied, by reflection, to a Color
 * property on another object. A Bind call reads the property's current value into ForeColor or
 * BackColor and remembers the object and property. UpdateEditingObject later writes the item's
 * colors back to whatever was bound. Separate default colors feed ResetSettings and the base-class
 * default properties, and two flags, both on at first, decide what HasForeColor and HasBackColor
 * report.
 */
using System;
using System.Drawing;
using System.Reflection;

namespace MediaPlanner
{
    class StdDisplayItem : DisplayItem
    {
        /// <summary>
        /// Writes back only the colors that have been bound; an unbound color is left alone.
        /// </summary>
        protected override void UpdateEditingObject()
        {
            if (foreColorBindingProperty != null)
            {
                foreColorBindingProperty.SetValue(foreColorBindingObject, ForeColor, null);
            }

            if (backColorBindingProperty != null)
            {
                backColorBindingProperty.SetValue(backColorBindingObject, BackColor, null);
            }
        }

        /// <summary>
        /// The property is looked up on the object's runtime type and must be exactly Color,
        /// otherwise ArgumentException is thrown before anything is stored. Its current value
        /// becomes ForeColor, and only then is the binding recorded.
        /// </summary>
        public void BindForeColor(object obj, string propertyName)
        {
            Type t = obj.GetType();
            PropertyInfo bindingProperty = t.GetProperty(propertyName);
            if (bindingProperty.PropertyType != typeof(Color))
                throw new ArgumentException();

            ForeColor = (Color)bindingProperty.GetValue(obj, null);
            foreColorBindingProperty = bindingProperty;
            foreColorBindingObject = obj;
        }

        /// <summary>
        /// Same as BindForeColor but for the background; binding again replaces the previous object
        /// and property.
        /// </summary>
        public void BindBackColor(object obj, string propertyName)
        {
            Type t = obj.GetType();
            PropertyInfo bindingProperty = t.GetProperty(propertyName);
            if (bindingProperty.PropertyType != typeof(Color))
                throw new ArgumentException();

            BackColor = (Color)bindingProperty.GetValue(obj, null);
            backColorBindingProperty = bindingProperty;
            backColorBindingObject = obj;
        }

        /// <summary>
        /// Binding targets stay null until a Bind call, which is how UpdateEditingObject knows what
        /// to skip. The default colors are Color.Empty until assigned.
        /// </summary>
        PropertyInfo foreColorBindingProperty;
        Object foreColorBindingObject;
        Color defaultForeColor;

        PropertyInfo backColorBindingProperty;
        Object backColorBindingObject;
        Color defaultBackColor;

        /// <summary>
        /// Defaults BackColor property
        /// </summary>
        public Color DefaultBackColor
        {
            get { return defaultBackColor; }
            set { defaultBackColor = value; }
        }

        /// <summary>
        /// Defaults ForeColor property
        /// </summary>
        public Color DefaultForeColor
        {
            get { return defaultForeColor; }
            set { defaultForeColor = value; }
        }

        /// <summary>
        /// Restores the stored defaults; if none were set, both colors become Color.Empty.
        /// </summary>
        public override void ResetSettings()
        {
            ForeColor = defaultForeColor;
            BackColor = defaultBackColor;
        }

        /// <summary>
        /// Overrides the supper
        /// </summary>
        /// <returns>Is ForeColor overriden</returns>
        public override bool HasForeColor
        {
            get { return foreColorEnabled; }
        }

        /// <summary>
        /// Overrides the supper
        /// </summary>
        /// <returns>Is BackColor overriden</returns>
        public override bool HasBackColor
        {
            get { return backColorEnabled; }
        }

        /// <summary>
        /// Starts true, so HasForeColor reports true until ForeColorEnabled is set to false;
        /// backColorEnabled below works the same way.
        /// </summary>
        bool foreColorEnabled = true;

        /// <summary>
        /// Is ForeColor overriden
        /// </summary>
        public bool ForeColorEnabled
        {
            get { return foreColorEnabled; }
            set { foreColorEnabled = value; }
        }

        bool backColorEnabled = true;

        /// <summary>
        /// Is BackColor overriden
        /// </summary>
        public bool BackColorEnabled
        {
            get { return backColorEnabled; }
            set { backColorEnabled = value; }
        }

        public override bool HasFont
        {
            // This item never supplies a font.
            get { return false; }
        }

        /// <summary>
        /// Returns the same field as DefaultBackColor, and DefaultForeColorBase likewise mirrors
        /// DefaultForeColor.
        /// </summary>
        public override Color DefaultBackColorBase
        {
            get { return defaultBackColor; }
        }

        public override Color DefaultForeColorBase
        {
            get { return defaultForeColor; }
        }
    }
}
