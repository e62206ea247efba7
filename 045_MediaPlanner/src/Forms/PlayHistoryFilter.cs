/*
 * Dialog that edits a PlayHistoryFilterData date range; Apply writes both picker values back into
 * the passed object in place, and Cancel leaves it unchanged.
 */
namespace MediaPlanner.Forms {
	#region
	using System;
	using System.Windows.Forms;

	using MediaPlanner.ObjectModel;

	#endregion

	internal partial class PlayHistoryFilter : Form {
		public PlayHistoryFilter(PlayHistoryFilterData filter) {
			this.InitializeComponent();

			this.Filter = filter;

			this.beginDateTimePicker.Value = filter.From;
			this.endDateTimePicker.Value = filter.To;
		}

		public PlayHistoryFilterData Filter { get; set; }

		private void ApplyButton_Click(object sender, EventArgs e) {
			this.Filter.From = this.beginDateTimePicker.Value;
			this.Filter.To = this.endDateTimePicker.Value;
		}

		/// <summary>
		/// Moves the end date forward so the range never ends before it begins.
		/// </summary>
		private void OnDateChanged(object sender, EventArgs e) {
			if (this.beginDateTimePicker.Value > this.endDateTimePicker.Value) {
				this.endDateTimePicker.Value = this.beginDateTimePicker.Value;
			}
		}
	}
}
