using System;
using CommonUtils;
using CommonUtils.Collections;

namespace MediaIntegration.ViewModels.Dialogs.Grids
{
    /// <summary>
    /// A clock grid of the network, with its days.
    /// </summary>
    public class GridVM : BaseNotifier
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public DateTime? BeginDate { get; set; }

        public TrulyObservableCollection<GridDayVm> Days { get; } = new TrulyObservableCollection<GridDayVm>();
    }
}
