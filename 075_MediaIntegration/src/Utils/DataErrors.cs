using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using FluentValidation;
using FluentValidation.Results;

namespace MediaIntegration.Utils
{
    /// <summary>
    /// The errors of an object by its validator, for the two error-reporting bases.
    /// </summary>
    internal sealed class DataErrors
    {
        private readonly object _owner;
        private readonly IValidator _validator;

        public DataErrors(object owner, IValidator validator)
        {
            _owner = owner;
            _validator = validator;
        }

        private ValidationResult Validate()
        {
            return _validator.Validate(new ValidationContext<object>(_owner));
        }

        public bool HasErrors => !Validate().IsValid;

        public string AllErrors => string.Join(Environment.NewLine, Validate().Errors.Select(x => x.ErrorMessage));

        public IEnumerable GetErrors(string property_name)
        {
            return Validate().Errors
                .Where(x => string.IsNullOrEmpty(property_name) || x.PropertyName == property_name || x.PropertyName.StartsWith(property_name + "."))
                .Select(x => x.ErrorMessage)
                .ToList();
        }
    }
}
