/*
 * Backs the dialog that edits one configuration. It works on XPlayerConfiguration, a new default
 * when no configuration is given or a clone of the given one, so edits do not touch the source
 * object. Each setter validates through data annotations, copies the value into the working copy
 * when SetPropertyAndValidate returns true, and re-evaluates the OK command. The receiver host,
 * module and variable must together differ from every other configuration in the supplied list, so
 * changing one of them revalidates the other two. While open, the dialog relays the source's
 * runtime state changes, and it detaches from the source on close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solrovan.Practices.Prism.Extender.ViewModel;
using ValueXPlayer.Plugins.Model;
using Solrovan;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using Solrovan.Practices.Prism.Extender.View;
using System.Collections;
using System.Linq.Expressions;
using ValueXPlayer.Plugins.Properties;

namespace ValueXPlayer.Plugins.ViewModel
{
    public class ValueXPlayerConfigurationWindowViewModel : DialogValidatableViewModelPosition, IValueXPlayerConfiguration
    {
        /// <summary>
        /// Characters that ValidateEvtAddress rejects in event host and module names.
        /// </summary>
        private static char[] prohibitChar = new char[] { '/', '.' };
        private const string _validationMethod = "ValidateEvtAddress";
        private const string _validationRecieverWithVariable = "ValidateRecieverAddressWithVariable";
        private const string _evtAddressField = "EvtAddressValidationResult";
        private const string _requiredField = "RequiredField";
        /// <summary>
        /// Other configurations used for the receiver uniqueness check; null turns the check off.
        /// </summary>
        private readonly IEnumerable<ValueXPlayerConfiguration> _configurationList;
        /// <summary>
        /// The configuration being edited, or null when creating a new one. Its state is shown, and
        /// OK requires the working copy to differ from it.
        /// </summary>
        private readonly ValueXPlayerConfiguration _sourceConfiguration;

        public readonly ValueXPlayerConfiguration XPlayerConfiguration;

        private string _eventSender;
        private string _eventSenderHost;
        private string _scheduleName;
        private int _requireElementCount;

        private const string _recieverVariableProperty = "RecieverVariable";
        private string _reciever;

        private const string _recieverModuleProperty = "RecieverModule";
        private string _recieverModule;

        private const string _recieverHostProperty = "RecieverHost";
        private string _recieverHost;


        public ValueXPlayerConfigurationWindowViewModel(IDialogWindow View, Solrovan.IValueContainer rootNode, ValueXPlayerConfiguration configuration = null,
            IEnumerable<ValueXPlayerConfiguration> configurationList = null)
            :
            base(View, rootNode)
        {
            // With no source configuration the list is kept whole, since the new configuration is
            // not in it yet.
            if (configuration == null)
            {
                _configurationList = configurationList;

                XPlayerConfiguration = new ValueXPlayerConfiguration(4);
            }
            else
            {
                // The edited configuration is removed by reference so its own receiver does not
                // count as a duplicate; ToArray fixes the list as it stands now.
                _configurationList = configurationList == null ? null : configurationList.Where(o=>o != configuration).ToArray();
                _sourceConfiguration = configuration;
                // Subscribed here and removed in CloseWindow.
                _sourceConfiguration.PropertyChanged += ValueXPlayerStateChangeHandler;

                XPlayerConfiguration = (ValueXPlayerConfiguration)configuration.Clone();
            }

            // Backing fields are filled directly, so no validation or change notification runs
            // during construction.
            _eventSender = XPlayerConfiguration.EventSender;
            _eventSenderHost = XPlayerConfiguration.EventSenderHost;
            _scheduleName = XPlayerConfiguration.ScheduleName;
            _reciever = XPlayerConfiguration.RecieverVariable;
            _recieverHost = XPlayerConfiguration.RecieverHost;
            _recieverModule = XPlayerConfiguration.RecieverModule;
            _requireElementCount = XPlayerConfiguration.RequireElementCount;
        }

        [Required(ErrorMessageResourceType = typeof(Resources), ErrorMessageResourceName = _requiredField)]
        [CustomValidation(typeof(ValueXPlayerConfigurationWindowViewModel), _validationMethod)]
        public string EventSender
        {
            get { return _eventSender; }
            set
            {
                // The working copy is updated only when SetPropertyAndValidate returns true; OK is
                // re-evaluated either way.
                if (SetPropertyAndValidate(ref _eventSender, value, () => EventSender))
                    XPlayerConfiguration.EventSender = value;

                this.OkCommand.RaiseCanExecuteChanged();
            }
        }

        [CustomValidation(typeof(ValueXPlayerConfigurationWindowViewModel), _validationMethod)]
        public string EventSenderHost
        {
            get { return _eventSenderHost; }
            set
            {
                if (SetPropertyAndValidate(ref _eventSenderHost, value, () => EventSenderHost))
                    XPlayerConfiguration.EventSenderHost = value;

                this.OkCommand.RaiseCanExecuteChanged();
            }
        }

        [Required(ErrorMessageResourceType = typeof(Resources), ErrorMessageResourceName = _requiredField)]
        public string ScheduleName
        {
            get { return _scheduleName; }
            set
            {
                if (SetPropertyAndValidate(ref _scheduleName, value, () => ScheduleName))
                    XPlayerConfiguration.ScheduleName = value;

                this.OkCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Accepts 1 to 24 inclusive; for example, 0 or 25 produce the Range resource message.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Range(1, 24, ErrorMessageResourceType = typeof(Resources), ErrorMessageResourceName = "Range")]
        public int RequireElementCount
        {
            get { return _requireElementCount; }
            set
            {
                if (SetPropertyAndValidate(ref _requireElementCount, value, ()=>RequireElementCount))
                    XPlayerConfiguration.RequireElementCount = value;

                this.OkCommand.RaiseCanExecuteChanged();
            }
        }

        [Required(ErrorMessageResourceType = typeof(Resources), ErrorMessageResourceName = _requiredField)]
        [CustomValidation(typeof(ValueXPlayerConfigurationWindowViewModel), _validationRecieverWithVariable)]
        public string RecieverVariable
        {
            get { return _reciever; }
            set
            {
                // The name is passed as a string, so _recieverVariableProperty must stay equal to
                // this property's name.
                if (SetPropertyAndValidate(ref _reciever, value, _recieverVariableProperty))
                    XPlayerConfiguration.RecieverVariable = value;

                // Uniqueness depends on all three receiver fields, so the other two are
                // revalidated. For example, changing the variable away from a duplicate also
                // clears the error on host and module.
                ValidateRecieverFields(_recieverVariableProperty);
                this.OkCommand.RaiseCanExecuteChanged();
            }
        }


        [Required(ErrorMessageResourceType = typeof(Resources), ErrorMessageResourceName = _requiredField)]
        [CustomValidation(typeof(ValueXPlayerConfigurationWindowViewModel), _validationMethod)]
        [CustomValidation(typeof(ValueXPlayerConfigurationWindowViewModel), _validationRecieverWithVariable)]
        public string RecieverModule
        {
            get { return _recieverModule; }
            set
            {

                if (SetPropertyAndValidate(ref _recieverModule, value, _recieverModuleProperty))
                    XPlayerConfiguration.RecieverModule = value;

                ValidateRecieverFields(_recieverModuleProperty);
                this.OkCommand.RaiseCanExecuteChanged();
            }
        }

        [CustomValidation(typeof(ValueXPlayerConfigurationWindowViewModel), _validationMethod)]
        [CustomValidation(typeof(ValueXPlayerConfigurationWindowViewModel), _validationRecieverWithVariable)]
        public string RecieverHost
        {
            get { return _recieverHost; }
            set
            {
                if (SetPropertyAndValidate(ref _recieverHost, value, _recieverHostProperty))
                    XPlayerConfiguration.RecieverHost = value;

                ValidateRecieverFields(_recieverHostProperty);
                this.OkCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Only state changes are relayed, under the same name, because this view-model's
        /// ValueXPlayerState reads straight from the source.
        /// </summary>
        private void ValueXPlayerStateChangeHandler(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == ValueXPlayerConfiguration.ValueXPlayerStateProperty)
            {
                RaisePropertyChanged(e.PropertyName);
            }
        }

        public ValueXPlayerState ValueXPlayerState
        {
            get
            {
                // A new configuration has no runtime state to show.
                if (_sourceConfiguration == null)
                    return null;
                else
                    return _sourceConfiguration.ValueXPlayerState;
            }
        }


        /// <summary>
        /// Null and empty values pass, leaving emptiness to Required where it is applied. Any '/'
        /// or '.' fails, so "a.b" is rejected and "ValueServer" passes.
        /// </summary>
        public static ValidationResult ValidateEvtAddress(string value, ValidationContext context)
        {
            if (value != null && value.IndexOfAny(prohibitChar) > -1)
                return new ValidationResult(Resources.EvtAddressValidationResult);

            return ValidationResult.Success;
        }

        /// <summary>
        /// Names of the three receiver properties, built once on first use. They drive the sibling
        /// revalidation and are the members an uniqueness error is attached to.
        /// </summary>
        string[] _reciverFieldArray;
        string[] ReciverFieldArray
        {
            get
            {
                if (_reciverFieldArray == null)
                    _reciverFieldArray = new[] { _recieverModuleProperty, _recieverHostProperty, _recieverVariableProperty };
                return _reciverFieldArray;
            }
        }

        void ValidateRecieverFields(string currentProp)
        {
            if (string.IsNullOrEmpty(currentProp))
                return;

            var type = typeof(ValueXPlayerConfigurationWindowViewModel);

            foreach (var fieldName in ReciverFieldArray)
            {
                if (fieldName == currentProp)
                    continue;

                // Each sibling is read by reflection through its name constant. If a property is
                // renamed without its constant, GetProperty returns null and this call throws.
                var value = type.GetProperty(fieldName).GetValue(this, null);
                ValidateProperty(value, fieldName);
                // Makes bound views query the sibling again, so its updated error shows.
                base.RaisePropertyChanged(fieldName);
            }
        }

        /// <summary>
        /// Ignores value and reads all three receiver fields from the instance being validated,
        /// which must be this view-model. Matching uses ordinal, case-sensitive string equality,
        /// and the error is attached to all three members.
        /// </summary>
        public static ValidationResult ValidateRecieverAddressWithVariable(string value, ValidationContext context)
        {
            var viewModel = (ValueXPlayerConfigurationWindowViewModel)context.ObjectInstance;

            if (viewModel._configurationList == null)
                return ValidationResult.Success;

            if (viewModel._configurationList.Any(o => o.RecieverHost == viewModel.RecieverHost && o.RecieverModule == viewModel.RecieverModule &&
                                                     o.RecieverVariable == viewModel.RecieverVariable))
                return new ValidationResult(ValueXPlayer.Plugins.Properties.Resources.RecieverAlreadyExists, viewModel.ReciverFieldArray);

            return ValidationResult.Success;
        }

        public override Microsoft.Practices.Prism.Commands.DelegateCommand OkCommand
        {
            get
            {
                // Built once. It can execute only with no errors and a passing Validate, and then
                // only for a new configuration or one that differs from the source by Equals.
                // HasError is checked first, so Validate is skipped when errors already exist.
                if (_okCommand == null)
                    _okCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand(() => { this.CloseWindow(true); }, () => { return !HasError && Validate() ? (_sourceConfiguration == null || !_sourceConfiguration.Equals(XPlayerConfiguration)) : false; });

                return _okCommand;
            }
        }

        public override void CloseWindow(bool DialogResult)
        {
            // Detaching lets the source, which outlives the dialog, drop its reference to this
            // view-model.
            if (_sourceConfiguration != null)
            {
                _sourceConfiguration.PropertyChanged -= ValueXPlayerStateChangeHandler;
            }            

            base.CloseWindow(DialogResult);
        }
    }
}
