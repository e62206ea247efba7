/*
 * Describes one script input, a type, a checked identifier and a value, raising PropertyChanged
 * when any is set to a different value.
 */
using System;
using System.Text.RegularExpressions;
using System.ComponentModel;

namespace ScriptEngineCore
{
    public class ObjectInfo : INotifyPropertyChanged
    {
        static RegexOptions opt = RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace;
        /// <summary>
        /// Name must contain exactly one identifier run: "x1" passes, while "x y" has two, and "1x"
        /// and "" have none.
        /// </summary>
        static Regex re_VarName = new Regex(@"\b[_A-Za-zа-яА-Я][_A-Za-zа-яА-Я0-9]*\b", opt);
        Type _Type;
        public Type Type 
        {
            get => _Type;
            set
            {
                if (value == null) throw new ArgumentNullException("Type is null");
                if (_Type == value) return;
                _Type = value;
                RaisePropertyChanged(nameof(Type));
            }
        }
        string _Name;
        public string Name 
        {
            get => _Name;
            set
            {
                if (value == null) throw new ArgumentNullException("Name is null");
                // The equality check comes first, so reassigning the current name skips
                // validation.
                if (_Name == value) return;
                if(re_VarName.Matches(value).Count!=1) throw new ArgumentException("Name is not valid");
                _Name = value; 
                RaisePropertyChanged(nameof(Name));
            }
        }
        object _Value;
        public object Value
        {
            get
            {
                // Lazily creates a default instance of Type on first read, without raising
                // PropertyChanged.
                if (_Value == null && _Type != null)
                    _Value = Activator.CreateInstance(_Type);
                return _Value;
            }
            set
            {
                // Object == compares references, so an equal but freshly boxed number still counts
                // as a change.
                if (_Value == value) return;
                _Value = value;
                RaisePropertyChanged(nameof(Value));
            }
        }

        public override string ToString()
        {
            return Name;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
