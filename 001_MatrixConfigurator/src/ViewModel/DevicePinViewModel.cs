/*
 * Dialog view model for editing one DevicePin of an AxiaNode. Its rules depend on the parent
 * node's MatrixType. For MVG, the Number check is skipped and OK needs an AbonentId. For DVG, OK
 * needs a non-zero Number. Number and AbonentId are validated before they are stored. The
 * detection and clip properties are stored first and then checked against fixed ranges, with
 * errors kept in the base class's DataErrors. Every setter that changes a value makes OkCommand
 * re-check whether it can run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solrovan;
using Solrovan.Helpers;
using Solrovan.Practices.Prism.Extender.View;
using MatrixConfigurator.Helper;
using MatrixConfigurator.Model;
using MatrixConfigurator.Properties;
using MatrixConfigurator.ViewModel.System;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
// (no "using MatrixTypes": Model has its own MatrixPin and InputType)

namespace MatrixConfigurator.ViewModel
{
    public class DevicePinViewModel : MatrixDialogViewModel, IDevicePin
    {
        #region fields

        private readonly DevicePin _devicePin;
        /// <summary>
        /// Cache for InputTypeSource, built on first read.
        /// </summary>
        private Dictionary<InputType, string> _inputTypeSource;

        #endregion

        #region constructor

        public DevicePinViewModel(IDialogWindow view, DevicePin devicePin, IValueContainer confNode)
            : base(view, confNode)
        {
            if (devicePin == null)
                throw new ArgumentNullException(@"matrixPin is not be a null");
            _devicePin = devicePin;
            // The two detection validators are placed in the base class's
            // _validatationMethodsGroup. The clip validators are not in this group; they run only
            // from their own setters.
            _validatationMethodsGroup = new Action[]
            {
                ValidateDetectOffTime, 
                ValidateDetectTreshold
            };
        }

        #endregion

        public DevicePin DevicePin { get { return _devicePin; } }
        public string DeviceId { get { return _devicePin.DeviceId; } }

        #region Number

        /// <summary>
        /// For an MVG parent, every Number is accepted. Otherwise the value must be in the
        /// inclusive range 1 to 24, and no pin of the same Type on the parent may already use it.
        /// For example, with Type unchanged, 25 fails the range check and 3 fails if another pin of
        /// that Type already has Number 3.
        /// </summary>
        private bool ValidateNumber(int value)
        {
            if (_devicePin.Parent.MatrixType == MatrixTypes.MatrixTypes.MVG)
            {
                return true;
            }
            var result = false;
            if (value < 1 || value > 24)
                DataErrors[ConstantLibrary.NumberProperty] = string.Format(Resources.RangeErrorFormat, 1, 24);
            else if (Parent.Pins.Any(o => (o.Type == Type) && (o.Number == value)))
                DataErrors[ConstantLibrary.NumberProperty] =
                    string.Format(Resources.AllreadyExistsErrorFormat, EnumDescription.GetDescription<LocalizedDescriptionAttribute>(Type));
            else
            {
                result = true;
                DataErrors.Remove(ConstantLibrary.NumberProperty);
            }
            return result;
        }

        public int Number
        {
            get { return _devicePin.Number; }
            set
            {
                // A Number is stored only while AbonentId is empty. Once an AbonentId is set, new
                // Number values are dropped, but the command is still re-checked.
                if (string.IsNullOrEmpty(AbonentId) && ValidateNumber(value))
                {
                    _devicePin.Number = value;
                    RaisePropertyChanged(ConstantLibrary.NumberProperty);
                    // DeviceId is read from the model, so bindings to it are told to refresh after
                    // the Number changes.
                    RaisePropertyChanged(ConstantLibrary.DeviceIdProperty);
                }
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region AbonentId

        /// <summary>
        /// The value must not be null, because it is trimmed before any check. Blank or
        /// whitespace-only input is rejected. The trimmed text must not match the AbonentId of any
        /// pin of the same Type on the parent.
        /// </summary>
        private bool ValidateAbonentId(string value)
        {
            var result = false;
            if (string.IsNullOrEmpty(value.Trim()))
                DataErrors[ConstantLibrary.AbonentIdProperty] = Resources.EmptyValue;
            else if (Parent.Pins.Any(o => (o.Type == Type) && (o.AbonentId == value.Trim())))
                DataErrors[ConstantLibrary.AbonentIdProperty] =
                    string.Format(Resources.AllreadyExistsErrorFormat, EnumDescription.GetDescription<LocalizedDescriptionAttribute>(Type));
            else
            {
                result = true;
                DataErrors.Remove(ConstantLibrary.AbonentIdProperty);
            }
            return result;
        }

        public string AbonentId
        {
            get { return _devicePin.AbonentId; }
            set
            {
                if (ValidateAbonentId(value))
                {
                    // The trimmed value is what gets stored, so " A1 " is saved as "A1".
                    _devicePin.AbonentId = value.Trim();
                    RaisePropertyChanged(ConstantLibrary.AbonentIdProperty);
                    RaisePropertyChanged(ConstantLibrary.DeviceIdProperty);
                }
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        public AxiaNode Parent { get { return _devicePin.Parent; } }

        #region Type

        /// <summary>
        /// Maps each InputType value to its localized description so the view can offer the types
        /// as a choice list.
        /// </summary>
        public Dictionary<InputType, string> InputTypeSource
        {
            get
            {
                if (_inputTypeSource == null)
                    _inputTypeSource = Enum.GetValues(typeof(InputType)).Cast<InputType>().ToDictionary(o => o,
                                                                                                        o =>
                                                                                                        EnumDescription
                                                                                                            .
                                                                                                            GetDescription<LocalizedDescriptionAttribute>
                                                                                                            (
                                                                                                                o));
                return _inputTypeSource;
            }
        }

        public InputType Type
        {
            get { return _devicePin.Type; }
            set
            {
                // Changing Type does no validation. Only DeviceIdProperty is raised, because
                // DeviceId is read from the model.
                if(_devicePin.Type!=value)
                {
                    _devicePin.Type = value;
                    RaisePropertyChanged(ConstantLibrary.DeviceIdProperty);
                }
            }
        }

        #endregion

        public string Title
        {
            // Inserts the localized description of the current Type into the TitleFormat resource.
            get { return string.Format(Resources.TitleFormat, EnumDescription.GetDescription<LocalizedDescriptionAttribute>(Type)); }
        }

        /// <summary>
        /// Detection off time must be strictly greater than zero, so 0 is rejected.
        /// </summary>
        private void ValidateDetectOffTime()
        {
            if (DetectOffTime <= 0)
                DataErrors[ConstantLibrary.DetectOffTimeProperty] = Resources.ValueShouldGreaterThenZero;
            else
                DataErrors.Remove(ConstantLibrary.DetectOffTimeProperty);
        }

        public double DetectOffTime
        {
            get { return _devicePin.DetectOffTime; }
            set
            {
                // Unlike Number, the new value is written to the model before it is validated. An
                // out-of-range value is therefore kept, and its error stays in DataErrors.
                if (_devicePin.DetectOffTime != value)
                {
                    _devicePin.DetectOffTime = value;
                    RaisePropertyChanged(ConstantLibrary.DetectOffTimeProperty);
                    ValidateDetectOffTime();
                    OkCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Accepts the inclusive range -144 to 0. For example, -144 passes and 0.5 fails.
        /// </summary>
        private void ValidateDetectTreshold()
        {
            if (DetectTreshold < -144 || DetectTreshold > 0)
                DataErrors[ConstantLibrary.DetectTresholdProperty] =
                    string.Format(Resources.RangeErrorFormat, -144, 0);
            else
                DataErrors.Remove(ConstantLibrary.DetectTresholdProperty);
        }

        public double DetectTreshold
        {
            get { return _devicePin.DetectTreshold; }
            set
            {
                if (_devicePin.DetectTreshold != value)
                {
                    _devicePin.DetectTreshold = value;
                    RaisePropertyChanged(ConstantLibrary.DetectTresholdProperty);
                    ValidateDetectTreshold();
                    OkCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Accepts the inclusive range 0 to 30, checked against the value already stored in the
        /// model.
        /// </summary>
        private void ValidateClipDetectOffTime()
        {
            if (_devicePin.ClipDetectOffTime < 0 || _devicePin.ClipDetectOffTime > 30)
                DataErrors[ConstantLibrary.ClipDetectOffTimeProperty] =
                    string.Format(Resources.RangeErrorFormat, 0, 30);
            else
                DataErrors.Remove(ConstantLibrary.ClipDetectOffTimeProperty);
        }
        public double ClipDetectOffTime
        {
            get { return _devicePin.ClipDetectOffTime; }
            set
            {
                // An unchanged value returns early, so no notification or validation runs.
                if (_devicePin.ClipDetectOffTime == value) return;
                _devicePin.ClipDetectOffTime = value;
                RaisePropertyChanged(ConstantLibrary.ClipDetectOffTimeProperty);
                ValidateClipDetectOffTime();
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Accepts the inclusive range -100 to 0, read from the model after the setter has stored
        /// the value.
        /// </summary>
        private void ValidateClipDetectThreshold()
        {
            if (_devicePin.ClipDetectThreshold < -100 || _devicePin.ClipDetectThreshold > 0)
                DataErrors[ConstantLibrary.ClipDetectThresholdProperty] =
                    string.Format(Resources.RangeErrorFormat, -100, 0);
            else
                DataErrors.Remove(ConstantLibrary.ClipDetectThresholdProperty);
        }
        public double ClipDetectThreshold
        {
            get { return _devicePin.ClipDetectThreshold; }
            set
            {
                if (_devicePin.ClipDetectThreshold == value) return;
                _devicePin.ClipDetectThreshold = value;
                RaisePropertyChanged(ConstantLibrary.ClipDetectThresholdProperty);
                ValidateClipDetectThreshold();
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// This flag has no validation; it only notifies when it changes.
        /// </summary>
        public bool ClearDisabledMeters
        {
            get { return _devicePin.ClearDisabledMeters; }
            set
            {
                if (_devicePin.ClearDisabledMeters != value)
                {
                    _devicePin.ClearDisabledMeters = value;
                    RaisePropertyChanged(ConstantLibrary.ClearDisabledMetersProperty);
                    OkCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Created once and cached. It cannot run for a DVG parent while Number is 0, or for an MVG
        /// parent while AbonentId is empty. Otherwise it defers to the base class's
        /// _canExecuteOkCommand. Running it closes the window with a true result.
        /// </summary>
        public override DelegateCommand OkCommand
        {
            get
            {
                if (_okCommand == null)
                    _okCommand = new DelegateCommand(() => CloseWindow(true), () =>
                    {
                        if(_devicePin.Parent.MatrixType==MatrixTypes.MatrixTypes.DVG && Number==0)
                            return false;

                        if (_devicePin.Parent.MatrixType == MatrixTypes.MatrixTypes.MVG && string.IsNullOrEmpty(AbonentId))
                            return false;
                        return _canExecuteOkCommand();
                    }
                    );
                return _okCommand;
            }
        }
    }
}
