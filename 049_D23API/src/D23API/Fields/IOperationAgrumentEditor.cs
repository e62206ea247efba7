using System;
using System.Collections.Generic;

namespace D23API.Fields
{
    /// <summary>
    /// Edits one argument of a field operation.
    /// </summary>
    public interface IOperationAgrumentEditor
    {
        /// <summary>
        /// Функция, которая принимает одну структуру и выджает коллекцию значений, орграничивающих диапазаон
        /// возможных значений редактируемого аргумента операции.
        /// В качестве входящего значения передаётся структура с полями {connection, table, field}
        /// Если функция не задана, то возвращается как возможный ListOfValues, указанный в описании операции.
        /// </summary>
        Func<object, IEnumerable<object>> AvailableValues { get; set; }

        /// <summary>
        /// Describes the operation whose argument is edited.
        /// </summary>
        FieldOperationDescription OperationDescription { get; set; }

        /// <summary>
        /// Значение аргумента операции
        /// </summary>
        object Value { get; set; }

        /// <summary>
        /// Reports whether Value holds no argument.
        /// </summary>
        bool IsEmpty { get; }
    }
}
