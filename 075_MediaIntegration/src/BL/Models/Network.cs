/*
 * Business model of a network with its schedules and tariff scales. Both collections start as
 * empty HashSets, though ModelMapper assigns Lists.
 */
using System.Collections.Generic;
using CommonUtils.ModelProviders;

namespace MediaIntegration.BL.Models
{
    public class Network : BaseNamedModel
    {
        public Network()
        {
            Schedules = new HashSet<Schedule>();
            TariffScales = new HashSet<TariffScale>();
        }

        public ICollection<Schedule> Schedules { get; set; }
        public ICollection<TariffScale> TariffScales { get; set; }
    }
}
