/*
 * Routes loading and saving of custom items straight to a MaxtixControl for one value location,
 * instead of raising the base class events.
 */
using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
	public class CustomSettingManager : CustomItemManager
	{
		private MaxtixControl matrixCtrl;
		private ICommonValueLocation valueLocation;
		
		public CustomSettingManager(MaxtixControl ctrl, ICommonValueLocation location)
		{
			matrixCtrl = ctrl;
			valueLocation = location;
		}

		/// <summary>
		/// Clears Items before the request; this call adds nothing to Items itself.
		/// </summary>
		public override void LoadItems() 
		{
			Items.Clear();
			matrixCtrl.GetValuesList(valueLocation);
        }

        public override void TrySaveItem(ICustomItem item) 
		{
			matrixCtrl.SaveValue(item);
        }

		public override void TrySaveItems(List<ICustomItem> items) 
		{
			matrixCtrl.SaveValues(items);
		}
	}
}
