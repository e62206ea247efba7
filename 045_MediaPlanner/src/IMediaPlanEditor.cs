/*
 * Looks up phonograms by plan number or as a full list, and gives a block's pure cost.
 */
using System.Collections.Generic;
using MediaPlanner.ObjectModel;

namespace MediaPlanner
{
	public interface IMediaPlanEditor
	{
		Phonogram			    GetPhonogram(int plan_number);

        decimal                 GetBlockPureCost(GridBlock block);
        List<Phonogram>		    GetPhonograms();
	}
}
