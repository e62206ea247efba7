using System;
using System.ComponentModel;
using System.Linq;
using D3API.Common.Tunable;

namespace D3API.Gui
{
    /// <summary>
    /// Settings editor for objects that keep their settings in public fields (e.g. 008's
    /// AdjustBlkSizesArgs): a TunableGrid that shows the public fields beside the properties, and
    /// the fields of a field's object below it.
    /// </summary>
    public class TunableEditor : TunableGrid, Solrovan.ITunable
    {
        public new object TunableSettings
        {
            get { return (SelectedObject as FieldsView)?.Target ?? SelectedObject; }
            set { base.TunableSettings = value == null ? null : new FieldsView(value); }
        }

        /// <summary>
        /// An object seen with its public fields as properties.
        /// </summary>
        private class FieldsView : CustomTypeDescriptor
        {
            public readonly object Target;

            public FieldsView(object target) : base(TypeDescriptor.GetProvider(target).GetTypeDescriptor(target))
            {
                Target = target;
            }

            public override object GetPropertyOwner(PropertyDescriptor pd)
            {
                return Target;
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                return Properties(Target, TypeDescriptor.GetProperties(Target, attributes));
            }

            public override PropertyDescriptorCollection GetProperties()
            {
                return Properties(Target, TypeDescriptor.GetProperties(Target));
            }

            public static PropertyDescriptorCollection Properties(object target, PropertyDescriptorCollection properties)
            {
                var fields = target.GetType().GetFields().Where(f => !f.IsStatic).Select(f => (PropertyDescriptor)new FieldDescriptor(f));
                return new PropertyDescriptorCollection(properties.Cast<PropertyDescriptor>().Concat(fields).ToArray());
            }
        }

        /// <summary>
        /// A public field as a property; a field of a class type other than string is expandable.
        /// </summary>
        private class FieldDescriptor : PropertyDescriptor
        {
            private readonly System.Reflection.FieldInfo _field;

            public FieldDescriptor(System.Reflection.FieldInfo field) : base(field.Name, field.GetCustomAttributes(true).OfType<Attribute>().ToArray())
            {
                _field = field;
            }

            public override Type ComponentType => _field.DeclaringType;
            public override bool IsReadOnly => _field.IsInitOnly;
            public override Type PropertyType => _field.FieldType;
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }
            public override object GetValue(object component) { return _field.GetValue(component); }
            public override void SetValue(object component, object value) { _field.SetValue(component, value); OnValueChanged(component, EventArgs.Empty); }

            public override TypeConverter Converter =>
                _field.FieldType.IsClass && _field.FieldType != typeof(string) && !typeof(System.Collections.IEnumerable).IsAssignableFrom(_field.FieldType)
                    ? new FieldsConverter() : base.Converter;
        }

        private class FieldsConverter : ExpandableObjectConverter
        {
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
                return FieldsView.Properties(value, TypeDescriptor.GetProperties(value, attributes));
            }
        }
    }
}
