using System.Collections.Specialized;
using System.Linq;
using CommonUtils;
using CommonUtils.Collections;

namespace MediaIntegration.ViewModels.Dialogs.Grids
{
    /// <summary>
    /// A clock placed at an hour of a grid day, with its play blocks; HasAllowed tells whether any
    /// of its blocks is allowed.
    /// </summary>
    public class GridClockVM : BaseNotifier
    {
        private bool _hasAllowed;

        public GridClockVM()
        {
            Blocks = new TrulyObservableCollection<PlayBlockVM>();
            Blocks.CollectionChanged += BlocksOnCollectionChanged;
        }

        public int Id { get; set; }

        public int DayId { get; set; }

        public int HourNum { get; set; }

        public string Name { get; set; }

        public TrulyObservableCollection<PlayBlockVM> Blocks { get; }

        public bool HasAllowed
        {
            get => _hasAllowed;
            set
            {
                if (value == _hasAllowed) return;
                _hasAllowed = value;
                OnPropertyChanged();
            }
        }

        private void BlocksOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            HasAllowed = Blocks.Any(x => x.IsAllowed);
        }
    }
}
