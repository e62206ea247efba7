using System.Windows.Forms;

namespace Solrovan.PlanGrid.Excel
{
    /// <summary>
    /// Progress of the plan's export to Excel: what is exported, the days done, the lines of the
    /// day done, and Cancel, which asks the export to stop.
    /// </summary>
    public class frmToExcelProgress : Form
    {
        private readonly Label _info = new Label { Dock = DockStyle.Top };
        private readonly ProgressBar _progress1 = new ProgressBar { Dock = DockStyle.Top };
        private readonly ProgressBar _progress2 = new ProgressBar { Dock = DockStyle.Top };
        private readonly Button _cancel = new Button { Dock = DockStyle.Bottom, Text = Localization.Getting.EO("Cancel", "Отмена") };

        public frmToExcelProgress()
        {
            Text = Localization.Getting.EO("Export to Excel", "Экспорт в Excel");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new System.Drawing.Size(300, 110);
            Controls.Add(_cancel);
            Controls.Add(_progress2);
            Controls.Add(_progress1);
            Controls.Add(_info);
            _cancel.Click += (s, e) => IsCanceling = true;
        }

        public bool IsCanceling { get; private set; }

        public string Info
        {
            get { return _info.Text; }
            set { _info.Text = value; }
        }

        public int MaxProgress1
        {
            get { return _progress1.Maximum; }
            set { _progress1.Maximum = value; }
        }

        public int Progress1
        {
            get { return _progress1.Value; }
            set { _progress1.Value = value; }
        }

        public int MaxProgress2
        {
            get { return _progress2.Maximum; }
            set { _progress2.Maximum = value; }
        }

        public int Progress2
        {
            get { return _progress2.Value; }
            set { _progress2.Value = value; }
        }
    }
}
