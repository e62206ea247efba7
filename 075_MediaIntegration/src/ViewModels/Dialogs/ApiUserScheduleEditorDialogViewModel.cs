using System.Collections.Generic;
using MediaIntegration.BL.Models;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace MediaIntegration.ViewModels.Dialogs
{
    /// <summary>
    /// Dialog to choose a schedule of the network and its tariff scale for an API user; both must
    /// be chosen for OK.
    /// </summary>
    public class ApiUserScheduleEditorDialogViewModel : BaseEditorDialogViewModel
    {
        private Schedule _selectedSchedule;
        private TariffScale _selectedTariffScale;

        public override string WindowTitle { get; set; }

        public IEnumerable<Schedule> Schedules { get; set; }

        public IEnumerable<TariffScale> TariffScales { get; set; }

        public Schedule SelectedSchedule
        {
            get => _selectedSchedule;
            set
            {
                if (Equals(value, _selectedSchedule)) return;
                _selectedSchedule = value;
                OnPropertyChanged();
            }
        }

        public TariffScale SelectedTariffScale
        {
            get => _selectedTariffScale;
            set
            {
                if (Equals(value, _selectedTariffScale)) return;
                _selectedTariffScale = value;
                OnPropertyChanged();
            }
        }

        protected override void ModelToViewModel()
        {
        }

        protected override bool CheckViewModel()
        {
            return SelectedSchedule != null && SelectedTariffScale != null;
        }

        protected override bool ViewModelToModel()
        {
            return true;
        }
    }
}
