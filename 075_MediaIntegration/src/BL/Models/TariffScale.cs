/*
 * Named tariff scale model; ModelMapper fills only its id and name.
 */
using CommonUtils.ModelProviders;

namespace MediaIntegration.BL.Models
{
    public class TariffScale : BaseNamedModel
    {
    }
}
