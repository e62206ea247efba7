using System;
using CommonUtils.ModelProviders;
using D23API.Base;
using D23API.Broadcasts.Models;

namespace BroadcastBL.Model.Models.Positions
{
    /// <summary>
    /// A release (выпуск): the broadcast as it goes on air on Date at TimeStart, with its theme
    /// and description. A change of a property marks it Updated.
    /// </summary>
    public class BroadcastReleasePosition : BaseModel, IBroadcastPosition
    {
        private int _networkId;
        private int _broadcastId;
        private IBroadcast _broadcast;
        private DateTime _date;
        private TimeSpan _timeStart;
        private TimeSpan _duration;
        private string _theme;
        private string _description;
        private bool _createdFromTemplate;
        private int _deleted;

        public BroadcastPositionType Type => BroadcastPositionType.Release;

        public int NetworkId { get { return _networkId; } set { if (value == _networkId) return; _networkId = value; OnPropertyChanged(); } }
        public int BroadcastId { get { return _broadcastId; } set { if (value == _broadcastId) return; _broadcastId = value; OnPropertyChanged(); } }
        public IBroadcast Broadcast { get { return _broadcast; } set { if (value == _broadcast) return; _broadcast = value; OnPropertyChanged(); } }
        public DateTime Date { get { return _date; } set { if (value == _date) return; _date = value; OnPropertyChanged(); } }
        public TimeSpan TimeStart { get { return _timeStart; } set { if (value == _timeStart) return; _timeStart = value; OnPropertyChanged(); } }
        public TimeSpan Duration { get { return _duration; } set { if (value == _duration) return; _duration = value; OnPropertyChanged(); } }
        public string Theme { get { return _theme; } set { if (value == _theme) return; _theme = value; OnPropertyChanged(); } }
        public string Description { get { return _description; } set { if (value == _description) return; _description = value; OnPropertyChanged(); } }
        public bool CreatedFromTemplate { get { return _createdFromTemplate; } set { if (value == _createdFromTemplate) return; _createdFromTemplate = value; OnPropertyChanged(); } }
        public int Deleted { get { return _deleted; } set { if (value == _deleted) return; _deleted = value; OnPropertyChanged(); } }

        public bool Hidden { get; set; }

        protected override void OnPropertyChanged(string property_name = null)
        {
            SetModelState(ModelStateEnum.Updated);
            base.OnPropertyChanged(property_name);
        }
    }
}
