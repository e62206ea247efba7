/*
 * Dialog view model for creating or editing a VirtualLine. The Name and MatrixId setters check the
 * new value first and write it to the line only when it passes, recording the reason in DataErrors
 * otherwise. OK requires a non-empty name and id on the line itself as well as the base class's
 * changed and error-free state. Cue is written through directly, and the suffixes are read-only.
 */
namespace MatrixConfigurator.ViewModel
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Text.RegularExpressions;
    using Microsoft.Practices.Prism.Commands;
    using Solrovan;
    using Solrovan.Practices.Prism.Extender.View;
    using Properties;
    using Model;

    public class VirtualLineViewModel : System.MatrixDialogViewModel, IVirtualLine
    {
        private readonly VirtualLine _virtualLine;
        private readonly IList<VirtualLine> _virtlinesCollection;

        /// <summary>
        /// Used for creating a line: it wraps a new, empty VirtualLine.
        /// </summary>
        public VirtualLineViewModel(IDialogWindow view, IList<VirtualLine> lines, IValueContainer confNode)
            : this(view, new VirtualLine(), lines, confNode)
        {

        }

        /// <summary>
        /// The line being edited and the collection of existing lines used for uniqueness checks
        /// are both required. Null for either throws ArgumentNullException.
        /// </summary>
        public VirtualLineViewModel(IDialogWindow view, VirtualLine virtualLine, IList<VirtualLine> lines, IValueContainer confNode)
            : base(view, confNode)
        {
            if (null == virtualLine)
                throw new ArgumentNullException("vLine is not be a null");
            _virtualLine = virtualLine;

            if (null ==  lines)
                throw new ArgumentNullException("IList<IVirtualLine> is not be a null");
            _virtlinesCollection = lines;
        }

        public VirtualLine VirtualLine
        {
            get { return _virtualLine; }
        }

        #region IVirtualLine
        private bool ValidateMatrixId(string value)
        {
            bool result = false;

            if (string.IsNullOrEmpty(value))
                DataErrors[ConstantLibrary.MatrixIdProperty] = Resources.RequiredError;
            else if (Regex.IsMatch(value, @"[^\w]+")) // Letters, numbers and underscores are allowed
                DataErrors[ConstantLibrary.MatrixIdProperty] = Resources.ProhibitedCharacters; // Запрещено табуляция, пробелы
            else if (!IsEdit && _virtlinesCollection.Any(o => o.MatrixId == value))
                DataErrors[ConstantLibrary.MatrixIdProperty] =
                    string.Format(Resources.AllreadyExistsErrorFormat, Resources.VirtualLine);
            else
            {
                result = true;
                DataErrors.Remove(ConstantLibrary.MatrixIdProperty);
            }

            return result;
        }
        public string MatrixId
        {
            get { return _virtualLine.MatrixId; }
            set
            {
                // A rejected value is not stored: the getter keeps returning the previous id,
                // while the recorded error keeps OK disabled.
                if (ValidateMatrixId(value))
                {
                    _virtualLine.MatrixId = value;
                    RaisePropertyChanged(ConstantLibrary.MatrixIdProperty);
                }
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        


        private bool ValidateName(string value)
        {
            bool result = false;
            if (string.IsNullOrEmpty(value))
                DataErrors[ConstantLibrary.NameProperty] = Resources.RequiredError;
            else if ( _virtlinesCollection.Any(o => o.Name == value))
                DataErrors[ConstantLibrary.NameProperty] =
                    string.Format(Resources.AllreadyExistsErrorFormat, Resources.VirtualLine);
            else
            {
                result = true;
                DataErrors.Remove(ConstantLibrary.NameProperty);
            }

            return result;
        }

        public string Name
        {
            get { return _virtualLine.Name; }
            set
            {
                // As with MatrixId, a rejected name is not stored, and its error stays in
                // DataErrors.
                if (ValidateName(value))
                {
                    _virtualLine.Name = value;
                    RaisePropertyChanged(ConstantLibrary.NameProperty);
                }
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        public bool Cue
        {
            get { return _virtualLine.Cue; }
            set
            {
                if (_virtualLine.Cue == value) return;
                _virtualLine.Cue = value;

                RaisePropertyChanged(ConstantLibrary.CueProperty);
                // Отслеживаем изменения
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        public string SuffixIn
        {
            get { return _virtualLine.SuffixIn; }
        }

        public string SuffixOut
        {
            get { return _virtualLine.SuffixOut; }
        }
        #endregion IVirtualLine

        public override DelegateCommand OkCommand
        {
            get
            {
                if (_okCommand == null)
                    _okCommand = new DelegateCommand(() => CloseWindow(true), () =>
                    {
                        // Reads the stored values, so an empty name or id on the line blocks OK
                        // even when there are no recorded errors.
                        if (string.IsNullOrEmpty(Name) || string.IsNullOrEmpty(MatrixId))
                            return false;
                        return _canExecuteOkCommand();
                    });
                return _okCommand;
            }
        }
    }
}
