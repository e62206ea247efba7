/*
 * Grid editor for the clip action list of a MovieActionManager. The constructor copies each
 * MovieActionPlay into a row of three cells, and Apply empties that same manager and rebuilds it
 * from the edited rows. The caller's manager is therefore changed in place, while Cancel leaves it
 * untouched.
 */
using System;
using System.Windows.Forms;

using Solrovan.ManCamSystem.Objects;

namespace Solrovan.ManCamSystem.RemoteControl
{
    public partial class MovieClipControlForm : Form
    {
        private MovieActionManager actionManager;

        public MovieClipControlForm(MovieActionManager actionManager)
        {
            InitializeComponent();

            this.actionManager = actionManager;
            FillActionsList();
        }

        private void FillActionsList()
        {
            ActionsControlDataGridView.Rows.Clear();
            foreach (MovieActionPlay play in actionManager.MovieActionPlayList)
            {
                DataGridViewRow row = new DataGridViewRow();
                // Cell order must match the indexes ApplyButton_Click reads: 0 is the user name, 1
                // the action name and 2 the use flag.
                row.Cells.Add(CreateTextCell(play.UserName));
                row.Cells.Add(CreateTextCell(play.TitrationActionName));
                row.Cells.Add(CreateCheckBoxCell(play.UseAction));
                ActionsControlDataGridView.Rows.Add(row);
            }
        }

        private void ApplyButton_Click(object sender, EventArgs e)
        {
            // This runs before the dialog closes with OK. Null cells convert to an empty string
            // and false, and plays whose IsEmpty returns true are dropped instead of being added.
            actionManager.Clear();
            foreach (DataGridViewRow row in ActionsControlDataGridView.Rows)
            {
                MovieActionPlay play = new MovieActionPlay();
                play.UserName = Convert.ToString(row.Cells[0].Value);
                play.TitrationActionName = Convert.ToString(row.Cells[1].Value);
                play.UseAction = Convert.ToBoolean(row.Cells[2].Value);
                if (!play.IsEmpty())
                {
                    actionManager.AddAction(play);
                }
            }
        }

        private DataGridViewTextBoxCell CreateTextCell(object value)
        {
            return new DataGridViewTextBoxCell()
            {
                Value = value,
                ToolTipText = value.ToString()
            };
        }

        private DataGridViewCheckBoxCell CreateCheckBoxCell(object value)
        {
            return new DataGridViewCheckBoxCell()
            {
                Value = value
            };
        }
    }
}
