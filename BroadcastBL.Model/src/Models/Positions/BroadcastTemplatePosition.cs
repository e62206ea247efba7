using System;
using CommonUtils.ModelProviders;
using D23API.Base;
using D23API.Broadcasts.Models;

namespace BroadcastBL.Model.Models.Positions
{
    /// <summary>
    /// A broadcast's place in the template: from StartDate (to EndDate, or open-ended) at
    /// TimeStart on the days its day rules (WeekDay, Week, MonthNum, MonthDay) match. Date is the
    /// day it was placed on when built for a day. A change of a property marks it Updated.
    /// </summary>
    public class BroadcastTemplatePosition : BaseModel, IBroadcastPosition
    {
        private int _networkId;
        private int _broadcastId;
        private IBroadcast _broadcast;
        private DateTime _date;
        private DateTime _startDate;
        private DateTime? _endDate;
        private TimeSpan _timeStart;
        private TimeSpan _duration;
        private int? _weekDay;
        private int? _week;
        private int? _monthNum;
        private int? _monthDay;

        public BroadcastPositionType Type => BroadcastPositionType.Template;

        public int NetworkId { get { return _networkId; } set { if (value == _networkId) return; _networkId = value; OnPropertyChanged(); } }
        public int BroadcastId { get { return _broadcastId; } set { if (value == _broadcastId) return; _broadcastId = value; OnPropertyChanged(); } }
        public IBroadcast Broadcast { get { return _broadcast; } set { if (value == _broadcast) return; _broadcast = value; OnPropertyChanged(); } }
        public DateTime Date { get { return _date; } set { if (value == _date) return; _date = value; OnPropertyChanged(); } }
        public DateTime StartDate { get { return _startDate; } set { if (value == _startDate) return; _startDate = value; OnPropertyChanged(); } }
        public DateTime? EndDate { get { return _endDate; } set { if (value == _endDate) return; _endDate = value; OnPropertyChanged(); } }
        public TimeSpan TimeStart { get { return _timeStart; } set { if (value == _timeStart) return; _timeStart = value; OnPropertyChanged(); } }
        public TimeSpan Duration { get { return _duration; } set { if (value == _duration) return; _duration = value; OnPropertyChanged(); } }
        public int? WeekDay { get { return _weekDay; } set { if (value == _weekDay) return; _weekDay = value; OnPropertyChanged(); } }
        public int? Week { get { return _week; } set { if (value == _week) return; _week = value; OnPropertyChanged(); } }
        public int? MonthNum { get { return _monthNum; } set { if (value == _monthNum) return; _monthNum = value; OnPropertyChanged(); } }
        public int? MonthDay { get { return _monthDay; } set { if (value == _monthDay) return; _monthDay = value; OnPropertyChanged(); } }

        public bool Hidden { get; set; }

        protected override void OnPropertyChanged(string property_name = null)
        {
            SetModelState(ModelStateEnum.Updated);
            base.OnPropertyChanged(property_name);
        }
    }
}
