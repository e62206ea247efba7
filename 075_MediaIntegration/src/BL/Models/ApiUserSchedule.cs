/*
 * Business model linking an API user to a schedule and a tariff scale. Each setter skips equal
 * values; otherwise it stores the value and raises a property-change notice. ModelMapper builds it
 * from ApiUser_Schedules. Mapping it back reads Schedule.Id and TariffScale.Id, so both must be
 * set before the model is stored.
 */
using CommonUtils.ModelProviders;

namespace MediaIntegration.BL.Models
{
    public class ApiUserSchedule : BaseModel
    {
        private int _apiUserId;
        private Schedule _schedule;
        private TariffScale _tariffScale;

        public int ApiUserId
        {
            get => _apiUserId;
            set
            {
                if (value == _apiUserId)
                    return;

                _apiUserId = value;
                OnPropertyChanged();
            }
        }

        public Schedule Schedule
        {
            get => _schedule;
            set
            {
                if (value == _schedule)
                    return;

                _schedule = value;
                OnPropertyChanged();
            }
        }

        public TariffScale TariffScale
        {
            get => _tariffScale;
            set
            {
                if (value == _tariffScale)
                    return;

                _tariffScale = value;
                OnPropertyChanged();
            }
        }
    }
}
