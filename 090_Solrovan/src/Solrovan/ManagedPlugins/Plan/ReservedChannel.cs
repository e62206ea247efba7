using System.Collections.Generic;
using System.Windows.Forms;

using Solrovan.PlanGrid.RetranslationPlanGrid;

namespace Solrovan.ManagedPlugins.Plan
{
	/// <summary>
	/// The editor of a switching interval: the interval and the sources its axis offers.
	/// </summary>
	public class ReservedChannel : UserControl, IMetadataControl
	{
		public IntervalData Interval { get; set; }

		public List<ISourceInfo> Sources { get; set; }
	}
}
