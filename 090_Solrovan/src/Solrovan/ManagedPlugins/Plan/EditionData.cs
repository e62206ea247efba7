/*
 * Supplies the editor for an interval: a ReservedChannel bound to the interval and to its axis's
 * source list.
 */
using Solrovan.Base;
using Solrovan.PlanGrid;
using Solrovan.PlanGrid.RetranslationPlanGrid;

namespace Solrovan.ManagedPlugins.Plan
{
	public class EditionData : IEditionData
	{
		public IMetadataControl GetControl(IntervalData interval)
		{
			return new ReservedChannel() { Interval = interval, Sources = ((ISourceInfo)interval.MetaData).ParentAxis.Sources };
		}
	}
}
