/*
 * Dialog view model that edits one MatrixPin in place: each property reads from and writes
 * straight to the wrapped pin. Setters skip unchanged values, raise change notifications (which
 * the base class also uses to mark the dialog as changed) and refresh whether OK can run. Name is
 * checked for being empty and for being unique within the source collection, and the result goes
 * into DataErrors. Title and CueIsVisible are derived from Type, so the Type setter raises
 * notifications for them too.
 */
namespace MatrixConfigurator.ViewModel
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using Solrovan;
    using Solrovan.Practices.Prism.Extender.View;
    using Solrovan.Helpers;
    using Helper;
    using Model;
    using Properties;

    public class MatrixPinViewModel : System.MatrixDialogViewModel, IMatrixPin
    {
        private readonly MatrixPin _matrixPin;
        private readonly IList<MatrixPin> _sourceCollection;
        private Dictionary<InputType, string> _inputTypeSource;

        /// <summary>
        /// Both the pin and the collection used for the name uniqueness check are required. Null
        /// for either throws ArgumentNullException.
        /// </summary>
        public MatrixPinViewModel(IDialogWindow view, MatrixPin matrixPin, IList<MatrixPin> sourceCollection, IValueContainer confNode)
            : base(view, confNode)
        {
            if (null == matrixPin)
                throw new ArgumentNullException("MatrixPin is not be a null");
            _matrixPin = matrixPin;


            if (null == sourceCollection)
                throw new ArgumentNullException("SourceCollection is not be a null");
            _sourceCollection = sourceCollection;
        }

        public MatrixPin MatrixPin
        {
            get { return _matrixPin; }
        }

        #region Properties

        public bool IsReadOnly
        {
            get { return _matrixPin.IsReadOnly; }
        }

        public string DeviceId
        {
            get { return _matrixPin.DeviceId; }
            set { _matrixPin.DeviceId = value; }
        }

        public string MatrixId
        {
            get { return _matrixPin.MatrixId; }
            set { _matrixPin.MatrixId = value; }
        }

        private void ValidateName()
        {
            if (string.IsNullOrEmpty(Name))
                DataErrors[ConstantLibrary.NameProperty] = Resources.RequiredError;
            else if (_sourceCollection.Any(o => o.Name == Name))
                DataErrors[ConstantLibrary.NameProperty] =
                    string.Format(Resources.AllreadyExistsErrorFormat, Resources.In + "/" + Resources.Out);
            else
                DataErrors.Remove(ConstantLibrary.NameProperty);
        }

        public string Name
        {
            get { return _matrixPin.Name; }
            set
            {
                if (_matrixPin.Name == value) return;
                // The pin is updated before ValidateName runs, because ValidateName reads the new
                // value back through the Name getter.
                _matrixPin.Name = value;

                RaisePropertyChanged(ConstantLibrary.NameProperty);
                // Отслеживаем изменения
                ValidateName();
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        public string Title
        {
            get { return string.Format(Resources.TitleFormat, Type.GetDescription<LocalizedDescriptionAttribute>()); }
        }

        public Dictionary<InputType, string> InputTypeSource
        {
            get
            {
                // Built once on first read: it maps every InputType value to its localized
                // description, for use as a selection list.
                if (null == _inputTypeSource)
                    _inputTypeSource = Enum.GetValues(typeof (InputType))
                        .Cast<InputType>().ToDictionary(o => o, o =>o.GetDescription<LocalizedDescriptionAttribute>());

                return _inputTypeSource;
            }
        }

        public InputType Type
        {
            get { return _matrixPin.Type; }
            set
            {
                if (_matrixPin.Type == value) return;
                _matrixPin.Type = value;

                RaisePropertyChanged(ConstantLibrary.TypeProperty);
                // Title and CueIsVisible are both computed from Type, so their bindings are
                // refreshed here.
                RaisePropertyChanged("Title");
                RaisePropertyChanged("CueIsVisible");
                // Отслеживаем изменения
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        public bool CueIsVisible
        {
            get
            {
                // Cue is hidden for plain inputs and for pins that belong to a VirtualInputGroup,
                // and shown in all other cases.
                if (Type == InputType.Input)
                    return false;

                if (null != MatrixPin.IVirtualLine && MatrixPin.IVirtualLine is VirtualInputGroup)
                    return false;

                return true;
            }
        }

        public bool Cue
        {
            get { return _matrixPin.Cue; }
            set
            {
                if (_matrixPin.Cue == value) return;
                _matrixPin.Cue = value;

                RaisePropertyChanged(ConstantLibrary.CueProperty);
                // Отслеживаем изменения
                OkCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

    }
}
