/*
 * Bindable state for one on-screen button: a fixed command, a State flag and an on-state brush,
 * each raising PropertyChanged only when the assigned value differs.
 */
namespace VisualRadioSynergyPlugin.UI.ViewModels.VMix.Support
{
    using System.Windows.Input;
    using System.Windows.Media;
    using CommonUtils;

    public class ButtonViewModel : BaseNotifier
    {
        private bool _state;
        private SolidColorBrush _stateOnBackground;

        public ICommand Command { get; }

        public bool State
        {
            get { return _state; }
            set
            {
                // Assigning the current value does nothing, so repeated manager updates cause no
                // redundant UI refresh.
                if (value == _state)
                    return;

                _state = value;
                OnPropertyChanged(nameof(State));
            }
        }

        public SolidColorBrush StateOnBackground
        {
            get { return _stateOnBackground; }
            set
            {
                if (Equals(value, _stateOnBackground))
                    return;

                _stateOnBackground = value;
                OnPropertyChanged(nameof(StateOnBackground));
            }
        }

        public ButtonViewModel(ICommand command, SolidColorBrush state_on_background)
        {
            // Assigns the field directly, so construction raises no change notification.
            _stateOnBackground = state_on_background;
            Command = command;
        }
    }
}
