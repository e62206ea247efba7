using System;

namespace WpfUtils.Windows.BaseViewModels.Dialogs
{
    /// <summary>
    /// Dialog that edits one string: title, starting value, the label beside the field and a check
    /// the value must pass before OK closes the dialog.
    /// </summary>
    public class StringEditDialogViewModel : BaseEditorDialogViewModel
    {
        private readonly Func<string, bool> _validator;
        private string _value;

        public StringEditDialogViewModel(string title, string value, string label, Func<string, bool> validator = null)
        {
            WindowTitle = title;
            Label = label;
            _validator = validator;
            Value = value;
        }

        public override string WindowTitle { get; set; }

        public string Label { get; }

        public string Value
        {
            get { return _value; }
            set
            {
                if (value == _value) return;
                _value = value;
                OnPropertyChanged();
            }
        }

        protected override void ModelToViewModel()
        {
        }

        protected override bool CheckViewModel()
        {
            return _validator == null || _validator(Value);
        }

        protected override bool ViewModelToModel()
        {
            return true;
        }
    }
}
