/*
 * Holds the bindable state of one on-screen button: a command fixed at construction, an on/off
 * State and the brush shown while it is on, raising PropertyChanged through BaseNotifier only when
 * a value actually changes.
 */
using System.Windows.Input;
using System.Windows.Media;
using CommonUtils;
using WpfUtils.Notifiers;

namespace VisualRadio.UI.ViewModels.VMix.Support
{
    /// <summary>ButtonViewModel class.</summary>
    public class ButtonViewModel : BaseNotifier
    {
        /// <summary>_state field.</summary>
        private bool _state;

        /// <summary>_stateOnBackground field.</summary>
        private SolidColorBrush _stateOnBackground;


        /// <summary>Command property.</summary>
        public ICommand Command { get; }

        /// <summary>State property.</summary>
        public bool State
        {
            get => _state;
            set
            {
                // Writing the value it already holds is a no-op, so repeated updates from manager
                // events do not re-notify the view.
                if (value == _state) return;
                _state = value;
                OnPropertyChanged(nameof(State));
            }
        }
        
        /// <summary>StateOnBackground property.</summary>
        public SolidColorBrush StateOnBackground
        {
            get => _stateOnBackground;
            set
            {
                if (Equals(value, _stateOnBackground)) return;
                _stateOnBackground = value;
                OnPropertyChanged(nameof(StateOnBackground));
            }
        }

        /// <summary>Initializes a new instance of the ButtonViewModel class.</summary>
        /// <param name="command">The command.</param>
        /// <param name="state_on_background">The state_on_background.</param>
        public ButtonViewModel(ICommand command, SolidColorBrush state_on_background)
        {
            // The field is set directly, so construction raises no notification, and State starts
            // false.
            _stateOnBackground = state_on_background;
            Command = command;
        }
    }
}
