using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Microsoft.Practices.Prism.ViewModel;

namespace Solrovan.Practices.Prism.Extender
{
    /// <summary>
    /// Базовый класс для объекта поддерживающего нотификацию свойств
    /// </summary>
    [Serializable]
    public abstract class ObservableObject : NotificationObject
    {
        /// <summary>
        /// Метод обобщенного присвание значение и вызова события об обновление свойства
        /// </summary>
        /// <typeparam name="T"> DataType of the property</typeparam>
        /// <param name="field"> Reference to property field</param>
        /// <param name="newValue"> Property new value</param>
        /// <param name="propertyExpression"> Lambda expression representing the property</param>
        /// <returns>
        /// true if the value was changed. Otherwise (the new value equals the field), false.
        /// </returns>
        protected virtual bool SetProperty<T>(ref T field, T newValue, Expression<Func<T>> propertyExpression)
        {
            // Equal values return early, so no change notification is raised for a repeated
            // assignment.
            if (EqualityComparer<T>.Default.Equals(field, newValue))
            {
                return false;
            }

            // The field is written before the event so handlers reading the property see the new
            // value.
            field = newValue;
            RaisePropertyChanged(propertyExpression);
            return true;
        }

        /// <summary>
        ///     Sets the property.
        /// </summary>
        /// <typeparam name="T"> DataType of the property</typeparam>
        /// <param name="field"> Reference to property field</param>
        /// <param name="newValue"> Property new value</param>
        /// <param name="propertyName"> Property name</param>
        /// <returns>
        ///     true if the value was changed. Otherwise (the new value equals the field), false.
        /// </returns>
        protected virtual bool SetProperty<T>(ref T field, T newValue, string propertyName)
        {
            // Same rule as the expression overload; the name is passed through unchecked, so a
            // misspelt name raises a notification nobody binds to.
            if (EqualityComparer<T>.Default.Equals(field, newValue))
            {
                return false;
            }

            // Assign before raising so listeners observe the updated field.
            field = newValue;
            RaisePropertyChanged(propertyName);
            return true;
        }
    }
}
