using System;

namespace D23API.Fields
{
    /// <summary>
    /// Flags enum; currently only EnumerableValues is defined.
    /// </summary>
    [Flags]
    public enum FieldOptions
    {
        EnumerableValues = 0x00000001,                // Поле содержит ограниченный список значений

        // Option the schedule integration (060) reads: the field's values come from the service
        DatasourceConstrained = 0x00000002,
    }
}
