/*
 * Holds one play block in a grid clock: ids, name, begin time, duration, a raw type code and an
 * optional runtime. Only IsAllowed raises a change notification.
 */
using CommonUtils;

namespace MediaIntegration.ViewModels.Dialogs.Grids
{
    public class PlayBlockVM : BaseNotifier
    {
        private bool _isAllowed;

        public int Id { get; set; }

        public int GridBlockId { get; set; }

        public int ClockId { get; set; }

        public string Name { get; set; }

        public int BeginTime { get; set; }

        public int Duration { get; set; }

        public int Type { get; set; }

        /// <summary>
        /// Casts the raw code on each read; a value outside BlockMediaType still casts without
        /// error.
        /// </summary>
        public BlockMediaType TypeName => (BlockMediaType) Type;

        public int? RuntimeMs { get; set; }

        public bool IsAllowed
        {
            get => _isAllowed;
            set
            {
                if (value == _isAllowed) return;

                _isAllowed = value;
                OnPropertyChanged();
            }
        }
    }
}
