/*
 * Holds a category assigned to an API user as a model whose two setters raise a property-change
 * notification only when the new value differs from the stored one.
 */
namespace MediaIntegration.BL.Models
{
    using CommonUtils.ModelProviders;

    public class ApiUserCategory : BaseModel
    {
        private int _apiUserId;
        public int ApiUserId
        {
            get
            {
                return _apiUserId;
            }
            set
            {
                if (value == _apiUserId)
                {
                    return;
                }
                _apiUserId = value;
                OnPropertyChanged("ApiUserId");
            }
        }

        private PhCategory _category;
        public PhCategory Category
        {
            get
            {
                return _category;
            }
            set
            {
                // Equals compares by value where PhCategory overrides it, so an equal but distinct
                // object is neither stored nor announced.
                if (Equals(value, _category))
                {
                    return;
                }
                _category = value;
                OnPropertyChanged("Category");
            }
        }
    }
}
