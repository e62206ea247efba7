using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MediaIntegration.BL;
using MediaIntegration.ViewModels.Dialogs.Grids;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace MediaIntegration.ViewModels.Dialogs
{
    /// <summary>
    /// Dialog to choose the play blocks of the network's grids an API user may use; on OK the
    /// chosen block ids are in AllowedBlockIds and HasChanged tells whether they differ from the
    /// ones given.
    /// </summary>
    public class SelectAllowedBlocksDialogViewModel : BaseEditorDialogViewModel
    {
        private readonly string _connectionString;
        private readonly int _networkId;
        private readonly List<int> _selectedBlockIds;
        private List<GridVM> _grids = new List<GridVM>();

        public SelectAllowedBlocksDialogViewModel(string connection_string, int network_id, List<int> selected_block_ids)
        {
            _connectionString = connection_string;
            _networkId = network_id;
            _selectedBlockIds = selected_block_ids;
            AllowedBlockIds = selected_block_ids.ToList();
            ModelToViewModel();
        }

        public override string WindowTitle { get; set; }

        public List<GridVM> Grids
        {
            get => _grids;
            private set
            {
                _grids = value;
                OnPropertyChanged();
            }
        }

        public List<int> AllowedBlockIds { get; private set; }

        public bool HasChanged { get; private set; }

        public Task LoadTask { get; private set; }

        protected override void ModelToViewModel()
        {
            LoadTask = LoadAsync();
        }

        private async Task LoadAsync()
        {
            Grids = await GridViewModelFactory.BuildGridsAsync(_connectionString, _networkId, _selectedBlockIds);
        }

        protected override bool CheckViewModel()
        {
            return true;
        }

        protected override bool ViewModelToModel()
        {
            AllowedBlockIds = Grids.SelectMany(g => g.Days).SelectMany(d => d.Clocks).SelectMany(c => c.Blocks)
                .Where(b => b.IsAllowed).Select(b => b.Id).Distinct().ToList();
            HasChanged = !new HashSet<int>(AllowedBlockIds).SetEquals(_selectedBlockIds);
            return true;
        }
    }
}
