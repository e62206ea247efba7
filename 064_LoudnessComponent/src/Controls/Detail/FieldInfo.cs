/*
 * A cell value paired with its type; OpenXmlHelper uses the type to choose the Excel cell data
 * type.
 */
using System;
using static LoudnessComponent.Models.Journal;

namespace LoudnessComponent.Controls.Detail
{
    public class FieldInfo
    {
       
        public object Value { get; private set; }

        public Type FieldType { get; private set; }

        public FieldInfo(object value, Type field_type)
        {
            Value = value;
            FieldType = field_type;
        }
    }
}
