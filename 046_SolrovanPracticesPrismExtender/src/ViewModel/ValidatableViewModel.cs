using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using Solrovan.Practices.Prism.Extender.View;
using Microsoft.Practices.Prism.ViewModel;

namespace Solrovan.Practices.Prism.Extender.ViewModel
{
    /// <summary>
    /// Абстрактная модель вида с поддержкой валидации
    /// </summary>
    public abstract class ValidatableViewModel : ViewModel, IDataErrorInfo
    {
        /// <summary>
        /// Список валидационных ошибок
        /// </summary>
        private readonly Dictionary<string, List<System.ComponentModel.DataAnnotations.ValidationResult>> _errors =
            new Dictionary<string, List<System.ComponentModel.DataAnnotations.ValidationResult>>();

        /// <summary>
        /// Конструктор валидируемой модели вида
        /// </summary>
        /// <param name="view"> Вид</param>
        protected ValidatableViewModel(IView view) : base(view)
        {
        }

        /// <summary>
        /// Метод получения Ошибок
        /// </summary>
        public string Error
        {
            get
            {
                // Object-level errors are never reported here; only per-property errors via the
                // indexer.
                return null;
            }
        }

        /// <summary>
        /// Метод получения первой ошибки валидации для колонки
        /// </summary>
        /// <param name="columnName"> Имя проверенной колонки</param>
        /// <returns> Данные проверенной колонки</returns>
        public string this[string columnName]
        {
            // Returns only the first message for a property, or null when it has none.
            get
            {
                string result = null;
                // Errors not tied to a member are stored under the empty string key.
                if (_errors.ContainsKey(columnName))
                {
                    var res = _errors[columnName].FirstOrDefault();
                    if (res != null)
                    {
                        result = res.ErrorMessage;
                    }
                }

                return result;
            }
        }

        protected bool HasError
        {
            get
            {
                // True while any property or object-level error is stored.
                return _errors.Any();
            }
        }

        /// <summary>
        /// Метод провалидации всех элементов на таком виде
        /// </summary>
        /// <returns> Возвращает результат валидации</returns>
        protected bool Validate()
        {
            // A full validation discards all earlier results, including those from
            // ValidateProperty.
            if (_errors.Any())
            {
                _errors.Clear();
            }

            var results = new List<System.ComponentModel.DataAnnotations.ValidationResult>();
            var context = new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null);
            // The final true validates all attribute kinds, not only Required.
            System.ComponentModel.DataAnnotations.Validator.TryValidateObject(
                this,
                context,
                results,
                true
            );

            if (results.Any())
            {
                // A result naming several members is stored under each of them.
                foreach (var vr in results)
                {
                    //проверяем, произошли ли ошибки с какими-то конкретными полями
                    //если ошибки не связаны с отдельными полями, то заносим ошибку в общий список
                    IEnumerable<string> members = vr.MemberNames.Any() ? vr.MemberNames : new[] { string.Empty };
                    foreach (string name in members)
                    {
                        //если ошибоки для поля с таким именем еще не было, то заносим ось в общий список
                        //иначе добавляем ошибку в уже существующий список ошибок

                        if (!_errors.ContainsKey(name))
                        {
                            // Every error stored for a name raises a change notification.
                            _errors.Add(name, new List<System.ComponentModel.DataAnnotations.ValidationResult>
                            {
                                vr
                            });
                            RaisePropertyChanged(name);
                        }
                        else
                        {
                            _errors[name].Add(vr);
                            RaisePropertyChanged(name);
                        }
                    }
                }

                // Any result at all counts as failure.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Метод провалидации элемента в вместе с его именем
        /// </summary>
        /// <param name="value"> Проверяемое значение</param>
        /// <param name="propertyName"> Проверенное имя</param>
        /// <returns> Возвращает значение свойства элемента</returns>
        protected bool ValidateProperty(object value, string propertyName)
        {
            // An empty name would map to the object-level error key.
            if (string.IsNullOrEmpty(value: propertyName))
            {
                throw new ArgumentException("The argument propertyName must no be a null or empty");
            }

            var context = new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null)
            {
                MemberName = propertyName
            };

            var errs = new List<System.ComponentModel.DataAnnotations.ValidationResult>();
            // Failing results replace any earlier list for this property; success removes its
            // entry.
            if (!System.ComponentModel.DataAnnotations.Validator.TryValidateProperty(value, context, errs))
            {
                _errors[propertyName] = errs;
                return false;
            }

            _errors.Remove(propertyName);

            return true;
        }

        /// <summary>
        /// Метод провалидации свойств с проверкой по типу после провалидации
        /// </summary>
        /// <param name="value"> Проверяемое значение</param>
        /// <param name="propertyExpression"> Провалидированое выражение</param>
        /// <returns> Возвращает результат валидации по типу</returns>
        protected bool ValidateProperty<T>(object value, Expression<Func<T>> propertyExpression)
        {
            // The property name is taken from the lambda, so renames stay in step.
            string propertyName = PropertySupport.ExtractPropertyName(propertyExpression);
            return ValidateProperty(value, propertyName);
        }

        /// <summary>
        /// Метод установка свойств с последующим извещением об ошибках и валидации
        /// </summary>
        /// <param name="field"> Поле</param>
        /// <param name="value"> Проверяемое значение</param>
        /// <param name="propertyName"> Проверяемое имя</param>
        /// <returns> Возвращает результат обработки</returns>
        [SuppressMessage("ReSharper", "RedundantNameQualifier")]
        protected bool SetPropertyAndValidate<T>(ref T field, T value, string propertyName)
        {
            // Checked before SetProperty so an empty name never raises a notification.
            if (string.IsNullOrEmpty(value: propertyName))
            {
                throw new ArgumentNullException("The argument propertyName must not be null or empty");
            }

            bool result = false;

            // Validation runs only when the value actually changes; an unchanged value returns
            // false even when it is valid.
            if (SetProperty(ref field, newValue: value, propertyName: propertyName))
            {
                result = ValidateProperty(value: value, propertyName: propertyName);
            }

            return result;
        }

        /// <summary>
        /// Метод установка свойств с последующим извещением об ошибках и валидации с проверкой по типам
        /// </summary>
        /// <typeparam name="T"> Тип, который валидируем</typeparam>
        /// <param name="field"> Поле</param>
        /// <param name="value"> Проверяемое значение</param>
        /// <param name="propertyExpression"> Проверенное выражение</param>
        /// <returns> Возвращает результат проверки по типу для каждого проверенного свойства</returns>
        protected bool SetPropertyAndValidate<T>(ref T field, T value,
            Expression<Func<T>> propertyExpression)
        {
            // Name is extracted from the lambda, then the string overload does the work.
            string propertyName = PropertySupport.ExtractPropertyName(propertyExpression);
            return SetPropertyAndValidate(ref field, value, propertyName);
        }
    }
}
