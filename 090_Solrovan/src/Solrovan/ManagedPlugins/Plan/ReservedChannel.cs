using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Solrovan.PlanGrid.RetranslationPlanGrid;

namespace Solrovan.ManagedPlugins.Plan
{
	/// <summary>
	/// The editor of a switching interval: the interval and the sources its axis offers. The
	/// source chosen in its list becomes the interval's object, a copy of it on the interval's line.
	/// </summary>
	public class ReservedChannel : UserControl, IMetadataControl
	{
		private readonly ComboBox SourcesList = new ComboBox { Name = "Sources", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
		private List<ISourceInfo> sources;

		public ReservedChannel()
		{
			Controls.Add(SourcesList);
			SourcesList.SelectedIndexChanged += SourceChosen;
		}

		public IntervalData Interval { get; set; }

		/// <summary>
		/// Set after Interval: the list shows them, the interval's source chosen.
		/// </summary>
		public List<ISourceInfo> Sources
		{
			get { return sources; }
			set
			{
				sources = value;
				SourcesList.Items.Clear();
				SourcesList.Items.AddRange(value.ToArray());
				string uid = ((ISourceInfo)Interval.MetaData).UID;
				SourcesList.SelectedItem = value.FirstOrDefault(s => s.UID == uid);
			}
		}

		private void SourceChosen(object sender, EventArgs e)
		{
			if (SourcesList.SelectedItem == null)
			{
				return;
			}
			Interval.MetaData = ((ISourceInfo)Interval.MetaData).ParentLine.CreateInterval((ISourceInfo)SourcesList.SelectedItem);
			Interval.UserName = Interval.MetaData.UserName;
		}
	}
}
