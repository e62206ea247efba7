using System;
using System.Collections.ObjectModel;
using System.Linq;
using BroadcastBL.Model;
using BroadcastBL.Model.Managers;
using BroadcastBL.Model.Models;
using BroadcastBL.Model.Models.Positions;
using D23API.Broadcasts.Models;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace BroadcastBL.UI.ViewModels.Dialogs.BroadcastReleases
{
    /// <summary>
    /// The positions of a broadcast on a day (today at first); the releases among them are saved.
    /// </summary>
    public class BroadcastReleaseEditorViewModel : BaseEditorDialogViewModel
    {
        private readonly IBroadcastModelManager _modelManager;
        private DateTime _date;

        public BroadcastReleaseEditorViewModel(Broadcast broadcast)
        {
            _modelManager = AppModel.BroadcastModelManagerBuilder.Invoke();
            Broadcast = broadcast;
            WindowTitle = broadcast.Name;
            Date = DateTime.Today;
        }

        public override string WindowTitle { get; set; }

        public Broadcast Broadcast { get; }

        public ObservableCollection<IBroadcastPosition> Positions { get; } = new ObservableCollection<IBroadcastPosition>();

        public DateTime Date
        {
            get { return _date; }
            set
            {
                if (value == _date) return;
                _date = value;
                OnPropertyChanged();
                ModelToViewModel();
            }
        }

        protected override void ModelToViewModel()
        {
            Positions.Clear();
            _modelManager.GetBroadcastPositions(Broadcast.NetworkId ?? 0, Broadcast, Date, 1)?.ForEach(Positions.Add);
        }

        protected override bool CheckViewModel()
        {
            return true;
        }

        protected override bool ViewModelToModel()
        {
            return _modelManager.UpdateReleasePositions(Positions.OfType<BroadcastReleasePosition>().ToList());
        }
    }
}
