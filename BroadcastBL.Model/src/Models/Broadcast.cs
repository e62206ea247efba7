using System;
using CommonUtils.ModelProviders;
using D23API.Base;
using D23API.Broadcasts.Models;

namespace BroadcastBL.Model.Models
{
    /// <summary>
    /// Трансляция: a broadcast of a network (or of all networks when NetworkId is null). A change
    /// of a property marks it Updated.
    /// </summary>
    public class Broadcast : BaseNamedModel, IBroadcast
    {
        private int? _networkId;
        private int _deleted;
        private string _description;
        private int? _color;
        private TimeSpan _durationDefault;

        public Broadcast()
        {
        }

        public Broadcast(int id)
        {
            Id = id;
        }

        public int? NetworkId
        {
            get { return _networkId; }
            set { if (value == _networkId) return; _networkId = value; OnPropertyChanged(); }
        }

        /// <summary>Not 0 when the broadcast is deleted (kept in the table, soft delete).</summary>
        public int Deleted
        {
            get { return _deleted; }
            set { if (value == _deleted) return; _deleted = value; OnPropertyChanged(); }
        }

        public string Description
        {
            get { return _description; }
            set { if (value == _description) return; _description = value; OnPropertyChanged(); }
        }

        public int? Color
        {
            get { return _color; }
            set { if (value == _color) return; _color = value; OnPropertyChanged(); }
        }

        /// <summary>The duration a new position of this broadcast gets.</summary>
        public TimeSpan DurationDefault
        {
            get { return _durationDefault; }
            set { if (value == _durationDefault) return; _durationDefault = value; OnPropertyChanged(); }
        }

        protected override void OnPropertyChanged(string property_name = null)
        {
            SetModelState(ModelStateEnum.Updated);
            base.OnPropertyChanged(property_name);
        }
    }
}
