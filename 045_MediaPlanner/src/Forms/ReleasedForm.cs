using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using MediaPlanner.Utilities;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Play history control: the spot positions planned in a period, whether each is marked
    /// released, and how often the host's play history (PH_PLAY_HISTORY) shows it played.
    /// </summary>
    public partial class ReleasedForm : Form
    {
        private readonly MediaPlannerControl component;

        public ReleasedForm(MediaPlannerControl component)
        {
            InitializeComponent();
            this.component = component;
            beginDatePicker.Value = DateTime.Today;
            endDatePicker.Value = DateTime.Today;
        }

        private void showButton_Click(object sender, EventArgs e)
        {
            DateTime begin = beginDatePicker.Value.Date;
            DateTime end = endDatePicker.Value.Date.AddDays(1);
            var table = new DataTable();
            table.Columns.Add("media_plan", typeof(string));
            table.Columns.Add("spot", typeof(string));
            table.Columns.Add("planned", typeof(DateTime));
            table.Columns.Add("released", typeof(bool));
            table.Columns.Add("release_date", typeof(DateTime));
            table.Columns.Add("plays", typeof(int));

            using (new HourGlassCursor())
            {
                var mediaplanIds = component.DataAccessor.GetMediaPlansBySpotPositionsRange(begin, end, true).Select(x => x.Id).ToList();
                if (mediaplanIds.Count > 0)
                {
                    var parameters = new Dictionary<string, object> { { "begDate", begin }, { "endDate", end } };
                    var plays = component.DataAccessor.Select(@"SELECT mp_pos_id, COUNT(*) AS plays FROM PH_PLAY_HISTORY WHERE PlayTime >= @begDate and PlayTime < @endDate and mp_pos_id is not null GROUP BY mp_pos_id", parameters)
                        .Rows.Cast<DataRow>().ToDictionary(x => (int)x["mp_pos_id"], x => (int)x["plays"]);
                    var spots = component.DataAccessor.GetSimpleSpotsByMediaplans(mediaplanIds);

                    foreach (var position in component.DataAccessor.GetBasePositionsByMediaplans(mediaplanIds, begin, end).OrderBy(x => x.PlannedPlayDateTime))
                    {
                        var spot = spots.FirstOrDefault(x => x.MediaPlan.Id == position.MediaPlan.Id && x.PlanNumber == position.PlanNumber);
                        int count;
                        plays.TryGetValue(position.Id, out count);
                        table.Rows.Add(position.MediaPlan.Name, spot != null ? spot.Text : string.Empty, position.PlannedPlayDateTime,
                            position.Released == true, position.ReleaseDate.HasValue ? (object)position.ReleaseDate.Value : DBNull.Value, count);
                    }
                }
            }
            positionsGrid.DataSource = table;
            component.WriteLog(string.Format("@ Release check @ Begin={0}, End={1}", begin.ToShortDateString(), endDatePicker.Value.Date.ToShortDateString()), Actions.ReleaseCheck);
        }
    }
}
