/*
 * Updates or saves with a given tariff scale; Remove takes no argument.
 */
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Forms
{
	public interface ITariffication
	{
		void Update(TariffScale	tariffScale);
		void Save(TariffScale tariffScale);
		void Remove();
	}
}
