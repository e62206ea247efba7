/*
 * A media plan's read-only tariff scale, phonograms and used discounts.
 */
using System.Collections.Generic;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.ObjectModel
{
	public interface IMediaPlan
	{
        TariffScale TariffScale { get; }
        IEnumerable<Phonogram>		Phonograms { get; }
        IEnumerable<UsedDiscount>	UsedDiscounts { get; }
	}
}
