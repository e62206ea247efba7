/*
 * Named category model carrying a MediaType; ModelMapper builds it from ATTRIB_VALS and picks
 * Location-typed ones for phCategoryId.
 */
using CommonUtils.ModelProviders;
using Solrovan;

namespace MediaIntegration.BL.Models
{
    public class PhCategory : BaseNamedModel
    {
        private MediaType _type;

        public MediaType Type
        {
            get => _type;
            set
            {
                if (value == _type)
                    return;

                _type = value;
                OnPropertyChanged();
            }
        }
    }
}
